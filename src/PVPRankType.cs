public enum PVPRankType
{
	/// <summary>
	/// Max counts the rank types and is not itself a rank type.
	/// </summary>
	WholeRanking,
	FriendRanking,
	PastRanking,
	Max,

	// The lists searched, in order, when a user is looked up in every ranking.
	Daily = WholeRanking,
	Weekly = FriendRanking,
	Season = PastRanking,
}
