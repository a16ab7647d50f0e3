namespace BestHTTP.SignalR
{
	/// <summary>
	/// All supported transport type.
	/// </summary>
	public enum TransportTypes
	{
		/// <summary>
		/// Websocket transport. For more details please visit: http://www.w3.org/TR/2009/WD-websockets-20091222/
		/// </summary>
		WebSocket,

		/// <summary>
		/// Server-Sent Events transport. For more details please visit: http://www.w3.org/TR/eventsource/
		/// </summary>
		ServerSentEvents,

		/// <summary>
		/// Long polling transport.
		/// </summary>
		LongPoll
	}
}
