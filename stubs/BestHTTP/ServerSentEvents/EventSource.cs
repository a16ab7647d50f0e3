// Stand-in for BestHTTP's EventSource: the type that the Server-Sent Events delegates name.
namespace BestHTTP.ServerSentEvents
{
	public sealed class EventSource
	{
	}
}
