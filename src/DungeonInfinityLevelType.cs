/// <summary>
/// Difficulty of the infinity dungeon. Max counts the levels and also means that none is chosen yet.
/// </summary>
public enum DungeonInfinityLevelType
{
	Normal,
	Hard,
	Hell,
	Max,
}
