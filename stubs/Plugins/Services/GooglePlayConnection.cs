// Stand-in for the Google Play games connection: there is no Google Play service here, so a connect
// attempt reports that the service is missing and the state stays disconnected.
public enum GPConnectionState
{
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public enum GP_ConnectionResultCode
{
	SUCCESS = 0,
	SERVICE_MISSING = 1,
	SIGN_IN_REQUIRED = 4,
	NETWORK_ERROR = 7,
	INTERNAL_ERROR = 8,
	CANCELED = 13
}

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code = GP_ConnectionResultCode.SERVICE_MISSING;

	public bool IsSuccess
	{
		get { return code == GP_ConnectionResultCode.SUCCESS; }
	}
}

public class GooglePlayConnection : EventDispatcherBase
{
	public const string PLAYER_CONNECTED = "player_connected";
	public const string PLAYER_DISCONNECTED = "player_disconnected";
	public const string CONNECTION_RESULT_RECEIVED = "connection_result_received";

	static GooglePlayConnection _instance;
	public static GooglePlayConnection instance
	{
		get
		{
			if (_instance == null)
				_instance = new GooglePlayConnection();
			return _instance;
		}
	}

	public static bool IsDestroyed { get { return false; } }

	static GPConnectionState _state = GPConnectionState.STATE_DISCONNECTED;
	public static GPConnectionState state { get { return _state; } }

	public void connect()
	{
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		result.code = GP_ConnectionResultCode.SERVICE_MISSING;
		_state = GPConnectionState.STATE_DISCONNECTED;
		// This stub dispatches the connection result inside connect, before it returns, whereas
		// the plug-in reports it later from a Java callback. PLAYER_CONNECTED is never dispatched
		// here.
		dispatch(CONNECTION_RESULT_RECEIVED, result);
	}

	public void disconnect()
	{
		_state = GPConnectionState.STATE_DISCONNECTED;
		dispatch(PLAYER_DISCONNECTED);
	}
}
