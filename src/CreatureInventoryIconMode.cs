/// <summary>
/// How the creature inventory shows its entries.
/// </summary>
public enum CreatureInventoryIconMode
{
	None = 0,
	SmalliconMode,
	BigIconMode,
	Image,
}
