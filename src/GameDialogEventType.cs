/// <summary>
/// Dialog events with None at -1, so Scenario is 0 and DungeonStart is 2.
/// </summary>
public enum GameDialogEventType
{
    None = -1,
    Scenario,
    HeroGet,
    DungeonStart,
}
