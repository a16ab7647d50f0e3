/// <summary>
/// ALL sets every bit of the uint, so it includes any flag added later.
/// </summary>
[System.Flags]
public enum StatUpdateFlag : uint
{
    HP = 1 << 0,
    MP = 1 << 1,
    Level = 1 << 2,
    EXP = 1 << 3,
    ALL = ~((uint)0),
}
/// <summary>
/// Max counts the kinds, here 2.
/// </summary>
public enum SkillTargetKindType : byte
{
    Attack,
    Cast,
    Max
}

/// <summary>
/// Max counts the tile types, here 5.
/// </summary>
public enum SkillTargetTileType : byte
{
    EmptyTile,  // Caster x
    AttackTile, // Caster x
    CastTile,   // Caster x 
    Caster,     // Caster o
    Target,     // Caster x
    Max,
}

/// <summary>
/// Both is 3, the bitwise union of MP 1 and HP 2.
/// </summary>
public enum SkillNeededPointType : byte
{
    None = 0,
    MP = 1,
    HP = 2,
    Both = 3,
}

public enum SkillUsingType : byte
{
    Passive = 0,
    Active = 1,
}
/// <summary>
/// Values are shifted by one against SkillUsingType, so converting needs an offset: Passive 0
/// becomes 1 and Active 1 becomes 2.
/// </summary>
public enum SkillTriggerType : byte
{
    SameAsUsingType = 0,
    Passive = 1,
    Active = 2
}
public enum SkillAttackType : int
{
    Normal = 0,
    CoOperative = 1,
    Passive = 2,
    Counter = 3,
    LordSkill = 4,

    Active = Normal,
    NormalAttack = Normal,
}
public enum SkillTypeWithState : byte
{
    Live = 0,
    Death = 1,
}

/// <summary>
/// Ally groups come in sets of four, with caster entries from 1 to 6 and target entries from 7 to
/// 12, so the target form is the caster form + 6.
/// </summary>
public enum SkillEffectTargetType : byte
{
    SameAsSkillTarget = 0,
    Caster = 1,
    CasterAlly = 2,
    CasterEnemy = 3,
    CasterAllyScissors = 4,
    CasterAllyRock = 5,
    CasterAllyPaper = 6,

    Target = 7,
    TargetAlly = 8,
    TargetEnemy = 9,
    TargetAllyScissors = 10,
    TargetAllyRock = 11,
    TargetAllyPaper = 12,

    CasterAllyWithoutCaster = 13,

    CasteePlayer = 14,    // 캐스팅대상 - 플레이어(용병들)
    CasteeOpponent = 15,  // 캐스팅대상 - NPC(적)
}

/// <summary>
/// None is 255 and the real parameters start at 0, so a zero-initialized field means APConst, not
/// None.
/// </summary>
public enum SkillEffectParamType : byte
{
    None = 255,

    APConst = 0,
    RegenMp = 1,
    MovingRange = 2,
    DefenceConst = 3,
    CriticalRate = 4,
    DodgeRate = 5,
    Mastery = 6,
    MaxHp = 7,
    MaxMp = 8,
    SkillCostPoint = 9,
    CriticalDamageRate = 10,
    Aggro = 11,
    APRate = 12,
    HRConst = 13,
    CARConst = 14,
    CADRConst = 15,
    DefenceRate = 16,
}
/// <summary>
/// None is 255; valid values start at 0, and 31 is unused.
/// </summary>
public enum SkillEffectType : byte
{
    None = 255,

    Damage = 0,         // 공격력 만큼 데미지를 줌
    Heal = 1,           // 공격력 만큼 체력을 회복
    DamageAndHeal = 2,  // 공격력 만큼 데미지를 주고 체력을 회복

    DamageDividing = 3, // 공격력을 대상 수로 나눔

    HitTheWall = 4,     // 대상이 없으면 공격력 비례 데미지를 줌

    DotDamage = 5,      // 지속 피해

    NoAttack = 6,       // 일반 공격 차단

    Invincible = 7,     // 무적. 대상의 공격력이 0으로 고정됨    

    Stun = 8,           // 스턴. 행동 불가 (행동의 티켓이 0이 됨)
    Confusion = 9,      // 혼란. 행동의 와패 임의로 결정 
    Charmed = 10,       // 매혹. 유저가 행동의 와패 결정

    RecallParty = 11,   // 지댕이의 사자참. 후발 주자들이 일시적으로 뒤로 물러났다가 다시 돌아옴.
                        //파티원이 주는 데미지를 1초간 증가시키고 피해를 흡수하는 효과

    MoveDown = 12,      // 어그로 하락
    MoveUp = 13,        // 어그로 상승

    Agrro = 14,         // 어그로 상승

    CRUpConst = 15,     // 치명타 확률 증가

    DamageGrade = 16,   // 가위바위보 관게에 의한 추가 데미지

    APUpConst = 17,     // 공격력 상수 증가
    APDownConst = 18,	// 공격력 상수 감소

    ReplaceAttacked = 19,// 복수심. 마법사가 자신이 공경당하지 않고 파티원중 자신을 공격한 대상을 공격함.  

    DrainHpBuff = 20,   // 출혈. 데미지를 주면 체력을 회복하는 버프
    DrainByTarget = 21,


    Weakness = 22,      // 적 훈련소 자뻑이 스킬 : 피해량이 50%

    DRUpConst = 23,     // 방어력 상수 증가       

    ReflectionDamage = 24, // 피해반사. 단점: 유저의 행동이 지연

    DamageUpWithTargetNum = 25, // 공격 대상 수에 따른 추가 데미지 +_+ 잘못 설계함         

    HPUpConst = 26,     // 체력 상수 증가
    CriticalDamageUp = 27, // 치명피해 추가 피해

    DamageDependsOnMaxHp = 28, //최대체력에 비례한 피해 

    DGRUpConst = 29,    // 피해 반감 상수 증가

    HealDependsOnMaxHp = 30, // 최대체력에 비례한 체력회복

    /// <summary>
    /// No value sits at 31.
    /// </summary>
    CastBuff = 32,


    DRDownConst = 33,   // 방어력 상수 감소      
    CRDownConst = 34,   // 치명타 확률 감소

    SuddenDeath = 35,


    IgnoreDefenceRateBuff = 36,

    ReplaceAttackedTarget = 37, // 라이거 : 갚아줘  


    HotHeal = 38,       // 지설아 슈팅 : 10%체력회복

    DespellAll = 39,    // 마녀 사냥 =_= 그냥 삽입.

    DespellBuff = 40,   // 디스펠:상태효과 전체 해제
    DespellDebuff = 41, // 클렌징:상태효과 전체 해제     

    PositionSwap = 42,  // 위치변경

    APUpWithMovingConstBuff = 43,

    RecoverMana = 44,

    BurnMana = 45,

    ManaCostUpRate = 46,

    MotRecover = 47,

    ExtraExp = 48,

    ExtraGold = 49,
    HotHealDependsOnMaxHp = 50,
    DamageUpWithTargetNumBuff = 51,
    SuddenDeathBuff = 52,
    DGRDownConst = 53,
    IgnoreDefenceRate = 54,
    DrainHp = 55,
    StatUp = 56,
    StatDown = 57,
    APUpRate = 58,
    APDownRate = 59,
    DirectionFactorUp = 60,
    JobFactorUp = 61,
    DamageRateUpWithMovingType = 62,
    IgnoreDamageOfMovingType = 63,
    RecoverManaByRate = 64,//스킬타겟 현재 마나 회복
    MotRecoverByRate = 65,

    FinalDamageUpByRate = 66,//최종 데미지에 증폭
    FinalDamageUp = 67,//최종 데미지에 상수값만큼 증폭
    FinalDamageUpByRateBuff = 68,
    FinalDamageUpBuff = 69,
    CRUpConstUtility = 70,
    CriticalDamageUpUtility = 71,

    DamageDependsOnMaxHpUtility = 72, //최대체력에 비례한 피해 
    APUpWithMovingRateBuff = 73,
    APUpWithMovingConstUtility = 74,
    APUpWithMovingRateUtility = 75,
    CastOtherSkillWhenTimingPassive = 76,
    ChargeLordGaugeUtility = 77,
    DamageDependsOnCurHp = 78,
    DamageDependsOnCurHpUtility = 79,
    HRUpConst = 80,
    HRUpConstUtility = 81,
    HRDownConst = 82,
    CARUpConst = 83,
    CARDownConst = 84,
    CADRUpConst = 85,
    CADRDownConst = 86,
    HPUpRate = 87,
    MPUpConst = 88,
    MPUpRate = 89,
    MasteryUpConst = 90,
    MasteryUpRate = 91,
    MasteryDownConst = 92,
    MasteryDownRate = 93,
    NormalHitDamageTakenUpRate = 94,
    NormalHitDamageTakenDownRate = 95,
    CriticalHitDamageTakenUpRate = 96,
    CriticalHitDamageTakenDownRate = 97,
    ExtraMovingType = 98,
    Charge = 99,
    RemoveCharge = 100,
    Provoked = 101,
    Sleep = 102,
    SummonObject = 103,
    ManaCostDownRate = 104,
    Protection = 105,
    FixedDamage = 106,
    MaxDamageLimit = 107,

    IgnoreDamageIfSkillRangeIsLT = 108,
    IgnoreDamageIfSkillRangeIsGTE = 109,

    IgnoreDamageOfEffectRangeType = 110,
    IgnoreDamageOfNotEffectRangeType = 111,

    IgnoreDamageOfCombatType = 112,
    IgnoreDamageOfJobType = 113,

    CRUpWithMovingConstBuff = 114,
    CDRUpWithMovingConstBuff = 115,
    DespellAllWithNum = 116,
    DespellBuffWithNum = 117,
    DespellDebuffWithNum = 118,
    RushMove = 119,
    RushMoveBeforeHit = 120,
    PullTarget = 121,
    PushTarget = 122,
    DecreaseHealRate = 123,
    IgnoreDamageOfNotCombatType = 124,
    IgnoreDamageOfNotJobType = 125,
    Revive = 126,
    RegistDebuff = 127,
    IgnoreHellfireDamage = 128,
    LordGaugeFreeze = 129,
    DummyFx = 130,
    DRUpRate = 131,
    DRDownRate = 132,
    HPRegen = 133,
    HPDownRate = 134,
    GuildScoreBonus = 135,
    APUpByCurrentHpPercent = 136,
    DRUpByCurrentHpPercent = 137,
    APUpByMaxHpPercent = 138,
    DRUpByMaxHpPercent = 139,
    DamageDependsOnMaxHpPassive = 140,
    DamageDependsOnCurrentHpPassive = 141,
    AllHitDamageTakenDownRate = 142,
    Sleep2 = 143,
    HPRegenSelf = 144,
    DamageHPLoss = 145,
    Seal = 146,
    Curse = 147,
    Zombie = 148,
    ZombiePP = 149,
    CopyBuff = 150,

    HealValueUpConst = 151,
    HealValueUpRate = 152,

    Shield = 153,
    DoubleAttack = 154,
    DoubleAttackUtility = 155,
    HealValueUpConstCaster = 156,
    HealValueUpRateCaster = 157,

    // Effect kinds named by the battle code after the table kinds above.
    Action = 158,
    AddMission = 159,
    BenefitsOfKillingAlly = 160,
    BlowBack = 161,
    BonusDamageRateForCurHpPassive = 162,
    BonusDamageRateForMaxHpPassive = 163,
    CallSummonedSkill = 164,
    CancelWarpBy = 165,
    CantTurnAttributeMove = 166,
    CoopCastImpossible = 167,
    Copy = 168,
    CopyRelativeStatus = 169,
    CounterAttackOrFlank = 170,
    CutCharge = 171,
    DamageCalcOption = 172,
    DamageDependsOnValuesOfTargetEffect = 173,
    DamageDividingByMultiAttack = 174,
    DamageMultiply = 175,
    Dark = 176,
    Despell = 177,
    DespellBenigh = 178,
    DespellMalign = 179,
    DespellNumBuff = 180,
    DespellNumOfBuff = 181,
    DespellNumOfDebuff = 182,
    DiceDamage = 183,
    Dispel = 184,
    DispelTime = 185,
    Dot = 186,
    DoubleAttackVfx = 187,
    EvasionRate = 188,
    FixedRecoverMana = 189,
    ForcedStop = 190,
    Freeze = 191,
    GradualDamage = 192,
    HitRate = 193,
    Hot = 194,
    Hypnosis = 195,
    IgnoreAbnormalState = 196,
    IgnoreAbnormalStateWithProperSkillTargetType = 197,
    ImpatientAttack = 198,
    IncreaseAttackerRedirectionDamage = 199,
    IncreaseHPInvincible = 200,
    IncreaseMaxHPInvincible = 201,
    IncreaseMaxHPPercentage = 202,
    IncreaseMaxMPPercentage = 203,
    IncreaseMaxMPPercentageInvincible = 204,
    Knockback = 205,
    MPDamage = 206,
    MPDot = 207,
    MPReduce = 208,
    MPRegen = 209,
    Mad_102 = 210,
    Mot = 211,
    MoveType = 212,
    MultiAttack = 213,
    NoTreasureChest = 214,
    PenaltyPerTarget = 215,
    Reborn = 216,
    Recall = 217,
    Recover = 218,
    RedirectAttack = 219,
    Reflection = 220,
    ReflectionBuff = 221,
    ReflectionDamageBy2Value = 222,
    RemoveStigma = 223,
    ReviveInBattle = 224,
    Rush = 225,
    Steal = 226,
    Stigma = 227,
    Stop = 228,
    StopActive = 229,
    SuddenDeathForbiddenBuff = 230,
    TankedDamage = 231,
    Warp = 232,
    WarpBy = 233,
    _143_Mind_Control = 234,
    _43_Summon_Restrict_Action = 235,
    caused_by_team_up = 236,
}

/// <summary>
/// Values are explicit and stored as a byte.
/// </summary>
public enum SkillFromType : byte
{
    Character = 0,
    DungeonPassive = 1,
    Equipment = 2,
    None = 3,
}
/// <summary>
/// Values are explicit and stored as a byte.
/// </summary>
public enum SkillTargetType : byte
{
    Caster = 0,
    Oppoenent = 1,
    Party = 2,
    PartyWithoutCaster = 3,
    Tile = 4,
    AllWithoutCaster = 5,
    All = 6,
}

/// <summary>
/// Values are explicit and stored as a byte.
/// </summary>
public enum SkillAffectedType : byte
{
    Damage = 0,
    Heal = 1,
    DamageNHeal = 2,
    Buff = 3,
    Debuff = 4,
    Utility = 5,

    Enemy = Damage,
}

//UI 툴팁 
public enum SkillTooptipColumnType : byte
{
    effect_chance = 0,
    turn_end = 1,
    precon_value = 2,
    effect_value = 3,
    max_parameter = 4,
}
/// <summary>
/// Each table number equals its suffix, with 0 meaning the skill data itself.
/// </summary>
public enum SkillTooltipTargetTableType : byte
{
    SkillDataSelf = 0,
    SkillEffectTable1 = 1,
    SkillEffectTable2 = 2,
    SkillEffectTable3 = 3,
    SkillEffectTable4 = 4
}
/// <summary>
/// The same numbers as SkillTooltipTargetTableType, but 0 means None here.
/// </summary>
public enum SkillTooltipTargetOtherSkillTableType : byte
{
    None = 0,
    SkillEffectTable1 = 1,
    SkillEffectTable2 = 2,
    SkillEffectTable3 = 3,
    SkillEffectTable4 = 4
}
