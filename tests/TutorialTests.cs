using System.IO;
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

	// The tutorial's record and state outlive the scene: the next test starts without them.
	internal static void End()
	{
		ClearTutorial();
		Game.Reset();
	}

	[Fact]
	public void TutorialStepIsRecordedWithItsRewardAndTheWindowWaitingOnItOpens()
	{
		Lobby();
		try
		{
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
		}
		finally
		{
			End();
		}
	}

	// The free gacha's equipment is added once, by the step's result.
	[Fact]
	public void StepResultsAreAppliedOnceByTheTutorial()
	{
		Lobby();
		try
		{
			TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.ShopEquipGacha);
			Assert.True(Server.Reply("CLEAR_TUTORIAL", "{\"ERROR\":0,\"equipments\":[{\"equip_idx\":501,\"equip_code\":\"A\"}]}"));

			Assert.Single(InventoryEquipmentManager.instance.items);
			Assert.Equal(501, InventoryEquipmentManager.instance.items[0].instanceId);
		}
		finally
		{
			InventoryEquipmentManager.instance.Clear();
			End();
		}
	}

	// The extract step's equipment is shown and joins the inventory once: the weekly honor refresh,
	// raising the same event, adds nothing.
	[Fact]
	public void ExtractStepShowsItsEquipmentAndAddsItOnce()
	{
		Lobby();
		try
		{
			TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.EquipExtract);
			Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.EquipExtract + "\"", Server.Sent("CLEAR_TUTORIAL"));
			Assert.True(Server.Reply("CLEAR_TUTORIAL", "{\"ERROR\":0,\"equipments\":[{\"equip_idx\":601,\"equip_code\":\"E01\"}]}"));
			EventGenerator.instance.UpdateEquipExtractPopup(LimitCountEvent.UpdateHonorOnWeek, -1L);

			Assert.Single(InventoryEquipmentManager.instance.items);
			Assert.Equal(601, InventoryEquipmentManager.instance.items[0].instanceId);
			Assert.True(GUIManager.instance.IsOpen(WindowType.EquipmenInfoPopup));
		}
		finally
		{
			InventoryEquipmentManager.instance.Clear();
			End();
		}
	}

	// The start tutorial's script, a text asset of the data folder, is there for this test only: one
	// event whose first step lets the buttons be pressed (11: all active).
	[Fact]
	public void StartTutorialRunsItsFirstStepAfterLogin()
	{
		string script = Path.Combine(Application.dataPath, "data", "TutorialEvent", "StartGameTutorial.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(script));
		File.WriteAllLines(script, new[] { "TutorialEmptyTrigger", "TutorialButtonEventAction|0|11" });
		Game.StartAtTitle();
		try
		{
			ClearTutorial();
			Game.LogIn();
			EngineLoop.Tick(0.03f);
			EngineLoop.Tick(0.03f);

			Assert.Equal(TutorialNumbering.StartTutorial, TutorialManager.instance.curTutorialState);
			Assert.Contains("\"tutorial_code\":\"" + (int)TutorialNumbering.StartTutorial + "\"", Server.Sent("CLEAR_TUTORIAL"));
			Assert.True(TutorialManager.instance.tutorialEventObj.GetComponentInChildren<GameEvent>().isCompleted);
			Assert.False(TutorialManager.instance.IsLockPushButton);
		}
		finally
		{
			File.Delete(script);
			Resources.UnloadAsset(Resources.Load<TextAsset>(LoadGameEvent.TutorialEventPath + TutorialFileList.StartGameTutorial));
			End();
		}
	}
}
