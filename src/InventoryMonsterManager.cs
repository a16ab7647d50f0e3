using System.Collections.Generic;

/// <summary>
/// Singleton inventory of owned monsters. During a direction (e.g. a tutorial showing a dummy
/// reward) a separate container takes the adds, so the real list stays as the server has it.
/// </summary>
public class InventoryMonsterManager
{
	private static readonly InventoryMonsterManager _instance = new InventoryMonsterManager();

	private List<InventoryMonsterData> _monsterItems = new List<InventoryMonsterData>();
	private List<InventoryMonsterData> _directionItems = new List<InventoryMonsterData>();
	private List<InventoryMonsterData> _items;
	private List<long> _newOptainItems = new List<long>();
	private List<long> _savedNewOptainItems = new List<long>();
	private int _maxCount = 0;

	private InventoryMonsterManager()
	{
		_items = _monsterItems;
	}

	public static InventoryMonsterManager instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// The list in use: the owned monsters, or the direction container while one is active.
	/// </summary>
	public List<InventoryMonsterData> items
	{
		get { return _items; }
	}

	public List<InventoryMonsterData> monsterItems
	{
		get { return _monsterItems; }
	}

	public int count
	{
		get { return _items.Count; }
	}

	public int maxCount
	{
		get { return _maxCount; }
	}

	/// <summary>
	/// True while there is room for one more monster.
	/// </summary>
	public bool canReceive
	{
		get { return _monsterItems.Count < _maxCount; }
	}

	public void Clear()
	{
		_monsterItems.Clear();
		_directionItems.Clear();
		_items = _monsterItems;
	}

	public void UpdateServerData(LordInfo info)
	{
		if (info != null && info.monster_max >= 0)
		{
			_maxCount = info.monster_max;
		}
	}

	/// <summary>
	/// true: later adds go to a copy of the owned list; false: back to the owned list, the copy
	/// and whatever was added to it are dropped.
	/// </summary>
	public void ChangeDirectionContainer(bool isDirection)
	{
		if (isDirection)
		{
			_directionItems = new List<InventoryMonsterData>(_monsterItems);
			_items = _directionItems;
		}
		else
		{
			_directionItems.Clear();
			_items = _monsterItems;
		}
	}

	public void AddItem(InventoryMonsterData item)
	{
		if (item == null)
		{
			return;
		}
		_items.Add(item);
	}

	public InventoryMonsterData GetItem(long instanceId)
	{
		if (Global.IsInvalidValue(instanceId))
		{
			return null;
		}
		return _items.Find(e => e.instanceId == instanceId);
	}

	public InventoryMonsterData GetItem(int index)
	{
		if (index >= 0 && index < _items.Count)
		{
			return _items[index];
		}
		return null;
	}

	public InventoryMonsterData GetItemAsSameDataID(int dataID)
	{
		return _items.Find(e => e.dataId == dataID);
	}

	public InventoryMonsterData RemoveItem(long instanceId)
	{
		InventoryMonsterData item = GetItem(instanceId);
		if (item != null)
		{
			_items.Remove(item);
		}
		return item;
	}

	/// <summary>
	/// Marks a monster as newly obtained until the monster inventory is looked at.
	/// </summary>
	public void SaveNewCreatureOptain(long instanceId)
	{
		if (_savedNewOptainItems.Contains(instanceId) == false)
		{
			_savedNewOptainItems.Add(instanceId);
		}
	}

	/// <summary>
	/// Takes the saved marks for display and starts a new saving round.
	/// </summary>
	public void MakeNewOptainList()
	{
		_newOptainItems = new List<long>(_savedNewOptainItems);
		_savedNewOptainItems.Clear();
	}

	public bool IsContainNewOptain(long instanceId)
	{
		return _newOptainItems.Contains(instanceId);
	}
}
