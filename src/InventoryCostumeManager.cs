/*
 * Keeps the player's costume inventory as a singleton and builds the sorted costume list shown in
 * the UI. Every lookup, add and removal acts on _items. That field points at the player's own
 * list, or after SetVisitMode(true, id) at a per-lord cache of visited inventories, until
 * SetVisitMode(false) or Clear switches it back. UpdateGUIList groups costume table rows by
 * creature and pairs each row with its shop entry. It then orders the groups with
 * CreatureSortByCostume and each group's costumes with CostumeSort, and both sorters query this
 * manager to tell owned costumes from new ones.
 */
using System.Collections;
using System.Collections.Generic;

public class InventoryCostumeManager
{
	/// <summary>
	/// Active list for item operations; it is an alias of costumeItems or of one visitModeItems
	/// entry, not a separate copy.
	/// </summary>
	private List<InventoryCostumeData> _items;
	private List<InventoryCostumeData> costumeItems = new List<InventoryCostumeData>();
	/// <summary>
	/// Per-lord item lists for visit mode, keyed by lord id; SetVisitMode keeps at most 50 of them.
	/// </summary>
	private Dictionary<long, List<InventoryCostumeData>> visitModeItems = new Dictionary<long, List<InventoryCostumeData>>();
	private List<CostumeShowData> _costumeShowList = new List<CostumeShowData>();
	/// <summary>
	/// Set true by Clear and UpdateGUIList and lowered only through the public setter.
	/// </summary>
	private bool _isNeedUpdateListOrder = true;

	private InventoryCostumeManager()
	{
		_items = costumeItems;
	}

	private static readonly InventoryCostumeManager _instance = new InventoryCostumeManager();

	public List<InventoryCostumeData> items
	{
		get
		{
			return _items;
		}
	}

	public int count
	{
		get { return _items.Count; }
	}

	public List<CostumeShowData> costumeShowList
	{
		get { return _costumeShowList; }
	}

	public bool isNeedUpdateListOrder
	{
		get { return _isNeedUpdateListOrder; }
		set { _isNeedUpdateListOrder = value; }
	}
	public static InventoryCostumeManager instance
	{
		get
		{
			return _instance;
		}
	}

	public void Clear()
	{
		costumeItems.Clear();
		visitModeItems.Clear();
		_costumeShowList.Clear();
		// Points the active list back at the player's own list, so a session that ended in visit
		// mode does not keep writing into a cache that was just dropped from the dictionary.
		_items = costumeItems;
		_isNeedUpdateListOrder = true;
	}

	public void AddItem(InventoryCostumeData item)
	{
		if (item == null)
			return;

		// Adds to whichever list is active, so in visit mode the item goes into that lord's cache.
		_items.Add(item);
	}

	public InventoryCostumeData UpdateItem(CostumeInfo info)
	{
		if (info == null)
		{
			return null;
		}

		// Looked up by costume_idx among the active list's instance ids; the found object is
		// updated in place and returned.
		InventoryCostumeData item = GetItem(info.costume_idx);
		item.CopyData(info);
		return item;
	}

	/// <summary>
	/// Linear scan by instance id; an id that Global.IsInvalidValue rejects returns null without
	/// scanning. The int overload below matches the table number instead, and C# chooses between
	/// the two by the argument's static type.
	/// </summary>
	public InventoryCostumeData GetItem(long instanceId)
	{
		if (Global.IsInvalidValue(instanceId))
		{
			return null;
		}

		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].instanceId == instanceId)
				return _items[i];
		}
		return null;
	}

	public InventoryCostumeData GetItem(int tableID)
	{
		if(Global.IsInvalidValue(tableID))
		{
			return null;
		}

		for(int i = 0; i < _items.Count; ++i)
		{
			if(_items[i].data != null && _items[i].data.costumeNumber == tableID)
			{
				return _items[i];
			}
		}
		return null;
	}
	public InventoryCostumeData GetItemAt(int index)
	{
		if (index < _items.Count)
			return _items[index];

		return null;
	}

	/// <summary>
	/// Same match as GetItem(int) but without the invalid-value check.
	/// </summary>
	public InventoryCostumeData GetItemWithTableID(int tableID)
	{
		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].data != null && tableID == _items[i].data.costumeNumber)
			{
				return _items[i];
			}
		}
		return null;
	}

	public bool HasItem(long instanceId)
	{
		return GetItem(instanceId) != null ? true : false;
	}

	public void RemoveItemAt(int index)
	{
		if (index >= _items.Count)
			return;

		_items.RemoveAt(index);
	}

	public InventoryCostumeData RemoveItem(long instanceId)
	{
		InventoryCostumeData item = GetItem(instanceId);
		if (item == null)
			return null;

		_items.Remove(item);

		return item;
	}
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if (visitMode == true)
		{
			List<InventoryCostumeData> visitCache = GetVisitCache(lordID);
			if (visitCache == null)
			{
				// When 50 lords are already cached, the whole cache is emptied before the new lord
				// is added, so at most 50 lists are kept.
				if (visitModeItems.Count >= 50)
				{
					visitModeItems.Clear();
				}
				visitCache = new List<InventoryCostumeData>();
				visitModeItems.Add(lordID, visitCache);
			}

			// Later AddItem calls fill this list, and a repeat visit to the same lord reuses it
			// until it is cleared.
			_items = visitCache;
		}
		else
		{
			_items = costumeItems;
		}
	}
	public List<InventoryCostumeData> GetVisitCache(long lordID)
	{
		List<InventoryCostumeData> cachedInventoryCostumeList = null;
		visitModeItems.TryGetValue(lordID, out cachedInventoryCostumeList);
		return cachedInventoryCostumeList;
	}
	public void ClearVisitCache(long lordID)
	{
		visitModeItems.Remove(lordID);
	}
	public void ClearAllVisitCache()
    {
		visitModeItems.Clear();
	}

	public void UpdateGUIList()
	{
		// The list is rebuilt only when GUIManager reports no visit mode, so it is built from the
		// player's own data.
		if (GUIManager.instance.visitMode != VisitMode.None)
			return;

		instance.isNeedUpdateListOrder = true;

		_costumeShowList.Clear();
		// Each costume table row is either skipped or attached to the group for its creature, and
		// a group is created the first time its creature appears.
		foreach (CostumeData data in CostumeDataManager.instance.data)
		{
			// Rows with costumeType 2 are left out, as are creatures GameRule hides unless they
			// are lord table ids.
			if (data.costumeType == 2)
				continue;
			if (!GameRule.instance.IsLordTableID(data.creatureId)
				&& GameRule.isHideCreature(data.creatureId))
				continue;

			CostumeShowData costumeShowData = null;
			for (int idx = 0; idx < _costumeShowList.Count; idx++)
			{
				if (_costumeShowList[idx].creatureData.creatureId == data.creatureId)
				{
					costumeShowData = _costumeShowList[idx];
					break;
				}
			}

			ShopData shopData = null;
			// Takes the first shop row in category 22 whose item id written in hex equals the
			// costume number written in decimal; item id 0x1234 gives "1234" and matches costume
			// number 1234. Costumes with no such shop row are not shown.
			foreach (ShopData shop in ShopDataManager.instance.data)
			{
				if (shop.category != 22)
					continue;

				if (shop.itemId.ToString("X").CompareTo(data.costumeNumber.ToString()) != 0)
					continue;

				shopData = shop;
				break;
			}

			if (shopData == null)
			{
				continue;
			}

			if(costumeShowData != null)
			{
				costumeShowData.AddShopData(shopData, data);
			}
			else
			{
				CreatureData crtrData = CreatureDataManager.GetData(data.creatureId);
				if (crtrData == null)
				{
					continue;
				}

				// Every costume type other than 3 counts as a rental creature. Only type 3 looks
				// up the player's own creature of that kind, so rental groups carry a null
				// inventory creature.
				bool bRentalCreature = data.costumeType == 3 ? false : true;

				InventoryCreatureData inventoryCreatureData = null;
				if (bRentalCreature == false)
				{
					inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(crtrData.creatureId);
				}
				
				costumeShowData = new CostumeShowData(crtrData, inventoryCreatureData, bRentalCreature);
				
				costumeShowData.AddShopData(shopData, data);
				_costumeShowList.Add(costumeShowData);
			}
		}

		// Groups are ordered first, then the costume entries inside each group.
		_costumeShowList.Sort(new CreatureSortByCostume());
		
		for (int idx = 0; idx < _costumeShowList.Count; idx++)
		{
			_costumeShowList[idx].CostumeShowElementDataList.Sort(new CostumeSort());
		}
	}
}

/// <summary>
/// Orders costume groups: lord first, then groups holding a new costume, then groups whose creature
/// the player owns, then by creature name.
/// </summary>
public class CreatureSortByCostume : IComparer<CostumeShowData>
{
	public CreatureSortByCostume()
	{

	}

	public int Compare(CostumeShowData left, CostumeShowData right)
	{
		int returnValue = 0;
		returnValue = CompareIsLord(left, right);
		if (0 != returnValue)
			return returnValue;

		returnValue = CompareIsNew(left, right);
		if (0 != returnValue)
			return returnValue;

		returnValue = CompareInvenData(left.invenCreatureData, right.invenCreatureData);
		if (0 != returnValue)
			return returnValue;

		returnValue = System.String.Compare(left.creatureData.name, right.creatureData.name);
		return returnValue;
	}

	/// <summary>
	/// A group counts as new when any of its costumes is absent from the active costume list and
	/// that costume's shop entry has iconTag 1; owned costumes are skipped even if tagged.
	/// </summary>
	public int CompareIsNew(CostumeShowData left, CostumeShowData right)
	{
		if (left != null && right == null)
		{
			return -1;
		}
		else if (left == null && right != null)
		{
			return 1;
		}
		bool isLeftNew = false;
		bool isRightNew = false;

		for (int i = 0; i < left.CostumeShowElementDataList.Count; i++)
		{
			if (InventoryCostumeManager.instance.GetItem(left.CostumeShowElementDataList[i].costumeData.costumeNumber) != null) continue;

			if (left.CostumeShowElementDataList[i].shopData.iconTag == 1)
			{
				isLeftNew = true;
				break;
			}
		}

		for (int i = 0; i < right.CostumeShowElementDataList.Count; i++)
		{
			if (InventoryCostumeManager.instance.GetItem(right.CostumeShowElementDataList[i].costumeData.costumeNumber) != null) continue;
			if (right.CostumeShowElementDataList[i].shopData.iconTag == 1)
			{
				isRightNew = true;
				break;
			}
		}

		if (isRightNew != isLeftNew)
		{
			if (isLeftNew == true)
			{
				return -1;
			}
			else if (isRightNew == true)
			{
				return 1;
			}
		}
		return 0;
	}

	public int CompareIsLord(CostumeShowData left, CostumeShowData right)
	{
		if (left.isLord == true && !right.isLord)
		{
			return -1;
		}
		else if (left.isLord == false && right.isLord)
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Owned creature data sorts before null.
	/// </summary>
	public int CompareInvenData(InventoryCreatureData left, InventoryCreatureData right)
	{
		if (left == null && right != null)
		{
			return 1;
		}
		else if (left != null && right == null)
		{
			return -1;
		}

		return 0;
	}
}


/// <summary>
/// Orders costumes inside one group: new ones (unowned with iconTag 1) first, then by costume name
/// with String.Compare, which puts a null name before any other.
/// </summary>
public class CostumeSort : IComparer<CostumeShowElementData>
{
	public CostumeSort()
	{

	}


	public int Compare(CostumeShowElementData left, CostumeShowElementData right)
	{
		int returnValue = 0;
		returnValue = CompareIsNew(left, right);
		if (0 != returnValue)
			return returnValue;
		returnValue = System.String.Compare(left.costumeData.costumeName, right.costumeData.costumeName);
		return returnValue;
	}

	public int CompareIsNew(CostumeShowElementData left, CostumeShowElementData right)
	{
		if (left == null && right != null)
		{
			return 1;
		}
		else if (left != null && right == null)
		{
			return -1;
		}

		//갖고 있는건 제외
		bool isLeftNew = InventoryCostumeManager.instance.GetItem(left.costumeData.costumeNumber) == null
			&& left.shopData.iconTag == 1;
		//갖고 있는건 제외
		bool isRightNew = InventoryCostumeManager.instance.GetItem(right.costumeData.costumeNumber) == null
			&& right.shopData.iconTag == 1;

		if (isLeftNew != isRightNew)
		{
			return isLeftNew ? -1 : 1;
		}
		return 0;
	}
}
