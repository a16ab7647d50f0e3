/// <summary>
/// One-byte horizontal pivot: Left 0, Center 1, Right 2.
/// </summary>
public enum PivotHType : byte
{
	Left,
	Center,
	Right
}
