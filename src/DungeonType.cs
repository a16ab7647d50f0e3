/// <summary>
/// Kind of a dungeon, the dgType column of the dungeon table.
/// </summary>
public enum DungeonType
{
	None,
	Normal,
	Boss,
	Key,
	Hide,
	Loot,
	Scenario,
	HideScenario,
	FiniteWave,
	InfiniteWave,
	SwitchSubStage,
	ChallengeEpic,
	GuildRaid,
	Infinity,
	InfinitySubStage,
	InfinityScenario,
	InfinityBoss,
	InfinityMiddleBoss,
	InfinityNormalBoss,
	InfinityHardBoss,
	InfinityHellBoss,
}
