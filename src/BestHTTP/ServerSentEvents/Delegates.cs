namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// Called when operation completes without error condition.
	/// </summary>
	public delegate void OnGeneralEventDelegate(EventSource eventSource);

	/// <summary>
	/// Called when an event received from the server.
	/// </summary>
	public delegate void OnEventDelegate(EventSource eventSource, Message message);

	/// <summary>
	/// Called when an event with empty name received from the server.
	/// </summary>
	public delegate void OnMessageDelegate(EventSource eventSource, Message message);

	/// <summary>
	/// Called when state changes.
	/// </summary>
	public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

	/// <summary>
	/// Called after an error condition.
	/// </summary>
	public delegate void OnErrorDelegate(EventSource eventSource, string error);

	/// <summary>
	/// Called after a connection error. It can request a connection retry.
	/// </summary>
	public delegate bool OnRetryDelegate(EventSource eventSource);
}
