/// <summary>
/// Sequence orderings stored in a byte, with values 0 through 4.
/// </summary>
public enum SequenceType : byte
{
    Random = 0,
    Ascending = 1,
    Descending = 2,
    PingPong = 3,
    All = 4,
}
