using Xunit;

public class AchievementTests
{
	// The login left one daily and two dungeon achievements (the test table's first of each chain).
	[Fact]
	public void AchievementTabsListTheirAchievementsAndTheServerRepliesRefreshThem()
	{
		TutorialTests.Lobby();
		try
		{
			MailTests.Press(GUIManager.instance.GetWindow(WindowType.MainLobby), "uiButtonCollection");
			AchievementGUI window = GUIManager.instance.GetWindow(WindowType.Achievement) as AchievementGUI;
			Assert.True(window.isOpened);
			UIScrollView2 list = window.GetComponentInChildren<AchievementTabPage>().uiAchievementScroll;
			Assert.Equal(1, list.totalCount);
			Assert.True(Server.Reply("GET_ACHIEVE_DAILY_LIST", "{\"ERROR\":0,\"achieve_point\":30}"));

			MailTests.Press(window, "uiTabButtons1");
			Assert.Equal(2, list.totalCount);
			Assert.Contains("\"acv_tap\":1", Server.Sent("GET_ACHIEVE_PERMANENT_LIST"));

			// Another dungeon achievement came meanwhile: the page lists it when the reply is in.
			AchievementManager.instance.AddAchievement(AchievementType.Dungeon, new Achievement(0x100201));
			Assert.True(Server.Reply("GET_ACHIEVE_PERMANENT_LIST", "{\"ERROR\":0,\"achieve_point\":30,\"permanent_ing_list\":[{\"tap_idx\":1,\"p_type\":\"1001\",\"p_order\":\"01\",\"p_count\":3}]}"));
			Assert.Equal(30, AchievementManager.instance.achievementPoint);
			Assert.Equal(3, AchievementManager.instance.GetAchievement(AchievementType.Dungeon, 0x100101).subjectedConditionCount);
			Assert.Equal(3, list.totalCount);
		}
		finally
		{
			AchievementManager.instance.Clear();
			Game.Reset();
		}
	}
}
