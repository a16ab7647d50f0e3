using System.Collections.Generic;

/// <summary>
/// Singleton inventory of owned items. Items are kept as the server sends them (ItemInfo); an
/// entry whose count drops to 0 leaves the list.
/// </summary>
public class InventoryItemManager
{
	private static readonly InventoryItemManager _instance = new InventoryItemManager();

	private List<InventoryItemData> _items = new List<InventoryItemData>();

	private InventoryItemManager()
	{
	}

	public static InventoryItemManager instance
	{
		get { return _instance; }
	}

	public List<InventoryItemData> items
	{
		get { return _items; }
	}

	public int count
	{
		get { return _items.Count; }
	}

	public void Clear()
	{
		_items.Clear();
	}

	/// <summary>
	/// Puts the server's count in place (found by instance id, else by item code), adds a new
	/// entry, or removes the entry when the count is 0 or less. Returns the entry, null when
	/// removed.
	/// </summary>
	public InventoryItemData UpdateItem(ItemInfo info)
	{
		if (info == null || string.IsNullOrEmpty(info.item_code))
		{
			return null;
		}

		int itemID = DataFunc.ConvertHexU32(info.item_code);
		InventoryItemData item = null;
		if (Global.IsValidValue(info.item_idx))
		{
			item = GetItem(info.item_idx);
		}
		if (item == null)
		{
			item = GetItem(itemID);
		}

		ItemInventoryEventType invenEvent = ItemInventoryEventType.UpdateItem;
		if (info.item_count <= 0)
		{
			if (item != null)
			{
				_items.Remove(item);
			}
			item = null;
			invenEvent = ItemInventoryEventType.RemoveItem;
		}
		else if (item != null)
		{
			item.count = info.item_count;
		}
		else
		{
			item = new InventoryItemData(info);
			_items.Add(item);
			invenEvent = ItemInventoryEventType.AddItem;
		}

		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.UpdateItem(itemID);
			EventGenerator.instance.UpdateItemInventory(invenEvent, itemID, item);
		}
		return item;
	}

	public InventoryItemData GetItem(long instanceId)
	{
		if (Global.IsInvalidValue(instanceId))
		{
			return null;
		}
		return _items.Find(e => e.instanceId == instanceId);
	}

	/// <summary>
	/// The entry of an item id.
	/// </summary>
	public InventoryItemData GetItem(int itemID)
	{
		return _items.Find(e => e.dataId == itemID);
	}

	/// <summary>
	/// The first entry whose system item type is the function.
	/// </summary>
	public InventoryItemData GetItem(ItemFunctionType functionType)
	{
		return _items.Find(e => e.itemType != null && e.itemType.type == (int)functionType);
	}

	public int GetItemCount(int itemID)
	{
		InventoryItemData item = GetItem(itemID);
		return item != null ? item.count : 0;
	}

	public int GetItemCount(long instanceId)
	{
		InventoryItemData item = GetItem(instanceId);
		return item != null ? item.count : 0;
	}

	/// <summary>
	/// Sum of the counts of every item of the function.
	/// </summary>
	public int GetItemCount(ItemFunctionType functionType)
	{
		int sum = 0;
		foreach (InventoryItemData item in _items)
		{
			if (item.itemType != null && item.itemType.type == (int)functionType)
			{
				sum += item.count;
			}
		}
		return sum;
	}

	public int ItemStackCount(ItemFunctionType functionType)
	{
		return GetItemCount(functionType);
	}
}
