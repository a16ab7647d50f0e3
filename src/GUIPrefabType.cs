/// <summary>
/// Three GUI prefab groups, Title, Lobby and Dungeon, valued zero to two.
/// </summary>
public enum GUIPrefabType
{
	Title,
	Lobby,
	Dungeon,
}
