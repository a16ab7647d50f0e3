/*
 * Drives the guild screens of a lobby built in-process. The static Wire helpers reach private NGUI
 * fields by reflection and fire their click listeners as a tap would, and Wire.Lobby raises the
 * scene these tests start from. Each test sets the lord's guild in GuildSystemManager, opens a
 * window through EventGenerator and GUIManager, and presses its controls. It then reads the
 * request the fake Server holds with Sent or Waiting and feeds the answer with Reply. State lives
 * in manager singletons, so each test undoes what it set and calls Game.Reset in a finally block,
 * whatever the asserts did.
 */
using System.Reflection;
using Protocols;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby scene of the guild, PVP, board and mercenary tests, and the presses they make.
/// </summary>
static class Wire
{
	/// <summary>
	/// Instance or static, public or not, so the tests can reach a window's serialized private
	/// widgets.
	/// </summary>
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Fires the click listener of the GameObject in the named field, or of the GameObject that
	/// owns the Component in it. The field is looked up on the owner's own type only, so a private
	/// field declared in a base class is not found; the lookup then gives null and the call throws.
	/// Field below walks the base types instead.
	/// </summary>
	public static void Press(Component owner, string field)
	{
		object value = owner.GetType().GetField(field, Any).GetValue(owner);
		GameObject go = value is GameObject ? (GameObject)value : ((Component)value).gameObject;
		UIEventListener.Get(go).onClick(go);
	}

	public static T Field<T>(object owner, string field)
	{
		// Walks from the runtime type up through each base type, asking each only for the fields
		// it declares itself. This finds a base class's private field, and a derived field of the
		// same name wins.
		for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, Any | BindingFlags.DeclaredOnly);
			if (f != null)
				return (T)f.GetValue(owner);
		}
		// An unknown name gives null, or zero for a value type, instead of throwing, so a mistyped
		// name shows up as a failed assert or a null access.
		return default(T);
	}

	/// <summary>
	/// The lobby scene: the game scene's start objects, as the start creates them, and the window sets
	/// that the login builds (the main lobby window left closed).
	/// </summary>
	public static void Lobby()
	{
		Game.Reset();
		Server.Listen();
		foreach (string className in Game.sceneStarts)
			EngineLoop.CreateSceneObject(className);
		EngineLoop.CreateSceneObject("PacketLockManager");
		// A frame passes so the created objects are up before GameApp.instance and
		// EventGenerator.instance are used below.
		EngineLoop.Tick(0.03f);
		GameApp.instance.gameSceneType = GameSceneType.Lobby;
		// Raises the same event a login raises, so the lobby's window sets are built as after a
		// real login.
		EventGenerator.instance.UpdateGameSceneEvent(GameSceneEvent.LoginToLobby);
		EngineLoop.Tick(0.03f);
	}

	public static void PressOK()
	{
		// Inactive children included; every button named uiOKButton in the current message box is
		// pressed, and a box without one is left as it is.
		foreach (UIButton button in MessageBoxManager.instance.messageBox.GetComponentsInChildren<UIButton>(true))
		{
			if (button.name == "uiOKButton")
				UIEventListener.Get(button.gameObject).onClick(button.gameObject);
		}
	}
}

public class GuildTests
{
	/// <summary>
	/// Guild 77: later asserts look for guild_idx 77 in the posted requests, so the two must stay
	/// in step.
	/// </summary>
	static GuildInfo Guild(long masterId, string notice)
	{
		GuildInfo info = new GuildInfo();
		info.guild_idx = 77;
		info.guild_name = "knights";
		info.guild_master_lord_idx = masterId;
		info.guild_notice = notice;
		info.guild_intro = "intro";
		return info;
	}

	/// <summary>
	/// masterId sets the guild's master. The tests pass the lord's own id to play the master and
	/// that id plus one to play a plain member, whose notice button is hidden.
	/// </summary>
	static GuildLobbyGUI OpenLobby(long masterId)
	{
		Wire.Lobby();
		GuildSystemManager.instance.SetMyGuildInfo(Guild(masterId, "old notice"), null);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildLobbyGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
		return GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
	}

	[Fact]
	public void MasterEditsTheNoticeAndTheLobbyShowsIt()
	{
		GuildLobbyGUI lobby = OpenLobby(LordUserManager.instance.myLordData.lordID);
		try
		{
			Assert.True(Wire.Field<UIButton>(lobby, "uiNoticeButton").gameObject.activeSelf);
			Wire.Press(lobby, "uiNoticeButton");
			GuildNoticePopupGUI editor = GUIManager.instance.GetWindow(WindowType.GuildWritePopupGUI) as GuildNoticePopupGUI;
			Assert.True(editor.isOpened);
			Assert.Equal("old notice", Wire.Field<UIInput>(editor, "uiInputNotice").value);

			Wire.Field<UIInput>(editor, "uiInputNotice").value = "new notice";
			// The editor closes as soon as the request is sent, before any reply. The stored
			// notice and the lobby label change only once the reply comes.
			Wire.Press(editor, "uiOkButton");

			string post = Server.Sent("REQ_MANAGE_GUILD");
			Assert.Contains("\"manage_idx\":5", post);
			Assert.Contains("\"guild_message\":\"new notice\"", post);
			Assert.False(editor.isOpened);
			Assert.True(Server.Reply("REQ_MANAGE_GUILD", "{\"CMD\":\"REQ_MANAGE_GUILD\",\"ERROR\":0}"));

			Assert.Equal("new notice", GuildSystemManager.instance.guilduserinfo.guildInfo.guild_notice);
			Assert.Equal("new notice", Wire.Field<UILabel>(lobby, "uiLabelNotice").text);
			// Nothing is left waiting after the reply, so the edit sent REQ_MANAGE_GUILD once.
			Assert.DoesNotContain("REQ_MANAGE_GUILD", Server.Waiting());
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Game.Reset();
		}
	}

	[Fact]
	public void MemberLeavesAndTheNoMemberScreenTellsOfIt()
	{
		GuildLobbyGUI lobby = OpenLobby(LordUserManager.instance.myLordData.lordID + 1);
		try
		{
			Assert.False(Wire.Field<UIButton>(lobby, "uiNoticeButton").gameObject.activeSelf);
			Wire.Press(lobby, "uiLeaveButton");
			// Leaving asks first: nothing is sent until the message box's OK is pressed.
			Assert.DoesNotContain("REQ_DO_GUILD", Server.Waiting());
			Wire.PressOK();

			string post = Server.Sent("REQ_DO_GUILD");
			Assert.Contains("\"guild_idx\":77", post);
			Assert.True(Server.Reply("REQ_DO_GUILD", "{\"CMD\":\"REQ_DO_GUILD\",\"ERROR\":0}"));
			Assert.Equal(GuildUserType.NoMember, GuildSystemManager.instance.guilduserinfo.userType);
			Assert.True(Server.Reply("REQ_SEARCH_GUILD", "{\"CMD\":\"REQ_SEARCH_GUILD\",\"ERROR\":0,\"guild_lists\":[]}"));
			// Ten ticks of 0.05 s, half a second of game time, before the lobby must be closed and
			// the no-member popup open.
			for (int i = 0; i < 10; i++)
				EngineLoop.Tick(0.05f);

			Assert.False(lobby.isOpened);
			Assert.True(GUIManager.instance.IsOpen(WindowType.GuildNagativePopupGUI));
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Game.Reset();
		}
	}

	[Fact]
	public void MasterDisbandsAndTheLobbyCloses()
	{
		GuildLobbyGUI lobby = OpenLobby(LordUserManager.instance.myLordData.lordID);
		try
		{
			// Same button as a member's leave, but for the master the confirmed action is
			// REQ_DESTROY_GUILD, and no REQ_DO_GUILD is sent.
			Wire.Press(lobby, "uiLeaveButton");
			Wire.PressOK();

			Assert.DoesNotContain("REQ_DO_GUILD", Server.Waiting());
			Assert.True(Server.Reply("REQ_DESTROY_GUILD", "{\"CMD\":\"REQ_DESTROY_GUILD\",\"ERROR\":0}"));

			Assert.False(lobby.isOpened);
			Assert.Equal(GuildUserType.NoMember, GuildSystemManager.instance.guilduserinfo.userType);
			Assert.True(GUIManager.instance.IsOpen(WindowType.GuildNagativePopupGUI));
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Game.Reset();
		}
	}

	static GuildMarkPopupGUI OpenMarkEditor()
	{
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildMarkPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildMarkPopupGUI);
		return GUIManager.instance.GetWindow(WindowType.GuildMarkPopupGUI) as GuildMarkPopupGUI;
	}

	static void Choose(GuildMarkPopupGUI editor, int index)
	{
		// Only active mark elements, in hierarchy order, so index 1 is the second row shown.
		GameObject element = editor.GetComponentsInChildren<IconGuildMarkElement>()[index].gameObject;
		UIEventListener.Get(element).onClick(element);
	}

	// Mark table rows (TestSetup): mark_a, mark_b, mark_c with colours FF0000, 00FF00, 0000FF.
	[Fact]
	public void MarkChosenWhileMakingAGuildGoesToTheCreationTab()
	{
		Wire.Lobby();
		string[] chosen = null;
		EventGenerator.DelegateCompleteChangeMark heard = data => chosen = data;
		EventGenerator.instance.OnCompleteChangeMark += heard;
		try
		{
			// Called with true before the editor opens. The chosen mark then goes out through
			// OnCompleteChangeMark, and no GUILD_MARK request is sent.
			GuildSystemManager.instance.GetImaginalMarkData(true);
			GuildMarkPopupGUI editor = OpenMarkEditor();
			Assert.Equal(3, editor.GetComponentsInChildren<IconGuildMarkElement>().Length);

			Choose(editor, 1);
			Wire.Press(editor, "uiOkButton");

			// Choosing row 1 gives mark_b. The array holds mark, colour, edge and colour, in that
			// order.
			Assert.Equal(new[] { "mark_b", "FF0000", "edge_a", "FF0000" }, chosen);
			Assert.False(editor.isOpened);
			Assert.DoesNotContain("GUILD_MARK", Server.Waiting());
		}
		finally
		{
			// Removed so a later test's mark change cannot write into this test's local.
			EventGenerator.instance.OnCompleteChangeMark -= heard;
			Game.Reset();
		}
	}

	[Fact]
	public void MasterChangesTheGuildMark()
	{
		Wire.Lobby();
		GuildInfo info = Guild(LordUserManager.instance.myLordData.lordID, "notice");
		// Panel and logo both start at 1 << 6 | 1 = 65. Choosing index 2, the third row (mark_c),
		// must post panel 3 << 6 | 1 = 193, with the low bits kept at 1 and the logo left at 65.
		info.guild_emblem_panel = 1 << 6 | 1;
		info.guild_emblem_logo = 1 << 6 | 1;
		GuildSystemManager.instance.SetMyGuildInfo(info, null);
		try
		{
			GuildMarkPopupGUI editor = OpenMarkEditor();
			Choose(editor, 2);
			Wire.Press(editor, "uiOkButton");

			string post = Server.Sent("GUILD_MARK");
			Assert.Contains("\"guild_idx\":77", post);
			Assert.Contains("\"panel\":" + (3 << 6 | 1), post);
			Assert.Contains("\"logo\":" + (1 << 6 | 1), post);
			// The master's editor stays open until the server answers; the reply's panel 193 then
			// closes it, and the stored guild parses back to mark_c.
			Assert.True(editor.isOpened);
			Assert.True(Server.Reply("GUILD_MARK", "{\"CMD\":\"GUILD_MARK\",\"ERROR\":0,\"guild_info\":{\"guild_idx\":77,\"guild_emblem_panel\":193,\"guild_emblem_logo\":65}}"));

			Assert.False(editor.isOpened);
			Assert.Equal("mark_c", GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData()[0]);
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Game.Reset();
		}
	}

	[Fact]
	public void InviteTabListsTheRecommendedPlayersTheServerSends()
	{
		Wire.Lobby();
		GuildSystemManager.instance.SetMyGuildInfo(Guild(LordUserManager.instance.myLordData.lordID, "notice"), null);
		try
		{
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildManagerGUI);
			GuildManagerGUI manager = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
			manager.gameObject.SetActive(true);
			manager.OpenTab(GuildManagerTabType.Invite);

			// the manager asks for its join requests with the same command, before the tab asks
			Assert.Equal(2, Server.Waiting().FindAll(cmd => cmd == "GET_REQ_LIST").Count);
			string reply = "{\"CMD\":\"GET_REQ_LIST\",\"ERROR\":0,\"req_list\":[{\"guild_lord_idx\":5,\"guild_member_nick\":\"alice\"},{\"guild_lord_idx\":6,\"guild_member_nick\":\"bob\"}]}";
			Assert.True(Server.Reply("GET_REQ_LIST", reply));
			// Both waiting GET_REQ_LIST requests get the same two-player answer, yet the
			// recommended list ends with lord ids 5 and 6 only.
			Assert.True(Server.Reply("GET_REQ_LIST", reply));

			Assert.Equal(new long[] { 5, 6 }, GuildSystemManager.instance.guildInviteRecommendMemberlist.ConvertAll(m => m.guild_lord_idx));
			GuildManagerInviteGUI invite = Wire.Field<GuildManagerInviteGUI>(manager, "uiInviteUI");
			UIScrollView2 rows = Wire.Field<UIScrollView2>(invite, "uiGuildScroll");
			Assert.Equal(2, rows.totalCount);
			Assert.True(rows.listItems[0].Target.activeSelf);

			// the guild closes: the tab enabled again draws no rows
			GuildSystemManager.instance.guilduserinfo.guildInfo.guild_state = (int)GuildStateType.Colosed;
			invite.gameObject.SetActive(false);
			invite.gameObject.SetActive(true);
			Assert.False(rows.listItems[0].Target.activeSelf);
		}
		finally
		{
			GuildSystemManager.instance.guilduserinfo.RemoveGuildInfo();
			Game.Reset();
		}
	}

	[Fact]
	public void LobbyAsksForTheAttendanceRewardOnceADay()
	{
		OpenLobby(LordUserManager.instance.myLordData.lordID + 1);
		try
		{
			// The first call asks for the reward. The reply's reward_count 3 becomes yesterday's
			// count, and a second call sends nothing.
			EventGenerator.instance.UpdateGuildAttedance();
			Assert.True(Server.Reply("GET_REWARD_GUILD", "{\"CMD\":\"GET_REWARD_GUILD\",\"ERROR\":0,\"reward_count\":3}"));

			Assert.Equal(3, GuildSystemManager.instance.GetYesterdayAttendanceCount);
			EventGenerator.instance.UpdateGuildAttedance();
			Assert.DoesNotContain("GET_REWARD_GUILD", Server.Waiting());

			// the reward list comes and the popup shows a row for each count, those reached marked
			Assert.True(Server.Reply("GET_ATTENDANCE_GUILD_LIST", "{\"CMD\":\"GET_ATTENDANCE_GUILD_LIST\",\"ERROR\":0,\"is_update\":true,\"attendance_guild_list\":[{\"attend_count\":2,\"reward_gold\":100},{\"attend_count\":5,\"reward_gold\":500}]}"));
			Assert.True(GUIManager.instance.IsOpen(WindowType.GuildAttendRewardPopupUI));
			GuildAttendanceListItem[] rows = GUIManager.instance.GetWindow(WindowType.GuildAttendRewardPopupUI).GetComponentsInChildren<GuildAttendanceListItem>(true);
			Assert.Equal(new[] { "100", "500" }, System.Array.ConvertAll(rows, r => Wire.Field<UILabel>(r, "uiLabelGold").text));
			// With 3 attendances, the 2-count row is reached and the 5-count row is not, so the
			// marks read true, false.
			Assert.Equal(new[] { true, false }, System.Array.ConvertAll(rows, r => Wire.Field<GameObject>(r, "uiReachedMark").activeSelf));
		}
		finally
		{
			GuildSystemManager.instance.ClearGuildMyInfo();
			// Deletes the ES2 save of that name so the attendance stored here cannot reach a later
			// test.
			ES2.Delete("guildattendancedata.dat");
			Game.Reset();
		}
	}

	// The guild raid's ranking of this week: guilds with the same score share a rank, the next one
	// takes its place by count (the ranking popup's list asks for its first page as it opens).
	[Fact]
	public void GuildRaidRankingGivesTiedGuildsOneRank()
	{
		Wire.Lobby();
		try
		{
			// Page 1 of today's ranking goes out with req_type 0.
			NetworkManager.instance.SendGetGuidlRaidGuildRanking(1, GuildRaidGuildRankType.TodayGuildRank);
			Assert.Contains("\"req_type\":0", Server.Sent("GET_RANK_LIST_GUILD"));
			Assert.True(Server.Reply("GET_RANK_LIST_GUILD", "{\"CMD\":\"GET_RANK_LIST_GUILD\",\"ERROR\":0,\"req_type\":0,\"rank_list\":["
				+ "{\"guild_idx\":1,\"rank\":0,\"rank_score\":90},{\"guild_idx\":2,\"rank\":1,\"rank_score\":80},"
				+ "{\"guild_idx\":3,\"rank\":2,\"rank_score\":80},{\"guild_idx\":4,\"rank\":3,\"rank_score\":70}]}"));

			// The rank read back is not the reply's zero-based rank field. Scores 90, 80, 80 and
			// 70 become ranks 1, 2, 2 and 4: the tied pair shares 2, and the last guild takes 4,
			// its place by count.
			Assert.Equal(new[] { 1, 2, 2, 4 }, System.Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => GuildRaidRankManager.instance.GetGuildRankInfo(GuildRaidGuildRankType.TodayGuildRank, i).rank));
		}
		finally
		{
			GuildRaidRankManager.instance.Clear();
			Game.Reset();
		}
	}
}
