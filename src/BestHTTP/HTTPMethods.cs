namespace BestHTTP
{
    /// <summary>
    /// The HTTP verbs a request can be sent with.
    /// </summary>
    public enum HTTPMethods : byte
    {
        /// <summary>
        /// Backed by a byte; the order sets each verb's numeric value.
        /// </summary>
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch
    }
}
