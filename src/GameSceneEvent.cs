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

    // Leaving the title for the lobby.
    GoTitle = LoginToLobby,
    // The game scene's system prefabs are made: a value of its own, apart from LobbyToDungeon.
    CreatePrefab = DungeonToDungeon + 1,
}
