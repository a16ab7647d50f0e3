using Xunit;

public class AchievementTests
{
	[Fact]
	public void AchievementWindowOpensOnATabAndListsItsAchievementsAsTheServerUpdatesThem()
	{
		TutorialTests.Lobby();
		AchievementManager.instance.Clear();
		foreach (AchieveData data in AchieveDataManager.instance.data)
			AchievementManager.instance.AddAchievement((AchievementType)data.achieveTap, new Achievement(data.achieveNumber));

		// As the hero info's move to the achievements opens it (GameRule.OnConfirmMoveForAchieve).
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Achievement);
		AchievementGUI window = GUIManager.instance.GetWindow(WindowType.Achievement) as AchievementGUI;
		window.OpenWindow(1);
		UIScrollView2 list = window.GetComponentInChildren<AchievementTabPage>().uiAchievementScroll;
		Assert.Equal(2, list.totalCount);

		Assert.True(Server.Reply("GET_ACHIEVE_DAILY_LIST", "{\"ERROR\":0,\"achieve_point\":30}"));
		Assert.Contains("\"acv_tap\":0", Server.Sent("GET_ACHIEVE_PERMANENT_LIST"));
		// The lord's achievements changed meanwhile: the page lists them again when the reply is in.
		AchievementManager.instance.Clear();
		AchievementManager.instance.AddAchievement(AchievementType.Daily, new Achievement(0x101));
		AchievementManager.instance.AddAchievement(AchievementType.Dungeon, new Achievement(0x100101));
		Assert.True(Server.Reply("GET_ACHIEVE_PERMANENT_LIST", "{\"ERROR\":0,\"achieve_point\":30,\"permanent_ing_list\":[{\"tap_idx\":1,\"p_type\":\"1001\",\"p_order\":\"01\",\"p_count\":3}]}"));
		Assert.Equal(30, AchievementManager.instance.achievementPoint);
		Assert.Equal(3, AchievementManager.instance.GetAchievementAt(AchievementType.Dungeon, 0).subjectedConditionCount);
		Assert.Equal(1, list.totalCount);

		window.SelectTab(0);
		Assert.Equal(1, list.totalCount);
		Assert.NotNull(Server.Sent("GET_ACHIEVE_DAILY_LIST"));
		Game.Reset();
	}
}
