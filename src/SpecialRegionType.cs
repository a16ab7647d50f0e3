/// <summary>
/// Region types of the region table beyond the plain ones, compared with RegionData.regionType:
/// the infinity dungeon as in RegionType, and event regions at RegionType.Count as in RegionTable.
/// </summary>
public enum SpecialRegionType
{
	InfinityDungeon = RegionType.InfinityDungeon,
	Event = RegionType.Count,
}
