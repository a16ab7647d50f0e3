namespace BestHTTP.Decompression.Zlib 
{
    // When using the ZlibCodec class for compression or decompression (as opposed to the ZlibStream or ZlibStreamc, classes), one of the methods ZlibCodec.Inflate, 
    // or Deflate, is called repeatedly until the input(for Inflate) or output(for Deflate) is exhausted. The FlushType parameter tells the ZlibCodec what to do when it reaches the end of the input buffer, or end of output buffer.
    public enum FlushType
    {
        /// <summary>
        /// The values follow zlib's flush constants 0 to 4, so don't renumber them.
        /// </summary>
        None = 0,
        Partial = 1,
        Sync = 2,
        Full = 3,
        Finish = 4
    }
}
