namespace BestHTTP.SignalR.Transports
{
	/// <summary>
	/// Called when the state of a transport changes.
	/// </summary>
	public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
