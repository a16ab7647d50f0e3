/*
 * Thirteen stat kinds, from HP at 0 to CombatPower at 12.
 */
using UnityEngine;

public enum HeroStatType
{
    HP,
	MP,
    AP,
    DR,
    CR,
    DGR,
	HR,
	CAR,
	CADR,
	Mastery,
	MoveRange,
	ManaRegen,
    CombatPower,
}
