/// <summary>
/// Signed advantage: -1 disadvantage, 0 normal, +1 advantage, so the sign gives direction.
/// </summary>
public enum BattleAdvantageType
{
	Disadvantage = -1,
	Normal = 0,
	Advantage = 1,
}
