/// <summary>
/// Four kinds of battle advantage, counted from zero, with Normal last at 3.
/// </summary>
public enum BattleAdvantageKind
{
	MovingBonus,
	DamageRateBonus,
	Damaged,
	Normal,
}
