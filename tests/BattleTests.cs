/*
 * Builds small tile maps with chosen tiles that cannot be stood on, then checks path finding and
 * walking distance around them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// A 3 x 3 floor; blocked lists "row,column" tiles that cannot be stood on.
	static GameMap BuildMap(string blocked)
	{
		GameMap map = new GameObject("Map").AddComponent<GameMap>();
		for (int z = 0; z < 3; z++)
		{
			for (int x = 0; x < 3; x++)
			{
				GameMapTile tile = new GameObject(z + "_" + x).AddComponent<GameMapTile>();
				tile.transform.parent = map.transform;
				tile.indexZ = z;
				tile.indexX = x;
				// Wrapping the list in semicolons makes each entry match whole; for "1,0;1,1" the
				// tile at z=1, x=1 looks for ";1,1;" in ";1,0;1,1;" and is blocked.
				tile.IsPropsMoving = !(";" + blocked + ";").Contains(";" + z + "," + x + ";");
			}
		}
		map.InitMapTiles(true);
		return map;
	}

	[Fact]
	public void PathGoesAroundTilesThatCannotBeStoodOn()
	{
		EngineLoop.Reset();
		GameMap map = BuildMap("1,0;1,1");

		List<PathFinderNode> path = map.FindPath(map[0, 0, 0], map[0, 2, 0], true);

		// With row 1 blocked at columns 0 and 1, the route is (0,0) (0,1) (0,2) (1,2) (2,2) (2,1)
		// (2,0), which is seven nodes. The list runs from the goal back to the start, with X as
		// the row and Y as the column.
		Assert.Equal(7, path.Count);
		Assert.Equal(2, path[0].X);
		Assert.Equal(0, path[0].Y);
		Assert.Equal(0, path[path.Count - 1].X);
		Assert.Contains(path, node => node.X == 1 && node.Y == 2);
		EngineLoop.Reset();
	}

	/// <summary>
	/// Distance is in steps. An open map gives 2, the detour above gives 6, blocking only the goal
	/// tile still gives 2, and a fully blocked row 1 gives -1.
	/// </summary>
	[Theory]
	[InlineData("", 2)]
	[InlineData("1,0;1,1", 6)]
	[InlineData("2,0", 2)]
	[InlineData("1,0;1,1;1,2", -1)]
	public void WalkingDistanceFollowsTheMap(string blocked, int distance)
	{
		EngineLoop.Reset();
		GameStage.currentMap = BuildMap(blocked);
		try
		{
			GameMap map = GameStage.currentMap;

			Assert.Equal(2, map[0, 0, 0].GetDistance(map[0, 2, 0]));
			Assert.Equal(distance, map[0, 0, 0].GetDistanceWithPath(map[0, 2, 0]));
		}
		finally
		{
			// The current map is static, so it is cleared for later tests.
			GameStage.currentMap = null;
			EngineLoop.Reset();
		}
	}
}
