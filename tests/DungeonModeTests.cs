using System.Linq;
using Protocols;
using UnityEngine;
using Xunit;

public class DungeonModeTests
{
	static void Lobby()
	{
		EngineLoop.Reset();
		Server.Listen();
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GameRule");
		new GameObject("GameApp").AddComponent<GameApp>().gameSceneType = GameSceneType.Lobby;
		EngineLoop.CreateSceneObject("LobbyGUIPrefabs");
		EmptyLists(WindowType.LordInfo);
		EngineLoop.Tick(0.03f);
	}

	const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;

	// What the prefab's art holds and a blank placeholder lacks.
	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, Fields & ~System.Reflection.BindingFlags.DeclaredOnly).SetValue(target, value);
	}

	// A blank prefab's lists are empty: arrays the scripts size in their field initializers hold no slots.
	static void EmptyLists(WindowType windowType)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, windowType);
		foreach (MonoBehaviour script in GUIManager.instance.GetWindow(windowType).GetComponentsInChildren<MonoBehaviour>(true))
			for (System.Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(Fields))
					if (f.GetValue(script) is System.Array list && list.Length > 0 && list.Cast<object>().All(x => x == null))
						f.SetValue(script, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
	}

	static void Press(Component button)
	{
		UIEventListener.Get(button.gameObject).onClick(button.gameObject);
	}

	[Fact]
	public void NormalDungeonDetailStartsTheGame()
	{
		Lobby();
		try
		{
			DungeonManager.instance.SetCurrentRegion(0xA2);
			EmptyLists(WindowType.DungeonInfoNormal);
			SetField(GUIManager.instance.GetWindow(WindowType.DungeonInfoNormal), "uiDungeonTypeEmblems", new[] { new GameObject("normal"), new GameObject("boss") });
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA2010);
			EngineLoop.Tick(0.03f);

			DungeonDetailInfoGUI detail = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;
			Assert.True(detail.isOpened);
			Assert.True(detail.uiNormalDungeonInfo.isOpened);
			LordUserManager.instance.UpdateServerData(new LordInfo { monster_max = 10, equipment_max = 10 });
			AttackTeamManager.instance.SetMember(AttackTeamManager.instance.playedTeamIndex, 0, 77L);
			Press(detail.uiNormalDungeonInfo.uiEnterButton);
			EngineLoop.Tick(0.03f);

			Assert.Contains("\"dg_code\":\"A2010\"", Server.Sent("START_GAME"));
		}
		finally
		{
			AttackTeamManager.instance.Clear();
			EngineLoop.Reset();
		}
	}

	[Fact]
	public void DimensionBreakMatchOpensItsDungeonList()
	{
		Lobby();
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPLobby);
			GUIManager.instance.OpenWindow(WindowType.PVPLobby);
			DimensionBreakManager.instance.OnEnterDungeonList(1280);
			EngineLoop.Tick(0.03f);
			Assert.Contains("\"dg_code\":\"500010\"", Server.Sent("REQ_STAGE_MATCHING"));

			Server.Reply("OnReqDimensionStageMatching", "REQ_STAGE_MATCHING", "{\"ERROR\":0,\"stage\":1,\"dg_code\":\"500010\",\"is_continue\":false,\"is_clear\":0}");
			EngineLoop.Tick(0.03f);

			Assert.False(GUIManager.instance.IsOpen(WindowType.PVPLobby));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonList));
			Assert.Equal(1280, DungeonManager.instance.curRegionId);
		}
		finally
		{
			EngineLoop.Reset();
		}
	}
}
