/// <summary>
/// How a piece of equipment was obtained, for the equipment-get event and its chat notice.
/// </summary>
public enum EquipGoodsGetType
{
	None = 0,
	Gacha,
	GachaCash,
	Transcend,
}
