/// <summary>
/// Potential effect kinds. None is -1 and real kinds start at 1, so 0 is not a member. Later
/// members count up implicitly, from MPConstUp at 2 to CADRConstUpFromCAR at 47, so inserting a
/// member shifts every value after it.
/// </summary>
public enum PotentialType
{
	None = -1,
	HPConstUp = 1,
	MPConstUp,
	APConstUp,
	DGRConstUp,
	DRConstUp,
	CRConstUp,
	HPRateUp,
	MPRateUp,
	APRateUp,
	DGRRateUp,
	DRRateUp,
	CRRateUp,
	ReduceSkillMPConst,
	ReduceSkillCoolTime,
	MPConstUpFromHP,
	APConstUpFromHP,
	HPConstUpFromMP,
	APConstUpFromMP,
	CRConstUpFromDR,
	DGRConstUpFromDR,
	DamageConstUp,
	DamageRateUp,
	DamageConstDown,
	DamageRateDown,
	HPConstRecovery,
	MPConstRecovery,
	HPRateRecovery,
	MPRateRecovery,
	DMRRateUpToBoss,
	DMRRateUpToNormalMob,
	DMRRateUpInEventDungeon,
	ReduceSkillMPRate,
	DamageRateUpInCR,
	MoveRangeUp,
	ImmuneStune,
	ImmuneCharmed,
	ImmuneConfuse,
	HPRateRecoveryFromDot,
	HRConstUp,
	HRRateUp,
	CARConstUp,
	CARRateUp,
	CADRConstUp,
	CADRRateUp,
	HRConstUpFromCR,
	CARConstUpFromHR,
	CADRConstUpFromCAR
}
