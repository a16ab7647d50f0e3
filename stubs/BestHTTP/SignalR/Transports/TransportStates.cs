// Stand-in for BestHTTP's SignalR TransportStates: the states a SignalR transport goes through.
namespace BestHTTP.SignalR.Transports
{
	public enum TransportStates
	{
		Initial,
		Connecting,
		Reconnecting,
		Starting,
		Started,
		Closing,
		Closed
	}
}
