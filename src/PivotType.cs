/// <summary>
/// Nine anchors in row-major order. value % 3 equals the matching PivotHType and value / 3 the
/// PivotVType; for example, BottomLeft is 6, giving column 0 and row 2.
/// </summary>
public enum PivotType : byte
{
	TopLeft,
	TopCenter,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	BottomCenter,
	BottomRight
}
