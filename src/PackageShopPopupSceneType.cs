/// <summary>
/// Screens that can show a package shop popup. LOBBY is an alias equal to Lobby, which is 0.
/// </summary>
public enum PackageShopPopupSceneType
{
	Lobby,
	EquipmentMenu,
	DungeonResult,
	InventoryCreature,
	PVPMain,
	Shop,
	LOBBY = Lobby,
}
