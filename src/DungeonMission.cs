/// <summary>
/// Mission kinds of a dungeon, as values of DungeonMissionType: a kill-all dungeon has no mission
/// of its own.
/// </summary>
public static class DungeonMission
{
	public const DungeonMissionType Killall = DungeonMissionType.NoneMission;
}
