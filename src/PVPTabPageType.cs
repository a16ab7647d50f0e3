/// <summary>
/// Pages of the PVP tab. Max is 4, the number of pages.
/// </summary>
public enum PVPTabPageType
{
	Matching,
	Ranking,
	Reward,
	BattleHistory,
	Max
}
