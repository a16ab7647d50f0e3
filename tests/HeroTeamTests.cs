using System.Linq;
using UnityEngine;
using Xunit;
using Protocols;

/// <summary>
/// Heroes from the lobby: the lord's battle mastery, soul gear grade-up, gene culture reward, the
/// attack and PVP team setups and the costume window.
/// </summary>
public class HeroTeamTests
{
	static void Press(Component window, string button)
	{
		MailTests.Press(window, button);
	}

	[Fact]
	public void BattleMasteryPageListsTheTreeLearnsAndResets()
	{
		TutorialTests.Lobby();
		try
		{
			// the login's message closed; the dungeon that opens the lord menu cleared, a battle point to spend
			MessageBoxManager.instance.messageBox.CloseWindow();
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101100" });
			LordUserManager.instance.lordData.battlePoint = 1;
			Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonLordMenu");
			LordMenuGUI menu = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
			Assert.True(menu.isOpened);
			Press(menu, "uiBattleMasteryButton");
			LordMasteryIcon icon = menu.GetComponentsInChildren<LordMasteryIcon>(true).Single();
			Assert.Equal(0x10301, icon.data.originalMastery.lmasteryId);

			UIEventListener.Get(icon.gameObject).onClick(icon.gameObject);
			Press(menu, "uiLearnButton");
			Press(menu, "uiDecideButton");
			Assert.Contains("\"open_code\":\"10301\"", Server.Sent("OPEN_MASTERY"));
			Assert.True(Server.Reply("OPEN_MASTERY", "{\"CMD\":\"OPEN_MASTERY\",\"ERROR\":0,\"lord_info\":{},\"mastery_info\":[{\"mastery_idx\":1,\"mastery_code\":\"10301\",\"now_grade_cnt\":1}]}"));
			Assert.Equal(1, icon.data.originalMastery.masteryLevel);

			// the reset, for gold, then the masteries asked again
			LordUserManager.instance.lordUser.gold = 1000000;
			LordMasteryUpgradeController.instance.RequestInitMastery();
			Wire.PressOK();
			Assert.True(Server.Reply("RESET_MASTERY", "{\"CMD\":\"RESET_MASTERY\",\"ERROR\":0,\"lord_info\":{}}"));
			Assert.True(Server.Reply("GET_MY_MASTERY_INFO", "{\"CMD\":\"GET_MY_MASTERY_INFO\",\"ERROR\":0,\"masteries\":[{\"mastery_idx\":1,\"mastery_code\":\"10301\",\"now_grade_cnt\":0}]}"));
			Assert.Equal(0, icon.data.reservedLevel);
		}
		finally
		{
			Game.Reset();
		}
	}
}
