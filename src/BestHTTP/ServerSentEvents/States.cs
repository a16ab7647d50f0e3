namespace BestHTTP.ServerSentEvents
{
	/// <summary>
	/// State of the connection.
	/// </summary>
#if !BESTHTTP_DISABLE_SERVERSENT_EVENTS
	public enum States
	{
		/// <summary>
		/// Default state, if no event source instantiated.
		/// </summary>
		Initial = 0,

		/// <summary>
		/// Represents an in progress connecting operation.
		/// </summary>
		Connecting,

		/// <summary>
		/// Connection successfully opened.
		/// </summary>
		Open,

		/// <summary>
		/// Connection closed because of an error, it will be reestablished after the specified delay.
		/// </summary>
		Retrying,

		/// <summary>
		/// Connection is closing.
		/// </summary>
		Closing,

		/// <summary>
		/// Connection closed.
		/// </summary>
		Closed,
	}
#endif
}
