namespace BestHTTP.SignalR
{
	/// <summary>
	/// For every http request we can specify the type used to determine and print a more specified error message later on.
	/// </summary>
	public enum RequestTypes
	{
		/// <summary>
		/// Initial negotiation process.
		/// </summary>
		Negotiate,

		/// <summary>
		/// First phase of the connection.
		/// </summary>
		Connect,

		/// <summary>
		/// Second phase of the connection.
		/// </summary>
		Start,

		/// <summary>
		/// Polling for messages.
		/// </summary>
		Poll,

		/// <summary>
		/// Sending messages to the server.
		/// </summary>
		Send,

		/// <summary>
		/// Reconnecting phase, the connection lost and reconnecting.
		/// </summary>
		Reconnect,

		/// <summary>
		/// aborting the transport activity.
		/// </summary>
		Abort,

		/// <summary>
		/// Heartbeat ping request.
		/// </summary>
		Ping
	}
}
