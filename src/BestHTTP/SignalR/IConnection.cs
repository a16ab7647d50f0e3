using System;

using BestHTTP.Authentication;
using BestHTTP.SignalR.Transports;
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR
{
	/// <summary>
	/// Interface holding the communication with the server. Can be used for easy unit testing.
	/// </summary>
	public interface IConnection
	{
		/// <summary>
		/// NegotiationResult
		/// </summary>
		NegotiationData NegotiationResult { get; }

		/// <summary>
		/// Json implementation used on the connection. Default is a simple mix of MiniJSON and another Json implementation to 'support' the dynamic feature.
		/// </summary>
		BestHTTP.SignalR.JsonEncoders.IJsonEncoder JsonEncoder { get;set; }

		/// <summary>
		/// Incoming messages must be routed to this function.
		/// </summary>
		void OnMessage(IServerMessage msg);

		/// <summary>
		/// Transport lifecycle notifications that drive the connection's state.
		/// </summary>
		void TransportStarted();
		void TransportReconnected();
		void TransportAborted();

		void Error(string reason);

		/// <summary>
		/// The overload without a transport builds the URI before any transport is picked.
		/// </summary>
		Uri BuildUri(RequestTypes type);
		Uri BuildUri(RequestTypes type, TransportBase transport);

		/// <summary>
		/// Returns the request so calls can be chained.
		/// </summary>
		HTTPRequest PrepareRequest(HTTPRequest req, RequestTypes type);

		/// <summary>
		/// Unwraps a raw response body into the string passed on for further parsing.
		/// </summary>
		string ParseResponse(string responseStr);
	}
}
