using UnityEngine;
using Xunit;

public class TitleLobbyTests
{
	// The game scene's start objects, as the start creates them.
	static readonly string[] gameSceneStarts = { "GameRule", "GUIManager", "SystemPrefabCreator", "GUIMovieManager", "GameScheduler", "GameApp" };

	static void CreateScene(string sceneName, int index)
	{
		if (sceneName == "GameScene")
		{
			foreach (string className in gameSceneStarts)
				EngineLoop.CreateSceneObject(className);
		}
	}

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
}
