/// <summary>
/// Tabs of the PVP reward page: ranking reward, grade reward, battle reward.
/// </summary>
public enum PVPRewardTabType
{
	Ranking = 0,
	Rank,
	Battle,
	Max,
}
