/// <summary>
/// Byte direction between challenge phases: Next is 0, Before is 1.
/// </summary>
public enum ChallengePhaseDepth : byte
{
	Next,
	Before
}
