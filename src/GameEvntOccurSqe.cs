/// <summary>
/// Game event occur sequence.
/// </summary>
public enum GameEvntOccurSqe : byte
{
    /// <summary>
    /// Order follows the event flow of a match: start, battle, end, then the hero end event.
    /// </summary>
    StartGameEvent,
    BattleGameEvent,
    EndGameEvent,
    HeroEndGameEvent,
    /// <summary>
    /// Count sentinel: keep it last so it equals the number of real events.
    /// </summary>
    MaxGameEvent,
}
