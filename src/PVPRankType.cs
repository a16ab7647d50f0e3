public enum PVPRankType
{
	/// <summary>
	/// Max counts the rank types and is not itself a rank type.
	/// </summary>
	WholeRanking,
	FriendRanking,
	PastRanking,
	Max
}
