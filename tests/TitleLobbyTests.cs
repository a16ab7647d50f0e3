/*
 * Drives the title and lobby flow with EngineLoop ticks and a scripted Server, then checks the
 * scene type and the open windows after each server exchange. The first test builds the title from
 * bare scene objects. CreateScene answers the game scene's load request, and RunUntil ticks until
 * a condition holds. The other tests start from Game.StartAtTitle and Game.LogIn. Each test calls
 * Game.Reset in a finally block, so the singletons' state doesn't carry into the next test.
 */
using UnityEngine;
using Xunit;

public class TitleLobbyTests
{
	/// <summary>
	/// Only the "GameScene" name creates objects, one per class name in Game.sceneStarts; other
	/// names do nothing, and index plays no part.
	/// </summary>
	static void CreateScene(string sceneName, int index)
	{
		if (sceneName == "GameScene")
		{
			foreach (string className in Game.sceneStarts)
				EngineLoop.CreateSceneObject(className);
		}
	}

	/// <summary>
	/// Ticks 0.1 s at a time, at most frames times (600 by default, 60 simulated seconds), and
	/// stops once done holds. The last call to done is the result, so a caller can assert on it
	/// even when no tick ran.
	/// </summary>
	static bool RunUntil(System.Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++)
			EngineLoop.Tick(0.1f);
		return done();
	}

	[Fact]
	public void ServerInfoLeadsToTheGameSceneAndItsTitle()
	{
		Game.Reset();
		Server.Listen();
		// Hooked before the title starts so the game scene's objects appear when it loads, and
		// unhooked in finally so later tests don't create them.
		EngineLoop.SceneLoadRequested += CreateScene;
		try
		{
			EngineLoop.CreateSceneObject("TitleSceneManager");
			EngineLoop.CreateSceneObject("PacketLockManager");
			EngineLoop.Tick(0.1f);
			TitleSceneManager.instance.OpenPatchUI();
			Assert.True(RunUntil(() => Server.Sent("GET_SERVER_INFO") != null));

			Assert.True(Server.Reply("GET_SERVER_INFO", "{\"CMD\":\"GET_SERVER_INFO\",\"ERROR\":0,\"s_state\":1}"));

			Assert.True(RunUntil(() => GameApp.instance != null && GUIManager.instance.IsOpen(WindowType.Title)));
			Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
		}
		finally
		{
			EngineLoop.SceneLoadRequested -= CreateScene;
			Game.Reset();
		}
	}

	[Fact]
	public void LoginRepliesBringUpTheLobbyWithItsLordInfoBar()
	{
		Game.StartAtTitle();
		try
		{
			Game.LogIn();

			Assert.Equal(GameSceneType.Lobby, GameApp.instance.gameSceneType);
			Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
			Assert.NotNull(GUIManager.instance.GetWindow(WindowType.LordInfo));
			Assert.Null(GUIManager.instance.GetWindow(WindowType.Title));
		}
		finally
		{
			Game.Reset();
		}
	}

	[Fact]
	public void LogOutSendsItAndReturnsToTheTitle()
	{
		Game.StartAtTitle();
		try
		{
			Game.LogIn();

			GameApp.instance.LogOut(LogOutType.UserLogOut);

			Assert.NotNull(Server.Sent("LOGOUT"));
			Assert.Equal(LogOutType.UserLogOut, GameConfig.instance.logOutType);
			Assert.Equal(GameSceneType.Title, GameApp.instance.gameSceneType);
			Assert.True(GUIManager.instance.IsOpen(WindowType.Title));
			Assert.Null(GUIManager.instance.GetWindow(WindowType.MainLobby));
		}
		finally
		{
			Game.Reset();
		}
	}

	// Asks the window sets for every window type, as OpenWindow does for a window not yet there.
	static System.Collections.Generic.List<string> CreateEveryWindow()
	{
		System.Collections.Generic.List<string> failed = new System.Collections.Generic.List<string>();
		// A failure in any window type is collected with its type and message instead of stopping
		// the loop, so one run reports every failing type.
		foreach (WindowType type in System.Enum.GetValues(typeof(WindowType)))
		{
			try
			{
				EventGenerator.instance.UpdateGUI(GUIEventType.Create, type);
			}
			catch (System.Exception e)
			{
				failed.Add(type + ": " + e.Message);
			}
		}
		return failed;
	}

	[Fact]
	public void EachWindowSetCreatesTheWindowsItRegisters()
	{
		Game.StartAtTitle();
		try
		{
			// The same pass runs at the title, the lobby and the dungeon, and each time one window
			// belonging to that scene is checked.
			Assert.Empty(CreateEveryWindow());
			Assert.NotNull(GUIManager.instance.GetWindow(WindowType.CreateAccount));

			Game.LogIn();
			Assert.Empty(CreateEveryWindow());
			Assert.NotNull(GUIManager.instance.GetWindow(WindowType.HeroInfo));
			Assert.NotNull(GUIManager.instance.GetWindow(WindowType.DungeonList));

			GameApp.instance.gameSceneType = GameSceneType.Dungeon;
			EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LobbyToDungeon);
			EngineLoop.Tick(0.1f);
			Assert.Empty(CreateEveryWindow());
			Assert.NotNull(GUIManager.instance.GetWindow(WindowType.GameOver));
		}
		finally
		{
			Game.Reset();
		}
	}
}
