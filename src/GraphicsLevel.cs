/// <summary>
/// Three graphics settings ordered by value: Low 0, Normal 1, High 2.
/// </summary>
public enum GraphicsLevel
{
    Low,
    Normal,
    High,
}
