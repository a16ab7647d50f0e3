/// <summary>
/// Byte states for a reserved battle exit: None at zero, then exit reasons.
/// </summary>
public enum BattleReserveExitState : byte
{
	None,
    InstantlyMenuExit,
    MenuExit,
    MissionFail,
	MissionSuccess
}
