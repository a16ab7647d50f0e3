/// <summary>
/// An owned monster (a creature of the monster kind used as material): its creature row and
/// level.
/// </summary>
public class InventoryMonsterData : InventoryDataBase
{
	private long _instanceId = Global.INVALID_VALUE_LONG;
	private CreatureData _data = null;

	public InventoryMonsterData(MonsterInfo info)
	{
		// With null info the instance id stays invalid, data stays null and level stays 0, so
		// dataId gives INVALID_VALUE and the names are empty.
		if (info == null)
		{
			return;
		}

		_instanceId = info.mon_idx;
		// mon_code is hex text, turned into the creature id before the table lookup.
		_data = CreatureDataManager.GetData(DataFunc.ConvertHexU32(info.mon_code));
		level = info.mon_level;
	}

	public InventoryMonsterData(CreatureData data, long instanceId, int level)
	{
		_data = data;
		_instanceId = instanceId;
		this.level = level;
	}

	public CreatureData data
	{
		get { return _data; }
	}

	public int level { get; set; }

	public long instanceId
	{
		get { return _instanceId; }
	}

	public int dataId
	{
		get { return _data != null ? _data.creatureId : Global.INVALID_VALUE; }
	}

	public string iconName
	{
		get { return _data != null ? _data.creatureIcon : string.Empty; }
	}

	public string name
	{
		get { return _data != null ? _data.name : string.Empty; }
	}

	/// <summary>
	/// Two entries match only when both instance id and data id agree; a null item never matches.
	/// </summary>
	public bool isEqual(InventoryDataBase item)
	{
		return item != null && item.instanceId == instanceId && item.dataId == dataId;
	}
}
