using System.Linq;
using Protocols;
using UnityEngine;
using Xunit;

public class DungeonEntryTests
{
	const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

	// A lord logged in to the lobby, with room for more heroes and equipment and four heroes on the played team.
	static void Lobby()
	{
		Game.StartAtTitle();
		Game.LogIn();
		LordUserManager.instance.UpdateServerData(new LordInfo { monster_max = 10, equipment_max = 10 });
		for (int i = 0; i < 4; i++)
			AttackTeamManager.instance.SetMember(AttackTeamManager.instance.playedTeamIndex, i, 77L + i);
	}

	static void Leave()
	{
		AttackTeamManager.instance.Clear();
		Game.Reset();
	}

	// Presses the enter button of the dungeon list's element of this dungeon.
	static void PressElement<T>(int dungeonId) where T : DungeonElement
	{
		T element = GUIManager.instance.GetWindow(WindowType.DungeonList).GetComponentsInChildren<T>()
			.First(e => ((DungeonData)typeof(DungeonElement).GetField("_dungeonData", Fields).GetValue(e)).dgId == dungeonId);
		Game.Click((Component)typeof(DungeonElement).GetField("uiDungeonEnter", Fields).GetValue(element));
	}

	// From the world map, each mode's dungeon opens its own panel of the detail window, whose enter starts it.
	[Theory]
	[InlineData(0x600010, WindowType.DefenseDetailInfoGUI, "REQ_START_GAME_DEFENCE")]
	[InlineData(0x400010, WindowType.DungeonInfoGuildRaid, null)]
	[InlineData(0x500010, WindowType.DungeonInfoDimension, "REQ_STAGE_START")]
	public void ModeDetailOpensItsPanelAndStarts(int dungeonId, WindowType panel, string cmd)
	{
		Lobby();
		try
		{
			GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
			DungeonManager.instance.SetCurrentRegion(dungeonId >> 12);
			if (panel == WindowType.DungeonInfoDimension)
			{
				DimensionBreakManager.instance.OnEnterDungeonList(1280);
				Assert.True(Server.Reply("REQ_STAGE_MATCHING", "{\"ERROR\":0,\"stage\":1,\"dg_code\":\"500010\",\"is_continue\":false,\"is_clear\":0}"));
			}
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(dungeonId);

			WindowGUI window = GUIManager.instance.GetWindow(panel);
			Assert.True(window.isOpened);
			Game.Click((Component)window.GetType().GetField("uiEnterButton").GetValue(window));
			if (cmd != null)
				Assert.NotNull(Server.Sent(cmd));
			else
				Assert.True(GUIManager.instance.IsOpen(WindowType.InventoryCreatureSmall));
		}
		finally
		{
			Leave();
		}
	}

	// The world map's region buttons carry the regions of its art: the tutorial finds its regions among them,
	// and the always open first region's button opens its dungeon list.
	[Fact]
	public void WorldMapRegionButtonOpensItsDungeonList()
	{
		Lobby();
		try
		{
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonWorldMap");
			DungeonWorldMapGUI map = GUIManager.instance.GetWindow(WindowType.DungeonWorldMap) as DungeonWorldMapGUI;
			TutorialEventButton tutorial = new GameObject("tutorial").AddComponent<TutorialEventButton>();
			foreach (TutorialUIBtnPhase phase in new[] { TutorialUIBtnPhase.Region00, TutorialUIBtnPhase.Region01, TutorialUIBtnPhase.DimensionIconButton, TutorialUIBtnPhase.LostIslandButton })
			{
				tutorial.ResetButtonEvent();
				map.OnRegisterEventButton(tutorial, null, phase);
				Assert.True(tutorial.HasSelctedButton);
			}

			Game.Click(map.GetComponentsInChildren<DungeonRegionGUI>().First(r => r.regionID == 0x100));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonList));
			Assert.Equal(0x100, DungeonManager.instance.curRegionId);
		}
		finally
		{
			Leave();
		}
	}

	// A scenario dungeon's element on its region's list opens the scenario's detail.
	[Fact]
	public void ScenarioElementOpensItsDetail()
	{
		Lobby();
		try
		{
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(0x100);
			EngineLoop.Tick(0.03f);
			PressElement<DungeonElement>(0x100020);

			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));
			Assert.Equal(0x100020, DungeonManager.instance.curDungeonId);
		}
		finally
		{
			Leave();
		}
	}

	// A dungeon cleared before is entered again from the region's list and started.
	[Fact]
	public void ClearedDungeonStartsAgainFromTheList()
	{
		Lobby();
		try
		{
			Server.Deliver("OnGetDungeonClear", "{\"CMD\":\"GET_CLEAR_STAGE\"}", "{\"CMD\":\"GET_CLEAR_STAGE\",\"ERROR\":0,\"clear_stage_info\":[{\"dg_code\":\"A5010\",\"clear_cnt\":1}]}");
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(0xA5);
			EngineLoop.Tick(0.03f);
			DungeonElement element = GUIManager.instance.GetWindow(WindowType.DungeonList).GetComponentInChildren<DungeonElement>();
			Game.Click((Component)typeof(DungeonElement).GetField("uiDungeonEnter", Fields).GetValue(element));
			EngineLoop.Tick(0.03f);

			DungeonDetailInfoGUI detail = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;
			Assert.True(detail.uiNormalDungeonInfo.isOpened);
			Game.Click(detail.uiNormalDungeonInfo.uiEnterButton);
			Assert.Contains("\"dg_code\":\"A5010\"", Server.Sent("START_GAME"));
		}
		finally
		{
			Leave();
		}
	}

	// A region whose entries of the day are used up offers its recharge in the shop's buy box.
	[Fact]
	public void ExhaustedRegionOffersItsRecharge()
	{
		Lobby();
		try
		{
			Server.Deliver("OnDailyDataUpdate", "{\"CMD\":\"UPDATE_DAILY_DATA\"}", "{\"CMD\":\"UPDATE_DAILY_DATA\",\"ERROR\":0,\"daily_counts\":[{\"daily_type\":1,\"daily_code\":\"A5\",\"daily_count\":5}]}");
			DungeonManager.instance.SetCurrentRegion(0xA5);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA5010);
			EngineLoop.Tick(0.03f);
			Game.Click((GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI).uiNormalDungeonInfo.uiEnterButton);

			Assert.True(GUIManager.instance.IsOpen(WindowType.MessageBoxGUIShopBuy));
		}
		finally
		{
			Leave();
		}
	}

	// The infinity ranking popup asks for the first page of ranks and lists the reply's.
	[Fact]
	public void InfinityRankingListsTheRepliesRanks()
	{
		Lobby();
		try
		{
			// the level the infinity dungeon's list is on
			DungeonInfinityManager.instance.currentInfinityLevelType = DungeonInfinityLevelType.Normal;
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfinityRankingPopup);
			GUIManager.instance.OpenWindow(WindowType.DungeonInfinityRankingPopup);
			Assert.True(Server.Reply("INFINITY_RANK_LIST", "{\"ERROR\":0,\"rank_user_list\":[{\"friend_idx\":8,\"friend_nick\":\"first\",\"rank\":1},{\"friend_idx\":9,\"friend_nick\":\"second\",\"rank\":2}]}"));

			string[] names = GUIManager.instance.GetWindow(WindowType.DungeonInfinityRankingPopup).GetComponentsInChildren<DungeonInfinityRankingElement>()
				.Select(e => ((UILabel)typeof(DungeonInfinityRankingElement).GetField("uiLordNickName", Fields).GetValue(e)).text).ToArray();
			Assert.Equal(new[] { "first", "second" }, names.Take(2));

			// visiting a ranked lord leaves the ranking for the lord's lobby, and the visit is left again
			Game.Click((UIButton)typeof(DungeonInfinityRankingElement).GetField("uiVisitButton", Fields).GetValue(GUIManager.instance.GetWindow(WindowType.DungeonInfinityRankingPopup).GetComponentInChildren<DungeonInfinityRankingElement>()));
			Assert.True(Server.Reply("VISIT_FRIEND", "{\"CMD\":\"VISIT_FRIEND\",\"ERROR\":0,\"f_lord_info\":{\"lord_idx\":8,\"nick_name\":\"first\",\"lord_level\":3,\"gender\":1}}"));
			Assert.True(Server.Reply("GET_FRIEND_GUILD_INFO", "{\"CMD\":\"GET_FRIEND_GUILD_INFO\",\"ERROR\":0}"));
			Assert.False(GUIManager.instance.IsOpen(WindowType.DungeonInfinityRankingPopup));
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonFriendLeave");
			Assert.Equal(VisitMode.None, GUIManager.instance.visitMode);
		}
		finally
		{
			DungeonInfinityManager.instance.currentInfinityLevelType = DungeonInfinityLevelType.Max;
			Leave();
		}
	}

	// A won defense sends its result; the result window's reading of the reply records the stage as cleared.
	[Fact]
	public void WonDefenseIsRecordedAsCleared()
	{
		Lobby();
		try
		{
			DungeonManager.instance.SetCurrentRegion(0x600);
			DungeonManager.instance.SetCurrentDungeon(0x600010);
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GameOver);
			DungeonDefenseManager.instance.SendGameResult(3);
			Assert.True(Server.Reply("REQ_RESULT_GAME_DEFENCE", "{\"ERROR\":0,\"clear_stage\":{\"dg_code\":\"600010\",\"clear_cnt\":1}}"));

			Assert.True(NetworkManager.instance.ExecuteDefenseGameResult());
			Assert.True(DungeonManager.instance.isClearDungeon(0x600010));
		}
		finally
		{
			Leave();
		}
	}

	// A member of a formed guild goes from the guild lobby to the guild raid's list, whose raid of the day opens its detail.
	[Fact]
	public void GuildLobbyLeadsToTheRaidList()
	{
		Lobby();
		try
		{
			GuildSystemManager.instance.SetMyGuildInfo(new GuildInfo { guild_idx = 77, guild_name = "knights", guild_state = (int)GuildState.Guild_Succeed }, null);
			// the story before the raid is cleared
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "400090" });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildLobbyGUI);
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
			Game.Press(GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI), "uiGuildRaidButton");

			Assert.False(GUIManager.instance.IsOpen(WindowType.GuildLobbyGUI));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonList));
			Assert.Equal(1024, DungeonManager.instance.curRegionId);
			Assert.NotNull(Server.Sent("GET_MAIN_RAID_GUILD"));

			// the raid's list as the server gives it: the raid of the day opens its detail
			Assert.True(Server.Reply("GET_MAIN_RAID_GUILD", "{\"ERROR\":0}"));
			EngineLoop.Tick(0.03f);
			PressElement<DungeonGuildRaidElement>(GameRule.instance.GetGuildRaidTodayDungeonID());
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Leave();
		}
	}

	// An idle expedition slot hands its region to the organizer it opens; the hero chosen there is sent,
	// and the reply puts the slot to work.
	[Fact]
	public void ExpeditionIsOrganisedAndSent()
	{
		Lobby();
		try
		{
			LordUserManager.instance.UpdateServerData(new LordInfo { ex_level = 1 });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
			GUIManager.instance.GetWindow(WindowType.Expedetion).OpenWindow();
			ExpeditionListItem slot = GUIManager.instance.GetWindow(WindowType.Expedetion).GetComponentInChildren<ExpeditionListItem>(true);
			Game.Click((Component)typeof(ExpeditionListItem).GetField("uiStartButton", Fields).GetValue(slot));
			WindowGUI organizer = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer);
			Assert.True(organizer.isOpened);
			// the hero chosen in the small inventory
			EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.ExpeditionCreature, 1, -1, true);
			Game.Click((Component)typeof(ExpeditionOrganizerGUI).GetField("uiStartButton", Fields).GetValue(organizer));
			Assert.Contains("\"region_code\":\"A2\"", Server.Sent("START_EXPEDITION"));

			Assert.True(Server.Reply("START_EXPEDITION", "{\"ERROR\":0,\"expedition\":{\"ex_idx\":5,\"ex_slot\":0,\"region_code\":\"A2\",\"my_crs_idx\":1,\"ex_time\":60,\"left_seconds\":3600,\"friend_idx_1\":-1,\"friend_idx_2\":-1}}"));
			Assert.Equal(ExpeditionStatus.Working, ExpeditionManager.instance.GetExpeditionAtIndex(0).status);
			Assert.False(organizer.isOpened);
		}
		finally
		{
			ExpeditionManager.instance.Clear();
			Leave();
		}
	}

	// The reward window's one more sends the slot's expedition again; its reply brings the expedition window
	// back with the start playing over it.
	[Fact]
	public void ExpeditionRestartedFromItsRewardShowsItsStart()
	{
		Lobby();
		try
		{
			InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new CreatureInfo { crs_idx = 77, crs_code = "101", crs_level = 3 }, LordType.Game));
			LordUserManager.instance.UpdateServerData(new LordInfo { ex_level = 1 });
			// past the expedition tutorial, which would hold the window's opening
			TutorialManager.instance.SetTutorialClear(TutorialNumbering.Expedition);
			ExpeditionManager.instance.UpdateExpedition(new ExpeditionGroupInfo { ex_idx = 5, ex_slot = 0, region_code = "A2", my_crs_idx = 77, ex_time = 60, left_seconds = -10, friend_idx_1 = -1, friend_idx_2 = -1 });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
			WindowGUI expedition = GUIManager.instance.GetWindow(WindowType.Expedetion);
			expedition.OpenWindow();
			Game.Click((Component)typeof(ExpeditionListItem).GetField("uiRewardButton", Fields).GetValue(expedition.GetComponentInChildren<ExpeditionListItem>(true)));
			Assert.True(Server.Reply("EXPEDITION_RESULT", "{\"ERROR\":0,\"ex_slot\":0,\"lord_info\":{},\"creature_info\":{\"crs_idx\":77,\"crs_code\":\"101\",\"crs_level\":3}}"));
			WindowGUI reward = GUIManager.instance.GetWindow(WindowType.ExpedetionReward);
			Game.Click((Component)typeof(ExpeditionRewardGUI).GetField("oneMoreExpeditionButton", Fields).GetValue(reward));
			Assert.Contains("\"region_code\":\"A2\"", Server.Sent("START_EXPEDITION"));

			Assert.True(Server.Reply("START_EXPEDITION", "{\"ERROR\":0,\"expedition\":{\"ex_idx\":6,\"ex_slot\":0,\"region_code\":\"A2\",\"my_crs_idx\":77,\"ex_time\":60,\"left_seconds\":3600,\"friend_idx_1\":-1,\"friend_idx_2\":-1}}"));
			Assert.False(reward.isOpened);
			Assert.True(expedition.isOpened);
			Assert.Contains(RegionDataManager.GetData(0xA2).regionName + " ", expedition.GetComponentInChildren<ExpeditionStartFirstDirectionGUI>(true).GetComponentsInChildren<UILabel>(true).Select(l => l.text));
		}
		finally
		{
			TutorialManager.instance.UITutorialClearInfomation();
			ExpeditionManager.instance.Clear();
			InventoryCreatureManager.instance.Clear();
			Leave();
		}
	}
}
