/// <summary>
/// One-byte vertical pivot: Top 0, Center 1, Bottom 2.
/// </summary>
public enum PivotVType : byte
{
	Top,
	Center,
	Bottom
}
