using System;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// Called after the plugin sucessfully established a connection to the server.
    /// </summary>
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    /// <summary>
    /// Called when a text message received from the server.
    /// </summary>
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    /// <summary>
    /// Called when binary data received from the server.
    /// </summary>
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    /// <summary>
    /// Called after the web socket closed.
    /// </summary>
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    /// <summary>
    /// Called when an error occures. No further communication can take place after this call. OnClosed wouldn't get called.
    /// </summary>
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    /// <summary>
    /// Called when an error occures. No further communication can take place after this call. OnClosed wouldn't get called.
    /// </summary>
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);

    /// <summary>
    /// Called when an unsupported frame has been received.
    /// </summary>
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, BestHTTP.WebSocket.Frames.WebSocketFrameReader frame);
}
