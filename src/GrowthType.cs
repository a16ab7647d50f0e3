/// <summary>
/// Byte growth speeds that start at 1 (Slow 1, Normal 2, Fast 3); 0 names no member.
/// </summary>
public enum GrowthType : byte
{
    Slow = 1,
    Normal,
    Fast,
}
