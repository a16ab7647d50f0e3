// Stand-in for BestHTTP's SignalR NegotiationData: the type of IConnection.NegotiationResult.
namespace BestHTTP.SignalR
{
	public sealed class NegotiationData
	{
	}
}
