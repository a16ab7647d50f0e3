using System.Collections.Generic;
using Protocols;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// Windows whose art the code indexes open from their entries on the program's own placeholders:
	// the shop and each of its tabs, the equipment dictionary, the newbie event, a hero's rebirth
	// (the guide quest's way) and its costume.
	[Fact]
	public void ShopDictionaryNewbieEventRebirthAndCostumeOpenFromTheirEntries()
	{
		TutorialTests.Lobby();
		List<string> exceptions = new List<string>();
		// Exceptions reported through Unity's log do not fail the test on their own, so they are
		// gathered here and asserted empty at the end.
		Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) exceptions.Add(message + stack); };
		Application.logMessageReceived += onLog;
		try
		{
			GUIManager gui = GUIManager.instance;
			MainLobbyGUI lobby = gui.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
			// the lord cleared the dungeon that opens the shop, and is a new user with an attendance book
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101030" });
			LordUserManager.instance.lordUser.SetShortAttendance(new List<AttendanceShort> { new AttendanceShort { popup_code = (int)ShortAttendancePopupType.newUserType, check_list = new List<byte>() } });
			InventoryCreatureData hero = new InventoryCreatureData(new CreatureInfo { crs_idx = 501, crs_code = "130011", crs_level = 1, grade = 1 }, LordType.Game);
			InventoryCreatureManager.instance.AddItem(hero);

			Game.Click(lobby.uiButtonShop);
			Assert.True(Server.Reply("GET_SHOP_LIST", "{\"CMD\":\"GET_SHOP_LIST\",\"ERROR\":0}"));
			ShopGUI shop = gui.GetWindow(WindowType.Shop) as ShopGUI;
			Assert.True(shop.isOpened);
			// Going from the last tab down means every click, tab 0 included, follows a different
			// tab.
			for (int i = (int)ShopUITabMenu.Count - 1; i >= 0; --i)
			{
				Game.Click(FindNamed(shop, "tabButton" + i));
				Assert.True(shop.shopListGUI[i].gameObject.activeSelf);
				Assert.Equal(shop.ConvertShopUITabMenuToShopDataTabMenu((ShopUITabMenu)i), shop.shopListGUI[i].shopTab);
			}
			shop.CloseWindow();

			Game.Click(lobby.uiButtonEquipmentDictionary);
			Assert.True(Server.Reply("GET_EQUIP_BOOK", "{\"CMD\":\"GET_EQUIP_BOOK\",\"ERROR\":0}"));
			Assert.True(gui.IsOpen(WindowType.EquipmentDictionaryJP));
			gui.CloseWindow(WindowType.EquipmentDictionaryJP);

			Game.Click(lobby.uiButtonEventMenu);
			Assert.True(gui.IsOpen(WindowType.NewbieEvent));
			gui.CloseWindow(WindowType.NewbieEvent);

			lobby.GoToHeroInfo(hero, HeroMenuType.Rebirth);
			HeroInfoMenuGUI heroInfo = gui.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI;
			Assert.Equal(HeroMenuType.Rebirth, heroInfo.currentMenu);
			// The costume button is reached from the DetailStat menu, so the menu moves off
			// Rebirth first.
			Game.Click(FindNamed(heroInfo, "uiMenuButtons" + (int)HeroMenuType.DetailStat));
			Game.Click(FindNamed(heroInfo, "uiCostumeButton"));
			// Opening the costume window closes the hero info window.
			Assert.False(heroInfo.isOpened);
			Assert.Same(hero, (gui.GetWindow(WindowType.CostumeGUI) as CostumeGUI).invenCreature);
			Assert.Empty(exceptions);
		}
		finally
		{
			Application.logMessageReceived -= onLog;
			// Undoes the cleared stage, the hero and the lobby so later tests start without the
			// shop unlock.
			DungeonManager.instance.SetClearStageInfo(null);
			InventoryCreatureManager.instance.Clear();
			TutorialTests.End();
		}
	}

	/// <summary>
	/// Searches inactive children too; returns the first match in hierarchy order, or null if none.
	/// </summary>
	static Transform FindNamed(Component owner, string name)
	{
		foreach (Transform t in owner.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == name)
				return t;
		}
		return null;
	}
}
