/*
 * Block progress states, numbered upward from NeedMore at zero to FinishDone at three.
 */
namespace BestHTTP.Decompression.Zlib 
{
    internal enum BlockState
    {
        NeedMore = 0,
        BlockDone,
        FinishStarted,
        FinishDone
    }
}
