/// <summary>
/// Boss numbers of the dimension raid.
/// </summary>
public enum DimensionRaidMonster
{
	None = 0,
	Boss1,
	Boss2,
	Boss3,
	Boss4,
	Boss5,
}
