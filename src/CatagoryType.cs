/// <summary>
/// Three categories: None at the default value 0, then ITEM and CREATURE.
/// </summary>
public enum CatagoryType
{
	None,
	ITEM,
	CREATURE,
}
