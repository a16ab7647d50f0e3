/// <summary>
/// Which targets a boss pattern attacks.
/// </summary>
public enum WhoAttackType
{
	None = 0,
	AsWantAll,
}
