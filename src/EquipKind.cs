/// <summary>
/// Ten enum values numbered 0 to 9; None is 0 and so the default.
/// </summary>
public enum EquipKind
{
	None,
	Sword,
	Hammer,
	Bow,
	Armor,
	Shield,
	Shoes,
	Brooch,
	Amulet,
	Ring,
}
