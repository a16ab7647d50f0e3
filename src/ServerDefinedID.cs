/// <summary>
/// Region ids that the server fixes for the special dungeon modes.
/// </summary>
public enum ServerDefinedID
{
	RegionGuildRaid = 1024,
	RegionDimensionBreak = 1280,
	RegionChallengeIsland = 2048,
	RegionPVP = 2304,
	DungeonInfinityNormal = 2560,
	DungeonInfinityHard = 2816,
	DungeonInfinityHell = 3072,
}
