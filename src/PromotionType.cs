/// <summary>
/// None is -1, so LordLevel is 0, DungeonClear is 1 and Max is 2.
/// </summary>
public enum PromotionType
{
	None = -1,
	LordLevel,
	DungeonClear,
	Max
}
