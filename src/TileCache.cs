using UnityEngine;

/// <summary>
/// Shared display state of the map marks: the action phase the tile attributes are shown for,
/// and the one character collider that currently takes touches.
/// </summary>
public static class TileCache
{
	private static Collider touchCollider = null;
	
	/// <summary>
	/// The phase the current tile attributes were set for; None when nothing is shown.
	/// </summary>
	public static ActionPhase displayPhase { get; private set; }
	
	/// <summary>
	/// Shows the attributes set on the map tiles for this phase.
	/// </summary>
	public static void DisplayTileAttribute(ActionPhase actionPhase)
	{
		displayPhase = actionPhase;
	}
	
	/// <summary>
	/// Takes the attribute off every marked tile of the current map.
	/// </summary>
	public static void ClearAttributeTiles(bool useDelay)
	{
		displayPhase = ActionPhase.None;
		
		GameMap map = GameStage.currentMap;
		if (map == null) return;
		
		PathPoint[] points = map.HasTiles;
		for (int i = 0; i < points.Length; i++)
		{
			GameMapTile tile = map[points[i].Y, points[i].Z, points[i].X];
			if (tile == null || tile.attribute == TileAttribute.None) continue;
			
			tile.SetAttribute(TileAttribute.None, useDelay);
		}
	}
	
	/// <summary>
	/// Registers the collider that takes touches now.
	/// </summary>
	public static void SetTouchCollier(Collider collider)
	{
		touchCollider = collider;
	}
	
	/// <summary>
	/// Turns the registered collider off and forgets it.
	/// </summary>
	public static void ClearTouchCollier()
	{
		if (touchCollider != null)
		{
			touchCollider.enabled = false;
		}
		touchCollider = null;
	}
}
