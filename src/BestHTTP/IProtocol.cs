namespace BestHTTP
{
    /// <summary>
    /// Common interface of the protocols that run on top of an http connection.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// Implementers report closure here and get HandleEvents calls to dispatch their queued
        /// events.
        /// </summary>
        bool IsClosed { get; }

        void HandleEvents();
    }
}
