// Stand-in for the OneSignal push SDK: the log levels and notification callback type that the game's
// push interface names. No push service is reached.
public class OneSignal
{
	public enum LOG_LEVEL
	{
		NONE,
		FATAL,
		ERROR,
		WARN,
		INFO,
		DEBUG,
		VERBOSE
	}

	public delegate void NotificationReceived(string message, System.Collections.Generic.Dictionary<string, object> additionalData, bool isActive);
}
