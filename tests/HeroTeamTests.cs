/*
 * Drives hero screens of a logged-in lobby. Hero() builds the lobby through TutorialTests.Lobby
 * with hero 501 as the only hero. Each test opens a window from its lobby button or through
 * EventGenerator, presses its controls, checks the request the fake Server holds and answers it
 * with Server.Reply. The asserts then read both manager singletons (teams, soul gear, masteries,
 * costumes) and the labels or flags of open widgets, so the reply must be fed before those checks.
 * Stage clears set to unlock lobby buttons are undone in the finally blocks before Game.Reset.
 */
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
	/// <summary>
	/// Forwards to MailTests.Press, so these tests tap buttons the same way as the mail tests.
	/// </summary>
	static void Press(Component window, string button)
	{
		MailTests.Press(window, button);
	}

	[Fact]
	public void BattleMasteryPageListsTheTreeLearnsAndResets()
	{
		Hero();
		try
		{
			// the dungeon that opens the lord menu cleared, a battle point to spend
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101100" });
			LordUserManager.instance.lordData.battlePoint = 1;
			Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonLordMenu");
			LordMenuGUI menu = GUIManager.instance.GetWindow(WindowType.LordMenu) as LordMenuGUI;
			Assert.True(menu.isOpened);
			// closed before a mastery is shown, and opened again
			EngineLoop.Tick(0.03f);
			menu.OnCloseButtonsPressed();
			Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonLordMenu");
			Press(menu, "uiBattleMasteryButton");
			// a frame for the page's panels to start; the lobby's requests, unanswered here, report network errors: those messages are dropped
			EngineLoop.Tick(0.03f);
			MessageBoxManager.instance.Clear(GameSceneType.Lobby);
			// Single throws unless exactly one mastery icon exists, inactive ones included. The
			// icon's id 0x10301 is what the request later posts as the code "10301".
			LordMasteryIcon icon = menu.GetComponentsInChildren<LordMasteryIcon>(true).Single();
			Assert.Equal(0x10301, icon.data.originalMastery.lmasteryId);

			// the mastery's info panel learns, applies (asking first) and resets
			LordInfoMasteryInfoGUI info = Wire.Field<LordInfoMasteryInfoGUI>(menu, "uiMasteryInfo");
			UIEventListener.Get(icon.gameObject).onClick(icon.gameObject);
			// Upgrade reserves a level and apply asks first; only the OK sends OPEN_MASTERY.
			Wire.Press(info, "uiUpgradeButton");
			Wire.Press(info, "uiApplyButton");
			Wire.PressOK();
			Assert.Contains("\"open_code\":\"10301\"", Server.Sent("OPEN_MASTERY"));
			Assert.True(Server.Reply("OPEN_MASTERY", "{\"CMD\":\"OPEN_MASTERY\",\"ERROR\":0,\"lord_info\":{},\"mastery_info\":[{\"mastery_idx\":1,\"mastery_code\":\"10301\",\"now_grade_cnt\":1}]}"));
			Assert.Equal(1, icon.data.originalMastery.masteryLevel);
			Assert.Equal("Lv1", Wire.Field<UILabel>(icon, "uiLevel").text);
			// After the reply the icon shows Lv1, and the info panel shows the next level against
			// the maximum, Lv2/5.
			Assert.Equal("Lv2/5", Wire.Field<UILabel>(info, "uiLevelNext").text);

			// the reset, for gold, then the masteries asked again and the reset told
			LordUserManager.instance.lordUser.gold = 1000000;
			// The reset asks first. After its reply the client asks for the masteries again, and a
			// second OK closes the message telling of the reset.
			Wire.Press(info, "uiInitButton");
			Wire.PressOK();
			Assert.True(Server.Reply("RESET_MASTERY", "{\"CMD\":\"RESET_MASTERY\",\"ERROR\":0,\"lord_info\":{}}"));
			Assert.True(Server.Reply("GET_MY_MASTERY_INFO", "{\"CMD\":\"GET_MY_MASTERY_INFO\",\"ERROR\":0,\"masteries\":[{\"mastery_idx\":1,\"mastery_code\":\"10301\",\"now_grade_cnt\":0}]}"));
			Wire.PressOK();
			// Reserved level and labels all fall back: Lv0 and Lv1/5.
			Assert.Equal(0, icon.data.reservedLevel);
			Assert.Equal("Lv0", Wire.Field<UILabel>(icon, "uiLevel").text);
			Assert.Equal("Lv1/5", Wire.Field<UILabel>(info, "uiLevelNext").text);
		}
		finally
		{
			// Drops the stage clears set above so they do not carry into later tests.
			DungeonManager.instance.SetClearStageInfo(null);
			Game.Reset();
		}
	}

	// A logged-in lobby (the login's message closed) with a hero of the hero table (no. 501).
	static InventoryCreatureData Hero()
	{
		TutorialTests.Lobby();
		// Closes the message the login leaves open, so it does not sit over the windows the tests
		// tap.
		MessageBoxManager.instance.messageBox.CloseWindow();
		// Cleared first so hero 501 is the only hero, which Touch and the team asserts rely on.
		InventoryCreatureManager.instance.Clear();
		InventoryCreatureData hero = new InventoryCreatureData(new CreatureInfo { crs_idx = 501, crs_code = "130011", crs_level = 1, grade = 1 }, LordType.Game);
		InventoryCreatureManager.instance.AddItem(hero);
		return hero;
	}

	[Fact]
	public void SoulGearGradeUpShowsOnTheHeroWearingIt()
	{
		InventoryCreatureData hero = Hero();
		try
		{
			// the hero wears its soul gear (enchant 1), the material is there
			InventorySoulGearManager.instance.Clear();
			InventorySoulGearData gear = new InventorySoulGearData(new SoulGearInfo { sg_idx = 701, sg_code = "A01", crs_idx = 501, enchant_cnt = 1 });
			InventorySoulGearManager.instance.AddItem(gear);
			// The gear is both held by the hero and worn, and the asserts after the reply check
			// both.
			hero.AddRetentionSoulGear(gear);
			hero.SetSoulGear(gear);
			InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 801, item_code = "170001", item_count = 2 });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SoulGearGUI);
			SoulGearGUI window = GUIManager.instance.GetWindow(WindowType.SoulGearGUI) as SoulGearGUI;
			window.OpenWindow();
			window.SetCreatureSoulGear(hero);
			SoulGearListItem row = window.GetComponentInChildren<SoulGearListItem>(true);
			// Selecting the row picks the gear that the grade-up button acts on.
			UIEventListener.Get(row.gameObject).onClick(row.gameObject);

			Press(window, "uiGradeUpButton");
			Assert.Contains("\"sg_idx\":701", Server.Sent("SOULGEAR_ENCHANT"));
			// The reply raises the enchant to 2 and leaves one of the two materials.
			Assert.True(Server.Reply("SOULGEAR_ENCHANT", "{\"CMD\":\"SOULGEAR_ENCHANT\",\"ERROR\":0,\"is_win\":true,\"lord_info\":{},\"soulgear\":{\"sg_idx\":701,\"sg_code\":\"A01\",\"crs_idx\":501,\"enchant_cnt\":2},\"item_list\":[{\"item_idx\":801,\"item_code\":\"170001\",\"item_count\":1}]}"));
			Assert.Equal(2, hero.GetActiveSoulGear(SoulGearParts.Weapon).enchantCount);
			// The hero's held gear and the inventory entry 701 must be one object after the reply,
			// so neither keeps the enchant-1 copy.
			Assert.Same(InventorySoulGearManager.instance.GetItem(701L), hero.retentionSoulGear[0]);
		}
		finally
		{
			Game.Reset();
		}
	}

	[Fact]
	public void GeneCulturesNewHeroShowsItsRewardPopup()
	{
		Hero();
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
			GUIManager.instance.OpenWindow(WindowType.LaboratoryGUI);
			// the culture button's request
			NetworkManager.instance.SendGeneCulture("C0001", 0x130011);
			Assert.True(Server.Reply("REQ_TRANSFORM_GENE", "{\"CMD\":\"REQ_TRANSFORM_GENE\",\"ERROR\":0,\"lab_info\":{\"left_time\":0},\"reward_creature\":{\"crs_idx\":502,\"crs_code\":\"130012\",\"crs_level\":1,\"grade\":1}}"));
			Assert.True(GUIManager.instance.IsOpen(WindowType.RewardPopup));
			Assert.True(GUIManager.instance.IsOpen(WindowType.RewardRecruitPopup));
			Assert.Equal("hero", Wire.Field<UILabel>(GUIManager.instance.GetWindow(WindowType.RewardRecruitPopup), "uiCreatureName").text);
		}
		finally
		{
			Game.Reset();
		}
	}

	static void Touch(Component window, long heroIdx)
	{
		// First throws if no portrait, inactive ones included, holds a hero with that instance id.
		// Tapping a team member's portrait takes it out of the team.
		PortraitIconBase icon = window.GetComponentsInChildren<PortraitIconBase>(true).First(p => p.curItem != null && p.curItem.instanceId == heroIdx);
		UIEventListener.Get(icon.gameObject).onClick(icon.gameObject);
	}

	// A second hero (502); the saved first team holds both; the team tutorials done.
	static void TwoHeroTeam()
	{
		InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new CreatureInfo { crs_idx = 502, crs_code = "130012", crs_level = 1, grade = 1 }, LordType.Game));
		// Team 0, slots 0 and 1.
		AttackTeamManager.instance.SetMember(0, 0, 501);
		AttackTeamManager.instance.SetMember(0, 1, 502);
		TutorialManager.instance.SetTutorialClear(TutorialNumbering.SetPartyAlfredo);
		TutorialManager.instance.SetTutorialClear(TutorialNumbering.SetPartySraca);
	}

	[Fact]
	public void TeamSetupShowsTheSavedTeamAndSavesAChangedOne()
	{
		Hero();
		try
		{
			TwoHeroTeam();
			// the dungeon that opens the team setup cleared
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101130" });
			Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonCreatureInfo");
			Press(GUIManager.instance.GetWindow(WindowType.InventoryCreature), "uiSetAttackTeam");
			InventoryAttackTeamGUI setup = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
			Assert.True(setup.isOpened);
			// A frame lets the setup load the saved team before its members are read.
			EngineLoop.Tick(0.03f);
			AttackTeamListGUIInInventory team = Wire.Field<AttackTeamListGUIInInventory>(setup, "uiAttackTeamList");
			Assert.Equal(501, team.GetMemberID(0));
			Assert.Equal(502, team.GetMemberID(1));

			// hero 501 taken out
			Touch(setup, 501);
			Press(team, "uiOKButton");
			// Taking 501 out leaves its slot at -1 instead of moving 502 forward. The post starts
			// with -1, 502, and the manager keeps the same order.
			Assert.Contains("\"attack_teams\":[-1,502,", Server.Sent("SET_ATTACK_TEAM"));
			Assert.True(Server.Reply("SET_ATTACK_TEAM", "{\"CMD\":\"SET_ATTACK_TEAM\",\"ERROR\":0}"));
			Assert.Equal(-1, AttackTeamManager.instance.GetMember(0, 0));
			Assert.Equal(502, AttackTeamManager.instance.GetMember(0, 1));
		}
		finally
		{
			DungeonManager.instance.SetClearStageInfo(null);
			TutorialManager.instance.UITutorialClearInfomation();
			AttackTeamManager.instance.Clear();
			Game.Reset();
		}
	}

	[Fact]
	public void DungeonDetailShowsTheTeamChangedInItsSetup()
	{
		Hero();
		try
		{
			TwoHeroTeam();
			DungeonManager.instance.SetCurrentRegion(0xA2);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA2010);
			DungeonDetailAttackTeamGUI team = (GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI).uiNormalDungeonInfo.uiAttackTeam;
			UILabel power = Wire.Field<UILabel>(team, "uiCombatPower");
			// The power text with both heroes is kept, to compare with the detail's text after the
			// team changes.
			string bothPower = power.text;
			Wire.Press(team, "uiTeamSetButton");
			InventoryAttackTeamGUI setup = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
			// a frame for the setup to load the team; the lobby's daily update, unanswered here, reports its network error
			EngineLoop.Tick(0.03f);
			// Closed so the message box does not cover the setup's portraits and buttons.
			MessageBoxManager.instance.messageBox.CloseWindow();

			// hero 501 out and the team saved, then back: the detail shows the team of hero 502 alone
			Touch(setup, 501);
			Press(Wire.Field<AttackTeamListGUIInInventory>(setup, "uiAttackTeamList"), "uiOKButton");
			Assert.True(Server.Reply("SET_ATTACK_TEAM", "{\"CMD\":\"SET_ATTACK_TEAM\",\"ERROR\":0}"));
			Press(setup, "uiBackButton");
			Assert.False(setup.isOpened);
			Assert.NotEqual(bothPower, power.text);
		}
		finally
		{
			TutorialManager.instance.UITutorialClearInfomation();
			AttackTeamManager.instance.Clear();
			Game.Reset();
		}
	}

	[Fact]
	public void RegisteredPVPTeamIsKeptAndThePVPWindowComesBackFromItsSetup()
	{
		Hero();
		try
		{
			// four heroes, all in the PVP team
			for (int i = 1; i < 4; i++)
				InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new CreatureInfo { crs_idx = 501 + i, crs_code = "130012", crs_level = 1, grade = 1 }, LordType.Game));
			for (int i = 0; i < 4; i++)
				PVPManager.instance.myPVPTeam.SetMember(0, i, 501 + i);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVP);
			GUIManager.instance.OpenWindow(WindowType.PVP);
			PVPGUI pvp = GUIManager.instance.GetWindow(WindowType.PVP) as PVPGUI;
			Press(pvp, "uiComposePVPTeamButton");
			// The PVP window is hidden while its team setup is open and must be active again once
			// the setup closes.
			Assert.False(pvp.gameObject.activeSelf);
			InventoryAttackTeamGUI setup = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
			AttackTeamListGUIInInventory team = Wire.Field<AttackTeamListGUIInInventory>(setup, "uiAttackTeamList");
			Assert.Equal(504, team.GetMemberID(3));

			// hero 501 out, then back with the change saved
			Touch(setup, 501);
			Press(setup, "uiBackButton");
			// Going back with a changed PVP team asks whether to save. The OK registers the team
			// with 501's slot at -1 and the others in place.
			Wire.PressOK();
			Assert.Contains("\"pvp_attack_teams\":[-1,502,503,504]", Server.Sent("REQ_REGISTER_PVP"));
			Assert.True(Server.Reply("REQ_REGISTER_PVP", "{\"CMD\":\"REQ_REGISTER_PVP\",\"ERROR\":0}"));
			Assert.Equal(-1, PVPManager.instance.myPVPTeam.GetMember(0, 0));
			Assert.False(setup.isOpened);
			Assert.True(pvp.gameObject.activeSelf);
		}
		finally
		{
			// Clears the PVP team set above so it does not reach later tests.
			PVPManager.instance.myPVPTeam.Clear();
			Game.Reset();
		}
	}

	[Fact]
	public void CostumeWindowOpensFromHeroInfoAndPutsTheCostumeOn()
	{
		InventoryCreatureData hero = Hero();
		try
		{
			// the hero's costume owned; the dungeon that opens the shop cleared
			InventoryCostumeManager.instance.Clear();
			InventoryCostumeManager.instance.AddItem(new InventoryCostumeData(new CostumeInfo { costume_idx = 901, costume_code = "1301" }));
			// Refreshes the costume list so the owned costume has a row before the window opens.
			InventoryCostumeManager.instance.UpdateGUIList();
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101030" });
			Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonCreatureInfo");
			Touch(GUIManager.instance.GetWindow(WindowType.InventoryCreature), 501);
			Press(GUIManager.instance.GetWindow(WindowType.HeroInfo), "uiCostumeButton");
			CostumeGUI costume = GUIManager.instance.GetWindow(WindowType.CostumeGUI) as CostumeGUI;
			Assert.True(costume.isOpened);
			Assert.Same(hero, costume.invenCreature);

			// The first active row is the owned costume 901.
			CostumeListItem row = costume.GetComponentsInChildren<CostumeListItem>(true).First(r => r.gameObject.activeSelf);
			// its put-on button (the third of the row's buttons)
			GameObject putOn = Wire.Field<TypesOnOff>(row, "buttons")[2];
			UIEventListener.Get(putOn).onClick(putOn);
			// The put-on press posts the costume together with the hero it goes on.
			Assert.Contains("\"costume_idx\":901,\"crs_idx\":501", Server.Sent("SET_COSTUME"));
			Assert.True(Server.Reply("SET_COSTUME", "{\"CMD\":\"SET_COSTUME\",\"ERROR\":0,\"set_costume\":{\"costume_idx\":901,\"costume_code\":\"1301\",\"crs_idx\":501}}"));
			// the hero wears it, and its row shows it dressed (the fourth button) and selected
			Assert.Equal(901, hero.costume.instanceId);
			Assert.Equal(3, Wire.Field<TypesOnOff>(row, "buttons").currentIndex);
			Assert.True(Wire.Field<GameObject>(row, "selectImageGameObject").activeSelf);
		}
		finally
		{
			DungeonManager.instance.SetClearStageInfo(null);
			Game.Reset();
		}
	}
}
