// Stand-in for the Google Play games manager: with no Google Play service, loads report failure and
// the leaderboard and achievement windows are not shown.
using System.Collections.Generic;

public enum GPAchievementState
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

public enum GPBoardTimeSpan
{
	TIME_SPAN_DAILY,
	TIME_SPAN_WEEKLY,
	ALL_TIME
}

public class GPAchievement
{
	public string id = string.Empty;
	public GPAchievementState state = GPAchievementState.STATE_HIDDEN;
}

public class GPScore
{
	public long score;
}

public class GPLeaderBoard
{
	public string id = string.Empty;
	readonly Dictionary<GPBoardTimeSpan, GPScore> playerScores = new Dictionary<GPBoardTimeSpan, GPScore>();

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan)
	{
		GPScore score;
		if (!playerScores.TryGetValue(timeSpan, out score))
			playerScores[timeSpan] = score = new GPScore();
		return score;
	}
}

public class GooglePlayResult
{
	public bool isSuccess;
	public string message = string.Empty;
}

public class GooglePlayManager : EventDispatcherBase
{
	public const string LEADERBOARDS_LOADED = "leaderboards_loaded";
	public const string ACHIEVEMENTS_LOADED = "achievements_loaded";
	public const string SCORE_SUBMITED = "score_submited";

	static GooglePlayManager _instance;
	public static GooglePlayManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new GooglePlayManager();
			return _instance;
		}
	}

	readonly Dictionary<string, GPAchievement> _achievements = new Dictionary<string, GPAchievement>();
	public Dictionary<string, GPAchievement> achievements { get { return _achievements; } }

	readonly Dictionary<string, GPLeaderBoard> leaderBoards = new Dictionary<string, GPLeaderBoard>();

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		return leaderBoards.TryGetValue(leaderboardId, out board) ? board : null;
	}

	/// <summary>
	/// This stub dispatches a failed result before returning, where the plug-in loads boards from
	/// Google Play. leaderBoards is never filled, so GetLeaderBoard always returns null.
	/// </summary>
	public void loadLeaderBoards()
	{
		dispatch(LEADERBOARDS_LOADED, new GooglePlayResult { isSuccess = false, message = "Google Play services are not available" });
	}

	public void loadAchievements()
	{
		dispatch(ACHIEVEMENTS_LOADED, new GooglePlayResult { isSuccess = false, message = "Google Play services are not available" });
	}

	/// <summary>
	/// This stub's body is empty, unlike the plug-in, which opens Google Play's leaderboard screen.
	/// </summary>
	public void showLeaderBoardsUI()
	{
	}

	public void showAchievementsUI()
	{
	}
}
