using System.Linq;
using UnityEngine;
using Xunit;

public class PVPTests
{
	/// <summary>
	/// from and to are both included. Ranks(9, 10) gives two entries with lord_idx 109 and 110.
	/// </summary>
	static string Ranks(int from, int to)
	{
		return string.Join(",", Enumerable.Range(from, to - from + 1).Select(i =>
			"{\"ranking_num\":" + i + ",\"lord_idx\":" + (100 + i) + ",\"pvp_point\":" + (1000 - i) + ",\"nick_name\":\"p" + i + "\"}"));
	}

	static PVPGUI OpenPVP(out PVPRankingTabPage page, out GameObject rankingTab)
	{
		Wire.Lobby();
		// Team 0 gets the members 9000 to 9003 before the window opens. They are cleared at the
		// end.
		for (int i = 0; i < 4; i++)
			PVPManager.instance.myPVPTeam.SetMember(0, i, 9000 + i);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVP);
		PVPGUI pvp = GUIManager.instance.GetWindow(WindowType.PVP) as PVPGUI;
		// Pages and tab buttons are both indexed by PVPTabPageType.
		page = Wire.Field<PVPSubTabPage[]>(pvp, "uiTabPages")[(int)PVPTabPageType.Ranking] as PVPRankingTabPage;
		rankingTab = Wire.Field<SpriteOnOff[]>(pvp, "uiTabButton")[(int)PVPTabPageType.Ranking].gameObject;
		GUIManager.instance.OpenWindow(WindowType.PVP);
		return pvp;
	}

	[Fact]
	public void PVPWindowShowsMyRankTheRankingAndClaimsTheSeasonReward()
	{
		PVPRankingTabPage page;
		GameObject rankingTab;
		PVPGUI pvp = OpenPVP(out page, out rankingTab);
		try
		{
			Assert.True(pvp.isOpened);
			Assert.True(Server.Reply("GET_MY_RANKING_INFO_PVP", "{\"CMD\":\"GET_MY_RANKING_INFO_PVP\",\"ERROR\":0,\"my_rank\":3,\"my_score\":500,\"has_season_reward\":true}"));
			PVPMyInfoGUI myInfo = Wire.Field<PVPMyInfoGUI>(pvp, "uiMyInfo");
			Assert.Equal(3, PVPManager.instance.myRankInfo.rank);
			Assert.Equal(ButtonState.On, Wire.Field<SpriteOnOff>(myInfo, "uiGetRewardButton").state);

			UIEventListener.Get(rankingTab).onClick(rankingTab);
			Assert.Contains("\"rank_page\":10", Server.Sent("GET_WHOLE_RANKING_PVP"));
			Assert.True(Server.Reply("GET_WHOLE_RANKING_PVP", "{\"CMD\":\"GET_WHOLE_RANKING_PVP\",\"ERROR\":0,\"ranking_list\":[" + Ranks(0, 9) + "]}"));

			PVPRankingListItem[] rows = page.GetComponentsInChildren<PVPRankingListItem>();
			// Ten ranking rows plus the read-more row make 11.
			Assert.Equal(11, rows.Length);
			// rank is ranking_num + 1: entry 0 is rank 1, and entry 10 is rank 11.
			Assert.Equal(1, PVPUserRankManager.instance.GetUserRankInfoAt(PVPRankType.WholeRanking, 0).rank);
			GameObject readMore = Wire.Field<UIButton>(rows[10], "uiReadMoreButton").gameObject;
			UIEventListener.Get(readMore).onClick(readMore);
			Assert.Contains("\"rank_page\":20", Server.Sent("GET_WHOLE_RANKING_PVP"));
			Assert.True(Server.Reply("GET_WHOLE_RANKING_PVP", "{\"CMD\":\"GET_WHOLE_RANKING_PVP\",\"ERROR\":0,\"ranking_list\":[" + Ranks(9, 10) + "]}"));

			// The repeated entry 9 is held once, so entries 0 to 10 make 11.
			Assert.Equal(11, PVPUserRankManager.instance.GetCount(PVPRankType.WholeRanking));
			Assert.Equal(11, PVPUserRankManager.instance.GetUserRankInfoAt(PVPRankType.WholeRanking, 10).rank);

			Wire.Press(myInfo, "uiGetRewardButton");
			Assert.True(Server.Reply("REQ_MY_REWARD_PVP", "{\"CMD\":\"REQ_MY_REWARD_PVP\",\"ERROR\":0,\"my_rank\":3}"));
			Assert.False(PVPManager.instance.myRankInfo.hasSeasonReward);
			Assert.Equal(ButtonState.Off, Wire.Field<SpriteOnOff>(myInfo, "uiGetRewardButton").state);
			// Claiming turns the button off and opens the reward window.
			Assert.True(GUIManager.instance.IsOpen(WindowType.PVPGetReward));
		}
		finally
		{
			PVPUserRankManager.instance.Clear();
			PVPManager.instance.myPVPTeam.Clear();
			Game.Reset();
		}
	}
}

public class PVPNoticeTests
{
	static PVPGUI OpenPVP()
	{
		Wire.Lobby();
		for (int i = 0; i < 4; i++)
			PVPManager.instance.myPVPTeam.SetMember(0, i, 9000 + i);
		// the lord info bar the PVP screens share
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.LordInfo);
		GUIManager.instance.OpenWindow(WindowType.PVP);
		// Answers the ranking request the window sends as it opens.
		Server.Reply("GET_MY_RANKING_INFO_PVP", "{\"CMD\":\"GET_MY_RANKING_INFO_PVP\",\"ERROR\":0}");
		return GUIManager.instance.GetWindow(WindowType.PVP) as PVPGUI;
	}

	[Fact]
	public void CheckTimeSendsThePlayerBackToThePVPLobby()
	{
		PVPGUI pvp = OpenPVP();
		try
		{
			EventGenerator.instance.UpdatePVPCheckTime();

			Assert.False(pvp.isOpened);
			Assert.True(GUIManager.instance.IsOpen(WindowType.PVPLobby));
			Assert.True(MessageBoxManager.instance.messageBox.isOpened);
		}
		finally
		{
			PVPManager.instance.myPVPTeam.Clear();
			Game.Reset();
		}
	}

	[Fact]
	public void PVPWindowComesBackWhenAVisitFromTheRankingEnds()
	{
		PVPGUI pvp = OpenPVP();
		try
		{
			// A window hidden as if by a ranking visit comes back on the popup-closed event and
			// asks for its ranking again.
			pvp.gameObject.SetActive(false);
			EventGenerator.instance.UpdatePVPPopupGUIClosed(WindowType.MainLobby);

			Assert.True(pvp.isOpened);
			Assert.Contains("GET_MY_RANKING_INFO_PVP", Server.Waiting());
		}
		finally
		{
			PVPManager.instance.myPVPTeam.Clear();
			Game.Reset();
		}
	}
}
