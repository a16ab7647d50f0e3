/// <summary>
/// Stages of an action, from None through Move and TargetOn to Cast.
/// </summary>
public enum ActionPhase
{
	None,
	Move,
	TargetOn,
	Cast,
}
