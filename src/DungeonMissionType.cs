/// <summary>
/// The mission of a dungeon: the table's miNo, and the last hex digit of a sub-dungeon id (Main is the first mission).
/// </summary>
public enum DungeonMissionType : byte
{
	Main = 0,
	Fisrt = Main,
	Sub00 = 1,
	Sub01 = 2,
	Sub02 = 3,
	Prologue = 4,
	ExplorationQuest = 5,
	NoneMission = 6,
	None = 0xFF,
}
