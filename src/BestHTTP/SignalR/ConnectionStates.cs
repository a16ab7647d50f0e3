namespace BestHTTP.SignalR
{
	/// <summary>
	/// Possible states of a SignalR connection.
	/// </summary>
	public enum ConnectionStates
	{
		/// <summary>
		/// States in their usual order, from Initial to Closed; Reconnecting can go back to
		/// Connected.
		/// </summary>
		Initial,
		Authenticating,
		Negotiating,
		Connecting,
		Connected,
		Reconnecting,
		Closed
	}
}
