/// <summary>
/// Field numbers of the compose cost table (GetValueAtIndex order).
/// </summary>
public enum EXPComposeCostField
{
	level = EXPComposeCost.iBaseCreatureLevel,
	needGold = EXPComposeCost.iNeedGold,
	sellGold = EXPComposeCost.iSellGold,
}
