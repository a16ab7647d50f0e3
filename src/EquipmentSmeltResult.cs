/// <summary>
/// Result of an equipment smelt: the equipment as it was, the material used, and the table row of
/// the equipment it became.
/// </summary>
public class EquipmentSmeltResult
{
	public InventoryEquipmentData baseEquipmentData = null;
	public int meterialItemDataID = -1;
	public int meterialItemCount = 0;
	public EquipTable postEquipTable = null;

	public void Clear()
	{
		baseEquipmentData = null;
		meterialItemDataID = -1;
		meterialItemCount = 0;
		postEquipTable = null;
	}
}
