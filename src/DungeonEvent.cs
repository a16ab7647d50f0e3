public enum DungeonEvent
{
	UpdateRegionClearCount,
	UpdateDungeonClearCount,
	ReadyDungeonResultData,
	GetDungeonResultData,
	FailDungeonResultData,
}
