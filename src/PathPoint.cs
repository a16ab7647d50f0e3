/// <summary>
/// Position of a tile on the map: X is the column (indexX), Y the floor (indexY), Z the row
/// (indexZ).
/// </summary>
public struct PathPoint
{
	public int X;
	public int Y;
	public int Z;
	
	public PathPoint(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}
}
