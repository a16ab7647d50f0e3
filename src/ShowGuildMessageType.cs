/// <summary>
/// Guild message kinds in a byte; None is 0 and EliminateMember is 1.
/// </summary>
public enum ShowGuildMessageType : byte
{
    None = 0,
    EliminateMember,
}
