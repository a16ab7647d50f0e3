using System.Linq;

using BestHTTP.Authentication;
using BestHTTP.Extensions;
using BestHTTP.Logger;

using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.Transports;

namespace BestHTTP.SignalR
{
	/// <summary>
	/// Parameterless delegate.
	/// </summary>
	public delegate void OnConnectedDelegate(Connection connection);

	/// <summary>
	/// Parameterless delegate.
	/// </summary>
	public delegate void OnClosedDelegate(Connection connection);

	/// <summary>
	/// Called when a state change occures.
	/// </summary>
	public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

	/// <summary>
	/// Called when connection-level error occures.
	/// </summary>
	public delegate void OnErrorDelegate(Connection connection, string error);

	/// <summary>
	/// This callback can be used to prepare the HTTPRequest instance that will be used to handle the desired type of connection, like Negotiate, Start, etc.
	/// </summary>
	public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);

	/// <summary>
	/// Server may send messages to the connection that aren't from a specified hubs. This delegate can be used to handle that messages.
	/// </summary>
	public delegate void OnNonHubMessageDelegate(Connection connection, object data);
}
