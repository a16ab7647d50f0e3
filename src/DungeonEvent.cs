/// <summary>
/// Dungeon events; GetDungeonResultData shares ReadyDungeonResultData's value.
/// </summary>
public enum DungeonEvent
{
	UpdateRegionClearCount,
	UpdateDungeonClearCount,
	ReadyDungeonResultData,
	GetDungeonResultData = ReadyDungeonResultData,
	FailDungeonResultData,
}
