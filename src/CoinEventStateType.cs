/// <summary>
/// Numbered from ChangeEvent = 0.
/// </summary>
public enum CoinEventStateType
{
    ChangeEvent,
    NotExistEvent,
    ServerError,
}
