/// <summary>
/// Shape of the tiles collected around a centre tile.
/// </summary>
public enum FindShapeType
{
	All = 0,
	Cross,
	XCross,
	Square,
	Diamond,
	WideCross3,
	WideCross5,
	Bearing,
}
