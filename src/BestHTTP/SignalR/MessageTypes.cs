namespace BestHTTP.SignalR
{
	/// <summary>
	/// Enum representation of different messages.
	/// </summary>
	public enum MessageTypes
	{
		/// <summary>
		/// This is a heartbeat message. Index 0 of the received message array. 
		/// </summary>
		KeepAlive = 0,

		/// <summary>
		/// This is a real data message. Index 0 of the received message array.
		/// </summary>
		Data = 1,

		/// <summary>
		/// Multiple messages came from the server.
		/// </summary>
		Multiple = 2,

		/// <summary>
		/// A message that supposed the be a return value from an invoked method on a hub.
		/// </summary>
		Result = 3,

		/// <summary>
		/// This message sent by the server to signal a failure on the server side (for example, if a hub method doesn't exists, or the hub threw an exception).
		/// </summary>
		Failure = 4,

		/// <summary>
		/// This message sent by a hub to the server to call a method.
		/// </summary>
		MethodCall = 5,

		/// <summary>
		/// Progress information is being sent about a hub invokation.
		/// </summary>
		Progress = 6,
	}
}
