/*
 * Drives whole battles through the engine loop and a scripted server. Each test starts at a battle
 * or the lobby, ticks the game with BattleFlowTests.RunUntil until a condition holds, and presses
 * the same buttons a player would. It checks the JSON each command sent and then answers it with
 * Server.Reply. The singletons (GameStage, GUIManager, the managers) carry the state from one step
 * to the next. Each test tears down in a finally block, so the teardown still runs when an
 * assertion fails.
 */
using UnityEngine;
using Xunit;

public class BattleEndTests
{
	/// <summary>
	/// Presses OK until no message box is open. Each press may close the box or bring up the next
	/// queued one. When nothing is open, it does nothing.
	/// </summary>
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
			// The lord's turn has to be waiting for input before any button press can act on it.
			Assert.True(BattleFlowTests.RunUntil(() => stage.currentMember != null && stage.currentMember.states.IsEqualState<HandleInputState>()));
			if (win)
			{
				// Turning on auto play lets the battle play itself to the end.
				BattleFlowTests.Press((GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI).uiAutoButtonTrans.gameObject);
			}
			else
			{
				// the alarms of the login's requests that no server answered go first
				AnswerMessageBoxes();
				// The key is held for exactly one 0.1-second tick and then released, so the game
				// sees one press of the back key.
				Input.SetKey(KeyCode.Escape, true);
				EngineLoop.Tick(0.1f);
				Input.SetKey(KeyCode.Escape, false);
				Assert.True(GUIManager.instance.IsOpen(WindowType.PauseInGameGUI));
				Game.Press(GUIManager.instance.GetWindow(WindowType.PauseInGameGUI), "uiGameQuitButton");
				// Quitting brings up confirmation boxes; pressing OK on them is what lets the
				// retreat go ahead.
				AnswerMessageBoxes();
			}
			// The result is checked only once the request is waiting for its reply. For example,
			// with win false the body must contain "is_win":false.
			Assert.True(BattleFlowTests.RunUntil(() => Server.Waiting().Contains("GAME_RESULT")));
			Assert.Contains("\"is_win\":" + (win ? "true" : "false"), Server.Sent("GAME_RESULT"));
			Assert.True(Server.Reply("GAME_RESULT", "{\"CMD\":\"GAME_RESULT\",\"ERROR\":0}"));
			Assert.True(BattleFlowTests.RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult)));
			DungeonResultNormalGUI result = GUIManager.instance.GetWindow(WindowType.DungeonResult).GetComponentInChildren<DungeonResultNormalGUI>();
			// The world map button only shows after the reward steps finish. The field check below
			// confirms they reached AllComplete, not a skipped state.
			Assert.True(BattleFlowTests.RunUntil(() => result.uiWorldMapButton.gameObject.activeSelf));
			Assert.True(result.uiRetryButton.gameObject.activeSelf);
			Assert.Equal(DungeonResultRewardType.AllComplete, BattleFlowTests.Field(result, "completeRewardStep"));

			BattleFlowTests.Press(result.uiWorldMapButton.gameObject);

			Assert.True(BattleFlowTests.RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonList)));
			// After the exit, the lobby scene is running again, and opening a lobby window still
			// works there.
			Assert.Equal(GameSceneType.Lobby, GameApp.instance.gameSceneType);
			GUIManager.instance.OpenWindow(WindowType.Achievement);
			Assert.True(GUIManager.instance.IsOpen(WindowType.Achievement));
		}
		finally
		{
			BattleFlowTests.EndBattle();
		}
	}

	// The battle menu and the lord skill panel are up in battle; with a full gauge the lord skill
	// button casts the selected lord skill, which plays and ends.
	[Fact]
	public void LordSkillButtonCastsTheLordSkillToItsEnd()
	{
		BattleFlowTests.StartBattle();
		try
		{
			GameStage stage = GameStage.instance;
			Assert.True(BattleFlowTests.RunUntil(() => stage.currentMember != null && stage.currentMember.states.IsEqualState<HandleInputState>()));
			Assert.True(GUIManager.instance.IsOpen(WindowType.MenuButtonGUI));
			LordSkillGUI lordSkill = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
			Assert.True(lordSkill.isOpened);
			// the lord's model for the skill, with the skill's effect timing
			VfxInfo vfx = new VfxInfo { skillId = 0x10000001, vfxFrames = new[] { new VfxInfo.FrameInfo() } };
			GameObject lordModel = Resources.Load<GameObject>(ResourceManager.CharacterPrefabRoot + "/" + 0x10000001);
			typeof(ResourceTemplate).GetField("vfxInfos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(lordModel.AddComponent<ResourceTemplate>(), new[] { vfx });
			LordActiveSkillManager.instance.LearnSkill(0x10000001);
			LordActiveSkillManager.instance.selectedBattleSkillID = 0x10000001;
			// A full gauge is what lets the skill button cast.
			LordUserManager.instance.AddLordGause(LordSkillGUI.MaxLordGauge, true);

			BattleFlowTests.Press(((Component)BattleFlowTests.Field(lordSkill, "uiSkillButton")).gameObject);

			Assert.True(lordSkill.isExcuting);
			Assert.True(BattleManager.instance.isLordSkillActing);
			// Once the skill has finished acting, the panel is expected to have counted one use
			// and cleared the current skill.
			Assert.True(BattleFlowTests.RunUntil(() => BattleManager.instance.isLordSkillActing == false));
			Assert.False(lordSkill.isExcuting);
			Assert.Equal(1, lordSkill.useCount);
			Assert.Null(LordActiveSkillManager.instance.currentSkill);
		}
		finally
		{
			// The learned skill is cleared before the battle ends, so it doesn't carry over.
			LordActiveSkillManager.instance.ClearLearnedSkillInfo();
			BattleFlowTests.EndBattle();
		}
	}

	// Matched with an opponent, the PVP battle starts on the PVP region's map: the opponent's heroes
	// play their turns against the lord's, and the end shows the PVP result.
	[Fact]
	public void PVPMatchPlaysAgainstTheOpponentsHeroesToThePVPResult()
	{
		Game.StartAtTitle();
		Game.LogIn();
		BattleFlowTests.BuildMapPrefab();
		// The heroes' model gets an Animation component before any of them is spawned.
		Resources.Load<GameObject>(ResourceManager.CharacterPrefabRoot + "/" + 0x120021).AddComponent<Animation>();
		// Four inventory creatures with indices 11 to 14, all of code 120021, form the lord's PVP
		// team.
		long[] team = { 11, 12, 13, 14 };
		foreach (long id in team)
			InventoryCreatureManager.instance.AddItem(new InventoryCreatureData(new Protocols.CreatureInfo { crs_idx = id, crs_code = "120021", crs_level = 1, grade = 1 }, LordType.Game));
		PVPManager.instance.SetMyPVPTeam(team);
		// Only creature kinds whose icon name starts with "Icon_" stay in the container.
		CreatureKindManager.instance.playerCreatureKindContainer.RemoveAll(kind => kind.creatureData.creatureIcon.StartsWith("Icon_") == false);
		try
		{
			NetworkManager.instance.SendGetMyPVPRankingInfo();
			// A full stamina of 5 here, set against the 4 left in the start reply, shows that
			// starting the match spends one.
			Assert.True(Server.Reply("GET_MY_RANKING_INFO_PVP", "{\"CMD\":\"GET_MY_RANKING_INFO_PVP\",\"ERROR\":0,\"left_stamina\":5,\"max_stamina\":5}"));
			string hero = "{\"crs_code\":\"120021\",\"crs_level\":1,\"grade\":1}";
			NetworkManager.instance.SendReqPVPMatching();
			Assert.True(Server.Reply("REQ_MATCHING_PVP", "{\"CMD\":\"REQ_MATCHING_PVP\",\"ERROR\":0,\"pvp_matching_list\":[{\"opp_lord_idx\":55,\"nick_name\":\"rival\",\"level\":1,\"creatures\":["
				+ string.Join(",", new[] { hero, hero, hero, hero }) + "]}]}"));

			PVPManager.instance.StartGame(55, false);
			Assert.True(Server.Reply("REQ_START_PVP", "{\"CMD\":\"REQ_START_PVP\",\"ERROR\":0,\"dg_code\":\"900010\",\"left_stamina\":4}"));
			Assert.True(BattleFlowTests.RunUntil(() => GameStage.currentMap != null));
			GameStage stage = GameStage.instance;
			Assert.Equal(GameStageType.PVP, stage.stageType);
			GameMap map = GameStage.currentMap;
			// The first member of each team is spawned two cells apart, facing the other: the
			// lord's at [0,0,1] facing front, the opponent's at [0,2,1] facing back.
			stage.SpawnObject(StageObjectType.Player, 0x120021, map[0, 0, 1], DirectionType.Front, 1f, "1", true, null, PVPManager.instance.myPVPTeam.GetCreatureDataAt(0), false, null, true);
			stage.SpawnObject(StageObjectType.PVPMonster, 0x120021, map[0, 2, 1], DirectionType.Back, 1f, "1", true, null, PVPManager.instance.oppPVPTeam.GetCreatureDataAt(0), false, null, true);
			PVPMonster rival = stage.opponentCamp[0] as PVPMonster;
			Assert.True(BattleFlowTests.RunUntil(() => stage.currentMember != null && stage.currentMember.states.IsEqualState<HandleInputState>()));
			BattleFlowTests.Press((GUIManager.instance.GetWindow(WindowType.MenuButtonGUI) as MenuButtonGUI).uiAutoButtonTrans.gameObject);
			// The second argument gives this auto-played fight a longer limit than the default.
			Assert.True(BattleFlowTests.RunUntil(() => Server.Waiting().Contains("REQ_RESULT_PVP"), 2000));
			Assert.Contains("\"dg_code\":\"900010\"", Server.Sent("REQ_RESULT_PVP"));
			// A fight did take place: at least one side lost hit points.
			Assert.True(stage.playerCamp[0].stats.hp < stage.playerCamp[0].stats.maxHp || rival.stats.hp < rival.stats.maxHp);
			// a won join reward of mana stones and an item (190001) that is among the two items the win changed
			Assert.True(Server.Reply("REQ_RESULT_PVP", "{\"CMD\":\"REQ_RESULT_PVP\",\"ERROR\":0,\"my_rank\":3,\"lord_info\":{\"lord_idx\":7,\"nick_name\":\"lord\",\"lord_level\":1,\"manastone\":" + (LordUserManager.instance.lordUser.manaStone + 30) + "},\"view_join_reward\":{},"
				+ "\"view_reward\":{\"manastone\":30,\"item_code\":\"190001\",\"item_count\":1},\"item_list\":[{\"item_idx\":901,\"item_code\":\"190001\",\"item_count\":1},{\"item_idx\":902,\"item_code\":\"170001\",\"item_count\":2}]}"));
			// The reply's lord info sets the mana stones to the current amount plus the 30 won.
			Assert.True(BattleFlowTests.RunUntil(() => GUIManager.instance.IsOpen(WindowType.DungeonResult)));
			// the result shows the won item once, and the mana stones as mana stones
			Assert.Single(LordUserManager.instance.dungeonServerReward.scoreGradeRewardContainer, reward => reward.rewardType == RewardType.Item && reward.rewardTableID == 0x190001);
			Assert.Contains(LordUserManager.instance.dungeonServerReward.scoreGradeRewardContainer, reward => reward.rewardType == RewardType.ManaStone);
			PVPResultGUI result = GUIManager.instance.GetWindow(WindowType.DungeonResult).GetComponentInChildren<PVPResultGUI>();
			Assert.True(result.gameObject.activeSelf);
			Assert.True(BattleFlowTests.RunUntil(() => ((Component)BattleFlowTests.Field(result, "uiCloseButton")).gameObject.activeSelf));
		}
		finally
		{
			// Auto play was switched on through the menu button, so it is reset before PVP shuts
			// down.
			GameConfig.instance.InitAutoPlay();
			PVPManager.instance.Shutdown();
			BattleFlowTests.EndBattle();
		}
	}
}
