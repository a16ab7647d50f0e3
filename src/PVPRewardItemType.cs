/// <summary>
/// Kinds of PVP reward item. Max is 4, the count of the kinds before it.
/// </summary>
public enum PVPRewardItemType
{
	Gold,
	MansStone,
	Cash,
	Gacha,
	Max
}
