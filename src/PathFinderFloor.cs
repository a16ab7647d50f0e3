using System.Collections.Generic;

/// <summary>
/// The part of a route that lies on one floor: the path from where the character enters the
/// floor to the portal it leaves by (or to the target).
/// </summary>
public class PathFinderFloor
{
	public int floor;
	public List<PathFinderNode> path;
	
	public PathFinderFloor(int floor, List<PathFinderNode> path)
	{
		this.floor = floor;
		this.path = path;
	}
}
