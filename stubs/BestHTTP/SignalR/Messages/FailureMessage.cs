// Stand-in for BestHTTP's SignalR FailureMessage: the message type that the hub delegates name.
namespace BestHTTP.SignalR.Messages
{
	public sealed class FailureMessage
	{
	}
}
