/// <summary>
/// Phase names of the challenge monster AI, as AIActionPhase values: Established0 is the phase
/// before any move or skill of the turn has been decided.
/// </summary>
public static class PhaseAction
{
	public const AIActionPhase Established0 = AIActionPhase.None;
}
