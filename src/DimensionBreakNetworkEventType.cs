/// <summary>
/// Replies of the dimension break packets, passed with the server error code.
/// </summary>
public enum DimensionBreakNetworkEventType
{
	StartDimensionBreakSucceeded,
	StartDimensionBreakSucceed = StartDimensionBreakSucceeded,
	StartDimensionBreak = StartDimensionBreakSucceeded,
	StartDimensionBreakFailed,
	ChangeDimensionTeamSucceeded,
	ChangeDimensionTeamFailed,
	RematchingCurrentStageSucceeded,
	RematchingCurrentStageFailed,
	UpdateDimensionStaminaSucceeded,
	GetDimensionBreakRankList = StartDimensionBreakSucceeded,
}
