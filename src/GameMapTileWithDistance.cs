/// <summary>
/// A tile to move to and the walking distance from it to a target, portals included.
/// </summary>
public class GameMapTileWithDistance
{
	public GameMapTile setTileToMove = null;
	public int totalDistance = int.MaxValue;
}
