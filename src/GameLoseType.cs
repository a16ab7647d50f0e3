/// <summary>
/// Lose causes with None at -1, so AllDie is 0 and TurnOver is 1.
/// </summary>
public enum GameLoseType
{
    None = -1,
    AllDie,
    TurnOver,
}
