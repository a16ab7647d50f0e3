using System.Collections.Generic;

/// <summary>
/// Singleton inventory of owned equipment. While another lord is visited, _items points at that
/// lord's cached list; usedItems are the pieces that a hero wears.
/// </summary>
public class InventoryEquipmentManager
{
	private static readonly InventoryEquipmentManager _instance = new InventoryEquipmentManager();

	private List<InventoryEquipmentData> _equipmentItems = new List<InventoryEquipmentData>();
	private List<InventoryEquipmentData> _items;
	private Dictionary<long, List<InventoryEquipmentData>> _visitModeItems = new Dictionary<long, List<InventoryEquipmentData>>();
	private List<long> _newOptainItems = new List<long>();
	private int _maxCount = 0;

	private InventoryEquipmentManager()
	{
		_items = _equipmentItems;
	}

	public static InventoryEquipmentManager instance
	{
		get { return _instance; }
	}

	public List<InventoryEquipmentData> items
	{
		get { return _items; }
	}

	/// <summary>
	/// Pieces worn by a hero.
	/// </summary>
	public List<InventoryEquipmentData> usedItems
	{
		get { return _items.FindAll(e => Global.IsValidValue(e.creatureInstanceID)); }
	}

	public int count
	{
		get { return _items.Count; }
	}

	public int maxCount
	{
		get { return _maxCount; }
	}

	public bool canReceive
	{
		get { return _equipmentItems.Count < _maxCount; }
	}

	public void Clear()
	{
		_equipmentItems.Clear();
		_visitModeItems.Clear();
		_items = _equipmentItems;
	}

	public void UpdateServerData(LordInfo info)
	{
		if (info != null && info.equipment_max >= 0)
		{
			_maxCount = info.equipment_max;
		}
	}

	/// <summary>
	/// Shows the list of a visited lord (kept per lord id), or the own list again.
	/// </summary>
	public void SetVisitMode(bool visitMode, long lordID = -1)
	{
		if (visitMode == false)
		{
			_items = _equipmentItems;
			return;
		}

		List<InventoryEquipmentData> list;
		if (_visitModeItems.TryGetValue(lordID, out list) == false)
		{
			list = new List<InventoryEquipmentData>();
			_visitModeItems[lordID] = list;
		}
		_items = list;
	}

	public void ClearAllVisitCache()
	{
		_visitModeItems.Clear();
		_items = _equipmentItems;
	}

	public void AddItem(InventoryEquipmentData item)
	{
		if (item == null)
		{
			return;
		}
		_items.Add(item);
	}

	/// <summary>
	/// Copies the server's data into the piece with the same equip_idx, or adds it as new.
	/// </summary>
	public InventoryEquipmentData UpdateItem(EquipmentInfo info)
	{
		if (info == null)
		{
			return null;
		}

		InventoryEquipmentData item = GetItem(info.equip_idx);
		if (item != null)
		{
			item.UpdateItem(info);
			return item;
		}

		item = new InventoryEquipmentData(info);
		_items.Add(item);
		return item;
	}

	public InventoryEquipmentData GetItem(long instanceId)
	{
		if (Global.IsInvalidValue(instanceId))
		{
			return null;
		}
		return _items.Find(e => e.instanceId == instanceId);
	}

	public InventoryEquipmentData GetItem(int index)
	{
		if (index >= 0 && index < _items.Count)
		{
			return _items[index];
		}
		return null;
	}

	/// <summary>
	/// The first of the selected pieces, or null when none is selected.
	/// </summary>
	public InventoryEquipmentData GetItem(List<long> instanceIds)
	{
		if (instanceIds == null || instanceIds.Count == 0)
		{
			return null;
		}
		return GetItem(instanceIds[0]);
	}

	public InventoryEquipmentData RemoveItem(long instanceId)
	{
		InventoryEquipmentData item = GetItem(instanceId);
		if (item != null)
		{
			_items.Remove(item);
		}
		return item;
	}

	public void RemoveItem(InventoryEquipmentData item)
	{
		if (item != null)
		{
			_items.Remove(item);
		}
	}

	public void SetEquipItem(long creatureInstanceID, long equipInstanceID)
	{
		InventoryEquipmentData item = GetItem(equipInstanceID);
		if (item != null)
		{
			item.creatureInstanceID = creatureInstanceID;
		}
	}

	public void UnSetEquipItem(long equipInstanceID)
	{
		InventoryEquipmentData item = GetItem(equipInstanceID);
		if (item != null)
		{
			item.creatureInstanceID = Global.INVALID_VALUE64;
		}
	}

	public void SaveNewEquipmentOptain(long instanceId)
	{
		if (_newOptainItems.Contains(instanceId) == false)
		{
			_newOptainItems.Add(instanceId);
		}
	}

	public bool IsContainNewOptain(long instanceId)
	{
		return _newOptainItems.Contains(instanceId);
	}

	/// <summary>
	/// The piece the divert tutorial works on: the first one no hero wears, -1 when there is none.
	/// </summary>
	public long GetIntanceEquipDivertID()
	{
		InventoryEquipmentData item = _equipmentItems.Find(e => Global.IsInvalidValue(e.creatureInstanceID));
		return item != null ? item.instanceId : Global.INVALID_VALUE64;
	}

	/// <summary>
	/// The piece the transcend tutorial works on: the first worn one, else the first one held.
	/// </summary>
	public long GetIntanceEquipTranscendID()
	{
		InventoryEquipmentData item = _equipmentItems.Find(e => Global.IsValidValue(e.creatureInstanceID));
		if (item == null && _equipmentItems.Count > 0)
		{
			item = _equipmentItems[0];
		}
		return item != null ? item.instanceId : Global.INVALID_VALUE64;
	}

	/// <summary>
	/// Power of a random option at an equipment quality: the option row holds one power per
	/// quality from Normal to Legend.
	/// </summary>
	public static float GetRendomOptionValue(RandOptionTable data, EquipQuality quality)
	{
		if (data == null)
		{
			return 0f;
		}

		switch (quality)
		{
		case EquipQuality.None:
		case EquipQuality.Normal:
			return data.randoptionlpower1;
		case EquipQuality.Rare:
			return data.randoptionlpower2;
		case EquipQuality.Epic:
			return data.randoptionlpower3;
		case EquipQuality.Unique:
			return data.randoptionlpower4;
		default:
			return data.randoptionlpower5;
		}
	}
}
