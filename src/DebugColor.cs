/// <summary>
/// Six debug colours, numbered from White as 0 to Cyan as 5.
/// </summary>
public enum DebugColor
{
	White,
	Red,
	Green,
	Blue,
	Yellow,
	Cyan,
}
