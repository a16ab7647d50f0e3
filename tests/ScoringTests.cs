using UnityEngine;
using Xunit;

public class ScoringTests
{
	// World region is the first row of regiondata (A0); A1 is an ordinary region.
	const int OrdinaryRegion = 0xA1;
	const int WorldRegion = 0xA0;

	/// <summary>
	/// Adds a GameRule only when none exists, so repeated calls across tests reuse one object.
	/// </summary>
	static void EnsureGameRule()
	{
		if (GameRule.instance == null)
			new GameObject("GameRule").AddComponent<GameRule>();
	}

	// 20 turns with thresholds at 50%, 70% and 90% give 10, 14 and 18 turns.
	[Theory]
	[InlineData(8, 0, ScoreGradeType.SS)]
	[InlineData(10, 0, ScoreGradeType.SS)]
	[InlineData(12, 0, ScoreGradeType.S)]
	[InlineData(17, 0, ScoreGradeType.A)]
	[InlineData(19, 0, ScoreGradeType.B)]
	[InlineData(8, 1, ScoreGradeType.S)]
	[InlineData(12, 5, ScoreGradeType.B)]
	public void GradeFollowsClearTurnAndDeaths(int clearTurn, int deadMembers, ScoreGradeType expected)
	{
		EnsureGameRule();

		// With 20 turns, a clear in 12 turns and no deaths passes the 10-turn line but not the
		// 14-turn one, so it grades S.
		ScoreGradeType grade = ScoreManager.instance.GetScoreGrade(20, clearTurn, GameStageType.None, DungeonType.None, OrdinaryRegion, deadMembers);

		Assert.Equal(expected, grade);
	}

	[Theory]
	[InlineData(GameStageType.PVP, DungeonType.None, OrdinaryRegion)]
	[InlineData(GameStageType.None, DungeonType.Scenario, OrdinaryRegion)]
	[InlineData(GameStageType.InfinityDungeon, DungeonType.None, OrdinaryRegion)]
	[InlineData(GameStageType.None, DungeonType.None, WorldRegion)]
	public void StagesWithoutTurnGradingGetTheBestGrade(GameStageType stageType, DungeonType dungeonType, int regionId)
	{
		EnsureGameRule();

		// Clearing in 19 of 20 turns with 3 deaths grades badly on an ordinary stage, so SS here
		// shows turn grading is skipped.
		Assert.Equal(ScoreGradeType.SS, ScoreManager.instance.GetScoreGrade(20, 19, stageType, dungeonType, regionId, 3));
	}

	[Theory]
	[InlineData(ScoreGradeType.B, 1)]
	[InlineData(ScoreGradeType.A, 2)]
	[InlineData(ScoreGradeType.SS, 4)]
	public void BetterGradeGivesMoreRewards(ScoreGradeType grade, int rewards)
	{
		Assert.Equal(rewards, ScoreManager.instance.GetRewardCount(grade));
	}

	// Tactics scores in the table: one 5, two 15, three 25, four 35. D01 is a normal dungeon, D02 a scenario.
	[Theory]
	[InlineData(ScoreType.Topography, GameStageType.None, 0xD01, 5)]
	[InlineData(ScoreType.Topography | ScoreType.Direction, GameStageType.None, 0xD01, 15)]
	[InlineData(ScoreType.Topography | ScoreType.Cooperation | ScoreType.Direction | ScoreType.Synastry, GameStageType.None, 0xD01, 35)]
	[InlineData(ScoreType.NormalKill | ScoreType.LordSkill, GameStageType.None, 0xD01, 0)]
	[InlineData(ScoreType.Topography, GameStageType.PVP, 0xD01, 0)]
	[InlineData(ScoreType.Topography, GameStageType.None, 0xD02, 0)]
	public void TacticsBonusGrowsWithTheTacticsUsed(ScoreType tactics, GameStageType stageType, int dungeonId, int bonus)
	{
		StartBattle(stageType, dungeonId, 100);

		ScoreManager.instance.AddStrategyBonus(tactics);

		Assert.Equal(100 + bonus, ScoreManager.instance.totalScore);
		EndBattle();
	}

	// Kill scores: normal 10, over 20, one 30 per target; only the first kill kind counts.
	[Theory]
	[InlineData(ScoreType.NormalKill, 2, 20)]
	[InlineData(ScoreType.OverKill | ScoreType.OneKill, 1, 20)]
	[InlineData(ScoreType.OneKill, 3, 90)]
	[InlineData(ScoreType.Topography, 1, 0)]
	public void KillBonusCountsTheFirstKillKindPerTarget(ScoreType kill, int targets, int bonus)
	{
		StartBattle(GameStageType.None, 0xD01, 100);

		// With OverKill|OneKill on one target only the overkill 20 is added; three one kills give
		// 3 × 30 = 90.
		ScoreManager.instance.AddKillBonus(kill, targets);

		Assert.Equal(100 + bonus, ScoreManager.instance.totalScore);
		EndBattle();
	}

	// 5% more per remaining turn; turns past the limit do not lower the score.
	[Theory]
	[InlineData(4, 1200)]
	[InlineData(-3, 1000)]
	public void FinalScoreGrowsWithTheTurnsLeft(int remainingTurns, int finalScore)
	{
		StartBattle(GameStageType.None, 0xD01, 1000);
		ScoreManager.instance.remainTurn = remainingTurns;

		// 1000 with 4 turns left becomes 1000 × (1 + 4 × 0.05) = 1200; with -3 turns it stays
		// 1000.
		ScoreManager.instance.CalculateFinalScore();

		Assert.Equal(finalScore, ScoreManager.instance.totalScore);
		EndBattle();
	}

	static void StartBattle(GameStageType stageType, int dungeonId, int score)
	{
		// Resetting first keeps objects and scores from an earlier test out of this battle.
		EngineLoop.Reset();
		EnsureGameRule();
		GameStage.instance.stageType = stageType;
		DungeonManager.instance.SetCurrentDungeon(dungeonId);
		// The starting total of 100 or 1000 lets each test read its bonus as the difference.
		ScoreManager.instance.RestoreTotalScore(score);
	}

	static void EndBattle()
	{
		// The score is cleared before the loop reset so the next test starts from zero.
		ScoreManager.instance.Clear();
		EngineLoop.Reset();
	}
}
