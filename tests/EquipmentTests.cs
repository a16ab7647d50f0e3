/*
 * Exercises the equipment menu and its popups by tapping named buttons. OpenMenu builds the lobby
 * scene objects, fills the creature and equipment inventories and opens the menu for hero 7; Press
 * finds a child object by name and calls its UIEventListener click. Each test checks the request
 * Server.Sent captured for a command, answers it with Server.Reply and a JSON body, then checks
 * the inventories, the menu type and which windows are open. Equipment and item codes become
 * hexadecimal data ids, so "E03" is read as 0xE03 and "A10" as 0xA10. Every test ends with
 * Game.Reset, and tests that change the lord level or the item inventory put them back first.
 */
using System.Linq;
using Protocols;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
	/// <summary>
	/// Instance id of the single hero OpenMenu adds; the request and reply strings below spell it
	/// as 7.
	/// </summary>
	const long Hero = 7;

	/// <summary>
	/// The default crs of -1 leaves the piece unworn. OpenMenu puts a piece on the hero only when
	/// Global.IsValidValue accepts its crs_idx.
	/// </summary>
	static EquipmentInfo Equip(long idx, string code, long crs = -1)
	{
		EquipmentInfo info = new EquipmentInfo();
		info.equip_idx = idx;
		info.equip_code = code;
		info.crs_idx = crs;
		return info;
	}

	/// <summary>
	/// The lobby scene with the equipment menu open for the hero (hero info's slot tap), the
	/// hero and the equipment given in the inventories.
	/// </summary>
	static EquipmentMenuGUI OpenMenu(long equipmentID, params EquipmentInfo[] equips)
	{
		Game.Reset();
		// Listen comes right after Reset, so every request sent from here on is captured. The tick
		// below lets the new scene objects run a frame before the windows are created.
		Server.Listen();
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GUIManager");
		EngineLoop.CreateSceneObject("GameRule");
		new GameObject("EventPostGenerator").AddComponent<EventPostGenerator>();
		EngineLoop.Tick(0.03f);
		GUIManager gui = GUIManager.instance;
		gui.CreateGUI<WidgetGUIPrefabs>(WindowType.WidgetGUIPrefabs, gui.transform);
		gui.CreateGUI<LordInfoGUI>(WindowType.LordInfo, gui.transform);
		EquipmentMenuGUI menu = gui.CreateGUI<EquipmentMenuGUI>(WindowType.EquipmentMenu, gui.transform);

		// Both inventories are emptied so that they hold only the hero and the pieces given.
		InventoryEquipmentManager.instance.Clear();
		InventoryCreatureManager.instance.Clear();
		CreatureInfo hero = new CreatureInfo();
		hero.crs_idx = Hero;
		hero.crs_code = "C01";
		InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(hero, LordType.Use));
		foreach (EquipmentInfo info in equips)
		{
			// UpdateItem returns the inventory's data for the piece. A worn piece is also set on
			// its hero, so the hero and the inventory agree on what is worn.
			InventoryEquipmentData equip = InventoryEquipmentManager.instance.UpdateItem(info);
			if (Global.IsValidValue(info.crs_idx))
				InventoryCreatureManager.instance.GetItem(info.crs_idx).SetEquipment(equip);
		}

		// An equipmentID of -1 opens the menu with nothing selected. A real id opens it on that
		// piece with its detail popup already open, which is how the take-off, grade-up and option
		// change tests reach the popup without a pick.
		menu.UpdateDisplay(EquipmentMenuTransferType.FromHeroMenuToEquipMenu, Hero, equipmentID);
		EngineLoop.Tick(0.03f);
		return menu;
	}

	static EquipmentDetailPopup DetailPopup(EquipmentMenuGUI menu)
	{
		// Inactive popups are searched too; this returns the first open one, or null when none is
		// open.
		return menu.GetComponentsInChildren<EquipmentDetailPopup>(true).FirstOrDefault(p => p.isOpened);
	}

	static void Press(Component owner, string button)
	{
		// The button is found by GameObject name among all descendants, inactive ones included,
		// and First throws when no object has that name. onClick is then called directly as a tap
		// would, and throws if nothing listens for clicks.
		GameObject go = owner.GetComponentsInChildren<Transform>(true).First(t => t.name == button).gameObject;
		UIEventListener.Get(go).onClick(go);
	}

	static string SetEquipmentReply(long equip, string state)
	{
		// The tests reply "E" after wearing a piece and "I" after taking it off, both for hero 7.
		return "{\"CMD\":\"SET_EQUIPMENT\",\"ERROR\":0,\"equips\":[{\"equip_idx\":" + equip + ",\"crs_idx\":" + Hero + ",\"equip_state\":\"" + state + "\"}]}";
	}

	[Fact]
	public void WearButtonOfTheDetailPopupPutsTheSelectedEquipmentOnTheHero()
	{
		EquipmentMenuGUI menu = OpenMenu(-1, Equip(11, "E01"));

		// This acts as a tap on piece 11 in the right inventory, which opens its detail popup.
		menu.rightInventory.RequestItemAtInstanceID(11);
		EquipmentDetailPopup popup = DetailPopup(menu);
		Assert.Same(InventoryEquipmentManager.instance.GetItem(11L), popup.equipmentData);
		Press(popup, "uiEquipSetButton");

		// The request writes crs_idx before equip_idx, and this Contains match relies on that
		// order.
		Assert.Contains("\"crs_idx\":7,\"equip_idx\":11", Server.Sent("SET_EQUIPMENT"));
		Assert.True(Server.Reply("SET_EQUIPMENT", SetEquipmentReply(11, "E")));

		Assert.Equal(Hero, InventoryEquipmentManager.instance.GetItem(11L).creatureInstanceID);
		Assert.False(popup.isOpened);
		Game.Reset();
	}

	// Hero info's slot tap opens the menu on the worn equipment, which is not listed: its detail
	// popup offers take off.
	[Fact]
	public void TakeOffButtonOfTheWornEquipmentsDetailPopupTakesItOffTheHero()
	{
		EquipmentMenuGUI menu = OpenMenu(11, Equip(11, "E01", Hero));
		EquipmentDetailPopup popup = DetailPopup(menu);
		Assert.Same(InventoryEquipmentManager.instance.GetItem(11L), popup.equipmentData);

		Press(popup, "uiEquipUnSetButton");

		Assert.Contains("\"crs_idx\":7,\"equip_idx\":11", Server.Sent("SET_EQUIPMENT"));
		Assert.True(Server.Reply("SET_EQUIPMENT", SetEquipmentReply(11, "I")));

		Assert.False(InventoryEquipmentManager.instance.GetItem(11L).isWeared());
		// E01 sat in the hero's first weapon slot, which is empty after the reply.
		Assert.Null(InventoryCreatureManager.instance.GetItem(Hero).GetEquipment(EquipCategory.Weapon, 1));
		Assert.False(popup.isOpened);
		Game.Reset();
	}

	// The grade-up reply starts the grade-up popup's result direction; an option change reply
	// meanwhile is not taken for it.
	[Fact]
	public void GradeUpReplyStartsTheGradeUpPopupsResult()
	{
		EquipmentInfo sword = Equip(11, "E01");
		sword.max_enchant_cnt = 10;
		EquipmentMenuGUI menu = OpenMenu(11, sword);
		GUIManager gui = GUIManager.instance;
		EquipmentGradeUpPopup gradeUp = gui.CreateGUI<EquipmentGradeUpPopup>(WindowType.EquipmentGradeUp, gui.transform);

		Press(DetailPopup(menu), "uiEquipGradeUPButton");
		Assert.True(gradeUp.isOpened);
		EngineLoop.Tick(0.03f);
		// An option change reply arrives between opening the grade-up popup and pressing its
		// button. The compose direction must stay idle, since only the grade-up reply may start
		// it.
		NetworkManager.instance.SendOptionChangeEquipment(11, new int[0]);
		Assert.True(Server.Reply("EQUIPMENT_OPTION_CHANGE", "{\"CMD\":\"EQUIPMENT_OPTION_CHANGE\",\"ERROR\":0}"));
		Assert.False(gui.composeDirectManager.isPlaying);
		Press(gradeUp, "uiGradeUPButtonOnOff");

		// The reply sets enchant_cnt to 1 under a max of 10, and the inventory then reports that
		// as enchantCount.
		Assert.True(Server.Reply("GRADEUP_EQUIPMENT", "{\"CMD\":\"GRADEUP_EQUIPMENT\",\"ERROR\":0,\"is_success\":true,\"equipment\":{\"equip_idx\":11,\"equip_code\":\"E01\",\"enchant_cnt\":1,\"max_enchant_cnt\":10}}"));

		Assert.Equal(1, InventoryEquipmentManager.instance.GetItem(11L).enchantCount);
		Assert.Equal(ComposeTypes.EquipmentGradeUP, gui.composeDirectManager.currentComposeType);
		Assert.True(gui.composeDirectManager.isPlaying);
		Game.Reset();
	}

	static void PressOK(MessageBoxGUI box)
	{
		Press(box, "uiOKButton");
	}

	// Option change asks first; the reply spends the stone it names.
	[Fact]
	public void OptionChangeButtonAsksThenChangesTheOptions()
	{
		EquipmentMenuGUI menu = OpenMenu(11, Equip(11, "E01"));
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		GameApp.instance.gameSceneType = GameSceneType.Lobby;
		InventoryItemManager.instance.Clear();

		Press(DetailPopup(menu), "uiEquipOptionChangeButton");
		// Nothing is sent until the confirm message box's OK is pressed.
		Assert.Null(Server.Sent("EQUIPMENT_OPTION_CHANGE"));
		PressOK(MessageBoxManager.instance.messageBox);

		// The lock_list is empty, so no option is held back from the change.
		Assert.Contains("\"base_idx\":11,\"lock_list\":[]", Server.Sent("EQUIPMENT_OPTION_CHANGE"));
		Assert.True(Server.Reply("EQUIPMENT_OPTION_CHANGE", "{\"CMD\":\"EQUIPMENT_OPTION_CHANGE\",\"ERROR\":0,\"equipment\":{\"equip_idx\":11,\"equip_code\":\"E01\"},\"used_item\":{\"item_code\":\"A10\",\"item_count\":4}}"));

		// The used_item count of 4 becomes the inventory's count for A10, read as 0xA10.
		Assert.Equal(4, InventoryItemManager.instance.GetItemCount(0xA10));
		Assert.True(DetailPopup(menu).isOpened);
		InventoryItemManager.instance.Clear();
		Game.Reset();
	}

	// The set popup's divert opens divert: the divert window shows the equipment, the inventory
	// offers the pieces of its set as the ingredient, and the piece chosen is made.
	[Fact]
	public void DivertTakesAPieceOfTheSetAsIngredientAndMakesTheChosenPiece()
	{
		// Piece 12 is the divert base and 13 the ingredient from its set; piece 11 takes no part.
		EquipmentMenuGUI menu = OpenMenu(-1, Equip(12, "E02"), Equip(13, "E03"), Equip(11, "E01"));
		GUIManager gui = GUIManager.instance;
		EquipmentJPDivertGUI divert = gui.CreateGUI<EquipmentJPDivertGUI>(WindowType.EquipmentJPDivert, gui.transform);
		EquipmentJPDivertInvenGUI divertInven = gui.CreateGUI<EquipmentJPDivertInvenGUI>(WindowType.EquipmentJPDivertInven, gui.transform);

		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenDivert, 12, true);

		Assert.True(divert.isOpened);
		Assert.Equal(12, divert.getSelectedEquip().instanceId);
		Assert.Equal(EquipmentMenuType.Divert, menu.menuType);
		menu.rightInventory.RequestItemAtInstanceID(13);
		Press(divertInven, "uiDivertSelect");

		Assert.True(divert.isSelectedEquip(13));

		// The shield (left) is chosen as the result and confirmed.
		EquipmentJPDivertCheckPopupGUI check = gui.CreateGUI<EquipmentJPDivertCheckPopupGUI>(WindowType.EquipmentJPDivertCheck, gui.transform);
		// The second RewardIcon, inactive ones counted, is that left choice; the request below
		// names its code, E03.
		GameObject left = divert.GetComponentsInChildren<RewardIcon>(true)[1].gameObject;
		UIEventListener.Get(left).onClick(left);
		Press(divert, "divertButton");
		Press(check, "OKButton");

		// base_idxs lists the base first and then the ingredient.
		Assert.Contains("\"base_idxs\":[12,13],\"divert_equip_code\":\"E03\"", Server.Sent("EQUIPMENT_DIVERT_JP"));
		Assert.True(Server.Reply("EQUIPMENT_DIVERT_JP", "{\"CMD\":\"EQUIPMENT_DIVERT_JP\",\"ERROR\":0,\"equip_divert\":{\"equip_idx\":14,\"equip_code\":\"E03\"}}"));

		// The base leaves the inventory, and the made piece arrives under the reply's new id 14.
		Assert.Null(InventoryEquipmentManager.instance.GetItem(12L));
		Assert.Equal(0xE03, InventoryEquipmentManager.instance.GetItem(14L).dataId);
		Assert.Equal(ComposeTypes.EquipDivertLeft, gui.composeDirectManager.currentComposeType);
		Game.Reset();
	}

	// The detail popup's transcend opens transcend for the equipment at its enchant limit; the
	// inventory's pick of the same legend equipment is its material.
	[Fact]
	public void TranscendTakesTheSameLegendEquipmentAsMaterial()
	{
		EquipmentInfo baseSword = Equip(15, "E05");
		// An enchant count at its maximum of 10 is what lets the detail popup offer transcend.
		baseSword.enchant_cnt = baseSword.max_enchant_cnt = 10;
		EquipmentMenuGUI menu = OpenMenu(15, baseSword, Equip(16, "E05"));
		GUIManager gui = GUIManager.instance;
		EquipmentTranscendPopupGUI transcend = gui.CreateGUI<EquipmentTranscendPopupGUI>(WindowType.EquipmentTranscend, gui.transform);
		EquipmentComposeCheckPopupGUI check = gui.CreateGUI<EquipmentComposeCheckPopupGUI>(WindowType.EquipmentDivertCheck, gui.transform);
		gui.CreateGUI<EquipmentInfoPopupGUI>(WindowType.EquipmenInfoPopup, gui.transform);

		Press(DetailPopup(menu), "uiEquipTranscendButton");

		Assert.True(transcend.isOpened);
		Assert.Equal(15, transcend.baseEquipData.instanceId);
		Assert.Equal(EquipmentMenuType.Transcend, menu.menuType);
		menu.rightInventory.RequestItemAtInstanceID(16);
		EngineLoop.Tick(0.03f);
		Press(transcend, "uiOKButton");
		// Two OKs, first the transcend popup's and then the check popup's, come before anything is
		// sent.
		Press(check, "uiOKButton");

		string sent = Server.Sent("TRANSCEND_EQUIPMENT");
		Assert.Contains("\"base_idx\":15,", sent);
		Assert.Contains("\"stuff_idx\":16,", sent);
		Assert.True(Server.Reply("TRANSCEND_EQUIPMENT", "{\"CMD\":\"TRANSCEND_EQUIPMENT\",\"ERROR\":0,\"material_type\":0,\"equipment\":{\"equip_idx\":15,\"equip_code\":\"E05\",\"enchant_cnt\":11,\"max_enchant_cnt\":11}}"));

		// The material 16 is gone, while the base 15 stays with enchant count and max both at 11.
		Assert.Null(InventoryEquipmentManager.instance.GetItem(16L));
		Assert.Equal(ComposeTypes.EquipTranscend, gui.composeDirectManager.currentComposeType);
		Game.Reset();
	}

	// The menu's disassembly button disassembles the grade of the equipment shown; the inventory
	// takes many picks, and the equipment disassembled leaves it. The lord info's close leaves it.
	[Fact]
	public void DisassemblyTakesThePicksOfTheGradeAndRemovesThem()
	{
		// Three E01 pieces of one grade. The menu opens on 11, and disassembly shows grade 1, the
		// grade of E01.
		EquipmentMenuGUI menu = OpenMenu(11, Equip(11, "E01"), Equip(12, "E01"), Equip(13, "E01"));
		GUIManager gui = GUIManager.instance;
		gui.CreateGUI<EquipmentAlchemyExpectGUI>(WindowType.EquipmentAlchemyExpect, gui.transform);
		EquipmentDisAssemblyGUI disAssembly = gui.CreateGUI<EquipmentDisAssemblyGUI>(WindowType.EquipmentDisAssembly, gui.transform);

		EquipmentDisAssemblyRewardResultPopup result = disAssembly.GetComponentsInChildren<EquipmentDisAssemblyRewardResultPopup>(true).First(p => p.name == "uiRewardResultPoup");

		Press(menu, "uiDisAssemblyButton");

		Assert.True(disAssembly.isOpened);
		Assert.Equal(1, disAssembly.currentShowGrade);
		Assert.Equal(EquipmentMenuType.DisAssembly, menu.menuType);
		menu.rightInventory.RequestItemAtInstanceID(11);
		menu.rightInventory.RequestItemAtInstanceID(12);
		Press(disAssembly, "uiStartDisAmssembly");

		// Only the two picks are sent; 13 was not picked and stays in the inventory.
		Assert.Contains("[11,12]", Server.Sent("EQUIPMENT_DISASSEMBLE"));
		Assert.True(Server.Reply("EQUIPMENT_DISASSEMBLE", "{\"CMD\":\"EQUIPMENT_DISASSEMBLE\",\"ERROR\":0,\"disassembles\":[{\"equip_idx\":11,\"reward_gold\":5},{\"equip_idx\":12,\"reward_gold\":5}]}"));

		Assert.Null(InventoryEquipmentManager.instance.GetItem(11L));
		Assert.Null(InventoryEquipmentManager.instance.GetItem(12L));
		Assert.NotNull(InventoryEquipmentManager.instance.GetItem(13L));
		Assert.True(result.isOpened);

		// Cancel takes the picks off, and then leaves disassembly through the lord info's close.
		Press(disAssembly, "uiCloseButton");
		Assert.True(disAssembly.isOpened);
		Press(disAssembly, "uiCloseButton");
		Assert.False(disAssembly.isOpened);
		Assert.Equal(EquipmentMenuType.Set, menu.menuType);
		Game.Reset();
	}

	// The disassembly's bulk button shows its check popup over the open screen; its OK with normal
	// and rare checked and weapons only selects the free swords of those qualities (not the worn or
	// locked one, the rare shield or the legend sword), and the disassemble button sends them.
	[Fact]
	public void BulkCheckSelectsTheFreePiecesOfTheCheckedQualitiesAndPartsForDisassembly()
	{
		EquipmentInfo locked = Equip(16, "E01");
		locked.is_lock = 1;
		// Pieces 15 and 16 share E01 with the selected 11, so they are left out for being worn and
		// locked, not for their code. Of the six pieces, only 11 and 12 should pass the filters.
		EquipmentMenuGUI menu = OpenMenu(11, Equip(11, "E01"), Equip(12, "E06"), Equip(13, "E07"), Equip(14, "E05"), Equip(15, "E01", Hero), locked);
		GUIManager gui = GUIManager.instance;
		gui.CreateGUI<EquipmentAlchemyExpectGUI>(WindowType.EquipmentAlchemyExpect, gui.transform);
		EquipmentDisAssemblyGUI disAssembly = gui.CreateGUI<EquipmentDisAssemblyGUI>(WindowType.EquipmentDisAssembly, gui.transform);
		EquipmentDisassembleBlockCheckPopup check = disAssembly.GetComponentInChildren<EquipmentDisassembleBlockCheckPopup>(true);
		Press(menu, "uiDisAssemblyButton");
		Assert.False(check.gameObject.activeInHierarchy);

		Press(disAssembly, "uiStartBlockDisAmssembly");
		Assert.True(disAssembly.isOpened);
		Assert.True(check.gameObject.activeInHierarchy);
		// Each check button is pressed once, setting the two qualities and two parts the filter
		// keeps.
		foreach (string button in new[] { "uiQualityCheckButton0", "uiQualityCheckButton1", "uiPartsCheckButton1", "uiPartsCheckButton2" })
			Press(check, button);
		Press(check, "uiOkButton");
		Assert.False(check.gameObject.activeInHierarchy);
		Press(disAssembly, "uiStartDisAmssembly");

		Assert.Contains("[11,12]", Server.Sent("EQUIPMENT_DISASSEMBLE"));
		Game.Reset();
	}

	// A bought level-up package: the row of a level the lord reached asks for its reward, whose
	// reply marks the row received; a row of a level not reached asks nothing.
	[Fact]
	public void LevelUpPackageRowAsksForTheRewardOfAReachedLevel()
	{
		Game.Reset();
		Server.Listen();
		EngineLoop.CreateSceneObject("PacketLockManager");
		EngineLoop.CreateSceneObject("GUIManager");
		new GameObject("GameApp").AddComponent<GameApp>();
		EngineLoop.Tick(0.03f);
		GUIManager gui = GUIManager.instance;
		LevelUpPackagePopupGUI popup = gui.CreateGUI<LevelUpPackagePopupGUI>(WindowType.LevelUpPackagePopupGUI, gui.transform);
		InventoryItemManager.instance.Clear();
		ItemInfo package = new ItemInfo();
		package.item_code = "990001";
		package.item_count = 1;
		InventoryItemManager.instance.UpdateItem(package);
		// The lord level is saved and set to 15, so the level 10 row is reached and row 1 is not.
		// The saved level is put back at the end.
		byte level = LordUserManager.instance.lordData.lordLevel;
		LordUserManager.instance.lordData.lordLevel = 15;
		gui.OpenWindow(WindowType.LevelUpPackagePopupGUI);

		Press(popup, "rewardButtons1");
		Assert.Null(Server.Sent("REQ_LEVELUP_BONUS"));
		Press(popup, "rewardButtons0");

		Assert.Contains("\"lord_level\":10", Server.Sent("REQ_LEVELUP_BONUS"));
		Assert.True(Server.Reply("REQ_LEVELUP_BONUS", "{\"CMD\":\"REQ_LEVELUP_BONUS\",\"ERROR\":0,\"levelup_bonus\":[10]}"));

		// The reply's levelup_bonus list marks level 10 as received, and the popup shows the first
		// row's received mark.
		Assert.True(LordUserManager.instance.lordUser.IsLevelupPackageRewardReceived(10));
		Assert.True(popup.GetComponentsInChildren<Transform>(true).First(t => t.name == "receivedMarks0").gameObject.activeSelf);
		LordUserManager.instance.lordData.lordLevel = level;
		InventoryItemManager.instance.Clear();
		Game.Reset();
	}

	// The inventory's extend button buys the next extension through the shop's confirm box.
	[Fact]
	public void ExtendButtonBuysTheInventoryExtensionThroughTheConfirmBox()
	{
		EquipmentMenuGUI menu = OpenMenu(-1, Equip(11, "E01"));
		GUIManager gui = GUIManager.instance;
		MessageBoxGUIShopBuy confirm = gui.CreateGUI<MessageBoxGUIShopBuy>(WindowType.MessageBoxGUIShopBuy, gui.transform);
		LordInfo lord = new LordInfo();
		// Before the purchase there are 100 jewelry and 100 slots. The reply leaves 90 jewelry and
		// 105 slots, so this extension costs 10 and adds 5.
		lord.jewelry = 100;
		lord.cash_jewelry = 0;
		lord.equipment_max = 100;
		LordUserManager.instance.UpdateServerData(lord);
		EngineLoop.Tick(0.03f);

		Press(menu.rightInventory, "uiExtentButton");
		Assert.True(confirm.isOpened);
		Assert.Null(Server.Sent("SHOP_BUY"));
		Press(confirm, "uiOKButton");

		Assert.Contains("\"shop_code\":\"80001\"", Server.Sent("SHOP_BUY"));
		Assert.True(Server.Reply("SHOP_BUY", "{\"CMD\":\"SHOP_BUY\",\"ERROR\":0,\"shop_code\":\"80001\",\"lord_info\":{\"jewelry\":90,\"cash_jewelry\":0,\"equipment_max\":105}}"));

		// cash reads the reply's 90 jewelry, with no cash jewelry.
		Assert.Equal(90, LordUserManager.instance.lordUser.cash);
		Assert.Equal(105, InventoryEquipmentManager.instance.maxCount);
		Game.Reset();
	}
}
