/// <summary>
/// None is 0, so a default value adds no spawn attack behavior.
/// </summary>
public enum SpawnAttackType : byte
{
    None = 0,
    InclusionAlly = 1,
}
/// <summary>
/// Values are explicit and stored as a byte.
/// </summary>
public enum SpawnMoveType : byte
{
    None = 0,
    IgnoreItem = 1,
    IgnoreSkillTile = 2,
    OnlyTarget = 3,//가장가까운 대상 또는 최소체력 대상
    OnlyHasHealSkill = 4, // 무조건 힐스킬타일로 이동
    OccupySkillTilesForInfinity = 5, // 이동제한타일에 도착해도 이동가능, 확정공격타일 이동 제한, 타이밍 행동 타일 이동 제한
    IgnoreSkillItemTile = 6, // 아이템으로 이동, 스킬타일로 이동 무시
}
/// <summary>
/// None 0 means a normal move.
/// </summary>
public enum SpawnTeleport
{
    None = 0, // 이동
    Teleport = 1, // 순간이동 (역이동 이펙트 표시하지 않음)
}
/// <summary>
/// None 0 leaves the camera unchanged.
/// </summary>
public enum SpawningCameraActionType
{
    None = 0, // 변경하지 않음
    MoveToSpawningObject = 1,
    MoveToSpecificTile = 2,
}
/// <summary>
/// Skill0 is 2, so a skill slot n maps to n + 2 and SkillAll to 1.
/// </summary>
public enum SpawnSkillSeqType : byte
{
    None = 0,
    SkillAll = 1,
    Skill0 = 2,
    Skill1 = 3,
    Skill2 = 4,
}
/// <summary>
/// None follows DefenseType 5, so it takes 6 implicitly.
/// </summary>
public enum SpawnType : byte
{
    NormalOptionType = 0,
    MoveTelport = 1, //Three
    SpecialChallengeType = 2, // Revenge
    InfinityDungeonType = 3,
    GuildRaidtype = 4,
    DefenseType = 5,
    None,
    DungeonInvasionBoss,
    HiddenMapInvasionBoss,
    ShadowLordBoss,

    Default = NormalOptionType,
}
/// <summary>
/// The ready messages run from 7 to 12 in spawn order, first to sixth.
/// </summary>
public enum SpawnEventMessage : byte
{
    NoTile = 0,
    DisableSpawn = 1,
    HasDecoration = 2,
    CanNotSpawn = 3,
    ErrorSpawnCharacter = 4,
    HasSomethingOnTile = 5,
    SavePosition = 6,
    ReadyFirstSpawn = 7,
    ReadySecSpawn = 8,
    ReadyThirdSpawm = 9,
    ReadyFourthSpawn = 10,
    ReadyFifthSpawn = 11,
    ReadySixthSpawn = 12,
}
