// Stand-in for BestHTTP's WebSocketFrameReader: the frame type that OnWebSocketIncompleteFrameDelegate names.
namespace BestHTTP.WebSocket.Frames
{
	public sealed class WebSocketFrameReader
	{
		public WebSocketFrameTypes Type { get; set; }
		public byte[] Data { get; set; }
	}
}
