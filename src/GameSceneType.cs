/// <summary>
/// None is placed after the real scenes, so it is 3, not 0.
/// </summary>
public enum GameSceneType : byte
{
    Title,
    Lobby,
    Dungeon,
    None,

    // Older names of the same scenes: login happens in the title scene, and no tower scene
    // exists, so TOWER is the value of no scene.
    TITLE = Title,
    GAME_SCENE_TITLE = Title,
    LOGIN = Title,
    Login = Title,
    Game = Title,
    TOWER = None,
}
