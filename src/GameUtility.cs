using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using Ionic.Zlib;
using Vectrosity;
using System;
using System.Collections.Generic;

/// <summary>
/// Each named value is a single bit, so several can be ORed into one mask. All sets all 32 bits and
/// so matches any bit that is tested.
/// </summary>
public enum InventoryFlag : uint
{
    UpdateCreature = 0x00000001,
    RemoveCreature = 0x00000002,
    All = 0xFFFFFFFF
}

/// <summary>
/// Values count up from 0 in declaration order, so a new kind belongs after None or every later
/// value moves.
/// </summary>
public enum InventoryKind
{
    Player,
    AttackTeam,
    PVPTeam,
    Monster,
    Equipment,
    Profile,
    Item,
    Dimension,
    All,
    None,
}

public enum InventoryMode
{
    None,
    EXPCompose,
}

public enum InventoryMonsterSortType
{
    Time,
    Utilization,
    Level,
    JobType,
    Name,
    None,
    Recent = Time,
}

public enum InventorySelectModeType
{
    None,
    Ingredient,
    Sell,
    DetailInfo,
    Simple,
    DetailInfoWithoutFunction,
}

public enum InventoryTitle
{
    Base,
    Ingredient,
    Hero,
    ChangeEquip,
}

/// <summary>
/// Stored as a byte, so values must stay within 0 to 255.
/// </summary>
public enum ItemAquireType : byte
{
    OnlyPlayer = 0,
    Both = 1,
}

/// <summary>
/// Values are explicit and not contiguous: 9, 11 and 14 have no member. A new member needs its own
/// number.
/// </summary>
public enum ItemFunctionType : int
{
    RevivalStone = 1,
    StaminaPotion = 2,
    PVPStaminaPotion = 3,
    SmeltMaterial = 4,
    UnknownGene = 5,
    ContentsCoin = 6,
    EquipOptionChagne = 7,
    PerpectGene = 8,
    Diamond = 10,
    Divert = 12,
    Transcend = 13,
    SoulStone = 15,
    SoulGearChangePiece = 16,
    SoulGearChange = 17,
    GuildRaidKey = 18,
    InstantlyRebirth = 19,
    DefenseCoin = 20,
    PerpectDivert = 11,
    DefenseCoin1 = DefenseCoin,
    Divert1Grade = 21,
    Divert2Grade = 22,
    Divert3Grade = 23,
    Divert4Grade = 24,
    Divert5Grade = 25,
    DefenseCoin2 = 26,
    DefenseCoin3 = 27,
}

public enum ItemInventoryEventType
{
    UpdateItem,
    RemoveItem,
    AddItem,
    CreateUpdateItem,
}

public enum JPVoiceType
{
    Coop,
    Hit,
    Counter,
    TurnEnd,
    Death,
    Costume,
}

/// <summary>
/// Rock, Scissors and Paper are 1 to 3. Max is one past the last, so valid types satisfy None &lt;
/// value &lt; Max.
/// </summary>
public enum JobType : byte
{
    None = 0,
    Rock = 1,
    Scissors = 2,
    Paper = 3,
    Max = 4,
}

public enum LimitCountEvent
{
    UpdateHonorOnWeek = 0,
}

/// <summary>
/// Only Daily is numbered. The rest follow as Monthly 2, Lifely 3, Honor 4 and GuildRaid 5, and
/// None stays 255 however many are added.
/// </summary>
public enum LimitCountPeriodType : byte
{
    Daily = 1,
    Monthly,
    Lifely,
    Honor,
    GuildRaid,
    None = 255
}

public enum LimitCountType
{
    None,
    RegionClear,
    DungeonClear,
    SentFriendPoint,
    DungeonMercenary,
    ExpeditionMercenary,
    ShopPurchaseCount,
    RemoveFriendCount,
    PVPVictroyCount,
    GuildRaidMercenary,
    GuildRaidExtraJoin,

    /// <summary>
    /// Count is 11, one past GuildRaidExtraJoin, and can size per-type arrays. New types go above
    /// it.
    /// </summary>
    Count,
}

public enum LocalPushType
{
    FinishExpedition = 0,
    FinishExpeditionWithArtifact,
    FullyRecoverStamina,
    EnableReceiptStamina,
    Expedition_Normal = FinishExpedition,
    Expedition_Artifact = FinishExpeditionWithArtifact,
    // Also the shop codes of the stamina recharges.
    RECHARGE_STAMINA = 4,
    RECHARGE_PVPSTAMINA = 5,
}

/// <summary>
/// Only the first four are numbered. ChangeLanguage follows as 4, ChangeServerNode as 5 and
/// ChangeServerInTitle as 6.
/// </summary>
public enum LogOutType
{
    None,
    System = 1,
    UserLogOut = 2,
    Restriction = 3,
    ChangeLanguage,
    ChangeServerNode,
    ChangeServerInTitle,
}

[Flags]
public enum LordActiveSkillFlag : uint
{
    NeedTile = 0x01,
    ShakeCamera = 0x02,
}

/// <summary>
/// Only Ifrit is set. Angel is 0x10000002, Ares 0x10000003 and Athena 0x10000004, so inserting a
/// member renumbers those after it.
/// </summary>
public enum LordActiveSkillIndex
{
    Ifrit = 0x10000001,
    Angel,
    Ares,
    Athena,
}

public enum LordEventType
{
    OpenSkill,
    SetMyWord,
    FailToSetMyWord,
    StartSkill,
    FinishSkill,
}

/// <summary>
/// Bits 0x40, 0x200 and 0x4000 have no member here. All sets every bit, so testing it against any
/// single flag succeeds.
/// </summary>
[Flags]
public enum LordFlag : uint
{
    Cash = 0x00000001,
    Gold = 0x00000002,
    LordGauge = 0x00000004,
    Lordpoint = 0x00000008,
    HonorCoin = 0x00000010,
    Level = 0x00000020,
    NickName = 0x00000080,
    FriendshipPoint = 0x00000100,
    EXP = 0x00000400,
    InventoryCapacity = 0x00000800,
    Stamina = 0x00001000,
    ManaStone = 0x00002000,
    Coin = 0x00008000,
    HonorStamina = 0x00010000,
    DimensionStamina = 0x00020000,
    EventCoin = 0x00040000,
    All = 0xFFFFFFFF,
    None = 0x00000000,
}

/// <summary>
/// Max (2) is the next free bit after LordGaugeImmediatelyUpdate, not a combination of the others.
/// </summary>
public enum LordFlagParameter
{
    None = 0,
    LordGaugeImmediatelyUpdate = 1 << 0,
    Max = 1 << 1,
}

/// <summary>
/// None is 3, after the two real masteries, not 0.
/// </summary>
public enum LordMasteryType : int
{
    BattleMastery = 1,
    SupportMastery = 2,

    None = 3,
    PASSIVE = None,
}

public enum LordSkillMsteryEventType
{
    Learn,
    Apply,
    Cancel,
    Init,
    MasteryPurchase,
    Upgrade = Learn,
}

public enum LordSkillTartgetType
{
    All,
    Enemy_All,
    Enemy,
    Party,
    Party_All,
    Neutral,
    Cell,
    Cell4,
}

public enum LordType : byte
{
    MyLord = 0,
    MonsterLord,
    PVPMonsterLord,
    DBMonsterLord,
    None,

    // Other names that callers use for the same owners: the player's own creatures, monsters, PVP
    // opponents, dimension break guests, and creatures of other lords.
    Game = MyLord,
    Normal = MyLord,
    Person = MyLord,
    Creature = MyLord,
    Use = MyLord,
    Monster = MonsterLord,
    PVP = PVPMonsterLord,
    LordFriend = PVPMonsterLord,
    Simplicity = PVPMonsterLord,
    Guest = DBMonsterLord,
    Rival = None,
    others = None,
    NONE = None,
}

public enum MAINMISSONTYPE : byte
{
	NONE			= 0
	,SCENARIO 		= 1
	,KILL_ALLOPPONENT = 2
	,KILL_SPECAILTARGET = 3
	,GUILD_RAID = 4
	,DEFENSE    = 5
}
/// <summary>
/// MENUEXIT is set apart at 250, leaving room for more sub types between it and CHALLENGE.
/// </summary>
public enum MAINSUBTYPE : byte
{
	 MAINTYPE = 0
	,CHALLENGE = 1
	,MENUEXIT = 250
}

/// <summary>
/// Values are grouped by thousands, and the declaration order inside a group does not follow the
/// numbers. Every value is explicit, so reordering lines changes nothing.
/// </summary>
public enum MISSIONTYPE
{
    NONE = 0,
 
	// ¾ÆÀÌÅÛ ½±±â ( 1000 ¹øÈ£ )
	COLLECTED_ITEM_WITHIN_TURN = 1003,			 // Æ¯Á¤ ÅÏ ³»¿¡ Æ¯Á¤ ¾ÆÀÌÅÛ ¸ðµÎ ½Ã¿ë
	KILL_ALLMOB_WITHIN_TURN = 1002,
	KILL_ALLMOB_AFTER_TURN = 1004,
	KILL_EPICMONSTER_WITHIN_TURN = 1001,
 
 
	// ¸Á½Ã±â ( 2000 ¹øÈ£ )
	ARRIVAL_SKILLTILE_NOBODY = 2001,			// ¸Ê À§ÀÇ ¾î¶² Å¸ÀÏ¿¡ ³²ÀýÇÏ°í ¾ø´ø Å¸ÀÏ¿¡ ÃàÀûÀÌ Çãµ¥ÀÌÁöÀÎÁö 0ÀÎÁö (ÃàÀûÀÎ 0.0*)
	ARRIVAL_SKILLTILE_ALLPLAYER = 2002,			// ´Ü, ÃàÀûÀÌ Çãµ¥ÀÌÁöÀÎ °æ¿ì ÇØ´ç Å¸ÀÏÀÇ ¸ðµç À¯´Ö(¾ÆÀÌÅÛ || Ç÷¹ÀÌ¾î)À» vanishÇÏ¸é¼­ Å¸ÀÏ¿¡ vanish ÀÌÆåÆ®
	COLLECTED_NOITEM = 2003,					// Æ¯Á¤ ÅÏ±îÁö ¾ÆÀÌÅÛÀ» ¸ðµÎ ¾øÀÌ
	OCCUPY_ALL_PLACETILE = 2004,				// ÇÊµå¸ÊÀÇ power¸¦ 0À¸·Î
	OCCUPY_TILE_ENEMY_PLAYERWIN = 2005,         // ÅÏ ³»¿¡ ÆÀÀÌ °ÔÀÓ¿¡¼­ ½Â¸®ÇÏÁö ¸øÇÒ °æ¿ì Å¸ÀÏ Á¡·É ½ÇÆÐ
  
	// Á×ÀÌ±â ( 3000 ¹øÈ£ )
	OFFENSIVE_NODIED = 3002,					// Æ¯Á¤ ÅÏ¿¡°ÔÀÌÀÓÀÌ Á¾·áµÉ ¶§±îÁö ¾Æ±º ¾ÈÁ×±â
	OFFENSIVE_NODAMAGE = 3001,					// Æ¯Á¤ ÅÏ¿¡°ÔÀÓÀÌ Á¾·áµÉ ¶§±îÁö ¾Æ±º µ¥¹ÌÁö ¾ÈÀÔ±â
  
	//±âº»°ø°Ý ( 4000 ¹øÈ£ )
	OFFENSIVE_ATTACKDEFAULT = 4001,				// ±âº»°ø°Ý¸¸ ³²ÀýÇÏ°Ô ¾µ °Í

	KILL_LAST_BOSS_MONSTER = 5001,
 
	// Å©¸®Ä¡³ª ½ºÅ³ ºÒ°¡( 6000 ¹øÈ£ )
	LORDSKILL_CANNOTUSE = 6004,					// Å×ÀÌ ¹ßµ¿ ºÒ°¡
	LORDSKILL_EPICMONSTER = 6001,				// ¼­»ç 1Ä­ ³»¿¡ ¿¡ÇÇ¸÷ÀÌ ÀÖÀ»¶§
	LORDSKILL_LASTMONSTER = 6002,				// ¼­»ç 1Ä­ ³»¿¡ ¸¶Áö¸· ¸ó½ºÅÍ°¡ ÀÖÀ»¶§= 50Å×ÀÌ´Â


	// Àå¼ö Á¶°Ç ( 7000 ¹øÈ£ )
	SETOFFENSIVE_JOBTYPE = 7003,				// ÆíÁ¶ °¡´É

	SETOFFENSIVE_LIMITLEVEL = 7002,				// Å×ÀÌ 50~60
	SETOFFENSIVE_EPICCHARACTER = 7004,			// ÀÌº¥Æ® ÀüÅõ
  
  
	// Á¶ÀÛ°¡´É ÇÃ·¹ÀÌ¾î, ¿ÀºêÁ§Æ® ÃÖÈÄ¿¡ ¸Á½Ã±â ( 8000 ¹øÈ£ )
    MAPOBJECT_PROTECT_TARGET = 8001,                // ¿ÀºêÁ§Æ®°¡ ÅÏÀÌ ¼¼¼ÀÌ ³¡³¯¶§±îÁö »ì¾Æ ÀÖ¾îÇÔ.
    MAPOBJECT_DESTROY_TARGET = 8002,                // Á¶ÀÛ°¡´É ÇÃ·¹ÀÌ¾î, ¿ÀºêÁ§Æ® ÃÖÈÄÀÇ ¸Á½Ã ¹ý½Ç

    OVER_TURN_ALIVE_ALL = 9001,                     // °ÔÀÓ¿Ïµó±îÁö ±âº»¿ÀºêÁ§Æ® ¸ðµÎ »ì¾Æ ÀÖ¾îÇÔ
    OVER_TURN_ALIVE_OVER_ONE = 9002,                // °ÔÀÓ¿Ïµó±îÁö ±âº»¿ÀºêÁ§Æ® ÇÏ³ª »ì¾Æ ÀÖ¾îÇÔ
}

/// <summary>
/// None is -1 and the numbered types skip from 1 to 12, so this cannot index an array directly.
/// </summary>
public enum MagicEquipType
{
    None = -1,
    GoldenAxe = 1,  // ÀÌº¥Æ® ¾ÆÀÌÅÛ Å¸ÀÔ
    AngelShoes2 = 12, // ¿£Á©ÀÇ ÆäÀÌ½º ¾ÆÀÌÅÛ Å¸ÀÔ ¾î½á½Å½º ½Å¹ß Æ÷ÇÔ. 
    AngelShoes3 = 13, // ¿£Á©ÀÇ Ã´¸¶¾ÆÀÌÅÛ Å¸ÀÔ ÇÑ¿ä µåº´ °ÇÆÖ Æ÷ÇÔ.
    AngelShoes4 = 14, // ¿£Á©ÀÇ ÆäÀÌ½º ¾ÆÀÌÅÛ Å¸ÀÔ ¾î½á½Å½º ½Å¹ß Æ÷ÇÔ.
    AngelShoes5 = 15, // ¿£Á©ÀÇ Ã´¸¶¾ÆÀÌÅÛ Å¸ÀÔ ÇÑ¿ä µåº´ °ÇÆÖ Æ÷ÇÔ.
}

public enum MailEventType
{
	GetMail,
	UpdateList,
	GetAllMail,
}

/// <summary>
/// System is -1, so Friendpoint starts at 0. Count is 4, the number of kinds from Friendpoint to
/// Rward, with System left out.
/// </summary>
public enum MailKind
{
	System = -1,
	Friendpoint,
	Mail,
	Event,
	Rward,
	Count,
}

public enum MailSendType
{
    Cheat = -1,			// Ä¡Æ®°¡ ¸ÞÀÏÀ» º¸³»¾ß ÇÏ´Âµ¥ Ä¡Æ® lordseq°¡ ÇÊ¿äÇØ¼­ ¸¸µé¾î³ù.
    DailyReward = 0,		// ÀÏÀÏ Á¢¼ÓÇÏ¸é ¹Þ´Â º¸»ó.
    AttendanceReward = 1,	// Çö¿ù 30ÀÏ Ãâ¼®ºÎ»óÀ¸·Î °°ÀÌ ¹ÞÀº À¯Àú¿¡°Ô º¸³»´Â ¹è³Ê½º º¸»ó.
    Coupon = 2,				// ÄíÆùÀ» »ç¿ëÇß°Å³ª ÀÌº¥Æ®À¸·Î ÁÖ´Â º¸»ó. 
    EventReward = 3,		// ±× Àü¿¡ ³»¾ß ÇÒ ÀÌº¥Æ®°¡ ÀÖ¾î.
    Friendship = 4,			// ¿ìÁ¤ Çã°¡¿ëÀ¸·Î¼­ µîµî
    ExceptionReward = 5,	// ¿¹¿Üµµ ÀÖ¾î
    TimeEventReward = 6,	// ÀÌº¥Æ®°¨½Ã 
    DungeonMercenaryReward = 7,	// ¿ë º´»ç µé°í °£ »ç¶÷ÇÑÅÙ ÁÖ´Â º¸»ó.  
    Admin = 8,              // °ü¸®ÀÚ ¸Þ½ÃÁö
    Shop = 9,               // »óÁ¡ ±¸ÀÔ
    Present = 10,           // present
    EightAttendanceReward = 11,	// Çö¿ù 8ÀÏ Ãâ¼®ºÎ»óÀ¸·Î °°ÀÌ ¹ÞÀº À¯Àú¿¡°Ô º¸³»´Â ¹è³Ê½º º¸»ó.
    DungeonReward = 12,
    CoocooBox = 13,
    GuildAttendanceReward = 14,	// ±æµå Ãâ¼® º¸»ó
    GuildEvent = 15,        // ±æµå ÀÌº¥Æ®(°å½¬ ÀÌ½Ã, °·¸¶ ÀÌ½Ã)
    DormantAttendanceUser = 16,		// »õ·Ó°Ô Ãâ¼®ÇÒ Ä³¸¯ÅÍ ÁÖ´Â ¹è³Ê½º ¾²´Â Á¢¼÷ Å° (¸ÞÀÏ 16¹ø)
    NewAttendanceUser = 17,			// »õ·Ó°Ô Ãâ¼®ÇÒ Ä³¸¯ÅÍ ÁÖ´Â ¹è³Ê½º ¾²´Â Á¢¼÷ Å° (¸ÞÀÏ 17¹ø)
    GuildRaidReward = 18,         // ±æµå·¹ÀÌµå¿ë
    GuideQuestReward = 19,         // °¡ÀÌµå ÄùÀ¸·Î º¸»óÁÖ´Â ¹æ¹ý
    LevelupPackageReward = 20,     // ·£ÆÑ ÆÐÅ°Áö Áß ±¸ÀÔ½Ã ÇØ´ç ´Ù¸¥Â÷¼öÀÇ Æ÷ÀÎÆ®¸¦ Áö±ÞÇÏ°í ½ÍÀ»¶§ »ç¿ë
    /// <summary>
    /// None is 21, one past the last reward type. A new send type needs a value other than 21.
    /// </summary>
    None = 21,
}

/// <summary>
/// All values are negative.
/// </summary>
public enum MailWho
{
    Admin = -1,
    System = -3,
    Cheat = -100,
}

public enum MaintainCondition : byte
{
    MaintainValueUp = 0,
    AdjustCurrentValue = 1,
    MaintainValueDown = 2,
}

public enum ManaType
{
    Mana,
    HP,
    None,
}

public enum MapObjectPropertyType : byte
{
    All = 0,
    Player = 1,
    Monster = 2,
    NoneTarget = 3,
    None = NoneTarget,
}

public enum MapObjectType : byte
{
    MapObject = 0,
    MapItem,
}

/// <summary>
/// Values are implicit from 0. AttackTeamSlot2 to AttackTeamSlot5 are 18 to 21 in a row, and
/// inserting a member anywhere above them moves them.
/// </summary>
public enum MenuLockType : int
{
    LordMenu,
    EquipSet,
    PotentailGradeUP,
    EXPCompose,
    Rebirth,
    Shop,
    Friend,
    SubScenario,
    PVP,
    AttackTeamSet,
    LordSkill,
    LostIsland,
    Expedition,
    ExpeditionLevel10UP,
    Mail,
    GameMenus,
    NotShopOpen,
    NotLaboratoryOpen,
    AttackTeamSlot2,
    AttackTeamSlot3,
    AttackTeamSlot4,
    AttackTeamSlot5,
    DimensionBreak,
    Laboratory,
    DailyDungeonEventTime,
    DailyDungeon,
    InfinityDungeon,
    ChattingSumit,
    Guild,
    RepeatPlay,
    Defense,
};

public enum MenuNotifyType
{
    ShowNewHero,	// »õ·Î¿î ¿µ¿õÀÌ µé¾î¿Ô½À´Ï´Ù! ¸ÞÀÎ¹öÆ°(¿µ¿õ) ºÎÅÍ ¸ð¼­¸®´Ô ÆùÆ®±îÁö
    ShowNewMonster, // »õ·Î¿î ¸ó½ºÅÍ°¡ µé¾î¿Ô½À´Ï´Ù  ¸ÞÀÎ¹öÆ°(¸ó½ºÅÍ)
	ShowNewEquipment, // »õ·Î¿î º¸±ÞÇ°ÀÌ ÀÖ½À´Ï´Ù
	ExpeditionNew,	// ¿ø Á¤º¸Ã¢ Âù¶õ»õ·Ê¾Æ¾¿½÷
	PromotionNew,   // ¿ø
	EventNew,

    ShowNewInMainLobby,     // ¹éÅÒ NEW 

	ShowNewInLordInfo,      // ·Îµå Á¤º¸Ã¢ ¹öÆ° N

	MailNewFriendPointGet,	// ¸ÞÀÏ Ã¢ÀÇ À¯·á ÃÑ¹ÙÄû ¼ûÁü (¸ÞÀÏ ¹öÆ° ¹ÞÀ»°Ô ¾Æ¹«°Íµµ ¾øÀ»¶§ Ç¥½Ã)
	MailNewNormalGet,		// ¸ÞÀÏ Ã¢¿¡ »ó¿ëÃÑ ½ºÅ½°»½Å
	MailNewEventGet,
	MailNewRewardGet,

	FriendNewGet,

	FriendMadeNewGet,

	ShowNewAchieve,			// ¾÷Àû¾Ë¸²

	ShowNewGuild,		// ±æµå ±Õ½ÃÇÑ »õÁýÁîÀÌ ÀÏ¾î¿À³×¿ä~
	ShowNewGuideQuest,	// °¡ÀÌµå Äù½ºÆ® ´í³×
}

/// <summary>
/// Values are implicit from 0 in declaration order. None stays last, so new menus go above it.
/// </summary>
public enum MenuType
{
    Lobby,

    // Dungeon Menu
    PVPLobby,
    WorldMap,
    DailyDungeon,
    InfinityDungeon,
    GuildRaid,

    DungeonList,
    DungeonNormalDetailInfo,
    DungeonScenarioDetailInfo,
    DungeonResult,

    DimensionList,
    DimensionDetailInfo,
    DiemnsionResult,

    // PVP Menu
    PVPMain,
    PVPHistory,
    PVPViewReward,
    PVPGetReward,
    PVPResult,
    PVPHonorShop,

    // Expedtion Menu
    ExpeditionMain,
    ExpeditionOrganizer,
    ExpeditionReward,

    SubScenarioMenu,

    FriendMenu,

    AchievementMenu,

    // Lord
    LordMenu,

    // Hero
    HeroMenu,

    EquipmentMenu,
    EquipmentGradeUp,
    EquipmentSmelt,
    EquipmentOptionChange,	
	SmeltMaterialChange,
    EquipmentDictionary,	// ¾Æ·¡ 2°³´Â À§»èº¸°áÀÌ¿ë º¸Á¶¹«±â ¾øÀ½!
    EquipmentDictionaryJP,
    EquipmentDisAssemble,
    EquipmentDivert,		// º¸Á¶¹«±â µðÆóÆ®
    EquipmentJPDivert,		// ÀÎÆÄ µðÆóÆ®
    EquipmentJPDivertInven,
    CosutemGUI,

    Shop,

    Laboratory,
    InventoryCreature,        // Ä³¸¯ÅÍ ÀþÀÚ 
    InventoryAttackTeam,         // °ø°ÝÆÀ ÀþÀÚ 
    InventoryMonster,         // ¸ó½ºÅÍ ÀþÀÚÆú´õ ÀþÀÚ

    GrowStrongWayMenu,        // ¿µ¿ø½ÃÅ°±â À§ÇÑ ³óÀå
    GuildManager,
    GuildLobby,
    GuildNoMember,
    CoinEventShop,
    ContentsGroup,			// £ó ÄÜÅÙÃ÷ ±×·ì ¸Þ´ºÀÇ ÀÌµ¿À» À§ÇØ £ó ÀÌÀü¹öÀüÀÇ °¢ ¸Þ´º¸¦ ±×·ìÁî·Î ¹­¾îÁÂ²û^^
    PackagesGroup,			// £ó ÆÐÅ°Áö ¸Þ´º(ÄÜÅÙÃ÷ ±×·ì¿¡¼­ ºÐ¸®)
    PackagesGroup2,			// £ó ÆÐÅ°Áö ¸Þ´º(ÄÜÅÙÃ÷ ±×·ì¿¡¼­ ºÐ¸®)
    GuildRaidDetailInfo,
    SoulGear,
    GuildShop,
	DefenseList,
    GoldShopTab1,
    GoldShopTab2,
	DefenseDetailInfo,

    // •¡•¢•þ•¤•³•ý Event
    NewbieEventMenu,
    EventBingo,

    None,
}

public enum MessageBoxIconType
{
    None = 0,
    Item = 1,
}

/// <summary>
/// The default value of this struct reads as OK, because OK is 0. message and expandParams are null
/// and isCheck is false until set.
/// </summary>
public struct MessageBoxResult
{
	/// <summary>
	/// Older names of the MessageBoxResultType values that some windows compare with.
	/// </summary>
	public static class ResultType
	{
		public const MessageBoxResultType OK = MessageBoxResultType.OK;
		public const MessageBoxResultType Ok = MessageBoxResultType.OK;
		public const MessageBoxResultType YES = MessageBoxResultType.OK;
		public const MessageBoxResultType MessageBoxResultOK = MessageBoxResultType.OK;
		public const MessageBoxResultType Cancel = MessageBoxResultType.Cancel;
		public const MessageBoxResultType Close = MessageBoxResultType.Close;
	}

	public static class Type
	{
		public const MessageBoxResultType Yes = MessageBoxResultType.OK;
		public const MessageBoxResultType No = MessageBoxResultType.Cancel;
	}

	public static class CallBackType
	{
		public const MessageBoxResultType OK = MessageBoxResultType.OK;
		public const MessageBoxResultType Cancel = MessageBoxResultType.Cancel;
	}

	public MessageBoxResultType	resultType;
	public string				message;
	public List<System.Object>	expandParams;
	public bool					isCheck;
}

public enum MessageBoxResultType
{
	OK = 0,
	Cancel,
	Close,
	Ok = OK,
	YES = OK,
	Yes = OK,
	YES_OR_OK = OK,
	Success = OK,
}

public enum MessageBoxShowType
{
    OK = 0,
    OK_CANCEL = 1,
    OK_CANCEL_CLOSE = 2,
    COUNT_OK_CANCEL = 3,
    IMAGE_OK_CANCEL = 4,
    INPUT = 5,
    INPUT_CANCEL = 6,
}

/// <summary>
/// None is 21 and sits in the middle, so it is not one past the last type. Members after it
/// continue from 22.
/// </summary>
public enum MessageBoxType
{
    Cost,
    Gold,
    Cash,
    ChargeStamina,
    Quit,
    AttackTeam,
    Sell,
    GiveUp,
    PVPConfirmComposeTeam,
    PVPNotRegistered,
    PVPTeam,
	ChargePVPStamina,
    PVPConfirmResetMatching,
    PVPConfirmRevenge,
    PVPConfirmGiveUP,
    TutorialRegion,
    ConfirmApplyGameSnapShot,
    ConfirmApplyGameSnapShotForPVP,
    PVPHasBeenDefeated,
    ConfirmDeleteMyDungeonBoardContent,
    UseStaminaPotion,
    None,
    SetLordSkill,
    SetLordAttackSkill,
    UsePVPStaminaPotion,
    RevivalItemMessage,
    BoardContentReported,
    DimensionTeamNotPlayable,
    DimensionConfirmRestart,
    DimensionConfirmReMatching,
    DimensionConfirmGiveUp,
    ReChargeStaminaInTopMenu,
    ReChargePVPStaminaInTopMenu,
    FullStamina,
    FullPVPStamina,
    TutorialSkipContents,
    TutorialButtonTitle,
    PackageShopCloseConfirm,
    PackageShopCloseShowAgainInLobby,
    PackageShopBuyMonthlyDeliveryComplete,
    PackageShopMonthlyDeliveryAlreadyApplied,
    ChangeServerNode,
    PotentialRestore,
    GuildRaidGiveUp,
	ConfirmApplyGameSnapShotForDefense,
	DefenseQuitMessage,
}

public enum MiniDialogueSpriteType : byte
{
    Coocoo,
    Lord,
}

/// <summary>
/// None is 3, one past Hard, and is stored in a byte.
/// </summary>
public enum MissionLevel : byte
{
    Easy = 0,
    Normal = 1,
    Hard = 2,
    None = 3,
}

public enum MissionStatus
{
    InProgress,
    Succeeded,
    Failed,
    None,
    Ready,
}

public enum MonsterInventoryEventType
{
    CreatureLevelUP,
    CreatureRebirth,
    MonsterSell,
    InventoryExtend,
}

public enum MonsterInventoryTransferMenuType
{
    None = 0,
    MonsterInventoryToLobby,
    MonsterInventoryToHeroInfo,
}

/// <summary>
/// Values are explicit with wide gaps, and None is -1. New kinds need an unused number rather than
/// the next ordinal.
/// </summary>
public enum MonsterType : int
{
    None = -1,
    NormalMonster = 1,
    StrengthNormalMonster = 2,
    PowerMonster = 50,
    DropBossMonster = 80,
    NormalBossMonster = 90,
    BossMonster = 100,
    CooBoxMonster = 101,
	DefenseAttackTagMonster = 110,
	DefenseMovingAttackTagMonster = 111,
	DefenseMovingAttackOppositeMonster = 112,
	DefenseAttackWithTagMonster = 113,
	DefenseAttackTagBossMonster = 120,
	DefenseMovingAttackTagBossMonster = 121,
	DefenseMovingAttackOppositeBossMonster = 122,
	DefenseNormalBossMonster = 123,
	DefenseAttackWithTagBossMonastger = 124,
    ChallengeMonster = 200,
    PowerChallengeMonster = 210,
    PVP = 220,
    ChallengeBossMonster = 230,

    InfinityMonster = 240,
    InfinityPowerMonster = 250,
    InfinityBossMonster = 260,

    RaidMonster = 270,
    RaidPowerMonster = 280,
    RaidBossMonster = 290,
}

/// <summary>
/// none is -1, so only values from 0 up name a real use.
/// </summary>
public enum MonsterUtilType
{
    none = -1,
    RebirthMaterial = 0,		// ¿öÇÁ½ºÅæ ¸ÅÀÎÆ²¸®¾î·Î ¹«Á¶°Ç »ç¿ë
    TakeEXP = 1,				// »õ·Î¿î ¸ó½ºÅÍ¸¦ ¿±È¤Àº ´ï´ÂÈ¿°ú°¡ ÀÖ´Ù
    Normal = 2,				// ÀÏ¹Ý Àû¿ëÀÌ °¡´ÉÇÏ´Ù
    Reserved = 3,				// ¿¹ºñ
    DevilSoul = 4,	
    RebirthMaterialAndNormal = 5,	
    SpecificTakeEXP = 6,
    NotTakeEXP = 7,
}

public enum MonthlyDeliveryType
{
    None,
    Normal,
    Renew,
}

public enum MovieType
{
    None,
    IntroFirstPhase,   // Ã¹ ½Ã³ª¸®¿À
    IntroSecondPhase,  // µÎ ¹ø ½Ã³ª¸®¿À
    PreEpilogue,       // ¿¡ÇÇ·Î±× Àü
    Epilogue,          // ¿¡ÇÇ·Î±×
    Credit,             // ½ºÅÏ¾Æ¿ô ÈÄ


    GuildSenarioMovie,  // ±æµå ½Ã³ª¸®¿À ¿µ»ó
}

/// <summary>
/// Terrain kinds run 0x00 to 0x09 and fit in a byte. None is 0xff, apart from them.
/// </summary>
public enum MovingType : byte
{
    Land = 0x00,                        // »ïÇÇ
    Plain = 0x01,                       // Æòº¹
    Water = 0x02,                       // Áø±â
    Swamp = 0x03,                       // ´Ç
    Glacier = 0x04,                     // ºùÇÃ
    Thornbush = 0x05,                   // ´«³ª¹«
    Lava = 0x06,                        // ¿ë¾Ï
    Poison = 0x07,                      // ³ëµæ
    Sky = 0x08,                         // Æ¢¸¹«

    SuddenDeath = 0x09,                 // ±ÝÂïÁö¿À¾Ê¾ÆÀÎ
    None = 0xff,                        // °Ë»öÆ°«ÖßÍ±×³É¿µ¡Æ´Ù¡.
}

public enum MovingTypeStringType : byte
{
    Normal = 0,
    Damage,
    WithBuff,
    WithDebuff,
}

public enum WELVIVIKBannerGroupType
{
    OnLobby_Event = 1,
    OnTitle_CheckUpServer = 2,
}

public enum NewOptainCreatureTypes
{
    SubScenario,
    HeroInventory,
    SubSceneHeroList = SubScenario,
}

/// <summary>
/// The underlying type is int. All is 0x7FFFFFFF, every bit below the sign bit, which covers all
/// seven named flags.
/// </summary>
[Flags]
public enum ObstacleFlag
{
    None            = 0x00,
    Finder          = 0x01,
    Target          = 0x02,
    MapObjectOnTargetTile = 0x04,
    Ally            = 0x08,
    Opponent        = 0x10,
    MapObject       = 0x20,
    MapItem         = 0x40,
    All = 0x7FFFFFFF,
}

/// <summary>
/// Counts are plain ints and start at 0 in a default instance.
/// </summary>
public struct OccupyProcess
{
    public int wholeOcuppyCount;
    public int opponentOccupyCount;
    public int playerOccupyCount;
}

public enum OneSignalIDType
{
    Google,
    Naver,
    Amazon,
}

/// <summary>
/// All is the only member and sets all 32 bits.
/// </summary>
[Flags]
public enum OptionFlag : uint
{
    All = 0xFFFFFFFF,
}

/// <summary>
/// Max is 4, the number of tabs from General to Misc.
/// </summary>
public enum OptionTabPageType
{
    General,
    Notification,
    Voice,
    Misc,
    Max,
}

/// <summary>
/// Stored as a byte. None is 255, apart from the three popup kinds at 0 to 2.
/// </summary>
public enum OpenMessageBoxType : byte
{
    NormalPopupGUI = 0,
    CompletedPopupGUI,
    CountPopupGUI,
    None = 255,
    YesNo = NormalPopupGUI,
    Money = NormalPopupGUI,
}

public enum OpenPopupType
{
    Tutorial = 0,
    ShopRecommend = 1,
}

public enum OpenSkillKind
{
    Creature,
    Lord,
    None
}

/// <summary>
/// Numbering starts at 1, so 0 is no stone, and None follows as 6.
/// </summary>
public enum OptionChangeStoneType : byte
{
    RowOptionChangeStone = 1,
    MediumOptionChangeStone,
    HighOptionChangeStone,
    BestHighOptionChangeStone,
    SpecialHighOptionChangeStone,
    None,
}
