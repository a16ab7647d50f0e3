using UnityEngine;
using Xunit;

public class BattleEndTests
{
	static void AnswerMessageBoxes()
	{
		while (MessageBoxManager.instance.messageBox.isOpened)
			Game.Press(MessageBoxManager.instance.messageBox, "uiOKButton");
	}

	// A won stage (auto play beats the monster) and a lost one (the back key's pause menu retreats)
	// reach the result, whose rewards play to the end; its exit leads back to the lobby.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StageResultPlaysItsRewardsAndLeadsBackToTheLobby(bool win)
	{
		BattleFlowTests.StartBattle();
		try
		{
			GameStage stage = GameStage.instance;
			Assert.True(BattleFlowTests.RunUntil(() => stage.currentMember != null && stage.currentMember.states.IsEqualState<HandleInputState>()));
			if (win)
			{
				BattleFlowTests.Press((GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI).uiAutoButtonTrans.gameObject);
			}
			else
			{
				// the alarms of the login's requests that no server answered go first
				AnswerMessageBoxes();
				Input.SetKey(KeyCode.Escape, true);
				EngineLoop.Tick(0.1f);
				Input.SetKey(KeyCode.Escape, false);
				Assert.True(GUIManager.instance.IsOpen(WindowType.PauseInGameGUI));
				Game.Press(GUIManager.instance.GetWindow(WindowType.PauseInGameGUI), "uiGameQuitButton");
				AnswerMessageBoxes();
			}
			Assert.True(BattleFlowTests.RunUntil(() => Server.Waiting().Contains("GAME_RESULT")));
			Assert.Contains("\"is_win\":" + (win ? "true" : "false"), Server.Sent("GAME_RESULT"));
			Assert.True(Server.Reply("GAME_RESULT", "{\"CMD\":\"GAME_RESULT\",\"ERROR\":0}"));
			Assert.True(BattleFlowTests.RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult)));
			DungeonResultNormalGUI result = GUIManager.instance.GetWindow(WindowType.DungeonResult).GetComponentInChildren<DungeonResultNormalGUI>();
			Assert.True(BattleFlowTests.RunUntil(() => result.uiWorldMapButton.gameObject.activeSelf));
			Assert.True(result.uiRetryButton.gameObject.activeSelf);
			Assert.Equal(DungeonResultRewardType.AllComplete, BattleFlowTests.Field(result, "completeRewardStep"));

			BattleFlowTests.Press(result.uiWorldMapButton.gameObject);

			Assert.True(BattleFlowTests.RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList)));
			Assert.Equal(GameSceneType.Lobby, GameApp.instance.gameSceneType);
			GUIManager.instance.OpenWindow(WindowType.Achievement);
			Assert.True(GUIManager.instance.IsOpen(WindowType.Achievement));
		}
		finally
		{
			BattleFlowTests.EndBattle();
		}
	}
}
