// Stand-in for BestHTTP's SignalR MethodCallMessage: the message type that the hub delegates name.
namespace BestHTTP.SignalR.Messages
{
	public sealed class MethodCallMessage
	{
	}
}
