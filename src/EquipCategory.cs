/// <summary>
/// Slot of an equipment; the equipCategory column of the equip table.
/// </summary>
public enum EquipCategory
{
	None,
	Weapon,
	Shield,
	Accessory,
	Max,
}
