/// <summary>
/// An owned stack of one item: the item row, its system type and the count held.
/// </summary>
public class InventoryItemData : InventoryDataBase
{
	private long _instanceId = Global.INVALID_VALUE_LONG;
	private Item _data = null;
	private ItemType _itemType = null;

	public InventoryItemData(Item data, long instanceId, int count)
	{
		_data = data;
		_instanceId = instanceId;
		this.count = count;
		if (data != null)
		{
			_itemType = ItemTypeManager.GetDataWithValue((int)ItemType.TypeChecker.Code, data.itemid);
		}
	}

	/// <summary>
	/// From the server's item entry; the code is a hex item id.
	/// </summary>
	public InventoryItemData(ItemInfo info)
		: this(ItemManager.GetItem(DataFunc.ConvertHexU32(info.item_code)), info.item_idx, info.item_count)
	{
	}

	public Item data
	{
		get { return _data; }
	}

	public ItemType itemType
	{
		get { return _itemType; }
	}

	public int count { get; set; }

	public long instanceId
	{
		get { return _instanceId; }
	}

	public int dataId
	{
		get { return _data != null ? _data.itemid : Global.INVALID_VALUE; }
	}

	public string iconName
	{
		get { return _data != null ? _data.itemImage : string.Empty; }
	}

	public string name
	{
		get { return _data != null ? _data.name : string.Empty; }
	}

	public bool isEqual(InventoryDataBase item)
	{
		return item != null && item.instanceId == instanceId && item.dataId == dataId;
	}
}
