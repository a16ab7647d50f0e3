using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// The server's hub method call; args holds the decoded arguments.
    /// </summary>
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    /// <summary>
    /// Return message from the server. (specified as the hub received the data)
    /// </summary>
    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
    /// <summary>
    /// Message about failure on the server (because of an exception or because of the missing method).
    /// </summary>
    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    /// <summary>
    /// Optional (can call the server who supports this functionality), progress info from the server.
    /// </summary>
    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);

	/// <summary>
	/// The hub contract that a connection uses to route calls and replies.
	/// </summary>
	public interface IHub
	{
        /// <summary>
        /// Settable so the connection can attach itself to the hub.
        /// </summary>
        Connection Connection { get; set; }

        void Call(ClientMessage msg);
        /// <summary>
        /// Lets the connection check whether a reply's id belongs to a message this hub sent.
        /// </summary>
        bool HasSentMessageId(ulong id);
        void Close();
        
        /// <summary>
        /// Server-invoked method calls and other server messages arrive through two separate entry
        /// points.
        /// </summary>
        void OnMethod(MethodCallMessage msg);
        void OnMessage(IServerMessage msg);
	}
}
