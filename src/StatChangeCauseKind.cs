/// <summary>
/// Cheat is fixed at 255, apart from the ordered causes.
/// </summary>
public enum StatChangeCauseKind : byte
{
    Unknown = 0,
    StartGame,      // 게임 시작
    RestoreGame,    // 게임 복구
    ContinueDB,     // 계속하기
    SkillCastCost,  // 스킬 시전코스트
    SkillCast,      // 스킬 시전
    TakeCastenSkill,// 시전당한 스킬
    StatusEffect,   // 스테터스 이펙트
    TakeLordSkill,  // 성주 스킬에 의한 변화
    MovingTypeOnTile,// 타일 이동타입에 의한 스테터스 변화
    AutoRegen,      // 자동 회복 (요정의 숲 등...)
    PotentialWithInCreature,// 크리쳐의 견제 능력에 의한 변화
    PotentialWithInEquip,   // 장비의 견제 능력에 의한 변화
    OrgCharacterTagIn, 
    Reraise,
    Cast,
    A_NormalizeStat,
    A_NoInitStat,

    Cheat = 255,
}
