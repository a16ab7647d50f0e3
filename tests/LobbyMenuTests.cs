/*
 * Drives lobby menus after a scripted title start and log-in. Each test presses buttons through
 * MailTests.Press, answers requests with Server.Reply, and checks the windows, the JSON sent and
 * the lord's data. Every test body runs inside try with Leave in finally, so the lord's data is
 * cleared and the game reset even when an assert fails. Private fields are read through
 * Wire.Field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyMenuTests
{
	/// <summary>
	/// Each test starts at the title and logs in, so it begins from a fresh lobby instead of
	/// sharing one.
	/// </summary>
	static void Lobby()
	{
		Game.StartAtTitle();
		Game.LogIn();
	}

	// The lord's gold and rewards the test gave are not left for the next test.
	static void Leave()
	{
		LordUserManager.instance.lordUser.Clear();
		Game.Reset();
	}

	/// <summary>
	/// The gold entry sends nothing at 499 gold and sends SHOP_BUY at 500, which pins its price
	/// check to 500. The real-money entry asks SHOP_ENABLE_BUY and, with the purchase manager
	/// cleared, ends with a single Fail restoration event and no cash purchase sent.
	/// </summary>
	[Fact]
	public void GoldEntryIsCheckedAgainstTheGoldAndRealMoneyGoesToTheStore()
	{
		Lobby();
		try
		{
			DungeonManager.instance.SetClearStageInfo(new List<Protocols.ClearStageInfo> { new Protocols.ClearStageInfo { dg_code = "101030" } });
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonShop");
			Assert.True(Server.Reply("GET_SHOP_LIST", "{\"CMD\":\"GET_SHOP_LIST\",\"ERROR\":0}"));
			// The tab button's name is built as tabButton followed by the Gold tab's enum number.
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.Shop), "tabButton" + (int)ShopUITabMenu.Gold);
			// Only enabled list items are kept, and the two entries are then picked by shop ID.
			ShopListItem[] items = (GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI).shopListGUI[(int)ShopUITabMenu.Gold].GetComponentsInChildren<ShopListItem>().Where(i => i.enabled).ToArray();
			ShopListItem gold = items.First(i => i.shopData.shopId == 0x80002), cash = items.First(i => i.shopData.shopId == 0x80003);
			LordUserManager.instance.lordUser.gold = 499;
			MailTests.Press(gold, "selectButton");
			Assert.Null(Server.Sent("SHOP_BUY"));
			LordUserManager.instance.lordUser.gold = 500;
			MailTests.Press(gold, "selectButton");
			Assert.Contains("\"shop_code\":\"80002\"", Server.Sent("SHOP_BUY"));

			List<PurchaseRestorationEvent> events = new List<PurchaseRestorationEvent>();
			// Kept in a variable so the same delegate can be unsubscribed at the end.
			EventGenerator.DelegatePurchaseRestoration onEvent = e => events.Add(e);
			EventGenerator.instance.OnPurchaseRestoration += onEvent;
			// The purchase manager is kept from an earlier test and hears that test's event generator,
			// so the restoration the shop's opening started, which ended unpaid, still shows as running.
			InAppPurchaseManager.instance.Clear();
			MailTests.Press(cash, "selectButton");
			Assert.True(Server.Reply("SHOP_ENABLE_BUY", "{\"CMD\":\"SHOP_ENABLE_BUY\",\"ERROR\":0}"));
			// Exactly one event, Fail, is expected.
			Assert.Equal(new[] { PurchaseRestorationEvent.Fail }, events);
			Assert.Null(Server.Sent("SHOP_BUY_CASH_GOOGLE"));
			EventGenerator.instance.OnPurchaseRestoration -= onEvent;
		}
		finally
		{
			Leave();
		}
	}

	/// <summary>
	/// The level 10 package reward is marked received and popup 16 is shown; the first received
	/// mark must be on and the second off.
	/// </summary>
	[Fact]
	public void LevelUpPackagePopupMarksTheRewardsOfTheTableLevels()
	{
		Lobby();
		try
		{
			LordUserManager.instance.lordUser.SetLevelupPackageRewardReceived(10);
			PackageShopManager.instance.GetPopupShowDataWithReset(PackageEventControlManager.GetData(16));
			PackageShopManager.instance.ShowPopup(16);

			// FindObjectOfType returns only active objects, so the popup must already be shown at
			// this point.
			GameObject[] marks = Wire.Field<GameObject[]>(Object.FindObjectOfType<LevelUpPackagePopupGUI>(), "receivedMarks");
			Assert.True(marks[0].activeSelf);
			Assert.False(marks[1].activeSelf);
		}
		finally
		{
			Leave();
		}
	}

	/// <summary>
	/// Visiting friend 50 from the friend list switches to friend visit mode with the main lobby
	/// shown and the friend window closed. Leaving sets visit mode back to None and opens the
	/// friend window again.
	/// </summary>
	[Fact]
	public void FriendVisitShowsTheFriendsLobbyAndLeavingItReturns()
	{
		Lobby();
		try
		{
			DungeonManager.instance.SetClearStageInfo(new List<Protocols.ClearStageInfo> { new Protocols.ClearStageInfo { dg_code = "101010" } });
			// the lord's own lobby shows no friend's guild button
			Assert.False(Wire.Field<UIButton>(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonFriendGuild").gameObject.activeSelf);
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonFriend");
			Assert.True(Server.Reply("GET_FRIEND_LIST", "{\"CMD\":\"GET_FRIEND_LIST\",\"ERROR\":0,\"friend_lists\":[{\"friend_idx\":50,\"friend_nick\":\"f\",\"lord_level\":3,\"hired_soldier\":{\"crs_code\":\"\"}}]}"));
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.FriendInfo).GetComponentInChildren<FriendListItem>(), "uiVisitButton");
			Assert.True(Server.Reply("VISIT_FRIEND", "{\"CMD\":\"VISIT_FRIEND\",\"ERROR\":0,\"f_lord_info\":{\"lord_idx\":50,\"nick_name\":\"f\",\"lord_level\":3,\"gender\":1}}"));
			// The visit needs a second reply, the friend's guild info, after VISIT_FRIEND.
			Assert.True(Server.Reply("GET_FRIEND_GUILD_INFO", "{\"CMD\":\"GET_FRIEND_GUILD_INFO\",\"ERROR\":0}"));

			Assert.Equal(VisitMode.Friend, GUIManager.instance.visitMode);
			Assert.False(GUIManager.instance.IsOpen(WindowType.FriendInfo));
			Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonFriendLeave");
			Assert.Equal(VisitMode.None, GUIManager.instance.visitMode);
			Assert.True(GUIManager.instance.IsOpen(WindowType.FriendInfo));
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void GuildLobbyCloseReturnsToTheMainLobby()
	{
		Lobby();
		try
		{
			// The guild is open after its dungeon: the lobby opens again with it cleared.
			DungeonManager.instance.SetClearStageInfo(new List<Protocols.ClearStageInfo> { new Protocols.ClearStageInfo { dg_code = "102080" } });
			GUIManager.instance.CloseWindow(WindowType.MainLobby);
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonGuild");
			Assert.True(Server.Reply("GET_MY_GUILD_INFO", "{\"CMD\":\"GET_MY_GUILD_INFO\",\"ERROR\":0,\"guild_info\":{\"guild_idx\":77,\"guild_name\":\"k\",\"guild_master_lord_idx\":7,\"guild_state\":-1},\"guild_member\":[{\"lord_idx\":7,\"nick_name\":\"lord\"}]}"));
			// The switch from the main lobby to the guild lobby is checked only after one tick.
			EngineLoop.Tick(0.1f);
			Assert.True(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
			Assert.False(GUIManager.instance.IsOpen(WindowType.MainLobby));

			MailTests.Press(GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI), "uiCloseButton");
			Assert.False(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
			Assert.True(GUIManager.instance.IsOpen(WindowType.MainLobby));
		}
		finally
		{
			Leave();
		}
	}

	/// <summary>
	/// SetMember is called with 0, slot i and 9000 + i for four slots before the window opens.
	/// Opening is answered with ranking info and then a list holding one opponent, whose start
	/// button is expected to send its index 60.
	/// </summary>
	[Fact]
	public void PVPWindowGetsOpponentsAndAMatchStarts()
	{
		Lobby();
		try
		{
			for (int i = 0; i < 4; i++)
				PVPManager.instance.myPVPTeam.SetMember(0, i, 9000 + i);
			GUIManager.instance.OpenWindow(WindowType.PVP);
			Assert.True(Server.Reply("GET_MY_RANKING_INFO_PVP", "{\"CMD\":\"GET_MY_RANKING_INFO_PVP\",\"ERROR\":0,\"left_stamina\":5,\"max_stamina\":5}"));
			// Four identical creature entries, joined by commas to fill the creatures array.
			string creatures = string.Join(",", Enumerable.Repeat("{\"crs_code\":\"110011\",\"crs_level\":1}", 4));
			Assert.True(Server.Reply("REQ_MATCHING_PVP", "{\"CMD\":\"REQ_MATCHING_PVP\",\"ERROR\":0,\"pvp_matching_list\":[{\"opp_lord_idx\":60,\"nick_name\":\"o\",\"creatures\":[" + creatures + "]}]}"));

			PVPMatchingListItem opponent = GUIManager.instance.GetWindow(WindowType.PVP).GetComponentInChildren<PVPMatchingListItem>();
			MailTests.Press(opponent, "uiStartButton");
			Assert.Contains("\"opp_lord_idx\":60", Server.Sent("REQ_START_PVP"));
		}
		finally
		{
			// PVPManager is shut down before Leave, also when an assert failed.
			PVPManager.instance.Shutdown();
			Leave();
		}
	}

	/// <summary>
	/// Tab 3 is answered with one achievement. Claiming it shows the reward popup, and that popup's
	/// OK opens the reward popup window for the creature given.
	/// </summary>
	[Fact]
	public void AchievementRewardOpensItsPopupAndItsHerosRecruitPopup()
	{
		Lobby();
		try
		{
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonCollection");
			AchievementGUI window = GUIManager.instance.GetWindow(WindowType.Achievement) as AchievementGUI;
			// the reward popup is saved hidden: it shows on a claim only
			Assert.False(window.GetComponentInChildren<AchievementRewardPopup>(true).isOpened);
			MailTests.Press(window, "uiTabButtons3");
			Assert.True(Server.Reply("GET_ACHIEVE_PERMANENT_LIST", "{\"ERROR\":0,\"permanent_ing_list\":[{\"tap_idx\":3,\"p_type\":\"3001\",\"p_order\":\"01\",\"p_count\":5}]}"));
			MailTests.Press(window.GetComponentInChildren<AchievementListItem>(), "uiGetRewardButton");
			Assert.True(Server.Reply("REQ_REWARD_ACHIEVE", "{\"CMD\":\"REQ_REWARD_ACHIEVE\",\"ERROR\":0,\"reward_creature\":{\"crs_idx\":500,\"crs_code\":\"101\",\"crs_level\":1}}"));

			AchievementRewardPopup popup = window.GetComponentInChildren<AchievementRewardPopup>();
			Assert.True(popup.isOpened);
			MailTests.Press(popup, "uiOkButton");
			Assert.True(GUIManager.instance.IsOpen(WindowType.RewardPopup));
		}
		finally
		{
			// The achievement list and the creature inventory are cleared as well, since the claim
			// added creature 500.
			AchievementManager.instance.Clear();
			InventoryCreatureManager.instance.Clear();
			Leave();
		}
	}

	/// <summary>
	/// The guide reward sends CLEAR_LOBBY_QUEST with quest_state 2, and the reply's lord_info is
	/// expected to set the lord's gold to 300.
	/// </summary>
	[Fact]
	public void GuideQuestRewardAddsItsGold()
	{
		Lobby();
		try
		{
			// The guide's first opening shows its introduction; the next one shows the quest.
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonGuideQuest");
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonGuideQuest");
			WindowGUI guide = GUIManager.instance.GetWindow(WindowType.GuideQuestPopupGUI);
			MailTests.Press(guide, "rewardButton");
			Assert.Contains("\"quest_state\":2", Server.Sent("CLEAR_LOBBY_QUEST"));
			Assert.True(Server.Reply("CLEAR_LOBBY_QUEST", "{\"CMD\":\"CLEAR_LOBBY_QUEST\",\"ERROR\":0,\"lobby_quest\":{\"quest_code\":1,\"quest_code_sub\":1,\"quest_state\":2},\"lord_info\":{\"lord_idx\":7,\"gold\":300}}"));
			Assert.Equal(300, LordUserManager.instance.lordUser.gold);
		}
		finally
		{
			Leave();
		}
	}
}
