/// <summary>
/// Map themes of the dungeon list; DungeonlistTransformManager scales the list per theme.
/// </summary>
public enum RegionThemeType
{
	Easy,
	Normal,
	Hard,
	Easy3,
}
