/// <summary>
/// How a mastery value is shown: as it is, or scaled by 100, 1000 or 10000.
/// </summary>
public enum MasteryDisplayType
{
	Default,
	Per1,
	Per2,
	Per3,
}
