/*
 * Holds one defense reward row: the dungeon and wave count, then gold, lord and creature
 * experience, an equipment id, and gene and item ids with their amounts. ReadData fills the fields
 * from a CSV record, GetValueAtIndex returns one by column number for table lookups, and CopyTo
 * writes all of them into another row. All three follow the column order the i* constants give.
 */
using UnityEngine;

/// <summary>
/// One reward step of a defense dungeon: what clearing stageCount waves of dgId gives.
/// </summary>
[System.Serializable]
public class DefenseReward
{
	#region Const_Member

	/// <summary>
	/// The methods below use these values as literal numbers, so the constants and the switch cases
	/// must change together.
	/// </summary>
	public const byte iDgId = 0;
	public const byte iStageCount = 1;
	public const byte iRewardTitle = 2;
	public const byte iRewardGold = 3;
	public const byte iRewardLordExp = 4;
	public const byte iRewardCreatureExp = 5;
	public const byte iEquipmentId = 6;
	public const byte iGeneId = 7;
	public const byte iGeneNum = 8;
	public const byte iItemId = 9;
	public const byte iItemNum = 10;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_dgId;
	[SerializeField]
	private int					_stageCount;
	/// <summary>
	/// The only text column; it is kept as the raw cell text, with no parsing.
	/// </summary>
	[SerializeField]
	private string					_rewardTitle;
	[SerializeField]
	private int					_rewardGold;
	[SerializeField]
	private int					_rewardLordExp;
	[SerializeField]
	private int					_rewardCreatureExp;
	/// <summary>
	/// Equipment, gene and item ids are hex codes, and -1 marks an empty cell.
	/// </summary>
	[SerializeField]
	private int					_equipmentId;
	[SerializeField]
	private int					_geneId;
	[SerializeField]
	private int					_geneNum;
	[SerializeField]
	private int					_itemId;
	[SerializeField]
	private int					_itemNum;
	#endregion // Variable_Member

	#region Property

	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int stageCount
	{
		get { return _stageCount; }
		set { _stageCount = value; }
	}

	public string rewardTitle
	{
		get { return _rewardTitle; }
		set { _rewardTitle = value; }
	}

	public int rewardGold
	{
		get { return _rewardGold; }
		set { _rewardGold = value; }
	}

	public int rewardLordExp
	{
		get { return _rewardLordExp; }
		set { _rewardLordExp = value; }
	}

	public int rewardCreatureExp
	{
		get { return _rewardCreatureExp; }
		set { _rewardCreatureExp = value; }
	}

	public int equipmentId
	{
		get { return _equipmentId; }
		set { _equipmentId = value; }
	}

	public int geneId
	{
		get { return _geneId; }
		set { _geneId = value; }
	}

	public int geneNum
	{
		get { return _geneNum; }
		set { _geneNum = value; }
	}

	public int itemId
	{
		get { return _itemId; }
		set { _itemId = value; }
	}

	public int itemNum
	{
		get { return _itemNum; }
		set { _itemNum = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// dgId, equipmentId, geneId and itemId are read as hex: "700" gives 1792, and an empty
		// cell gives -1.
		dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		// Counts, gold and experience amounts are plain decimal numbers.
		stageCount = reader.GetField<int>(1);
		rewardTitle = reader.GetField(2);
		rewardGold = reader.GetField<int>(3);
		rewardLordExp = reader.GetField<int>(4);
		rewardCreatureExp = reader.GetField<int>(5);
		equipmentId = DataFunc.ConvertHexU32(reader.GetField(6));
		geneId = DataFunc.ConvertHexU32(reader.GetField(7));
		geneNum = reader.GetField<int>(8);
		itemId = DataFunc.ConvertHexU32(reader.GetField(9));
		itemNum = reader.GetField<int>(10);
	}

	/// <summary>
	/// Returns the boxed field for columns 0 to 10 and null for any other index.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return dgId;
		case 1:
			return stageCount;
		case 2:
			return rewardTitle;
		case 3:
			return rewardGold;
		case 4:
			return rewardLordExp;
		case 5:
			return rewardCreatureExp;
		case 6:
			return equipmentId;
		case 7:
			return geneId;
		case 8:
			return geneNum;
		case 9:
			return itemId;
		case 10:
			return itemNum;
		default:
			return null;
		}
	}

	/// <summary>
	/// Overwrites every field of other. Both rows then hold the same rewardTitle string reference,
	/// but strings are immutable, so setting one row's title later does not reach the other.
	/// </summary>
	public void CopyTo(DefenseReward other)
	{
		other.dgId = dgId;
		other.stageCount = stageCount;
		other.rewardTitle = rewardTitle;
		other.rewardGold = rewardGold;
		other.rewardLordExp = rewardLordExp;
		other.rewardCreatureExp = rewardCreatureExp;
		other.equipmentId = equipmentId;
		other.geneId = geneId;
		other.geneNum = geneNum;
		other.itemId = itemId;
		other.itemNum = itemNum;
	}
}
