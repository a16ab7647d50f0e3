using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tile map of a battle stage. The map object holds its GameMapTile objects as children;
/// InitMapTiles indexes them by floor (indexY), row (indexZ) and column (indexX), collects the
/// portals and the occupation tiles of each floor, and fills the path grid that FindPath walks.
/// A path grid value of 1 (or 0xFE) marks a tile passable, 0 blocked.
/// </summary>
public class GameMap : MonoBehaviour
{
	public const byte PathBlocked = 0;
	public const byte PathOpen = 1;
	public const byte PathOpenReserved = 0xFE;
	
	// A* costs: a straight step costs 10.
	private const int StepCost = 10;
	
	//tiles
	private GameMapTile[,,] tiles = null;
	private byte[,,] pathGrid = null;
	private PathPoint[] hasTiles = new PathPoint[0];
	private Dictionary<string, GameMapTile> tilesWithText = new Dictionary<string, GameMapTile>();
	
	private List<GameMapPortal>[] _portals = new List<GameMapPortal>[0];
	private List<GameMapTile>[] _occupyTiles = new List<GameMapTile>[0];
	
	#region property
	public int floorCount { get { Prepare(); return tiles.GetLength(0); } }
	public int rowCount { get { Prepare(); return tiles.GetLength(1); } }
	public int columnCount { get { Prepare(); return tiles.GetLength(2); } }
	
	/// <summary>
	/// The longer side of the map in tiles.
	/// </summary>
	public int mapLength { get { return Mathf.Max(rowCount, columnCount); } }
	
	/// <summary>
	/// Position of every tile that exists, floor by floor.
	/// </summary>
	public PathPoint[] HasTiles { get { Prepare(); return hasTiles; } }
	
	/// <summary>
	/// Portals per floor, indexed by indexY.
	/// </summary>
	public List<GameMapPortal>[] portals { get { Prepare(); return _portals; } }
	
	/// <summary>
	/// Occupation tiles per floor, indexed by indexY.
	/// </summary>
	public List<GameMapTile>[] occupyTiles { get { Prepare(); return _occupyTiles; } }
	
	public GameMapTile this[int y, int z, int x]
	{
		get { return GetMapTileOnTheMap(y, z, x); }
	}
	#endregion
	
	#region init
	private void Prepare()
	{
		if (tiles == null) InitMapTiles(true);
	}
	
	/// <summary>
	/// With rebuild the tiles are collected again from the map object; without it the known
	/// tiles stay and only the path grid is reset from them.
	/// </summary>
	public void InitMapTiles(bool rebuild)
	{
		if (rebuild || tiles == null)
		{
			CollectTiles();
		}
		
		ResetPathGrid();
	}
	
	private void CollectTiles()
	{
		GameMapTile[] children = GetComponentsInChildren<GameMapTile>(true);
		
		int maxY = 0, maxZ = 0, maxX = 0;
		foreach (GameMapTile tile in children)
		{
			if (tile == null) continue;
			maxY = Mathf.Max(maxY, tile.indexY + 1);
			maxZ = Mathf.Max(maxZ, tile.indexZ + 1);
			maxX = Mathf.Max(maxX, tile.indexX + 1);
		}
		
		tiles = new GameMapTile[maxY, maxZ, maxX];
		pathGrid = new byte[maxY, maxZ, maxX];
		tilesWithText.Clear();
		
		_portals = new List<GameMapPortal>[maxY];
		_occupyTiles = new List<GameMapTile>[maxY];
		for (int y = 0; y < maxY; y++)
		{
			_portals[y] = new List<GameMapPortal>();
			_occupyTiles[y] = new List<GameMapTile>();
		}
		
		List<PathPoint> points = new List<PathPoint>();
		foreach (GameMapTile tile in children)
		{
			if (tile == null || tile.indexY < 0 || tile.indexZ < 0 || tile.indexX < 0) continue;
			if (tiles[tile.indexY, tile.indexZ, tile.indexX] != null) continue;
			
			tiles[tile.indexY, tile.indexZ, tile.indexX] = tile;
			
			PathPoint point;
			point.X = tile.indexX;
			point.Y = tile.indexY;
			point.Z = tile.indexZ;
			points.Add(point);
			
			if (!string.IsNullOrEmpty(tile.name) && !tilesWithText.ContainsKey(tile.name))
			{
				tilesWithText.Add(tile.name, tile);
			}
			
			if (tile.forOccupation)
			{
				_occupyTiles[tile.indexY].Add(tile);
			}
		}
		hasTiles = points.ToArray();
		
		foreach (GameMapPortal portal in GetComponentsInChildren<GameMapPortal>(true))
		{
			if (portal == null || portal.tile == null) continue;
			if (portal.tile.indexY < 0 || portal.tile.indexY >= maxY) continue;
			_portals[portal.tile.indexY].Add(portal);
		}
	}
	
	/// <summary>
	/// Every tile that can be stood on and has nobody on it is passable.
	/// </summary>
	private void ResetPathGrid()
	{
		for (int i = 0; i < hasTiles.Length; i++)
		{
			PathPoint p = hasTiles[i];
			GameMapTile tile = tiles[p.Y, p.Z, p.X];
			bool open = tile.IsPropsMoving && tile.character == null && !HasUpperTile(tile);
			pathGrid[p.Y, p.Z, p.X] = open ? PathOpen : PathBlocked;
		}
	}
	#endregion
	
	#region query
	public GameMapTile GetMapTileOnTheMap(int y, int z, int x)
	{
		Prepare();
		if (!IsIndexInMap(y, z, x)) return null;
		return tiles[y, z, x];
	}
	
	/// <summary>
	/// The tile with this name (the text the stage and event data use for a tile), or null.
	/// </summary>
	public GameMapTile GetMapTileOnTheMap(string tileText)
	{
		Prepare();
		if (string.IsNullOrEmpty(tileText)) return null;
		
		GameMapTile tile;
		if (tilesWithText.TryGetValue(tileText.Trim(), out tile)) return tile;
		return null;
	}
	
	public GameMapTile FindTileWithText(string tileText)
	{
		return GetMapTileOnTheMap(tileText);
	}
	
	private bool IsIndexInMap(int y, int z, int x)
	{
		return (tiles != null &&
				y >= 0 && y < tiles.GetLength(0) &&
				z >= 0 && z < tiles.GetLength(1) &&
				x >= 0 && x < tiles.GetLength(2));
	}
	
	public bool IsTileIndexCheck(GameMapTile tile)
	{
		Prepare();
		if (tile == null) return false;
		return IsIndexInMap(tile.indexY, tile.indexZ, tile.indexX);
	}
	
	/// <summary>
	/// Whether another tile sits right above this one; such a tile cannot be stood on.
	/// </summary>
	public bool HasUpperTile(GameMapTile tile)
	{
		Prepare();
		if (tile == null) return false;
		return GetMapTileOnTheMap(tile.indexY + 1, tile.indexZ, tile.indexX) != null;
	}
	
	public byte GetPathTileValue(GameMapTile tile)
	{
		if (!IsTileIndexCheck(tile)) return PathBlocked;
		return pathGrid[tile.indexY, tile.indexZ, tile.indexX];
	}
	
	public void SetPathGridTile(GameMapTile tile, byte value)
	{
		if (!IsTileIndexCheck(tile)) return;
		pathGrid[tile.indexY, tile.indexZ, tile.indexX] = value;
	}
	
	private bool IsPassable(int y, int z, int x)
	{
		if (!IsIndexInMap(y, z, x) || tiles[y, z, x] == null) return false;
		byte value = pathGrid[y, z, x];
		return (value == PathOpen || value == PathOpenReserved);
	}
	
	private bool IsStandable(int y, int z, int x)
	{
		if (!IsIndexInMap(y, z, x) || tiles[y, z, x] == null) return false;
		return tiles[y, z, x].IsPropsMoving && !HasUpperTile(tiles[y, z, x]);
	}
	
	/// <summary>
	/// True when the map has occupation tiles and the player camp holds every one of them.
	/// </summary>
	public bool IsWholeOccupyTilePlayers()
	{
		bool hasAny = false;
		foreach (List<GameMapTile> floor in occupyTiles)
		{
			foreach (GameMapTile tile in floor)
			{
				hasAny = true;
				if (tile.occupyType != GameCampType.Player0) return false;
			}
		}
		return hasAny;
	}
	#endregion
	
	#region display
	/// <summary>
	/// Marks every tile as good or bad ground for the character's moving types; with show off, or
	/// without a character, the marks are cleared.
	/// </summary>
	public void SpawnAdvantageForPlayer(Character character, bool show)
	{
		for (int i = 0; i < HasTiles.Length; i++)
		{
			PathPoint p = hasTiles[i];
			GameMapTile tile = tiles[p.Y, p.Z, p.X];
			if (tile == null) continue;
			
			if (!show || character == null)
			{
				tile.SetMovingTypeAdvantage(BattleAdvantageType.Normal);
			}
			else if (character.stats.HasMovingType(tile.movingType))
			{
				tile.SetMovingTypeAdvantage(BattleAdvantageType.Advantage);
			}
			else
			{
				tile.SetMovingTypeAdvantage(BattleAdvantageType.Disadvantage);
			}
		}
	}
	#endregion
	
	#region path
	/// <summary>
	/// Shortest walk (A*, four neighbours) from start to target on start's floor, over passable
	/// tiles; start and target themselves need not be passable (someone stands there). The list
	/// runs from the target (index 0) back to the start (last index); a node's X is the tile's
	/// indexZ and its Y the tile's indexX. Null when the tiles are on different floors or no walk
	/// exists. Players and monsters search the same grid. With ignoreCancelMove (a map object moved
	/// by an event) the grid's blocks do not stop the walk; every tile that can be stood on counts.
	/// </summary>
	public List<PathFinderNode> FindPath(GameMapTile start, GameMapTile target, bool isFinderPlayer, bool ignoreCancelMove = false)
	{
		Prepare();
		if (start == null || target == null) return null;
		if (!IsTileIndexCheck(start) || !IsTileIndexCheck(target)) return null;
		if (start.indexY != target.indexY) return null;
		
		int y = start.indexY;
		int rows = tiles.GetLength(1);
		int cols = tiles.GetLength(2);
		
		int startZ = start.indexZ, startX = start.indexX;
		int endZ = target.indexZ, endX = target.indexX;
		
		if (startZ == endZ && startX == endX)
		{
			List<PathFinderNode> self = new List<PathFinderNode>();
			self.Add(MakeNode(startZ, startX, startZ, startX, 0, 0));
			return self;
		}
		
		int[,] g = new int[rows, cols];
		bool[,] closed = new bool[rows, cols];
		PathFinderNode[,] nodes = new PathFinderNode[rows, cols];
		for (int z = 0; z < rows; z++)
			for (int x = 0; x < cols; x++)
				g[z, x] = int.MaxValue;
		
		List<PathFinderNode> open = new List<PathFinderNode>();
		PathFinderNode first = MakeNode(startZ, startX, startZ, startX, 0, Heuristic(startZ, startX, endZ, endX));
		g[startZ, startX] = 0;
		nodes[startZ, startX] = first;
		open.Add(first);
		
		int[] dz = { -1, 0, 1, 0 };
		int[] dx = { 0, 1, 0, -1 };
		
		while (open.Count > 0)
		{
			int best = 0;
			for (int i = 1; i < open.Count; i++)
			{
				if (open[i].F < open[best].F || (open[i].F == open[best].F && open[i].H < open[best].H)) best = i;
			}
			PathFinderNode current = open[best];
			open.RemoveAt(best);
			
			if (closed[current.X, current.Y]) continue;
			closed[current.X, current.Y] = true;
			
			if (current.X == endZ && current.Y == endX)
			{
				return BuildPath(nodes, current, startZ, startX);
			}
			
			for (int d = 0; d < 4; d++)
			{
				int nz = current.X + dz[d];
				int nx = current.Y + dx[d];
				if (nz < 0 || nz >= rows || nx < 0 || nx >= cols) continue;
				if (closed[nz, nx]) continue;
				
				bool isTarget = (nz == endZ && nx == endX);
				if (isTarget)
				{
					if (tiles[y, nz, nx] == null || HasUpperTile(tiles[y, nz, nx])) continue;
				}
				else if (ignoreCancelMove ? !IsStandable(y, nz, nx) : !IsPassable(y, nz, nx))
				{
					continue;
				}
				
				int newG = current.G + StepCost;
				if (newG >= g[nz, nx]) continue;
				
				g[nz, nx] = newG;
				PathFinderNode next = MakeNode(nz, nx, current.X, current.Y, newG, Heuristic(nz, nx, endZ, endX));
				nodes[nz, nx] = next;
				open.Add(next);
			}
		}
		
		return null;
	}
	
	private static int Heuristic(int z, int x, int endZ, int endX)
	{
		return StepCost * (Mathf.Abs(z - endZ) + Mathf.Abs(x - endX));
	}
	
	private static PathFinderNode MakeNode(int z, int x, int parentZ, int parentX, int g, int h)
	{
		PathFinderNode node;
		node.X = z;
		node.Y = x;
		node.PX = parentZ;
		node.PY = parentX;
		node.G = g;
		node.H = h;
		node.F = g + h;
		return node;
	}
	
	private static List<PathFinderNode> BuildPath(PathFinderNode[,] nodes, PathFinderNode end, int startZ, int startX)
	{
		List<PathFinderNode> path = new List<PathFinderNode>();
		PathFinderNode node = end;
		path.Add(node);
		while (!(node.X == startZ && node.Y == startX))
		{
			node = nodes[node.PX, node.PY];
			path.Add(node);
		}
		return path;
	}
	#endregion
}
