// Stand-in for BestHTTP's SignalR ProgressMessage: the message type that the hub delegates name.
namespace BestHTTP.SignalR.Messages
{
	public sealed class ProgressMessage
	{
	}
}
