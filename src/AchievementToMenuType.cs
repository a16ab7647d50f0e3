/// <summary>
/// Menu an achievement jumps to, as given in AchieveData.place.
/// </summary>
public enum AchievementToMenuType
{
	NormalDungeon = 0x08000001,
	NormalDungeonMission1,
	NormalDungeonMission2,
	NormalDungeonMission3,
	BossDungeon,
	FriendMenu,
	HeroInventory,
	LaboratoryMenu,
	DailyDungeon,
	LostIslandDungeon,
	ExpeditionMenu,
	LordMenu,
	RegionDungeonList,
	HeroRecruit,
	ShopTabEquipment,
	ShopTabCoin,
	OptionETC,
	EquipmentInventory,
	MonsterInventory,
	PotentialMenu,
	DimensionMenu,
	PVPMenu,
	InfinityDungeon,
	GuildLobby,
	GuildRaid,
	DefenseDungeon,
}
