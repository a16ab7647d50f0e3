/// <summary>
/// Recruit sources. None is -1, so Scenario is 0 and is the default value.
/// </summary>
public enum RecruitType
{
	None = -1,
	Scenario,
	DNA,
	Expedition
}
