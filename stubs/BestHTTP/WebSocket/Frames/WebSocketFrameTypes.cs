// Stand-in for BestHTTP's WebSocketFrameTypes: the frame opcodes of the WebSocket protocol.
namespace BestHTTP.WebSocket.Frames
{
	public enum WebSocketFrameTypes : byte
	{
		Continuation = 0x0,
		Text = 0x1,
		Binary = 0x2,
		ConnectionClose = 0x8,
		Ping = 0x9,
		Pong = 0xA
	}
}
