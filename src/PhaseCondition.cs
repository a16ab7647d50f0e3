/// <summary>
/// One-byte comparison direction, where Over is 0 and Under is 1.
/// </summary>
public enum PhaseCondition : byte
{
	Over,
	Under
}
