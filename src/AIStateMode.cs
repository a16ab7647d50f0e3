/// <summary>
/// What an AI character is busy with: heading for an occupy tile, or fighting once it has been
/// attacked.
/// </summary>
public enum AIStateMode
{
	None = 0,
	MoveToOccupyTile,
	Battle,
}
