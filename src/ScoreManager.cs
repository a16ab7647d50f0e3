using UnityEngine;
using Holoville.HOTween;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Tracks battle score and grade in anti-cheat obscured types. PVP, DimensionBreak and scenario
/// dungeons earn no score.
/// </summary>
public class ScoreManager
{
	private ScoreTable	scoreTable;

	private static readonly ScoreManager		 _instance = new ScoreManager( );
	private ScoreManager( )
	{
		scoreTable = ScoreTableManager.GetDataAtIndex(0);
	}

	private ObscuredInt _totalScore;
	public int totalScore 			{ get { return _totalScore;
	}}

	public ObscuredInt totalTurn;
	public ObscuredInt remainTurn;
	private ObscuredInt standardScore;

    private ScoreGradeType _curGrade
    {
        get { return (ScoreGradeType)(byte)__curGrade; }
        set { __curGrade = (ObscuredByte)(byte)value; }
    }
    private ObscuredByte __curGrade = (ObscuredByte)(byte)ScoreGradeType.B;
	public ScoreGradeType curGrade 		{ get { return _curGrade; }}
	
    private ObscuredBool _isTakeBestGrade;
	public bool isTakeBestGrade 		{ get { return _isTakeBestGrade; }}
	
	public static ScoreManager			instance 		{ get { return _instance; }}
	
	public void StartGame()
	{
		_totalScore = 0;
		remainTurn = 0;
		totalTurn = (int)GameStage.instance.maxTurnNo;
		// The standard score is the monster count times the table standard. For example, 10
		// monsters times 100 gives 1000.
		standardScore = DungeonManager.instance.curMonsterCount * scoreTable.standard;
		_curGrade = ScoreGradeType.B;

		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}
	
	public void Clear()
	{
		_totalScore = 0;
		remainTurn = 0;
		standardScore = 0;
		_curGrade = ScoreGradeType.B;
        _isTakeBestGrade = false;
	}
	
	public void StartTurn()
	{
		// The current turn itself is not counted as remaining. For example, with a maximum of 20
		// turns on turn 5, 14 remain.
		remainTurn = totalTurn - GameStage.instance.currentTurnNo - 1;
	}
	
	public void EndTurn()
	{

	}
	
	public void StartSystemTurn()
	{
	}
	
	public void Update()
	{
	}
	
	public void ResumeGame()
	{
		totalTurn = (int)GameStage.instance.maxTurnNo;
		remainTurn = totalTurn - GameStage.instance.currentTurnNo - 1;
		standardScore = DungeonManager.instance.curMonsterCount * scoreTable.standard;
		_curGrade = ScoreGradeType.B;
	}

	public void RestoreTotalScore(int totalScore)
	{
		_totalScore = totalScore;
	}
	
	public void AddStrategyBonus(ScoreType scoreType)
	{
		if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak) { 
			return;
		}

		if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
			return;
		}
		
		int tacticsCount = 0;
		int bonus = 0;

		if (UtilFunc.HasFlag(scoreType, ScoreType.Topography))	{ tacticsCount++; }
		if (UtilFunc.HasFlag(scoreType, ScoreType.Cooperation))	{ tacticsCount++; }
		if (UtilFunc.HasFlag(scoreType, ScoreType.Direction))	{ tacticsCount++; }
		if (UtilFunc.HasFlag(scoreType, ScoreType.Synastry))	{ tacticsCount++; }
		
		switch (tacticsCount) {
		case 1:
			bonus = scoreTable.tactics1Score;
			break;
		case 2:
			bonus = scoreTable.tactics2Score;
			break;
		case 3:
			bonus = scoreTable.tactics3Score;
			break;
		case 4:
			bonus = scoreTable.tactics4Score;
			break;
		default:
			break;
		}
		
		// A tacticsCount of 0 leaves bonus at 0, so the score event is still raised.
		if (bonus >= 0) 
		{
			_totalScore += bonus;
			EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
		}
	}
	
	public void AddKillBonus(ScoreType scoreType, int targetNum = 1)
	{
		if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak) { 
			return;
		}
		
		if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
			return;
		}

		int bonus = 0;

		// Only the first matching kill flag counts, in the order normal, over, one kill.
		if (UtilFunc.HasFlag(scoreType, ScoreType.NormalKill))		{ bonus = scoreTable.killScore * targetNum; }
		else if (UtilFunc.HasFlag(scoreType, ScoreType.OverKill))	{ bonus = scoreTable.overkillScore * targetNum; }
		else if (UtilFunc.HasFlag(scoreType, ScoreType.OneKill))	{ bonus = scoreTable.onekillScore * targetNum; }

		_totalScore += bonus;
		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}
	
	public void AddLordSkillBonus()
	{
		if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak || DungeonManager.instance.IsCurrentDungeonType(DungeonType.Scenario)) { 
			return;
		}

		_totalScore += scoreTable.lordScore;
		EventGenerator.instance.UpdateScoreTable(ScoreTableType.Score, _totalScore);
	}

	public void CalculateFinalScore()
	{
		if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak) {
			return;
		}

		if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
			return;
		}
		
		// The remaining-turn multiplier is applied once, after all bonuses. For example, with turn
		// 0.05, 4 turns left and 1000 points, the result is 1.2 times 1000, or 1200.
		remainTurn = Mathf.Max(0, remainTurn);

		float rate = 1f + (scoreTable.turn * remainTurn);
		rate *= _totalScore;

		_totalScore = (int)rate;
	}
	
	/// <summary>
	/// Lower enum values are better grades. A result worse than the stored clear is replaced by the
	/// stored grade, and a better result sets _isTakeBestGrade.
	/// </summary>
	public void CalculateScoreGrade(bool isWin)
	{
		DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(DungeonManager.instance.curDungeonId);
		ScoreGradeType tempGrade = CalculateFinalScoreGrade(isWin);

		if (dungeonClear == null) {
			_isTakeBestGrade = true;
		}
		else if (tempGrade > (ScoreGradeType)dungeonClear.scoreGrade) 
		{
			_curGrade = (ScoreGradeType)dungeonClear.scoreGrade;
		}
		else if (tempGrade < (ScoreGradeType)dungeonClear.scoreGrade)
		{
			_isTakeBestGrade = true;
		}
	}

	private ScoreGradeType CalculateFinalScoreGrade(bool isWin)
	{
        if (isWin == false) {
            _curGrade = ScoreGradeType.B;
            return _curGrade;
        }

        int aliveMemberCount = 0;
        for (int i = 0; i < GameStage.instance.playerCamp.Count; ++i) {
            // Dead members have left the player camp, so its entries that are not LordPlayer are
            // the surviving members.
            if ((GameStage.instance.playerCamp[i] as LordPlayer) == null)
                ++aliveMemberCount;
        }

		int deathUnitCount = AttackTeamManager.instance.GetMemberCount(AttackTeamManager.instance.playedTeamIndex) - aliveMemberCount;

		_curGrade = GetScoreGrade(totalTurn, totalTurn-remainTurn, 
                                  GameStage.instance.stageType, DungeonManager.instance.GetCurrentDungeonType(), 
                                  DungeonManager.instance.curDungeon.regionId, deathUnitCount);
		
		return _curGrade;
	}
    
    public ScoreGradeType GetScoreGrade(int dungeonTotalTurn, int clearTurn, GameStageType stageType = GameStageType.None, DungeonType dungeonType = DungeonType.None,
                                        int regionId = -1, int deadMemberCount = 0)
    {
        //공통
        if (stageType == GameStageType.PVP || 
            stageType == GameStageType.DimensionBreak)
        {
            return ScoreGradeType.SS;
        }

        if (GameRule.instance.IsScenarioDungeonType(dungeonType))
        {
            return ScoreGradeType.SS;
        }

        if (stageType == GameStageType.InfinityDungeon)
        {
            return ScoreGradeType.SS;
        }

        if (stageType == GameStageType.GuildRaidDungeon)
        {
            int score = BattleManager.instance.raidScoreManager.currentPoint;
            GuildRaidScoreGradeType guildRaidScoreGradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score);

            return GameRule.instance.GetScoreGradeAsGuildRaidScoreGrade(guildRaidScoreGradeType);
        }
        
        //월드맵
        if (regionId == RegionDataManager.instance.data[0].regionId)
        {
            return ScoreGradeType.SS;
        }

        //테이블
        int[] turns = ScoreTurnTableManager.instance.GetScoreGrades(dungeonTotalTurn);
        // Turn thresholds run from best to worst. The first threshold at or above clearTurn picks
        // the grade, and each dead member drops it one step, capped at B.
        for (int i = 0; i < turns.Length; ++i)
        {
            if (turns[i] < clearTurn)
                continue;

            // For example, meeting threshold 0 with 1 dead member gives index 2, which is AA.
            int nextGradeIndex = i + 1 + deadMemberCount;
            if (nextGradeIndex > (int)ScoreGradeType.B)
                return ScoreGradeType.B;

            return (ScoreGradeType)nextGradeIndex;
        }

        // Slower than every threshold results in B.
        return ScoreGradeType.B;
    }

    public int GetRewardCount(ScoreGradeType gradeType)
    {
        // B gives 1 reward and SS gives 4.
        int result = (int)(ScoreGradeType.B - gradeType + 1);

        return result;
    }

    public int GetRewardCount(GuildRaidScoreGradeType gradeType)
    {
        ScoreGradeType scoreGradeType = GameRule.instance.GetScoreGradeAsGuildRaidScoreGrade(gradeType);

        return this.GetRewardCount(scoreGradeType);
    }
}

#if SCORE_TYPES_IN_SCORE_MANAGER // built from GameQualityDefine.cs
public enum ScoreType : long
{
    Normal		= 1L << 0,

    //전술에 관한 점수
    Topography  = 1L << 1,
    Cooperation = 1L << 2,
    Direction   = 1L << 3,
    Synastry    = 1L << 4,

    NormalKill  = 1L << 5,
    OverKill    = 1L << 6,
    OneKill     = 1L << 7,
}
#endif

/// <summary>
/// Enum values are inverted, so a smaller number is a better grade and comparisons must account for
/// it.
/// </summary>
#if SCORE_TYPES_IN_SCORE_MANAGER // built from GameQualityDefine.cs
public enum ScoreGradeType : byte
{
    None   = 0,
	B	   = 4, // 표준 
    A	   = 3, // 우수
    AA	   = 2, // 탁월
    SS	   = 1, // 조각
	
	Max		  = 5,
}
#endif
