/// <summary>
/// Five enum values numbered 0 to 4; Success is the default.
/// </summary>
public enum EXPSuccessType
{
	Success,
	Awesome,
	EqualJob,
	SpecialMob,
	SpecificSpecialMob,
}
