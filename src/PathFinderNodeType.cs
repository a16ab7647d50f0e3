/// <summary>
/// Node states as distinct powers of two, so states can be OR-ed together; for example, Open |
/// Current is 20.
/// </summary>
public enum PathFinderNodeType {
    Start = 1,
    End = 2,
    Open = 4,
    Close = 8,
    Current = 16,
    Path = 32
}
