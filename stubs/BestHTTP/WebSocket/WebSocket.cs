// Stand-in for BestHTTP's WebSocket: the type that the WebSocket delegates name.
namespace BestHTTP.WebSocket
{
	public sealed class WebSocket
	{
	}
}
