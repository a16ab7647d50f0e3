/// <summary>
/// Backed by a byte; chooses which tile set a tile search collects.
/// </summary>
public enum findTileOptions : byte {
	moveRangeTiles,
	skillEffectRangeTiles,
	collectTargetTiles,
	updateRangeTiles,

	// Search flags, combined with |.
	NONE = 0,
	NO_AREA_CHECK = 0x10,
	LEVEL_CHECK = 0x20,
	PathAblity = 0x40,
	Character = 0x80,
};
