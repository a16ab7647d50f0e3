/// <summary>
/// Occupation messages, split by whether the player or the opponent took the tile.
/// </summary>
public enum GameMessageType
{
    OccupationByPlayer,
    OccupationByOpponent,
}
