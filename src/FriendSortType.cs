/// <summary>
/// Sort orders of friend, guild member and mercenary lists. The value is saved in the options.
/// </summary>
public enum FriendSortType
{
	None,
	Add,
	DecreaseGrade,
	IncreaseGrade,
	LastLoginTime,
	Name,
	Rock,
	Scissor,
	Paper,
	Power,
	GuildRaidRecommend,
	Online,
}
