/// <summary>
/// Backed by a byte; chooses which tile set a tile search collects.
/// </summary>
public enum findTileOptions : byte {
	moveRangeTiles,
	skillEffectRangeTiles,
	collectTargetTiles,
	updateRangeTiles,
};
