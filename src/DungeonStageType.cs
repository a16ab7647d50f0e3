/// <summary>
/// Kind of stage a dungeon is, as DungeonManager tells it.
/// </summary>
public enum DungeonStageType
{
	NormalDungeon,
}
