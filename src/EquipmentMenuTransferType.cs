/// <summary>
/// Where the equipment menu was opened from, so that its back button returns there.
/// </summary>
public enum EquipmentMenuTransferType
{
	None,
	FromLobbyToEquipMenu,
	FromHeroMenuToEquipMenu,
	Inventory,
}
