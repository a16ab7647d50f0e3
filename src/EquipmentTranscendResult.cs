/// <summary>
/// Result of an equipment transcendence for the result screen: the equipment after the
/// transcendence and the material used, either a piece of equipment (its table row and enchant
/// count) or an item (its data id).
/// </summary>
public class EquipmentTranscendResult
{
	public InventoryEquipmentData baseEquipmentData = null;
	public EquipTable materialEquipTable = null;
	public int materialEquipEnchant = 0;
	public int materialItemDataID = -1;

	public void SetBaseEquipment(InventoryEquipmentData baseEquipment)
	{
		baseEquipmentData = baseEquipment;
	}

	public void SetMaterial(EquipTable equipTable, int enchantCount)
	{
		materialEquipTable = equipTable;
		materialEquipEnchant = enchantCount;
		materialItemDataID = -1;
	}

	public void SetMaterial(int itemDataID)
	{
		materialEquipTable = null;
		materialEquipEnchant = 0;
		materialItemDataID = itemDataID;
	}

	public void Clear()
	{
		baseEquipmentData = null;
		materialEquipTable = null;
		materialEquipEnchant = 0;
		materialItemDataID = -1;
	}
}
