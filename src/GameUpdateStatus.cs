/// <summary>
/// Update states counted from None at -1: Queried 0, UpdateNeeded 1, UpdateSkipped 2.
/// </summary>
public enum GameUpdateStatus
{
    None = -1,
    Queried,
    UpdateNeeded,
    UpdateSkipped,
}
