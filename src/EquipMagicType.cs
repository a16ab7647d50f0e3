/// <summary>
/// Magic options of equipment.
/// </summary>
public enum EquipMagicType
{
	None = 0,
	InbornEquip,
	IncreaseDismantlePoint,
	IncreaseDismantleMaterial,
	IncreaseMosterSellPrice,
	IncreaseMonsterComposeEXP,
}
