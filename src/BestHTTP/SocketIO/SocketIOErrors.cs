namespace BestHTTP.SocketIO
{
    /// <summary>
    /// All error type that the plugin can send.
    /// </summary>
    public enum SocketIOErrors
    {
        #region Server Defined Error Conditions

        /// <summary>
        /// Transport not known.
        /// </summary>
        UnknownTransport, 

        /// <summary>
        /// Sid not known.
        /// </summary>
        UnknownSid,  

        /// <summary>
        /// Bad handshake method.
        /// </summary>
        BadHandshakeMethod,

        /// <summary>
        /// Bad request.
        /// </summary>
        BadRequest,

        #endregion

        /// <summary>
        /// Any kind of protocol error not covered by the server defines error codes.
        /// </summary>
        Internal,

        /// <summary>
        /// Error message associated to a received packet event.
        /// </summary>
        User
    }
}
