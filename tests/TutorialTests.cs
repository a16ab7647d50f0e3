using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void Lobby()
	{
		EngineLoop.Reset();
		Server.Listen();
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GUIManager");
		new GameObject("GameApp").AddComponent<GameApp>().gameSceneType = GameSceneType.Lobby;
		EngineLoop.CreateSceneObject("LobbyGUIPrefabs");
		EngineLoop.Tick(0.03f);
		TutorialManager.instance.UITutorialClearInfomation();
		TutorialManager.instance.InitTutorialManager();
		TutorialManager.instance.InitRequestWaitServer();
		InventoryEquipmentManager.instance.Clear();
	}

	[Fact]
	public void TutorialStepIsRecordedWithItsRewardAndTheWindowWaitingOnItOpens()
	{
		Lobby();

		GUIManager.instance.OpenWindow(WindowType.Expedetion);
		EngineLoop.Tick(0.03f);
		Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.Expedition + "\"", Server.Sent("CLEAR_TUTORIAL"));
		Assert.True(TutorialManager.instance.IsWaitServerRequest);
		Assert.False(GUIManager.instance.IsOpen(WindowType.Expedetion));

		Server.Reply("OnClearTutorial", "CLEAR_TUTORIAL", "{\"CMD\":\"CLEAR_TUTORIAL\",\"ERROR\":0,\"creature\":{\"crs_idx\":7}}");
		EngineLoop.Tick(0.03f);

		Assert.False(TutorialManager.instance.IsWaitServerRequest);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.Expedition));
		Assert.Equal(7, TutorialManager.instance.serverReward.creature.crs_idx);
		Assert.True(GUIManager.instance.IsOpen(WindowType.Expedetion));
		EngineLoop.Reset();
	}

	// The free gacha's equipment is added once, by the step's result; the EXP step's creature is
	// left for its directing to apply.
	[Fact]
	public void StepResultsAreAppliedOnceByTheTutorial()
	{
		Lobby();

		TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.ShopEquipGacha);
		EngineLoop.Tick(0.03f);
		Server.Reply("OnClearTutorial", "CLEAR_TUTORIAL", "{\"CMD\":\"CLEAR_TUTORIAL\",\"ERROR\":0,\"equipments\":[{\"equip_idx\":501,\"equip_code\":\"A\"}]}");

		Assert.Single(InventoryEquipmentManager.instance.items);
		Assert.Equal(501, InventoryEquipmentManager.instance.items[0].instanceId);
		EngineLoop.Reset();
	}

	[Fact]
	public void StartTutorialRunsItsFirstStepAfterLogin()
	{
		Lobby();
		EngineLoop.CreateSceneObject("EventPostGenerator");
		EngineLoop.CreateSceneObject("GameScheduler");
		EngineLoop.CreateSceneObject("GameRule");
		GameApp.instance.gameSceneType = GameSceneType.TITLE;
		GUIManager.instance.CreateGUI<TitleGUI>(WindowType.Title, GUIManager.instance.transform);
		InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new Protocols.CreatureInfo { crs_idx = 1, crs_code = "110101" }, LordType.Game));

		NetworkManager.instance.networkContentHelper.ProcessLogin();
		Assert.Equal(TutorialNumbering.StartTutorial, TutorialManager.instance.curTutorialState);
		Assert.True(TutorialManager.instance.IsLockPushButton);
		EngineLoop.Tick(0.03f);
		EngineLoop.Tick(0.03f);
		EngineLoop.Tick(0.03f);

		Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.StartTutorial + "\"", Server.Sent("CLEAR_TUTORIAL"));
		Assert.True(TutorialManager.instance.tutorialEventObj.GetComponentInChildren<GameEvent>().isCompleted);
		Assert.False(TutorialManager.instance.IsLockPushButton);
		EngineLoop.Reset();
	}
}
