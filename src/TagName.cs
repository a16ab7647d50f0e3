/*
 * Fixed lowercase tag strings for the map and for its editing and game tiles.
 */
using UnityEngine;

public static class TagName
{
		public static readonly string Map = "map";
	
		public static readonly string MapEditingTile = "map_editing_tile";
	
		public static readonly string MapGameTile = "map_game_tile";
}
