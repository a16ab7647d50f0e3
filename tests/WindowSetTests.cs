using System.Linq;
using Protocols;
using UnityEngine;
using Xunit;

/// <summary>
/// Windows the game's code opens, created by the lobby's window set from their openers.
/// </summary>
public class WindowSetTests
{
	static T Window<T>(WindowType type) where T : WindowGUI
	{
		Assert.True(GUIManager.instance.IsOpen(type));
		return GUIManager.instance.GetWindow<T>(type);
	}

	static string[] Texts(Component window)
	{
		return window.GetComponentsInChildren<UILabel>(true).Select(l => l.text).ToArray();
	}

	// The dungeon's detail window, as the world map opens it.
	static DungeonDetailInfoGUI Detail(int region, int dungeon)
	{
		TutorialTests.Lobby();
		DungeonManager.instance.SetCurrentRegion(region);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(dungeon);
		EngineLoop.Tick(0.03f);
		return Window<DungeonDetailInfoGUI>(WindowType.DungeonInfo);
	}

	static void End()
	{
		DungeonManager.instance.Clear();
		Game.Reset();
	}

	[Fact]
	public void LobbyDictionaryButtonOpensTheEquipmentDictionary()
	{
		TutorialTests.Lobby();
		try
		{
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonEquipmentDictionary");
			Assert.IsType<EquipmentDictionaryUI>(Window<WindowGUI>(WindowType.EquipmentDictionaryJP));
		}
		finally
		{
			Game.Reset();
		}
	}

	[Fact]
	public void MissionInfoPopupShowsTheDungeonsScoreGrades()
	{
		DungeonDetailInfoGUI detail = Detail(0xA3, 0xA3010);
		try
		{
			MailTests.Press(detail.uiNormalDungeonInfo, "uiMonsterDetailInfoButton");
			DungeonDetailMissionInfoPopup popup = Window<DungeonDetailMissionInfoPopup>(WindowType.DungeonMissionInfoPopup);
			UISprite[] grades = popup.GetComponentsInChildren<UISprite>(true).Where(s => s.name.StartsWith("uiGradeIcons")).ToArray();
			Assert.Equal(SpriteManager.GetScoreGradeSprite(ScoreGradeType.SS), grades[0].spriteName);
			Assert.Equal(SpriteManager.GetScoreGradeSprite(ScoreGradeType.A), grades[2].spriteName);
		}
		finally
		{
			End();
		}
	}

	// A cleared dungeon with the repeat play menu open (its dungeon cleared): the popup counts the runs
	// the stamina allows, and its start enters the dungeon as the first run.
	[Fact]
	public void RepeatPlayStartCountsTheRunsAndEntersTheFirst()
	{
		DungeonDetailInfoGUI detail = Detail(0xA3, 0xA3010);
		try
		{
			LordUserManager.instance.UpdateServerData(new LordInfo { stamina = 30, monster_max = 10, equipment_max = 10 });
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "102150" });
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "A3010" });
			AttackTeamManager.instance.SetMember(AttackTeamManager.instance.playedTeamIndex, 0, 77L);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA3010);

			MailTests.Press(detail.uiNormalDungeonInfo, "repeatPlayButton");
			RepeatPlayStartGUI start = Window<RepeatPlayStartGUI>(WindowType.RepeatPlayStart);
			Assert.Contains("3 runs", Texts(start));
			MailTests.Press(start, "uiStartButton");

			Assert.True(RepeatPlayManager.instance.isRepeating);
			Assert.Contains("\"dg_code\":\"A3010\"", Server.Sent("START_GAME"));
		}
		finally
		{
			RepeatPlayManager.instance.Clear();
			AttackTeamManager.instance.Clear();
			End();
		}
	}

	// The defense panel as the detail window shows it for a defense dungeon; the popup's close closes it.
	[Fact]
	public void DefenseRewardInfoListsTheDungeonsWaves()
	{
		TutorialTests.Lobby();
		try
		{
			DungeonManager.instance.SetCurrentRegion(0xA4);
			DungeonManager.instance.SetCurrentDungeon(0xA4010);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DefenseDetailInfoGUI);
			DefenseDungeonDetailInfoGUI defense = GUIManager.instance.GetWindow<DefenseDungeonDetailInfoGUI>(WindowType.DefenseDetailInfoGUI);
			defense.UpdateDisplay(DungeonManager.instance.curDungeon);
			defense.OpenWindow();
			MailTests.Press(defense, "uiRewardInfoDefenseButton");
			DungeonDetailDefenseRewardInfo popup = Window<DungeonDetailDefenseRewardInfo>(WindowType.DefenseRewardInfoPopup);
			Assert.Contains("wave 1", Texts(popup));
			Assert.Contains("wave 2", Texts(popup));
			MailTests.Press(popup, "uiCloseButton");
			Assert.False(popup.isOpened);
		}
		finally
		{
			End();
		}
	}

	// The shop list reply with contents shop rows, each "code,content,name" (content: 1 honor, 2 event
	// coin, 3 guild, 5 gold), priced 3 event coins (1B).
	static string ShopList(params string[] rows)
	{
		return "{\"CMD\":\"GET_SHOP_LIST\",\"ERROR\":0,\"is_update\":true,\"shop_contents_list\":["
			+ string.Join(",", rows.Select(r => r.Split(',')).Select(r => "{\"shop_code\":\"" + r[0] + "\",\"shop_content\":" + r[1]
			+ ",\"price_code\":\"1B\",\"price_count\":3,\"shop_name\":[\"" + r[2] + "\",\"" + r[2] + "\",\"" + r[2] + "\",\"" + r[2] + "\"],\"shop_desc\":[\"\",\"\",\"\",\"\"]}")) + "]}";
	}

	// The lobby's event coin button, while a coin event for the shop runs, asks for the shop list; its
	// reply opens the event coin shop with the event's rows, and a row's button buys one. The reply's
	// coins show in the top bar, whose close goes back to the lobby.
	[Fact]
	public void EventCoinShopListsItsRowsAndBuysOne()
	{
		TutorialTests.Lobby();
		try
		{
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "101030" });
			Server.Deliver("OnGetEventCoinEventTable", "{\"CMD\":\"GET_EVENT_COIN_EVENT_TABLE\"}", "{\"CMD\":\"GET_EVENT_COIN_EVENT_TABLE\",\"ERROR\":0,\"is_update\":true,\"system_event_coin_event\":[{\"event_code\":1,\"event_use_type\":1,"
				+ "\"start_date\":\"2000-01-01T00:00:00\",\"end_date\":\"2100-01-01T00:00:00\",\"coin_img\":\"coin\",\"event_title\":[\"e\"],\"coin_name\":[\"c\"]}]}");
			LordUserManager.instance.lordUser.eventCoin = 10;
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonEventCoin");
			Assert.True(Server.Reply("GET_SHOP_LIST", ShopList("1B0001,2,potion", "1B0002,1,medal")));

			ContentsShopGUI shop = Window<ContentsShopGUI>(WindowType.EventCoinShop);
			Assert.Equal(new[] { "potion", "3" }, Texts(shop));
			EngineLoop.Tick(0.03f);
			MailTests.Press(shop, "buyButton");
			Assert.Contains("\"shop_code\":\"1B0001\",\"buy_count\":1", Server.Sent("SHOP_BUY_CONTENTS"));
			Assert.True(Server.Reply("SHOP_BUY_CONTENTS", "{\"CMD\":\"SHOP_BUY_CONTENTS\",\"ERROR\":0,\"event_coin\":{\"ecoin_code\":1,\"ecoin_count\":7}}"));
			LordInfoGUI top = Window<LordInfoGUI>(WindowType.LordInfo);
			Assert.Contains("7", Texts(top));
			MailTests.Press(top, "uiCloseButton");
			Assert.False(shop.isOpened);
			Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		}
		finally
		{
			Server.Deliver("OnGetEventCoinEventTable", "{\"CMD\":\"GET_EVENT_COIN_EVENT_TABLE\"}", "{\"CMD\":\"GET_EVENT_COIN_EVENT_TABLE\",\"ERROR\":0,\"is_update\":true}");
			End();
		}
	}

	// The PVP window's honor shop button opens the honor shop with its rows, whose close shows the PVP window
	// again; the guild shop opens the same way on the guild's rows.
	[Fact]
	public void HonorAndGuildShopsListTheirRows()
	{
		TutorialTests.Lobby();
		try
		{
			GUIManager.instance.OpenWindow(WindowType.PVP);
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.PVP), "uiHonorShopButton");
			Assert.True(Server.Reply("GET_SHOP_LIST", ShopList("1B0002,1,medal", "1B0003,3,banner")));
			Assert.Equal(new[] { "medal", "3" }, Texts(Window<ContentsShopGUI>(WindowType.ContentsShop)));
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.LordInfo), "uiCloseButton");
			Assert.True(GUIManager.instance.IsOpen(WindowType.PVP) && !GUIManager.instance.IsOpen(WindowType.PVPLobby));

			ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.Guild, 0);
			NetworkManager.instance.SendShopDataList();
			Assert.True(Server.Reply("GET_SHOP_LIST", ShopList("1B0002,1,medal", "1B0003,3,banner")));
			Assert.Equal(new[] { "banner", "3" }, Texts(Window<ContentsShopGUI>(WindowType.GuildShop)));
		}
		finally
		{
			End();
		}
	}

	// The defense list's gold shop button opens the gold shop on the gold content's rows.
	[Fact]
	public void DefenseListOpensTheGoldShop()
	{
		TutorialTests.Lobby();
		try
		{
			Server.Deliver("OnShopListData", "{\"CMD\":\"GET_SHOP_LIST\"}", ShopList("1B0004,5,helmet", "1B0003,3,banner"));
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(0xA4);
			MailTests.Press(Window<DefenseListGUI>(WindowType.DefenseList), "uiGoldShopButton");
			Assert.Equal(new[] { "helmet", "3" }, Texts(Window<ContentsShopGUI>(WindowType.GoldShop)));
		}
		finally
		{
			End();
		}
	}

	// The top bar's option button opens the options on the basic settings page; the tabs switch pages.
	[Fact]
	public void OptionsOpenOnGeneralAndSwitchToNotificationAndMisc()
	{
		TutorialTests.Lobby();
		try
		{
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiOptionButton");
			OptionJPGUI option = Window<OptionJPGUI>(WindowType.OptionJP);
			OptionSubTabPage[] pages = option.GetComponentsInChildren<OptionSubTabPage>(true);
			Assert.Equal(OptionTabPageType.General, pages.Single(p => p.isOpened).tabPageType);

			MailTests.Press(option, "uiTabButton1");
			Assert.Equal(OptionTabPageType.Notification, pages.Single(p => p.isOpened).tabPageType);
			MailTests.Press(option, "uiTabButton2");
			Assert.Equal(OptionTabPageType.Misc, pages.Single(p => p.isOpened).tabPageType);
		}
		finally
		{
			Game.Reset();
		}
	}
}
