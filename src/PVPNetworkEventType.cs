/// <summary>
/// Outcomes of PVP network requests, each kind as an adjacent Succeeded/Failed pair. Every success
/// value is even, and its failure is the next odd value.
/// </summary>
public enum PVPNetworkEventType
{
	GetMyRankingInfoSucceeded,
	GetMyRankingInfoFailed,
	UpdatePVPStaminaSucceeded,
	UpdatePVPStaminaFailed,
	RegisterPVPTeamSucceeded,
	RegisterPVPTeamFailed,
	GetMatchingSucceeded,
	GetMatchingFailed,
	GetRankingSucceeded,
	GetRankingFailed,
	ChargePVPStaminaSucceeded,
	ChargePVPStaminaFailed,
	GetBattleHistorySucceeded,
	GetBattleHistoryFailed,
	GetMyRewardValidationSucceeded,
	GetMyRewardValidationFailed,
	GetMyRewardSucceeded,
	GetMyRewardFailed
}
