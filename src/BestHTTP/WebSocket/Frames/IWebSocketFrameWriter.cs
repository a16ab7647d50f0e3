namespace BestHTTP.WebSocket.Frames
{
    /// <summary>
    /// Base interface that all outgoing websocket frame must implement.
    /// </summary>
    public interface IWebSocketFrameWriter
    {
        /// <summary>
        /// The frame type, together with Get, which returns the bytes ready to send.
        /// </summary>
        WebSocketFrameTypes Type { get; }
        byte[] Get();
    }
}
