namespace BestHTTP.Statistics
{
    /// <summary>
    /// Flags to fine-tune the query.
    /// </summary>
    [System.Flags]
    public enum StatisticsQueryFlags : byte
    {
        /// <summary>
        /// Query for information about all connections.
        /// </summary>
        Connections = 0x1,

        /// <summary>
        /// Query for cache-entity information.
        /// </summary>
        Cache = 0x2,

        /// <summary>
        /// Query for cookie information.
        /// </summary>
        Cookies = 0x4,

        /// <summary>
        /// Query for every information.
        /// </summary>
        All = 0xFF
    }
}
