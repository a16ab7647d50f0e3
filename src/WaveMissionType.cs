/// <summary>
/// Mission kinds with None at -1, so KillAll is zero and KillObjects two.
/// </summary>
public enum WaveMissionType
{
	None = -1,
	KillAll ,
	KillTargets ,
	KillObjects
}
