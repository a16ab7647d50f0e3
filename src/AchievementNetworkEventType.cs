/// <summary>
/// Replies of the achievement requests that the achievement pages wait for.
/// </summary>
public enum AchievementNetworkEventType
{
	GetAchievementsSucceeded,
	GetAchievementsFailed,
	GetAchievementRewardSucceeded,
	GetAchievementRewardFailed,
}
