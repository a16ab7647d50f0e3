/// <summary>
/// Window kinds with None fixed at zero and each later member one above the previous, so Chatting
/// is 1, SystemNotification 2 and Dialog 3. The final NONE = None is an alias rather than a new
/// slot: it shares the value zero, so the two names compare equal. New members belong before NONE;
/// placing one anywhere earlier shifts every following number, so a window kept as an integer would
/// then resolve to a different one. Grouping comments and blank lines add no values.
/// </summary>
public enum WindowType
{
	None = 0,

	Chatting,
	SystemNotification,
	Dialog,
	InputBreaker,
	RewardPopup,
	RewardIconPopup,
	RewardRecruitPopup,
	BannerBackground,
	CharacterDetailPopupGUI,
    PurchaseRestoration,
	HeroStatDetailPopup, 
    MonsterDetailPopup, 
	EquipmenInfoPopup, 
	FriendRequestPopup,
	CharacterSkillDetailPopup,
	ItemDetailPopup, 

	PackageShopSingleGUI,
	PackageShopTripleGUI,
	PackageShopListGUI,
	PackageShopMDGUI,
	PackageShopQuadGUI,
	PackageShopADGUI,
	PackageShopForHeroGUI,
	PackageShopForHero2GUI,
	PackageShopForHero3GUI,
	DimensionBreakDirectionPopup,

	Blind,

	OwnProperty,

	CheckAgeLimit,
	ShopCheckGoods,
	ShopCheckPackages,

	RepeatPlayGUI,
	RepeatPlayRewardGUI,
	
	RewardDetailPopup, 

	PackageShopNewGUI,
	PackageItemDetailGUI,

	// 길드 레이드 
	GuildRaidMapBonusPopupGUI,

	PackageShopGroupGUI,
	
	//게임 렌딩
	Title,
	CreateAccount,
	Login,
	NPALogin,
	MakeNickname,
	CharacterSelect,
	Patch,
	PolicyTerms,

	//로비
	MainLobby,
	PVPLobby,
	
	//로비-테이블
	LordInfo,
	FriendInfo,
	
	Expedetion,
	ExpedetionRegionReward,
	ExpedetionOrganizer,
	ExpedetionReward,

	//프리팹
	WidgetGUIPrefabs,
	
	//인벤
	InventoryCreatureSmall,
	Option,
	OptionJP,
	CouponGUI,
	InventoryCreature,
	InventoryAttackTeam,
	InventoryMonster,
	InventoryEquipment,
	
	//영웅정보
	HeroInfo,
	HeroInfoDetailInfo,
	HeroInfoCretureSkill,
	HeroInfoPotentailUP,
	HeroInfoLevelUp,
	HeroInfoRebirth,
	HeroInfoEquipment,
	HeroInfoSkillLevelUp,
	
	//장비
	EquipmentMenu,
	EquipmentGradeUp,
	EquipmentOptionChange,
	EquipmentSmelt,
	EquipmentDisAssembly,
	EquipmentAlchemyExpect,
	SmeltMaterialChange,
	EquipmentDictionary,
	EquipmentDictionaryJP,
	EquipmentDivert,
	EquipmentDivertCheck,
	EquipmentJPDivert,
	EquipmentJPDivertInven,
	EquipmentJPDivertCheck,
	EquipmentMonthlySet,
	EquipmentJPMonthlySet,
	
	EquipmentTranscend,

	//메일
	Mail,
	HeroInfoPotentialPrediction,
	
	//PVP
	PVP,
	PVPGetReward,	
	PVPNewSeasonOpenPopup, 
        PVPGradeChangeInfoPopup,
        PVPGradeRewardInfoPopup,
	PVPOffenseRewardPopup,  

	//로드메뉴
	LordMenu,
	
	//서브시나리오
	SubScenario,
	
	//상점
	Shop,
	ContentsShop,
	EventCoinShop,
	GuildShop,
	ShopTopMenu,
	
	LaborartoryTopMenu,
	
	//던전
	DungeonWorldMap,
	DungeonList,
	DungeonInfo,
	DungeonInfoNormal,
	DungeonInfoScenario,
	DungeonInfoDimension,
	DungeonResult,

	DungeonDaily,
	DungeonMissionInfoPopup,
	
	//게시판
	DungeonBoard,
	HeroBoard,
	BoardReportPopup,

	FosterPopup,
	
	Achievement,

	DungeonClearRegionDirect,
	
	LaboratoryGUI,

	CostumeGUI,

	CostumeStat,

	LordMasteryPurchase,

	AccountSyncBoxGUI,

	EquipmentSetBonusPopup, 

	DailyDungeoninfoPopup,

	ShopEquipPopupJewerly,
	ShopEquipFriendPopup,
	ShopEquipPopupBlack,
	ShopEquipPopupRainbow, 
	ShopEquipPopupRainbowJP,
	ShopEquipPopupEventGUI, 

	Gacha, 
	
    DungeonInfinityRewardPopup, 
    DungeonInfinityRankingPopup,
	DungeonInfinityNewSeasonPopup,
	
	//길드
	GuildNoMemberGUI,
	GuildLobbyGUI,
	GuildManagerGUI, 
	GuildWritePopupGUI, 
	GuildLogViewGUI, 
	GuildAttendRewardPopupUI,
	GuildNagativePopupGUI,
	GuildWelcomPopupGUI,
	GuildAttendPopup, 
	ChangeNickNamePopup, 

	StackCount,

	RepeatPlayStart, 
	
	GuildManagePopupGUI,
	GuildMarkPopupGUI,
	SoulGearGUI,
	SoulGearStat, 
	SoulGearDetail,
	SoulGearGradeUp,

	OverlapSkillPopup,
	
	GuildRaidRankingPopupGUI,
	GuildRaidMercenaryPopupGUI,
	
	DungeonInfoGuildRaid,
	GuildRaidRewardInfoPopupGUI, 
	
	GuildRaidNewSeasonPopup,
	GuildRaidRewrdResultPopupGUI,
	GuildRaidAllClearInfoPopupGUI,

	GuideQuestPopupGUI, 
	GuideQuestInfoPopupGUI,
	NewbieEvent, 
	
	DefenseRewardInfoPopup, 
	DefenseList, 
	GoldShop, 
	DefenseDetailInfoGUI, 

	EventBingo, 
	EventBingoInfo, 
	EventBingoReward,
	EventBingoRewardPopupGUI,
	
	EventBingoLvRewardPopup,
	// 인게임

	GameGUI,
	GameStartGUI,
	ActionButtonGUI,
 	BattleInfoGUI,
	TurnTableGUI,
	
	//협력전용 방향제시
	CoopPlayDirectionGUI,

	LordSkillGUI,
	LordSkillTitleGUI, 
	
	MenuButtonGUI,
	PauseInGameGUI,
	
	SkillInfoGUI,
	SkillTileOccupyGUI,
	
	StrategyInfoGUI,
	
	TurnMessage,
	
	ScoreTableGUI,
	PVPVSInfoGUI,
	TurnNoticeGUI,
	
	GameOver,
	
	PVPSelectFirstTurn,
	FriendChangeGUI,

	MiniShop, 

	ChangeController, 
	BossAppear,
	BossHUD,

	GuildRaidCharacterDetailPopup, 
	GuildRaidScroeGUI,
	GuildRaidMapBonusGUI,          
	UnderAttackNoticeGUI,         

	StageTableGUI, 

	GeneralBattleNoticeGUI, 

	DefenseRewardGUI,            
	DefenseBossAppearGUI,        

    MessageBoxGUIComplete,
    MessageBoxGUIIcon,
	MessageBoxGUICount,
	MessageBoxGUIResultAlram,
	MessageBoxGUISkipTutorial,
	MessageBoxGUITip,
	MessageBoxGUIPauseApp,
	MessageBoxGUIShopBuy,

	MonthlyDeliveryBuyGUI,
	MonthlyDeliveryPopupGUI,
	
	MonthlyDeliveryToastGUI,

    NewMonthlyDeliveryToastGUI,
	
	AttendanceCheckPopupGUI,
	AttendanceCheckRenewGUI,
	AttendanceCheckPopupJPGUI,
	ShorTermAttendancePopupGUI,
    ShortTermDormantAttendancePopupGUI,
	ShorTermAttendancePopupJPGUI,

	UserReviewPopupGUI,

	VoicePatchGUI,

	GrowStrongPopupGUI,
	GrowStrongDetailPopupGUI,

	SpawnSelectItemGUI,

    GuildSkillInfoPopup,

    HeroRebirthTicketPopupGUI,

    EventAttendancePopupGUI,

	LevelUpPackagePopupGUI,
	NONE = None,
}
