// Stand-in for BestHTTP's SignalR TransportBase: the transport type that IConnection and the state delegate name.
namespace BestHTTP.SignalR.Transports
{
	public abstract class TransportBase
	{
	}
}
