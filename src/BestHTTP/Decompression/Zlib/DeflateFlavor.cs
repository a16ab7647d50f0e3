namespace BestHTTP.Decompression.Zlib 
{
    /// <summary>
    /// Three internal deflate modes: Store is zero, Fast one and Slow two.
    /// </summary>
    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
