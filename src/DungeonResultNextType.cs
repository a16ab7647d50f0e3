/// <summary>
/// Where the loading screen goes after a dungeon or PVP result closes.
/// </summary>
public enum DungeonResultNextType
{
	NormalToDungeonWorldMap,
	NormalToDungeonList,
	NormalToDungeonDetailCurrent,
	NormalToDungeonDetailNext,
	NormalToLostIsland,
	InfinityDungeon,
	DefenseMenu,
	ToDimentionMenu,
	GuildMenu,
	ToPVPmenu,
	PVPToFriend,
	ShopMenu,
	NormalToExpedition,
	NormalToLaboratory,
	NormalToLordMenu,
	Home,
	TutorialNormalToLevelUPMenu,
	TutorialNormalToPotentialMenu,
	TutorialNormalToRebirthMenu,
	NormalToNeptisMenu,
	TutorialNormalToHeroInfoMenu,
}
