using BestHTTP;
using BestHTTP.Extensions.LitJson;

using BestHTTP.SocketIO;

namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Possible states of the SocketIO Transport layer.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Transport isn't opened and no connection is in progress.
        /// </summary>
        Connecting = 0,

        /// <summary>
        /// Transport connecting progress is in progress.
        /// </summary>
        Opening = 1,

        /// <summary>
        /// Transport is opened.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Transport is closed. After the closing handshake.
        /// </summary>
        Closed = 3,

        /// <summary>
        /// Transport has been paused (currently not used.).
        /// </summary>
        Paused = 4,
    }
}
