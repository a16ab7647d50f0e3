/// <summary>
/// Backed by a byte; chooses which tile set a tile search collects.
/// </summary>
public enum findTileOptions : byte {
	moveRangeTiles,
	skillEffectRangeTiles,
	collectTargetTiles,
	updateRangeTiles,

	// The names the searches ask by: a castable-target search collects target tiles, a skill
	// effect search its effect range tiles.
	NONE = 0,
	NO_AREA_CHECK = collectTargetTiles,
	LEVEL_CHECK = skillEffectRangeTiles,

	// Search flags, combined with |.
	PathAblity = 0x40,
	Character = 0x80,
};
