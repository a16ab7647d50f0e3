/// <summary>
/// Consecutive buff kinds start at 1, so Reset takes value 2.
/// </summary>
public enum ConsecutiveBuffType
{
	DimensionBreakConsecutiveClear = 0x1,
	DimensionBreakConsecutiveReset
}
