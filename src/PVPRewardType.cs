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
	Max
}
