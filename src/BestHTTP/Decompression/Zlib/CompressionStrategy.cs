/*
 * Three strategy choices numbered zero to two, with Default at zero.
 */
namespace BestHTTP.Decompression.Zlib 
{
    public enum CompressionStrategy
    {
        Default = 0x0,
        Filtered = 0x1,
        HuffmanOnly = 0x2
    }
}
