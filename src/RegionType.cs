public enum RegionType : byte
{
	/// <summary>
	/// Count is the number of regions and is not itself a region.
	/// </summary>
	Normal,
	Tutorial,
	Dimension,
	DailyDungeon,
	LostIsland,
	InfinityDungeon,
	PVP,
	GuildRaid,
	Defense,
	DefenseNormal,
	Count,
	// Past Count, which the region table uses for event regions.
	Summon = Count + 1,
}
