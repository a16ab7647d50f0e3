/*
 * Singleton that holds a running abuse score as an ObscuredInt. The score is reset to zero on game
 * start, game over and explicit reset, and replaced by a saved value on restore. AddAbusingScore,
 * which StatChangeSet.Commit calls, adds to it.
 */
using CodeStage.AntiCheat.ObscuredTypes;


/****************************************************************
 어뷰징 점수 관련 Manager
 ****************************************************************/
public class AbusingScoreManager
{
	ObscuredInt _abusingScore = 0;


	AbusingScoreManager () {}

	private static readonly AbusingScoreManager _instance = new AbusingScoreManager();

	public int abusingScore { get { return _abusingScore; } }

	public static AbusingScoreManager instance
	{
		get { return _instance; }
	}


	public void StartGame ()
	{
		_abusingScore = 0;
	}
	public void GameOver ()
	{
		_abusingScore = 0;
	}
	/// <summary>
	/// Leaves the score untouched; a saved value comes back through RestoreAbusingScore.
	/// </summary>
	public void ResumeGame ()
	{
	}

	public void RestoreAbusingScore ( int abusingScore )
	{
		_abusingScore = abusingScore;
	}

	public void AddAbusingScore ( int score )
	{
		_abusingScore += score;
	}
	public void ResetAbusingScore ()
	{
		_abusingScore = 0;
	}
}
