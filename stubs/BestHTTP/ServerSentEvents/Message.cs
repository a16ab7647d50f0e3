// Stand-in for BestHTTP's Server-Sent Events Message: one event received from the server.
namespace BestHTTP.ServerSentEvents
{
	public sealed class Message
	{
		public string Id { get; set; }
		public string Event { get; set; }
		public string Data { get; set; }
	}
}
