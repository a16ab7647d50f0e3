using System.Collections.Generic;

/// <summary>
/// Singleton inventory of owned soul gears. Like the costume inventory, _items points either at the
/// player's own list or at one visited player's cached list, so every lookup and edit acts on
/// whichever list is current.
/// </summary>
public class InventorySoulGearManager
{
	private List<InventorySoulGearData> _items;
	private List<InventorySoulGearData> soulGearItems = new List<InventorySoulGearData>();
	private Dictionary<long, List<InventorySoulGearData>> visitModeItems = new Dictionary<long, List<InventorySoulGearData>>();

	private InventorySoulGearManager()
	{
		_items = soulGearItems;
	}

	private static readonly InventorySoulGearManager _instance = new InventorySoulGearManager();
	public static InventorySoulGearManager instance
	{
		get
		{
			return _instance;
		}
	}

	public List<InventorySoulGearData> items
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

	public void Clear()
	{
		soulGearItems.Clear();
		visitModeItems.Clear();
		_items = soulGearItems;
	}

	public void AddItem(InventorySoulGearData item)
	{
		if (item == null)
			return;

		_items.Add(item);
	}

	/// <summary>
	/// Brings the gear held under the same sg_idx (the record a hero wearing it holds too) to the
	/// server's owner and enchant, or adds it when none is held. Returns the gear as now held.
	/// </summary>
	public InventorySoulGearData UpdateItem(SoulGearInfo info)
	{
		if (info == null)
			return null;

		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].instanceId == info.sg_idx)
			{
				_items[i].creatureInstanceID = info.crs_idx;
				_items[i].enchantCount = info.enchant_cnt;
				return _items[i];
			}
		}

		InventorySoulGearData item = new InventorySoulGearData(info, false);
		_items.Add(item);
		return item;
	}

	public InventorySoulGearData GetItem(long instanceId)
	{
		if (Global.IsInvalidValue(instanceId))
			return null;

		for (int i = 0; i < _items.Count; ++i)
		{
			if (_items[i].instanceId == instanceId)
				return _items[i];
		}
		return null;
	}

	public bool RemoveItem(long instanceId)
	{
		InventorySoulGearData item = GetItem(instanceId);
		if (item == null)
			return false;

		return _items.Remove(item);
	}

	/// <summary>
	/// Visit mode switches to the visited lord's cached list (made on first visit; the cache is
	/// emptied once it holds 50 lords). Leaving visit mode returns to the player's own list.
	/// </summary>
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if (visitMode == true)
		{
			List<InventorySoulGearData> visitCache = null;
			visitModeItems.TryGetValue(lordID, out visitCache);
			if (visitCache == null)
			{
				if (visitModeItems.Count >= 50)
				{
					visitModeItems.Clear();
				}
				visitCache = new List<InventorySoulGearData>();
				visitModeItems.Add(lordID, visitCache);
			}

			_items = visitCache;
		}
		else
		{
			_items = soulGearItems;
		}
	}
}
