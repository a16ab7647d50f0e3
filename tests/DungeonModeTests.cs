/*
 * Lobby tests for the dungeon screens and the modes reached from them. Each test builds the lobby
 * scene with Lobby and opens a window through GUIManager, dungeonGUIManager or a manager call. It
 * then clicks the window's controls and answers the Server fake's requests in order, reading
 * private widgets by reflection with the Fields flags. Managers keep their data between tests, so
 * each finally clears what its test set (dungeon clears, expeditions, events, achievements) before
 * it calls Leave. Leave uses the static lobby object that Lobby stored, so every test calls Lobby
 * first, and xUnit runs one class's tests one after another.
 */
using System.Linq;
using Protocols;
using UnityEngine;
using Xunit;

public class DungeonModeTests
{
	/// <summary>
	/// The LobbyGUIPrefabs object found after the login event; Lobby sets it and Leave deactivates
	/// it.
	/// </summary>
	static GameObject lobby;

	// Windows close while the managers they unsubscribe from still stand.
	static void Leave()
	{
		lobby.SetActive(false);
		Game.Reset();
	}

	// The game scene's start objects, as the start creates them; the login builds the lobby's sets
	// (the main lobby window itself is left closed) for a lord who owns no heroes yet.
	static void Lobby()
	{
		// Game.Reset runs before Server.Listen, so the fake server listens on a fresh game; the
		// creature inventory is also cleared explicitly.
		Game.Reset();
		Server.Listen();
		InventoryCreatureManager.instance.Clear();
		// The start objects are created by class name in this order. One 0.03 s tick lets them
		// start before the scene type is set and the login-to-lobby event builds the window sets.
		foreach (string className in new[] { "GameRule", "GUIManager", "SystemPrefabCreator", "GUIMovieManager", "GameScheduler", "GameApp", "PacketLockManager", "EventPostGenerator" })
			EngineLoop.CreateSceneObject(className);
		EngineLoop.Tick(0.03f);
		GameApp.instance.gameSceneType = GameSceneType.Lobby;
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LoginToLobby);
		// If the login event built no LobbyGUIPrefabs object, this line fails with a null
		// reference.
		lobby = Object.FindObjectOfType<LobbyGUIPrefabs>().gameObject;
		EngineLoop.Tick(0.03f);
	}

	/// <summary>
	/// Matches instance fields of any access that are declared on the type passed to GetField;
	/// private fields inherited from a base class are not found this way.
	/// </summary>
	const System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;

	[Fact]
	public void NormalDungeonDetailStartsTheGame()
	{
		Lobby();
		try
		{
			// Ids are written in hex: dungeon 0xA2010 in region 0xA2 is later sent as dg_code
			// "A2010".
			DungeonManager.instance.SetCurrentRegion(0xA2);
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA2010);
			EngineLoop.Tick(0.03f);

			DungeonDetailInfoGUI detail = GUIManager.instance.GetWindow(WindowType.DungeonInfo) as DungeonDetailInfoGUI;
			Assert.True(detail.isOpened);
			Assert.True(detail.uiNormalDungeonInfo.isOpened);
			// Before the enter button is clicked, monster_max and equipment_max are set to 10 and
			// hero 77 is put into slot 0 of the played team.
			LordUserManager.instance.UpdateServerData(new LordInfo { monster_max = 10, equipment_max = 10 });
			AttackTeamManager.instance.SetMember(AttackTeamManager.instance.playedTeamIndex, 0, 77L);
			Game.Click(detail.uiNormalDungeonInfo.uiEnterButton);
			// One tick after the click lets START_GAME be sent; the test checks only the request
			// body and never answers it.
			EngineLoop.Tick(0.03f);

			Assert.Contains("\"dg_code\":\"A2010\"", Server.Sent("START_GAME"));
		}
		finally
		{
			// The team member set above is cleared before Leave.
			AttackTeamManager.instance.Clear();
			Leave();
		}
	}

	// The detail window hands a scenario dungeon to the scenario panel, and the normal panel is not made.
	[Fact]
	public void ScenarioDungeonDetailShowsTheScenarioPanel()
	{
		Lobby();
		try
		{
			DungeonManager.instance.SetCurrentRegion(0xA2);
			// No tick is needed: the detail and scenario windows are open as soon as
			// OnEnterDungeonDetail returns.
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(0xA2020);

			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfoScenario));
			// GetWindow returns null because the normal panel's window was never created for this
			// dungeon.
			Assert.Null(GUIManager.instance.GetWindow(WindowType.DungeonInfoNormal));
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void DimensionBreakMatchOpensItsDungeonList()
	{
		Lobby();
		try
		{
			// The PVP lobby is created and opened first, so the test can check that the dungeon
			// list replaces it.
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPLobby);
			GUIManager.instance.OpenWindow(WindowType.PVPLobby);
			// Entering region 1280's list first sends a stage match request with dg_code 500010;
			// the windows change only after the reply.
			DimensionBreakManager.instance.OnEnterDungeonList(1280);
			Assert.Contains("\"dg_code\":\"500010\"", Server.Sent("REQ_STAGE_MATCHING"));

			// After the reply and one tick, the PVP lobby is closed, the dungeon list is open and
			// the current region is 1280.
			Assert.True(Server.Reply("REQ_STAGE_MATCHING", "{\"ERROR\":0,\"stage\":1,\"dg_code\":\"500010\",\"is_continue\":false,\"is_clear\":0}"));
			EngineLoop.Tick(0.03f);

			Assert.False(GUIManager.instance.IsOpen(WindowType.PVPLobby));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonList));
			Assert.Equal(1280, DungeonManager.instance.curRegionId);
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void GuildRaidListComesUpWithTheServersRaidInfo()
	{
		Lobby();
		try
		{
			GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);
			// The search also covers inactive children (GetComponentInChildren with true).
			DungeonGuildRaidListGUI list = GUIManager.instance.GetWindow(WindowType.DungeonList).GetComponentInChildren<DungeonGuildRaidListGUI>(true);
			SpriteOnOff serverOnOff = (SpriteOnOff)typeof(DungeonGuildRaidListGUI).GetField("uiServerOnOff", Fields).GetValue(list);
			// The server on/off sprite stays Off until GET_MAIN_RAID_GUILD is answered; the reply
			// turns it On and stores my_score 120 in GuildRaidManager.
			Assert.Equal(ButtonState.Off, serverOnOff.state);

			Assert.True(Server.Reply("GET_MAIN_RAID_GUILD", "{\"ERROR\":0,\"week_count\":3,\"my_score\":120}"));

			Assert.Equal(ButtonState.On, serverOnOff.state);
			Assert.Equal(120, GuildRaidManager.instance.myScore);
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void FinishedExpeditionsRewardComesUpInTheRewardWindow()
	{
		Lobby();
		try
		{
			// Before the reward, hero 77 is level 3 and the lord has 100 gold.
			InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new CreatureInfo { crs_idx = 77, crs_code = "101", crs_level = 3, experience = 10 }, LordType.Game));
			LordUserManager.instance.UpdateServerData(new LordInfo { gold = 100, ex_level = 1 });
			// With left_seconds at -10, the expedition in slot 0 counts as finished, so its row
			// shows the reward button.
			ExpeditionManager.instance.UpdateExpedition(new ExpeditionGroupInfo { ex_idx = 5, ex_slot = 0, region_code = "A2", my_crs_idx = 77, ex_time = 60, left_seconds = -10, friend_idx_1 = -1, friend_idx_2 = -1 });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
			GUIManager.instance.GetWindow(WindowType.Expedetion).OpenWindow();
			ExpeditionListItem item = GUIManager.instance.GetWindow(WindowType.Expedetion).GetComponentInChildren<ExpeditionListItem>(true);

			UIButton rewardButton = (UIButton)typeof(ExpeditionListItem).GetField("uiRewardButton", Fields).GetValue(item);
			Assert.True(rewardButton.gameObject.activeSelf);

			Game.Click(rewardButton);
			Assert.Contains("\"ex_idx\":5", Server.Sent("EXPEDITION_RESULT"));
			// The reward is the difference between the reply and the values before it: gold 250 -
			// 100 = 150 and hero level 4 - 3 = 1. Slot 0 then goes back to ExpeditionStatus.None.
			Assert.True(Server.Reply("EXPEDITION_RESULT", "{\"ERROR\":0,\"ex_slot\":0,\"lord_info\":{\"gold\":250},\"creature_info\":{\"crs_idx\":77,\"crs_code\":\"101\",\"crs_level\":4,\"experience\":5}}"));

			// The reward window takes the expedition window's place.
			Assert.True(GUIManager.instance.IsOpen(WindowType.ExpedetionReward));
			Assert.False(GUIManager.instance.IsOpen(WindowType.Expedetion));
			Assert.Equal(150, ExpeditionManager.instance.expeditionServerReward.rewardGold);
			Assert.Equal(1, ExpeditionManager.instance.expeditionServerReward.rewardCreatureLevel);
			Assert.Equal(ExpeditionStatus.None, ExpeditionManager.instance.GetExpeditionAtIndex(0).status);
		}
		finally
		{
			ExpeditionManager.instance.Clear();
			InventoryCreatureManager.instance.Clear();
			Leave();
		}
	}

	[Fact]
	public void ExpeditionStillOutOffersNoReward()
	{
		Lobby();
		try
		{
			LordUserManager.instance.UpdateServerData(new LordInfo { ex_level = 1 });
			// With left_seconds at 600 the expedition is still running, so its row hides the
			// reward button; no hero and no reply are needed.
			ExpeditionManager.instance.UpdateExpedition(new ExpeditionGroupInfo { ex_idx = 6, ex_slot = 0, region_code = "A2", my_crs_idx = 77, ex_time = 60, left_seconds = 600, friend_idx_1 = -1, friend_idx_2 = -1 });
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Expedetion);
			GUIManager.instance.GetWindow(WindowType.Expedetion).OpenWindow();
			ExpeditionListItem item = GUIManager.instance.GetWindow(WindowType.Expedetion).GetComponentInChildren<ExpeditionListItem>(true);

			Assert.False(((UIButton)typeof(ExpeditionListItem).GetField("uiRewardButton", Fields).GetValue(item)).gameObject.activeSelf);
		}
		finally
		{
			ExpeditionManager.instance.Clear();
			Leave();
		}
	}

	[Fact]
	public void SubStoryIsReadAndThenRewarded()
	{
		Lobby();
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.SubScenario);
			(GUIManager.instance.GetWindow(WindowType.SubScenario) as SubScenarioMenuGUI).UpdateDisplay();
			SubSceneElement[] episodes = GUIManager.instance.GetWindow(WindowType.SubScenario).GetComponentsInChildren<SubSceneElement>(true);
			Assert.Single(episodes);
			UIButton button = (UIButton)typeof(SubSceneElement).GetField("uiButton", Fields).GetValue(episodes[0]);
			GameObject rewardMark = (GameObject)typeof(SubSceneElement).GetField("uiRewardMark", Fields).GetValue(episodes[0]);

			// The same button is clicked twice. The first click sends READ_SUB_STORY, and its
			// reply shows the reward mark; the second click sends RECV_REWARD_SUB_STORY to claim
			// the reward.
			Game.Click(button);
			Assert.Contains("\"ss_code\":1", Server.Sent("READ_SUB_STORY"));
			Assert.True(Server.Reply("READ_SUB_STORY", "{\"ERROR\":0}"));
			Assert.True(rewardMark.activeSelf);

			Game.Click(button);
			Assert.Contains("\"ss_code\":1", Server.Sent("RECV_REWARD_SUB_STORY"));
			// The reply's lord_info sets gold to 300; after this reply the mark is hidden and the
			// story counts as rewarded.
			Assert.True(Server.Reply("RECV_REWARD_SUB_STORY", "{\"ERROR\":0,\"lord_info\":{\"gold\":300}}"));
			Assert.False(rewardMark.activeSelf);
			Assert.True(SubScenarioClearManager.instance.IsSubScenarioGetReward(1));
			Assert.Equal(300, LordUserManager.instance.lordUser.gold);
		}
		finally
		{
			// Sub story clears are kept on SubScenarioClearManager, so they are cleared before
			// leaving.
			SubScenarioClearManager.instance.Clear();
			Leave();
		}
	}

	// The world map's daily button opens once the rock coocoo region's first route is reached (after
	// D01), though the lost island's first route is not (A2010), and its popup names the coocoo regions.
	[Fact]
	public void DailyButtonOpensOnTheFirstCoocooRouteAndItsPopupNamesTheRegions()
	{
		Lobby();
		try
		{
			// OnEnterWorldMap sets the daily button's state each time it is called, and the field
			// read here is still the same button after the second call.
			GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
			MenuButton daily = (MenuButton)typeof(DungeonWorldMapGUI).GetField("uiEventRegionButton", Fields).GetValue(GUIManager.instance.GetWindow(WindowType.DungeonWorldMap));
			Assert.Equal(ButtonState.Off, daily.state);

			// Once D01 is cleared, entering the world map again turns the button On, and clicking
			// it opens the DungeonDaily popup.
			DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "D01" });
			GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
			Assert.Equal(ButtonState.On, daily.state);
			Game.Click(daily);

			WindowGUI popup = GUIManager.instance.GetWindow(WindowType.DungeonDaily);
			Assert.True(popup.isOpened);
			// Each region's name is read from its item's private uiRegionName label.
			string[] names = popup.GetComponentsInChildren<DailyDungeonRegionItem>().Select(r => ((UILabel)typeof(DailyDungeonRegionItem).GetField("uiRegionName", Fields).GetValue(r)).text).ToArray();
			Assert.Contains("rock coocoo", names);
			Assert.Contains("scissor coocoo", names);
		}
		finally
		{
			// D01's clear is removed so later tests start with the daily dungeons closed.
			DungeonManager.instance.Clear();
			Leave();
		}
	}

	// The daily dungeons are open (D01 is cleared) and the scissor rebirth region 704 holds an event today,
	// its daily slot from midnight to the given second of the day (0: the next midnight).
	static void OpenDailyDungeonsWithAnEventIn704(int endSecond = 86399)
	{
		DungeonManager.instance.UpdateClearStage(new ClearStageInfo { dg_code = "D01" });
		System.DateTime today = UtilFunc.GetUtcNow().Date;
		// The event row runs from yesterday to tomorrow, and its daily slot runs from today's
		// midnight to midnight plus endSecond. Dates use the sortable "s" pattern, and the row
		// sets today's weekday name, in lower case, to true. The doubled braces are literal braces
		// in string.Format; with the default 86399 the slot ends at 23:59:59.
		string events = string.Format(",\"event_tables\":[{{\"idx\":1,\"region_code\":\"704\",\"control_type\":2,\"start_date\":\"{0:s}\",\"start_time\":\"{1:s}\",\"end_date\":\"{2:s}\",\"end_time\":\"{3:s}\",\"{4}\":true}}]",
			today.AddDays(-1), today, today.AddDays(1), today.AddSeconds(endSecond), today.DayOfWeek.ToString().ToLowerInvariant());
		// Every pending request is answered with ERROR 0, and only GET_EVENT_TABLE gets the event
		// table appended.
		foreach (string cmd in Server.Waiting())
			Assert.True(Server.Reply(cmd, "{\"CMD\":\"" + cmd + "\",\"ERROR\":0" + (cmd == "GET_EVENT_TABLE" ? events : "") + "}"));
	}

	// A scissor rebirth material monster's "where to find" moves, once confirmed, to the scissor rebirth
	// region's first dungeon, while the daily dungeons are open and the region holds an event today:
	// the daily list opens over the world map on that region, and its dungeon's row opens its detail.
	[Fact]
	public void RebirthMaterialIsFoundInItsJobsRebirthRegion()
	{
		Lobby();
		try
		{
			OpenDailyDungeonsWithAnEventIn704();
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonsterDetailPopup);
			MonsterDetailPopup detail = GUIManager.instance.GetWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
			// The popup is shown for monster 0x220011 in DetailInfo mode, and one tick lets it
			// finish.
			detail.UpdateDisplayAsCreatureDataID(InventorySelectModeType.DetailInfo, 0x220011);
			EngineLoop.Tick(0.03f);

			Game.Click((Component)typeof(MonsterDetailPopup).GetField("uiDungeonSearchButton", Fields).GetValue(detail));
			// The search button asks for confirmation, and OK starts the move.
			Game.Press(MessageBoxManager.instance.messageBox, "uiOKButton");

			// The event row's region code "704" is matched as 0x704, and the target dungeon is
			// 0x704010.
			Assert.Equal(0x704010, DungeonManager.instance.targetMaterialDungeonID);
			Assert.Equal(0x704, DungeonManager.instance.curRegionId);
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
			DailyDungeonPopupGUI popup = GUIManager.instance.GetWindow(WindowType.DungeonDaily) as DailyDungeonPopupGUI;
			Assert.True(popup.isOpened);
			Assert.Equal(0x704, typeof(DailyDungeonPopupGUI).GetField("openRegionID", Fields).GetValue(popup));
			Assert.Contains(popup.GetComponentsInChildren<DailyDungeonRegionItem>(), r => r.regionID == 0x704);
			// The list holds a single row, for dungeon 0x704010; pressing it opens the detail and
			// makes that dungeon the current one.
			DailyDungeonListItem row = popup.GetComponentsInChildren<DailyDungeonListItem>().Single();
			Assert.Equal(0x704010, typeof(DailyDungeonListItem).GetField("dungeonID", Fields).GetValue(row));

			BattleFlowTests.Press(row.gameObject);
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonInfo));
			Assert.Equal(0x704010, DungeonManager.instance.curDungeonId);
		}
		finally
		{
			// The event tables set by OpenDailyDungeonsWithAnEventIn704 are removed along with the
			// dungeon clears.
			EventManager.instance.SetGameEventTables(null);
			DungeonManager.instance.Clear();
			Leave();
		}
	}

	// The daily achievement's go (the test table's place 8000009, the daily dungeon), once confirmed,
	// opens the daily list on the first daily region that holds an event, also one whose slot ends at midnight.
	[Theory]
	[InlineData(86399)]
	[InlineData(0)]
	public void DailyAchievementsGoOpensTheListOnTheRegionWithAnEvent(int endSecond)
	{
		Lobby();
		try
		{
			OpenDailyDungeonsWithAnEventIn704(endSecond);
			// Achievement 0x101 is added as a daily achievement. MailTests.Press presses its row's
			// private get-reward button, and OK confirms the move.
			AchievementManager.instance.AddAchievement(AchievementType.Daily, new Achievement(0x101));
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Achievement);
			GUIManager.instance.OpenWindow(WindowType.Achievement);
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.Achievement).GetComponentInChildren<AchievementListItem>(), "uiGetRewardButton");
			Game.Press(MessageBoxManager.instance.messageBox, "uiOKButton");

			// The achievement window closes, and the daily popup opens over the world map on
			// region 0x704 for both end seconds. This includes 0, where the slot's end time equals
			// its start time.
			Assert.False(GUIManager.instance.IsOpen(WindowType.Achievement));
			Assert.True(GUIManager.instance.IsOpen(WindowType.DungeonWorldMap));
			DailyDungeonPopupGUI popup = GUIManager.instance.GetWindow(WindowType.DungeonDaily) as DailyDungeonPopupGUI;
			Assert.True(popup.isOpened);
			Assert.Equal(0x704, typeof(DailyDungeonPopupGUI).GetField("openRegionID", Fields).GetValue(popup));
		}
		finally
		{
			EventManager.instance.SetGameEventTables(null);
			AchievementManager.instance.Clear();
			DungeonManager.instance.Clear();
			Leave();
		}
	}
}
