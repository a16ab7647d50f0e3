using UnityEngine;
using Xunit;

public class TutorialTests
{
	// The game scene at the title, as GameApp starts it. The main lobby's own window is another
	// job; a blank window stands for it.
	internal static void GameScene()
	{
		Game.Reset();
		Server.Listen();
		NetworkManager.instance.Clear();
		foreach (string start in new[] { "PacketLockManager", "GUIManager", "GameRule", "GameScheduler", "EventPostGenerator" })
			EngineLoop.CreateSceneObject(start);
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		GUIManager.instance.RegisterGUI(WindowType.MainLobby, new GameObject("MainLobby").AddComponent<WindowGUI>());
		TutorialManager.instance.UITutorialClearInfomation();
		TutorialManager.instance.InitTutorialManager();
		TutorialManager.instance.InitRequestWaitServer();
		InventoryEquipmentManager.instance.Clear();
	}

	internal static void Lobby()
	{
		GameScene();
		GameApp.instance.EnterLobby();
	}

	[Fact]
	public void TutorialStepIsRecordedWithItsRewardAndTheWindowWaitingOnItOpens()
	{
		Lobby();

		GUIManager.instance.OpenWindow(WindowType.Expedetion);
		Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.Expedition + "\"", Server.Sent("CLEAR_TUTORIAL"));
		Assert.True(TutorialManager.instance.IsWaitServerRequest);
		Assert.False(GUIManager.instance.IsOpen(WindowType.Expedetion));

		Assert.True(Server.Reply("CLEAR_TUTORIAL", "{\"ERROR\":0,\"creature\":{\"crs_idx\":7}}"));
		EngineLoop.Tick(0.03f);

		Assert.False(TutorialManager.instance.IsWaitServerRequest);
		Assert.True(TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.Expedition));
		Assert.Equal(7, TutorialManager.instance.serverReward.creature.crs_idx);
		Assert.True(GUIManager.instance.IsOpen(WindowType.Expedetion));
		Game.Reset();
	}

	// The free gacha's equipment is added once, by the step's result; the EXP step's creature is
	// left for its directing to apply.
	[Fact]
	public void StepResultsAreAppliedOnceByTheTutorial()
	{
		Lobby();

		TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.ShopEquipGacha);
		Assert.True(Server.Reply("CLEAR_TUTORIAL", "{\"ERROR\":0,\"equipments\":[{\"equip_idx\":501,\"equip_code\":\"A\"}]}"));

		Assert.Single(InventoryEquipmentManager.instance.items);
		Assert.Equal(501, InventoryEquipmentManager.instance.items[0].instanceId);
		Game.Reset();
	}

	[Fact]
	public void StartTutorialRunsItsFirstStepAfterLogin()
	{
		GameScene();
		InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new Protocols.CreatureInfo { crs_idx = 1, crs_code = "110011" }, LordType.Game));

		NetworkManager.instance.networkContentHelper.ProcessLogin();
		Assert.Equal(TutorialNumbering.StartTutorial, TutorialManager.instance.curTutorialState);
		Assert.True(TutorialManager.instance.IsLockPushButton);
		EngineLoop.Tick(0.03f);
		EngineLoop.Tick(0.03f);
		EngineLoop.Tick(0.03f);

		Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.StartTutorial + "\"", Server.Sent("CLEAR_TUTORIAL"));
		Assert.True(TutorialManager.instance.tutorialEventObj.GetComponentInChildren<GameEvent>().isCompleted);
		Assert.False(TutorialManager.instance.IsLockPushButton);
		Game.Reset();
	}
}
