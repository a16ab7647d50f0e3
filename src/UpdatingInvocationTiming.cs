/// <summary>
/// Byte-backed timing points numbered zero to eight in declared order, starting at Cast.
/// </summary>
public enum UpdatingInvocationTiming : byte
{
	Cast,
	CastOther,
	StartTurn,
	EndTurn,
	Update,
	EnvironmentChanged,
	ConditionCount,
	ActiveSkillCastToTarget,
	StartPhaseTurn,
}
