/// <summary>
/// Marks shown on map tiles.
/// </summary>
public enum GUITileMarkType
{
	None = 0,
	Destination,
}
