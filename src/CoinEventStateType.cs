/// <summary>
/// Numbered from ChangeEvent = 0.
/// </summary>
public enum CoinEventStateType
{
    ChangeEvent,
    NotExistEvent,
    ServerError,

    // A coin event runs after the change.
    NewExistEvent = ChangeEvent,
    Running = ChangeEvent,
}
