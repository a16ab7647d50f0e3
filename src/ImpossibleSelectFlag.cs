using System;
using UnityEngine;

// 아이템에서는 사용이 불가능한 것들.
// 각각의 이벤트로 발생하게 된다.
[Flags]
public enum ImpossibleSelectFlag
{
    /// <summary>
    /// Bit values can be combined into one mask; test with HasFlag or a bitwise AND.
    /// </summary>
    CreatureGradeUp     = 0x00000001,       // 등급상승
    CreatureLevelUp     = 0x00000002,       // 생물 레벨업
    CreatureJoinTeam    = 0x00000004,       // 팀 가입
    CreaturePotentialLack = 0x00000008,       // 잠재능력 부족(갯수부족 또는 개방여부)
    EquipUpgradeIngredient = 0x00000010,        // 장비의 강화재료
    EquipSmeltIngredient = 0x00000020,        // 장비의 재련재료
    InvenJobType = 0x00000040,          // 팀 내부에 같은 속성은 사용 불가
    SpecificCreatureID = 0x00000080,    // 특수한 생물 ID
    /// <summary>
    /// Jumps to 0x800, leaving 0x100 to 0x400 unused; a new flag must not reuse an assigned bit.
    /// </summary>
    CreatureRebirth = 0x00000800,   // 생물 환생
    EquipUsed = 0x00001000,
    IsWeapon = 0x00002000,
    IsShield = 0x00004000,
    IsAccessory = 0x00008000,
} 
