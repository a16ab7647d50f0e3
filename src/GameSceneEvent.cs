public enum GameSceneEvent
{
    /// <summary>
    /// Each value names a scene transition as source-to-destination.
    /// </summary>
    LoginToLobby,
    LobbyToDungeon,
    PvPToPvP,
    LogOut,
    ChangeLanguageOnLobby,
    DungeonToLobby,
    DungeonToDungeon,
}
