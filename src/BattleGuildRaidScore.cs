/*
 * Tracks a guild raid score in two stages. AddScore adds damage both to addPoint and to a pending
 * directPoint. StartTurnDirectingScore or DyingStateDirectingScore later adds the pending amount
 * to currentPoint and announces the new total through EventGenerator. InitGuildRaidScore sets the
 * starting values, OnUpdateScoreInit loads today's high score and announces the starting total,
 * and Clear resets the counters.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleGuildRaidScore {
	// current point denote total point
	// add point is added point in background logic refesh point
	// before point is used when make Seal stone

	[HideInInspector]
	public int beforePoint;			// before refresh point
	[HideInInspector]
	public int addPoint;			// plus point
	[HideInInspector]
	public int currentPoint;		// total
	[HideInInspector]
	public bool IsOverHighScore;

	/// <summary>
	/// Points gained since the last directing step. They are added to currentPoint and then zeroed,
	/// so each hit reaches the displayed total once.
	/// </summary>
	int directPoint;
	public int highScore;	// value of HighScore Update after Calcusation complete



	/// <summary>
	/// Kept as CodeStage anti-cheat obscured values; the properties below convert them to plain int
	/// and bool.
	/// </summary>
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt      _scoreLimit      = 0;
	CodeStage.AntiCheat.ObscuredTypes.ObscuredBool     _scoreLimitSet   = false;

	public BattleGuildRaidScore () {	
	}

	public int scoreLimit {
		get {
			return (int)_scoreLimit; 
		}
		set {
			if ((int)_scoreLimit != value) {
				_scoreLimit = value;
			}
		}
	}
	
	public bool scoreLimitSet {
		get {
			return (bool)_scoreLimitSet; 
		}
		set {
			if ((bool)_scoreLimitSet != value) {
				_scoreLimitSet = value;
			}
		}
	}

	public void InitGuildRaidScore(int currentScore)
	{
		beforePoint = currentScore;
		currentPoint = currentScore;
	}

	public void OnUpdateScoreInit()
	{
		highScore = GuildRaidManager.instance.GetTodayDungeonHighScore();
		EventGenerator.instance.UpdateGuildRaidScore(GuildRaidScoreGetType.InitScore, currentPoint);
	}


	public void AddScore(int reduceHP)
	{
		addPoint 		+= reduceHP;
		directPoint 	+= reduceHP;
	}

	public void StartTurnDirectingScore()
	{
		// Returning early at zero avoids an AddScore event when nothing changed since the last
		// flush.
		if(directPoint == 0)
			return;
		currentPoint 	+= directPoint;
		EventGenerator.instance.UpdateGuildRaidScore(GuildRaidScoreGetType.AddScore, currentPoint);
		directPoint 	= 0;
	}

	public void DyingStateDirectingScore(Character dyingCharacter)
	{
		if(directPoint == 0)
			return;
		currentPoint 	+= directPoint;
		EventGenerator.instance.UpdateGuildRaidScore(GuildRaidScoreGetType.AddScore, currentPoint);
		directPoint = 0;
	}

	/// <summary>
	/// Clear leaves highScore and the score limit untouched.
	/// </summary>
	public void Clear()
	{
		addPoint 		= 0;
		beforePoint 	= 0;
		currentPoint 	= 0;
		directPoint 	= 0;
		IsOverHighScore = false;
	}


}
