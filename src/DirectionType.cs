/// <summary>
/// Facing of a character on the tile map, clockwise; 8 in spawn data means a random one.
/// </summary>
public enum DirectionType
{
	Front = 0,
	FrontRight,
	Right,
	BackRight,
	Back,
	BackLeft,
	Left,
	FrontLeft,
}
