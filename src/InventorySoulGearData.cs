/// <summary>
/// An owned soul gear: its table row, enchant count and the hero wearing it (-1 for none).
/// enableSetOverlapData tells whether its set skills count in the overlapped skill data.
/// </summary>
public class InventorySoulGearData : InventoryDataBase
{
	private long _instanceId = Global.INVALID_VALUE_LONG;
	private SoulGearTable _data = null;

	public InventorySoulGearData(SoulGearInfo info, bool enableSetOverlapData = false)
	{
		this.enableSetOverlapData = enableSetOverlapData;
		if (info == null)
		{
			return;
		}

		_instanceId = info.sg_idx;
		_data = SoulGearTableManager.GetData(DataFunc.ConvertHexU32(info.sg_code));
		creatureInstanceID = info.crs_idx;
		enchantCount = info.enchant_cnt;
	}

	public SoulGearTable data
	{
		get { return _data; }
	}

	public long creatureInstanceID { get; set; }

	public int enchantCount { get; set; }

	public bool enableSetOverlapData { get; set; }

	public long instanceId
	{
		get { return _instanceId; }
	}

	public int dataId
	{
		get { return _data != null ? _data.soulgearId : Global.INVALID_VALUE; }
	}

	public string iconName
	{
		get { return _data != null ? _data.icon : string.Empty; }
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
