namespace BestHTTP.SignalR.Messages
{
	/// <summary>
	/// Common interface of the messages received from the server.
	/// </summary>
	public interface IServerMessage
	{
		/// <summary>
		/// Set by the message class; Parse fills its fields from the decoded JSON object.
		/// </summary>
		MessageTypes Type { get; }

		void Parse(object data);
	}

	/// <summary>
	/// Messages that belong to a hub invocation.
	/// </summary>
	public interface IHubMessage
	{
		/// <summary>
		/// Matches a reply to the client message that started the invocation.
		/// </summary>
		ulong InvocationId { get; }
	}
}
