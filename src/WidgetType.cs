/// <summary>
/// Widget kinds numbered implicitly from LoadingGUI at zero, each member one above the previous, so
/// LootingIconGUI is 1, PortraitIconAsPlayer 2 and ModelCreatureAsPlayer 10. Blank lines and the
/// grouping comments add no values. Inserting or removing a member shifts every later number, so
/// any widget kept as an integer would then resolve to a different one; appending after
/// PackageShopGroupListItem keeps existing numbers intact. Casing varies, as in
/// packageShopNewListItem and optionLanguageListItem, so names must be used exactly as written.
/// </summary>
public enum WidgetType
{
	LoadingGUI = 0,
	LootingIconGUI,

	PortraitIconAsPlayer,
	PortraitIconAsPlayerInven,
	PortraitIconAsMonster,
	PortraitIconAsEquip,
	PortraitIconAsItem,
	PortraitIconAsGacha,
	PortraitIconAsCostume,
	PortraitIconAsSoulGear,

	ModelCreatureAsPlayer,

	CreatureSmallItem,

	RewardIcon,

	BuffInfoElement,

	CreatureSkillIcon,
	SkillInfoElement,
	SkillTargetTileIcon,
	BuffDebuffIcon,
	LordSkillIcon,
	LordMasteryIcon,

	EmoticonIcon,

	ScenarioSkipButton,
	ScenarioTitleGUI,


	TurnMessageGUI,
	HudGUI,
	CriticalDamagedGUI,

	
//원댑
	SubSceneElement,


	DungeonElement,
	DungeonInfinityElement,


	FriendListItem,


	ShopListItem,
	MiniShopListItem,
	ShopEquipListItemBlack,
	ShopEquipPopupBlackListItem,
	ShopEquipListItem,
	ShopCoinListItem,
	ShopCostumeListItem,
	
	ClearRegionLordCharacter,
	
	//튜토리얼
	FirstRewardPopupGUI,
	
	//다이렉트
	RebirthDirect,
	LevelUPRewardDirectOpenSkillElement,
	LevelUPRewardDirectLordElement,
	RebirthRewardDirectFriendlyElement,
	DungeonRewardDirectChallengeElement,
	AttackTeamSlotDirectElement,
	ExpeditionArtifactDirectElement,
	EffectStringPopupGUI,

	//원정
	ExpeditionListItem,
	ExpeditionOrganizerListItem,

	//상점
	ShopEquipGachaDirectCooCoo,
	ShopDirect2DCamera,
	ShopGachaEquipIconNormal,
	ShopGachaEquipIconGold,
	ShopGachaEquipIconGoldUpgrade,

	//던전
	DimensionDungeonElement,

	DailyRegionItem,
	DailyDungeonItem,

	//코스툼
	CostumeItem,

	HeroInfoEquipmentElement,

	//장비세트 
	EquipmentSetElemnt,

        PVPMatchingListItem,
        PVPRankingListItem,

	PVPRewardListItem,

	PVPBattleHistoryListItem,

	EquipmentSetBounusElement,

	//튜토리얼
	TutorialSkipButton,
	
	//디렉트
	StatRiseDirect,
	LevelUpDirect,

	ExpeditionStart,

	BoardListItem,
	AchievementListItem,

	PackageShopListItem,
	
	//튜토리얼
	TutorialKeepProcessButton,

	EquipmentDictionaryElement,

	AttendanceCheckElement,

	OwnPropertyListItem,

    //무한던전
    InfinityDungeonRewardElement,
    InfinityDungeonRankingElement,
    InfinityDungeonRewardPopup,
    InfinityDungeonRankingPopup,

	//길드
	GuildNoMemberListItem,
	GuildMemberListItem,
	GuildMemeberLobyItem,
	GuildLogViewItem,
	GuildAttendRewardListItem,
	PortraitIconAsGuildFlagSmall,
	EquipmentDetailPopupInEquipMenu,
	EquipmentDetailSetPopupInEquipMenu,
	EquipmentDetailPlatinumPopupInEquipMenu,

	//길드레이드
	GuildRaidCharacterInfoElement,
	GuildRaidMapBonusListElement,
	GuildRaidDungeonElement,

	packageShopNewListItem,
	packageShopNewMainElement,
	packageShopNewSubElement,
	packageItemDetailElement,

	//소울기어
	SoulGearItem,

	OverlapSkillItem,
	
	GuildRaidRankingListElement,
	GuildRaidRewardListItem,
	optionLanguageListItem,

	GuildMarkElement,
	GuildColorMarkElement,

	GuildRaidMyMercenaryListElement,
	shopCheckPackagesItem,
	EffectStringBossDirectingGUI,
	DefenseRewardElement,
	DefenseRegionElement,
	DefenseDungeonElement,

	ShopEquipPopupRainbowListItem,
	PVPGradeRewardListItem,

	ShopEquipPopupRainbowListItemJP,
	ShopEquipPopupJPMonthlyListItem,

	EventBingoRewardElement,
	BingoElement,

	BingoLvRewardElement,
	
	PackageShopGroupListItem,
}
