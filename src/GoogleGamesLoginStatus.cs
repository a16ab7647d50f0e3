/// <summary>
/// Login states with explicit numbers, from None at -1 up to Connecting at 4.
/// </summary>
public enum GoogleGamesLoginStatus
{
	None = -1,
	Tried = 0,
	Canceled = 1,
	Succeeded = 2,
	Disconnected = 3,
	Connecting = 4,
}
