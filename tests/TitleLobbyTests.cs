using UnityEngine;
using Xunit;

public class TitleLobbyTests
{
	// The game scene's start objects, as the start creates them.
	static readonly string[] gameSceneStarts = { "GameRule", "GUIManager", "SystemPrefabCreator", "GUIMovieManager", "GameScheduler", "EventPostGenerator", "GameApp" };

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

	static void Press(WindowGUI window, string button)
	{
		foreach (UIButton b in window.GetComponentsInChildren<UIButton>(true))
		{
			if (b.name == button)
				UIEventListener.Get(b.gameObject).onClick(b.gameObject);
		}
	}

	// The saved content of a window's prefab that the code indexes: the art, which is not in the
	// repository, holds these many objects in the field.
	static void SaveInPrefab(WindowType window, string field, int count)
	{
		GameObject prefab = (GameObject)Resources.Load(ResourceManager.GUIPrefabRoot + "/" + ResourceManager.GetPathGUI(window), typeof(GameObject));
		Component script = prefab.GetComponent<MonoBehaviour>();
		System.Reflection.FieldInfo f = script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
		System.Type element = f.FieldType.GetElementType();
		System.Array items = System.Array.CreateInstance(element, count);
		for (int i = 0; i < count; i++)
		{
			GameObject item = new GameObject(field + i);
			item.transform.SetParent(prefab.transform, false);
			items.SetValue(element == typeof(GameObject) ? (object)item : item.AddComponent(element), i);
		}
		f.SetValue(script, items);
	}

	// The game scene at its title, as the title scene leaves it.
	static void StartAtTitle()
	{
		Game.Reset();
		Server.Listen();
		foreach (string className in gameSceneStarts)
			EngineLoop.CreateSceneObject(className);
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.Tick(0.1f);
	}

	// What the lord's data replies hold beyond success, where a reply always carries a list.
	static readonly System.Collections.Generic.Dictionary<string, string> loginReplies = new System.Collections.Generic.Dictionary<string, string>
	{
		{ "GET_CLEAR_LOBBY_QUEST", ",\"lobby_quest_list\":[]" },
	};

	// A lord logs in from the title and the server answers every request of the login.
	static void LogIn()
	{
		Press(GUIManager.instance.GetWindow(WindowType.Title), "uiTouchStartButton");
		Assert.True(GUIManager.instance.IsOpen(WindowType.Login));
		// The login packet carries a hidden string, so it is not sent here: its reply is handed on.
		Server.Deliver("OnLogin", "{\"CMD\":\"LOGIN_ANDROID\",\"login_code\":\"c1\"}", "{\"CMD\":\"LOGIN\",\"ERROR\":0,\"lord_idx\":7,\"access_code\":\"a1\",\"zone_offset\":" + UtilFunc.GetUtcOffset() + "}");
		Assert.True(Server.Reply("GET_MY_INFO", "{\"CMD\":\"GET_MY_INFO\",\"ERROR\":0,\"my_info\":{\"lord_idx\":7,\"nick_name\":\"lord\",\"lord_level\":1,\"gender\":1}}"));
		Assert.True(Server.Reply("GET_MY_CREATURE_INFO", "{\"CMD\":\"GET_MY_CREATURE_INFO\",\"ERROR\":0,\"creatures\":[{\"crs_idx\":1,\"crs_code\":\"110011\",\"crs_level\":1}]}"));
		foreach (string cmd in Server.Waiting())
		{
			string data;
			loginReplies.TryGetValue(cmd, out data);
			Assert.True(Server.Reply(cmd, "{\"CMD\":\"" + cmd + "\",\"ERROR\":0" + data + "}"));
		}
		EngineLoop.Tick(0.1f);
	}

	[Fact]
	public void LoginRepliesBringUpTheLobbyWithItsLordInfoBar()
	{
		StartAtTitle();
		try
		{
			SaveInPrefab(WindowType.MainLobby, "uiButtonScrollArrows", 2);
			LogIn();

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
}
