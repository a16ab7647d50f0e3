/// <summary>
/// None is placed after the real scenes, so it is 3, not 0.
/// </summary>
public enum GameSceneType : byte
{
    Title,
    Lobby,
    Dungeon,
    None,
}
