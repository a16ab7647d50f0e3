public enum PVPRewardType
{
	/// <summary>
	/// Max counts the reward types and is not itself a reward type.
	/// </summary>
	RankConst,
	RankRate,
	Join,
	Straight,
	Grade,
	Max,

	// Ranking rewards (fixed rank) and win rewards (win streak).
	Ranking = RankConst,
	Success = Straight,
}
