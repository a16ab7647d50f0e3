namespace BestHTTP.Decompression.Zlib 
{
    /// <summary>
    /// Specifies whether to compress or decompress.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Direction of a stream's work.
        /// </summary>
        Compress,
        Decompress
    }
}
