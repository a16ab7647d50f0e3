/// <summary>
/// Direction of a tile search on the map grid.
/// </summary>
public enum FindDirType
{
	None = 0,
	Up,
	RightUp,
	Right,
	RightDown,
	Down,
	LeftDown,
	Left,
	LeftUp,
}
