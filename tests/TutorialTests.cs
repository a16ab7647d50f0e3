using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void ClearTutorial()
	{
		TutorialManager.instance.UITutorialClearInfomation();
		TutorialManager.instance.InitTutorialManager();
		TutorialManager.instance.InitRequestWaitServer();
	}

	// A lord logged in to the lobby, with no tutorial running.
	internal static void Lobby()
	{
		Game.StartAtTitle();
		Game.LogIn();
		ClearTutorial();
		InventoryEquipmentManager.instance.Clear();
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
		Game.StartAtTitle();
		ClearTutorial();
		Game.LogIn();
		EngineLoop.Tick(0.03f);
		EngineLoop.Tick(0.03f);

		Assert.Equal(TutorialNumbering.StartTutorial, TutorialManager.instance.curTutorialState);
		Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.StartTutorial + "\"", Server.Sent("CLEAR_TUTORIAL"));
		Assert.True(TutorialManager.instance.tutorialEventObj.GetComponentInChildren<GameEvent>().isCompleted);
		Assert.False(TutorialManager.instance.IsLockPushButton);
		Game.Reset();
	}
}
