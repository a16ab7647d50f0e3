// Stand-in for BestHTTP's SignalR ClientMessage: the message type that the hub delegates name.
namespace BestHTTP.SignalR.Messages
{
	public sealed class ClientMessage
	{
	}
}
