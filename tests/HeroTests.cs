/*
 * Drives the hero info window and its pages through a scripted lobby. Lobby resets the game, has
 * the Server helper listen, builds the scene managers and puts one hero in the creature inventory.
 * Each test then opens a page, presses its buttons, checks the JSON sent, answers it with
 * Server.Reply and checks the state after. Private fields and handlers are reached by reflection
 * through Page and GetMethod, so a renamed field fails at run time, not at build. A failed
 * assertion skips a test's closing Game.Reset, so the reset at the start of Lobby is what keeps
 * leftovers out of the next test.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using Protocols;

public class HeroTests
{
	/// <summary>
	/// Server-side index of the test hero; the asserts expect 501 back as origin_idx and crs_idx in
	/// the JSON sent and replied.
	/// </summary>
	const long HeroIdx = 501;

	/// <summary>
	/// Builds a lobby without a real log-in. The managers are created first and one tick runs, then
	/// the scene event and a second tick build the lobby's window sets. The creature inventory is
	/// emptied before the hero is added, so this hero is the only one in it. Returns the same
	/// object passed to AddItem, so tests can compare it by reference.
	/// </summary>
	static InventoryCreatureData Lobby()
	{
		Game.Reset();
		Server.Listen();
		EngineLoop.CreateSceneObject("PacketLockManager");
		foreach (string className in new[] { "GameRule", "GUIManager", "SystemPrefabCreator", "GUIMovieManager", "GameScheduler", "EventPostGenerator", "GameApp" })
			EngineLoop.CreateSceneObject(className);
		EngineLoop.Tick(0.03f);
		// the lobby's window sets, as the log-in builds them (the lobby window itself is not opened)
		GameApp.instance.gameSceneType = GameSceneType.Lobby;
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LoginToLobby);
		EngineLoop.Tick(0.03f);
		// Emptied so no creature from an earlier setup sits beside the hero.
		InventoryCreatureManager.instance.Clear();
		CreatureInfo info = new CreatureInfo();
		info.crs_idx = HeroIdx;
		info.crs_code = "130011";
		info.crs_level = 1;
		info.grade = 1;
		// an open first slot and a locked second one
		info.potentials = new List<PotentialInfo>
		{
			new PotentialInfo { idx = 9001, pt_no = 1, pt_code = 1, pt_phase = 1 },
			new PotentialInfo { idx = 9002, pt_no = 2, pt_code = 0, pt_phase = 0 },
		};
		InventoryCreatureData hero = new InventoryCreatureData(info, LordType.Game);
		InventoryCreatureManager.instance.AddItem(hero);
		return hero;
	}

	/// <summary>
	/// Creates the hero info window through the event generator, then sets its back target to the
	/// creature inventory before opening it, and finally passes in the hero and menu. The menu
	/// decides which page the tests find open. The as cast yields null if the window is not a
	/// HeroInfoMenuGUI, and the next call then throws.
	/// </summary>
	static HeroInfoMenuGUI OpenHeroInfo(InventoryCreatureData hero, HeroMenuType menu)
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
		HeroInfoMenuGUI window = GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
		window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
		window.OpenWindow();
		window.OnSelectItemAtInvenData(hero, menu);
		return window;
	}

	/// <summary>
	/// Calls the onClick delegate that UIEventListener holds for the button's game object, with
	/// that object as the argument; it throws if no handler is attached.
	/// </summary>
	static void Press(Component button)
	{
		UIEventListener.Get(button.gameObject).onClick(button.gameObject);
	}

	/// <summary>
	/// Reads a non-public instance field by name and casts it with as. A wrong type gives null, and
	/// a misspelt name makes GetField return null so that GetValue throws.
	/// </summary>
	static T Page<T>(object window, string field) where T : class
	{
		return window.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window) as T;
	}

	/// <summary>
	/// The window opens on the page of the menu it was given, and each menu button shows its own
	/// page and hides the one before.
	/// </summary>
	[Fact]
	public void HeroInfoOpensThePageOfTheChosenMenu()
	{
		InventoryCreatureData hero = Lobby();
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.DetailStat);
		Assert.True(window.isOpened);
		WindowGUI detail = Page<WindowGUI>(window, "uiMenuDetailInfo");
		Assert.True(detail.isOpened);
		Assert.False(window.uiMenuPotentailUP.isOpened);
		// the window's menu buttons, one per menu in its order
		SpriteOnOff[] menus = Page<SpriteOnOff[]>(window, "uiMenuButtons");

		// Casting the enum to int as the index relies on HeroMenuType's values starting at zero
		// and counting up without gaps.
		Press(menus[(int)HeroMenuType.Potential]);
		Assert.False(detail.isOpened);
		Assert.True(window.uiMenuPotentailUP.isOpened);
		// The potential page is handed the very hero object that went into the inventory.
		Assert.Same(hero, window.uiMenuPotentailUP.invenCreatureData);

		Press(menus[(int)HeroMenuType.Rebirth]);
		Assert.True(Page<WindowGUI>(window, "uiMenuRebirth").isOpened);
		Assert.False(window.uiMenuPotentailUP.isOpened);

		Press(menus[(int)HeroMenuType.LevelUP]);
		// The level-up page is a plain GameObject, so whether it shows is read from activeSelf
		// rather than isOpened.
		Assert.True(Page<GameObject>(window, "uiMenuLevelUP").activeSelf);
		Assert.False(Page<WindowGUI>(window, "uiMenuRebirth").isOpened);
		Game.Reset();
	}

	/// <summary>
	/// The potential page with the result popup's ten result columns.
	/// </summary>
	static HeroInfoPotentialUPGUI PotentialPage(InventoryCreatureData hero)
	{
		// Opens straight on the potential page and selects 9001, the open first slot built in
		// Lobby, so the remodel buttons act on it.
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.Potential);
		HeroInfoPotentialUPGUI page = window.uiMenuPotentailUP;
		page.OnPotentialSelect(9001);
		return page;
	}

	/// <summary>
	/// Asserts that the result popup is open and returns its private currentEventType. The value
	/// comes back boxed, and Assert.Equal compares it by value with the expected
	/// PotentialPopupEventType.
	/// </summary>
	static object ResultShown(HeroInfoPotentialUPGUI page)
	{
		WindowGUI result = Page<WindowGUI>(page, "uiResultPopup");
		Assert.True(result.isOpened);
		return result.GetType().GetField("currentEventType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result);
	}

	/// <summary>
	/// Walks a single remodel, its rollback, a ten-fold remodel and keeping the old potential,
	/// checking the request fields and the hero's first potential after each reply.
	/// </summary>
	[Fact]
	public void PotentialRemodelShowsItsOneOrTenResultsAndGoesBack()
	{
		InventoryCreatureData hero = Lobby();
		HeroInfoPotentialUPGUI page = PotentialPage(hero);

		Press(Page<UIButton>(page, "uiRenovateButton"));
		// The request names the hero by its index 501 and the selected slot as potential_idx.
		Assert.Contains("\"origin_idx\":501", Server.Sent("GRADEUP_CREATURE"));
		Assert.Contains("\"potential_idx\":9001", Server.Sent("GRADEUP_CREATURE"));
		// The reply moves pt_code from 1 to 2, which the asserts below expect as the single-result
		// popup and a dataID of 2 on the hero's first potential.
		Assert.True(Server.Reply("GRADEUP_CREATURE", "{\"CMD\":\"GRADEUP_CREATURE\",\"ERROR\":0,\"potential_info\":{\"idx\":9001,\"pt_no\":1,\"pt_code\":2,\"pt_phase\":1}}"));
		Assert.Equal(PotentialPopupEventType.ResultGrade1Show, ResultShown(page));
		Assert.Equal(2, hero.potentials[0].dataID);
		// Closed by hand, so the later ResultShown check proves the ten-fold reply opened it
		// again.
		Page<WindowGUI>(page, "uiResultPopup").CloseWindow();

		// back to the potential before
		Press(Page<UIButton>(page, "uiBackToBeforeButton"));
		// Rollback sends the slot as rollback_idx, and the reply's pt_code 1 is expected to put
		// dataID back to 1.
		Assert.Contains("\"rollback_idx\":9001", Server.Sent("ROLLBACK_GRADEUP_CREATURE"));
		Assert.True(Server.Reply("ROLLBACK_GRADEUP_CREATURE", "{\"CMD\":\"ROLLBACK_GRADEUP_CREATURE\",\"ERROR\":0,\"potential\":{\"idx\":9001,\"pt_no\":1,\"pt_code\":1,\"pt_phase\":1}}"));
		Assert.Equal(1, hero.potentials[0].dataID);

		Press(Page<UIButton>(page, "uiRenovate10Button"));
		Assert.Contains("\"potential_idx\":9001", Server.Sent("GRADEUP_MULTI_CREATURE"));
		// This reply carries idx 77 with pt_code1 and pt_code10. The test expects it to open the
		// ten-result popup and fill ten after-combat-power entries in the result container.
		Assert.True(Server.Reply("GRADEUP_MULTI_CREATURE", "{\"CMD\":\"GRADEUP_MULTI_CREATURE\",\"ERROR\":0,\"potential_info\":{\"idx\":77,\"crs_idx\":501,\"pt_no\":1,\"pt_phase\":1,\"pt_code1\":3,\"pt_code10\":4}}"));
		Assert.Equal(PotentialPopupEventType.ResultGrade10Show, ResultShown(page));
		Assert.Equal(10, ItemTransfromResultContainer.instance.creatureUpgradeResult.afterCombatPower.Count);

		// keeping the potential before: no pick is sent, and the reply lifts the input blocker and closes the popup
		Press(Page<SpriteOnOff>(Page<WindowGUI>(page, "uiResultPopup"), "uiButtonSelectBefore"));
		// The input blocker is checked between the send and the reply, so it must stay up exactly
		// while this request waits.
		Assert.Contains("\"selected_num\":-1", Server.Sent("SELLECT_GRADEUP_MULTI_CREATURE"));
		Assert.True(GUIManager.instance.IsOpen(WindowType.InputBreaker));
		Assert.True(Server.Reply("SELLECT_GRADEUP_MULTI_CREATURE", "{\"CMD\":\"SELLECT_GRADEUP_MULTI_CREATURE\",\"ERROR\":0,\"potential_info\":{\"idx\":9001,\"pt_no\":1,\"pt_code\":1,\"pt_phase\":1}}"));
		Assert.False(GUIManager.instance.IsOpen(WindowType.InputBreaker));
		Assert.False(Page<WindowGUI>(page, "uiResultPopup").isOpened);
		Game.Reset();
	}

	/// <summary>
	/// A locked slot (pt_code 0, pt_phase 0) is refused by the remodel button. It opens only after
	/// the message box's OK is pressed, with the unlock request naming slot 9002.
	/// </summary>
	[Fact]
	public void LockedPotentialSlotOpensOnThePlayersWord()
	{
		InventoryCreatureData hero = Lobby();
		HeroInfoPotentialUPGUI page = PotentialPage(hero);
		// Selecting 9002 after PotentialPage picked 9001 moves the page onto the locked second
		// slot.
		page.OnPotentialSelect(9002);

		// a locked slot is not remodelled
		Press(Page<UIButton>(page, "uiRenovateButton"));
		// A null from Server.Sent is taken as no request of that command having gone out.
		Assert.Null(Server.Sent("GRADEUP_CREATURE"));

		// touching the selected locked slot asks to open it
		SpriteOnOff slot = Page<SpriteOnOff[]>(page, "uiPotentialSlots")[1];
		// The slot handler is non-public and takes the pressed GameObject, so it is invoked by
		// reflection with the slot's object.
		typeof(HeroInfoPotentialUPGUI).GetMethod("OnPotentialSlotPressed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { slot.gameObject });
		MessageBoxGUI box = MessageBoxManager.instance.messageBox;
		Assert.True(box.isOpened);
		// Opening the box alone sends nothing; the request waits for the OK.
		Assert.Null(Server.Sent("UNLOCK_POTENTIAL"));
		// The OK button is found by name among all the box's buttons, inactive ones included. If
		// none is named uiOKButton, nothing is pressed and the next assert fails.
		foreach (UIButton button in box.GetComponentsInChildren<UIButton>(true))
		{
			if (button.name == "uiOKButton")
				Press(button);
		}

		Assert.Contains("\"potential_idx\":9002", Server.Sent("UNLOCK_POTENTIAL"));
		Assert.True(Server.Reply("UNLOCK_POTENTIAL", "{\"CMD\":\"UNLOCK_POTENTIAL\",\"ERROR\":0,\"left_manastone\":5,\"potential\":{\"idx\":9002,\"pt_no\":2,\"pt_code\":1,\"pt_phase\":1}}"));
		// The reply's pt_phase 1 is expected as the second slot's potentialPhase.
		Assert.Equal(1, hero.potentials[1].potentialPhase);
		// the success alarm
		Assert.True(box.isOpened);
		Game.Reset();
	}

	/// <summary>
	/// The EXP compose button hands off to the monster inventory with the hero as the compose
	/// target. Choosing monster 601 and pressing OK returns to the hero window and sends 601 as
	/// material, and the reply removes it.
	/// </summary>
	[Fact]
	public void EXPComposeSendsTheChosenMonstersAndUsesThemUp()
	{
		InventoryCreatureData hero = Lobby();
		InventoryMonsterManager.instance.Clear();
		// Monster 601 is the only item in the emptied monster inventory, so it is the one selected
		// below.
		InventoryMonsterManager.instance.AddItem(new InventoryMonsterData(CreatureDataManager.GetData(0x130012), 601, 1));
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.LevelUP);

		Press(Page<UIButton>(window, "uiEXPComposeButton"));
		InventoryMonsterGUI inventory = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		Assert.True(inventory.isOpened);
		// The hero window stays closed while the inventory is open and is expected open again
		// after OK.
		Assert.False(window.isOpened);
		Assert.Same(hero, inventory.expComposeCreature);

		typeof(InventoryBaseGUI).GetMethod("OnSelectItemProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(inventory, new object[] { 601L, true });
		Press(Page<UIButton>(inventory, "uiOKSellButton"));
		Assert.True(window.isOpened);
		Assert.Contains("\"stuff_idx_list\":[601]", Server.Sent("SUMEXP_CREATURE"));

		// The reply's s_result 2 is expected as ResultType.Great, and crs_level going from 1 to 2
		// as one gained level.
		Assert.True(Server.Reply("SUMEXP_CREATURE", "{\"CMD\":\"SUMEXP_CREATURE\",\"ERROR\":0,\"s_result\":2,\"left_gold\":10,\"creature\":{\"crs_idx\":501,\"crs_code\":\"130011\",\"crs_level\":2,\"grade\":1,\"experience\":150}}"));
		Assert.Null(InventoryMonsterManager.instance.GetItem(601L));
		// The hero stays in the creature inventory after its material is used up.
		Assert.NotNull(InventoryCreatureManager.instance.GetItem(HeroIdx));
		CreatureEXPResult result = ItemTransfromResultContainer.instance.creatureEXPResult;
		Assert.Equal(ResultType.Great, result.resultType);
		Assert.Equal(1, result.gainedLevel);
		Game.Reset();
	}

	/// <summary>
	/// The skill level-up button sends a request only once the gene count reaches the cost. Its
	/// reply sets the skill's base level and the gene count.
	/// </summary>
	[Fact]
	public void SkillLevelsUpOnlyWithTheGenesItNeeds()
	{
		InventoryCreatureData hero = Lobby();
		// The gene is keyed by the creature ID that GameRule derives from the hero's data ID, and
		// its code is sent as that ID in upper-case hex.
		int geneID = GameRule.GetCreatureID(hero.dataId);
		// Emptied so the only gene is the one whose count the test sets.
		GeneDataManager.instance.Clear();
		GeneData gene = new GeneData(geneID, 10);
		GeneDataManager.instance.geneContainer.Add(gene);
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.SkillInfo);
		Assert.True(Page<GameObject>(window, "uiMenuSkillInfo").activeSelf);
		MethodInfo press = typeof(HeroInfoMenuGUI).GetMethod("OnSkillLevelUpButtonPressed", BindingFlags.Instance | BindingFlags.NonPublic);
		GameObject button = Page<UIButton[]>(window, "uiSkillLevelUpButtons")[0].gameObject;

		// the skill table asks 10 genes for level 2
		gene.haveCount = 9;
		// With one gene short, no request goes out.
		press.Invoke(window, new object[] { button });
		Assert.Null(Server.Sent("SKILL_LEVELUP_CREATURE"));

		gene.haveCount = 10;
		press.Invoke(window, new object[] { button });
		Assert.Contains("\"skill_code\":\"5A1\"", Server.Sent("SKILL_LEVELUP_CREATURE"));
		Assert.Contains("\"gene_code\":\"" + geneID.ToString("X") + "\"", Server.Sent("SKILL_LEVELUP_CREATURE"));

		// The reply's gene_count 0 is expected to replace the count of 10, and skill_level_01 to
		// become the base level of skill 0x5A1.
		Assert.True(Server.Reply("SKILL_LEVELUP_CREATURE", "{\"CMD\":\"SKILL_LEVELUP_CREATURE\",\"ERROR\":0,\"creature\":{\"crs_idx\":501,\"crs_code\":\"130011\",\"crs_level\":1,\"grade\":1,\"skill_level_01\":2},\"gene_info\":{\"gene_code\":\"" + geneID.ToString("X") + "\",\"gene_count\":0}}"));
		Assert.Equal(2, hero.SkillBaseLevel(0x5A1));
		Assert.Equal(0, gene.haveCount);
		Game.Reset();
	}

	/// <summary>
	/// Item 801 is used to summon soul gear 0xA01 through the detail page's button, and the gear is
	/// then worn. The row's worn mark is checked only after the SOULGEAR_SET reply lists the gear
	/// with the hero's crs_idx 501.
	/// </summary>
	[Fact]
	public void SoulGearIsSummonedAndWornFromTheHeroInfo()
	{
		InventoryCreatureData hero = Lobby();
		InventoryItemManager.instance.Clear();
		InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 801, item_code = "170001", item_count = 2 });
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.DetailStat);
		Press(Page<UIButton>(Page<WindowGUI>(window, "uiMenuDetailInfo"), "uiSoulGearButton"));
		SoulGearGUI soulGear = GUIManager.instance.GetWindow(WindowType.SoulGearGUI) as SoulGearGUI;
		Assert.True(soulGear.isOpened);
		Assert.False(window.isOpened);

		// The first list row, inactive ones included, is expected to be the 0xA01 table entry.
		SoulGearListItem row = soulGear.GetComponentInChildren<SoulGearListItem>(true);
		Assert.Equal(0xA01, Page<SoulGearTable>(row, "_data").soulgearId);
		// The row is clicked through its own listener so it becomes the selection that the summon
		// and wear buttons act on.
		UIEventListener.Get(row.gameObject).onClick(row.gameObject);
		Press(Page<UIButton>(soulGear, "uiSummonButton"));
		Assert.Contains("\"sg_code\":\"A01\"", Server.Sent("SOULGEAR_MAKE"));
		Assert.Contains("\"item_idx\":801", Server.Sent("SOULGEAR_MAKE"));
		Assert.True(Server.Reply("SOULGEAR_MAKE", "{\"CMD\":\"SOULGEAR_MAKE\",\"ERROR\":0,\"soulgear\":{\"sg_idx\":701,\"sg_code\":\"A01\",\"crs_idx\":-1,\"enchant_cnt\":1},\"item_list\":[{\"item_idx\":801,\"item_code\":\"170001\",\"item_count\":1}]}"));
		// The summoned gear is expected first in the hero's retentionSoulGear, under the sg_idx
		// 701 from the reply.
		Assert.Equal(701, hero.retentionSoulGear[0].instanceId);

		Press(Page<UIButton>(soulGear, "uiWearButton"));
		Assert.Contains("\"sg_idx\":701", Server.Sent("SOULGEAR_SET"));
		Assert.Contains("\"crs_idx\":501", Server.Sent("SOULGEAR_SET"));
		Assert.True(Server.Reply("SOULGEAR_SET", "{\"CMD\":\"SOULGEAR_SET\",\"ERROR\":0,\"soulgears\":[{\"sg_idx\":701,\"sg_code\":\"A01\",\"crs_idx\":501,\"enchant_cnt\":1}]}"));
		Assert.Equal(ButtonState.On, Page<SpriteOnOff>(row, "uiWeared").state);
		Game.Reset();
	}

	/// <summary>
	/// Opens on the detail page, reads the rebirth page from its field, then reselects the hero
	/// with the rebirth menu, so the page is reached through a second OnSelectItemAtInvenData call.
	/// </summary>
	static HeroInfoRebirthGUI RebirthPage(InventoryCreatureData hero)
	{
		HeroInfoMenuGUI window = OpenHeroInfo(hero, HeroMenuType.DetailStat);
		HeroInfoRebirthGUI page = Page<HeroInfoRebirthGUI>(window, "uiMenuRebirth");
		window.OnSelectItemAtInvenData(hero, HeroMenuType.Rebirth);
		return page;
	}

	/// <summary>
	/// With one rebirth ticket (item 802), the instant rebirth button opens the ticket popup
	/// showing a count of 1, and its OK sends that ticket. The reply changes the hero's code and
	/// leaves the ticket stack empty.
	/// </summary>
	[Fact]
	public void InstantRebirthUsesATicketFromItsPopup()
	{
		InventoryCreatureData hero = Lobby();
		InventoryItemManager.instance.Clear();
		InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 802, item_code = "190001", item_count = 1 });
		HeroInfoRebirthGUI page = RebirthPage(hero);

		Press(Page<SpriteOnOff>(page, "uiInstantlyRebirthButton"));
		HeroRebirthTicketPopupGUI popup = GUIManager.instance.GetWindow(WindowType.HeroRebirthTicketPopupGUI) as HeroRebirthTicketPopupGUI;
		Assert.True(popup.isOpened);
		Assert.Equal(1, popup.ticketCount);

		Press(Page<SpriteOnOff>(popup, "uiOKButton"));
		Assert.Contains("\"item_idx\":802", Server.Sent("REBIRTH_CREATURE_USE_ITEM"));
		Assert.True(Server.Reply("REBIRTH_CREATURE_USE_ITEM", "{\"CMD\":\"REBIRTH_CREATURE_USE_ITEM\",\"ERROR\":0,\"creature\":{\"crs_idx\":501,\"crs_code\":\"130012\",\"crs_level\":1,\"grade\":2},\"item_list\":[{\"item_idx\":802,\"item_code\":\"190001\",\"item_count\":0}]}"));
		Assert.Equal(0x130012, hero.dataId);
		Assert.Equal(1, hero.rebirthCount);
		// The reply's item_count 0 is expected to read back as a count of 0.
		Assert.Equal(0, InventoryItemManager.instance.GetItemCount(802L));
		Game.Reset();
	}

	/// <summary>
	/// Gold is set to 1000 before the page opens. The reply's rebirth_creature is expected to
	/// replace the hero's data ID and to record the same hero object as the result's base creature.
	/// </summary>
	[Fact]
	public void RebirthAtTheLevelItNeedsTurnsTheHeroIntoItsRebornForm()
	{
		InventoryCreatureData hero = Lobby();
		LordUserManager.instance.lordUser.gold = 1000;
		HeroInfoRebirthGUI page = RebirthPage(hero);

		Press(Page<SpriteOnOff>(page, "uiRebirthButtonOnOff"));
		Assert.Contains("\"crs_idx\":501", Server.Sent("REBIRTH_CREATURE"));
		Assert.True(Server.Reply("REBIRTH_CREATURE", "{\"CMD\":\"REBIRTH_CREATURE\",\"ERROR\":0,\"rebirth_creature\":{\"crs_idx\":501,\"crs_code\":\"130012\",\"crs_level\":1,\"grade\":2}}"));
		Assert.Equal(0x130012, hero.dataId);
		Assert.Same(hero, ItemTransfromResultContainer.instance.creatureRebirthResult.baseCreature);
		Game.Reset();
	}

	/// <summary>
	/// A nonzero ERROR leaves the hero unchanged, and once its message boxes are dismissed the
	/// rebirth button sends the request again.
	/// </summary>
	[Fact]
	public void RebirthRefusedByTheServerCanBeAskedAgain()
	{
		InventoryCreatureData hero = Lobby();
		LordUserManager.instance.lordUser.gold = 1000;
		HeroInfoRebirthGUI page = RebirthPage(hero);

		Press(Page<SpriteOnOff>(page, "uiRebirthButtonOnOff"));
		Assert.True(Server.Reply("REBIRTH_CREATURE", "{\"CMD\":\"REBIRTH_CREATURE\",\"ERROR\":150}"));
		Assert.Equal(0x130011, hero.dataId);
		// Presses OK until no message box stays open, however many the error raises.
		while (MessageBoxManager.instance.messageBox.isOpened)
			Game.Press(MessageBoxManager.instance.messageBox, "uiOKButton");

		// no rebirth is under way: the button asks again
		Press(Page<SpriteOnOff>(page, "uiRebirthButtonOnOff"));
		// Server.Waiting listing the command again shows the failed request left nothing blocking
		// a new one.
		Assert.Contains("REBIRTH_CREATURE", Server.Waiting());
		Game.Reset();
	}

	/// <summary>
	/// Culturing gene item C0001 in the laboratory: the gene row and culture button send the
	/// request and mark culturing; the reply adds creature 502 and ends it; selecting again and
	/// closing the popup takes the gene out.
	/// </summary>
	[Fact]
	public void GeneCultureRewardJoinsTheHeroAndEndsTheCulture()
	{
		Lobby();
		// Clearing drops the hero Lobby added, so creature 502 is checked in an otherwise empty
		// inventory.
		InventoryCreatureManager.instance.Clear();
		InventoryItemManager.instance.Clear();
		InventoryItemManager.instance.UpdateItem(new ItemInfo { item_idx = 803, item_code = "C0001", item_count = 3 });
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LaboratoryGUI);
		LaboratoryGUI laboratory = GUIManager.instance.GetWindow(WindowType.LaboratoryGUI) as LaboratoryGUI;
		LaboratoryGeneCulturePopupGUI popup = Page<LaboratoryGeneCulturePopupGUI>(laboratory, "_uiGeneCulturePopup");
		laboratory.OpenWindow();
		laboratory.OpenGeneCulturePopup(GeneCultureType.Gene);
		EngineLoop.Tick(0.03f);
		Assert.True(Page<GameObject>(popup, "uiRoot").activeSelf);

		// the gene's row chosen, then the culture button
		UIScrollView2 list = Page<UIScrollView2>(popup, "uiScrollView");
		// The first row of the popup's scroll list is taken as the gene row; its select button is
		// kept because it is pressed twice.
		UIButton select = Page<UIButton>(list.listItems[0].Target.GetComponent<LaboratoryGeneElement>(), "uiSelectButton");
		Press(select);
		Press(Page<UIButton>(popup, "uiCultureButton"));
		Assert.Contains("\"item_code\":\"C0001\"", Server.Sent("REQ_TRANSFORM_GENE"));
		Assert.True(GeneCultureManager.instance.isGeneCulturing);

		Assert.True(Server.Reply("REQ_TRANSFORM_GENE", "{\"CMD\":\"REQ_TRANSFORM_GENE\",\"ERROR\":0,\"lab_info\":{\"left_time\":0},\"reward_creature\":{\"crs_idx\":502,\"crs_code\":\"130011\",\"crs_level\":1,\"grade\":1}}"));
		Assert.NotNull(InventoryCreatureManager.instance.GetItem(502L));
		Assert.False(GeneCultureManager.instance.isGeneCulturing);
		// The reply with left_time 0 is expected to lift the input blocker as well.
		Assert.False(GUIManager.instance.IsOpen(WindowType.InputBreaker));

		// chosen again, then the popup closed: the gene is out of the device
		Press(select);
		// The second select puts the gene back in, shown by isGeneCultureRunning, before the close
		// button takes it out.
		Assert.True(laboratory.isGeneCultureRunning);
		Press(Page<UIButton>(popup, "uiCloseButton"));
		Assert.False(Page<GameObject>(popup, "uiRoot").activeSelf);
		Assert.False(laboratory.isGeneCultureRunning);
		Game.Reset();
	}
}
