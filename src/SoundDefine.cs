/// <summary>
/// Each name's value equals its day count, so the value can be used directly as the number of days.
/// </summary>
public enum ShortAttendanceType
{
    eightDayType = 8,
    fourDayType = 4,
}

public enum SoulGearEvent
{
    ShowHero,
    HideHero,
    SelectSoulGear,
    PutSoulGearOnServer,
    PutSoulGearOffServer,
    SuccessGradeUp,
    FailGradeUp,
    TrySummonSoulGer,
    SummonSoulGear,
    SkipTutorial,
}

/// <summary>
/// None is last, so it takes the value 3 rather than 0.
/// </summary>
public enum SoulGearGoodsGetType
{
    SummonSoulGear,
    GradeUpSoulGear,
    Package,
    None,
}

/// <summary>
/// Count is 2 and equals Wing, so parts run from 1 to Count inclusive, not from 0.
/// </summary>
public enum SoulGearParts : byte
{
    Weapon = 1,
    Wing = 2,
    Count = 2,
}

/// <summary>
/// The backing type is int, and the values are explicit.
/// </summary>
public enum SoulGearTemplateMode : int
{
    Normal = 0,
    EachMeterial = 1,
}

/// <summary>
/// Values are implicit, so they follow declaration order.
/// </summary>
public enum SoundDirectoryType
{
    BGM,            // 게임에 등장하는 BGM 리소스 폴더
    TItleBGM,       // 타이틀에서 등장하는 BGM 리소스 폴더
    UIEffect,       // UI에 등장할 효과음 리소스 폴더
    Skill,          // 스킬 사운드
    SFXOfCommon,    // 공통 효과음
    UIEffectDefine, // 데이터 사운드 정의
	Voice,			// 보이스별 사운드
	IntroVoice,
}

public enum SoundEffectEventActionType
{
    ShowDirecting,  // 연출 루프 사운드 (잼 획득 연출 / 타이틀 장비 획득 연출/ 등등등...)
}

/// <summary>
/// Only two values, BGM 0 and EFFECT 1.
/// </summary>
public enum SoundEventType : byte
{
    BGM, EFFECT
}

/// <summary>
/// None is last, so inserting a scene before it shifts its value.
/// </summary>
public enum SoundSceneType : byte
{
    Title,
    Lobby,
    WorldMap,
    DungeonBattle,
    DungeonStart,
    DungeonEnd,
    MissionFail,
    MissionSuccess,
    CollectionMeneu,
    Intro,
    Ending,
    WorldMapInfinity,
    GuildLobby,
    GuildRaid,
    Defense,
    BingoEvent,
    None,
}
