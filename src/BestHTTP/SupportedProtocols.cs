namespace BestHTTP
{
    /// <summary>
    /// Protocols that a connection can be upgraded to or used with.
    /// </summary>
    public enum SupportedProtocols
    {
        /// <summary>
        /// Unknown is 0, so an unset value counts as no known protocol.
        /// </summary>
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
}
