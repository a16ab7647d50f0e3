/*
 * Hero menu tabs numbered 0 to 5, with None last at 6.
 */
using UnityEngine;

public enum HeroMenuType
{
    DetailStat,
    SkillInfo,
    Potential,
    LevelUP,
    Rebirth,
    Equipment,
    None,
}
