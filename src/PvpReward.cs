/*
 * Holds one seventeen-column PVP reward record. ReadData parses the current CsvHelper record into
 * the fields, GetValueAtIndex returns a field by the same column number, and CopyTo duplicates the
 * row. The row id, item code and both gacha codes are hex text converted by
 * DataFunc.ConvertHexU32. The reward type is a byte, title and description are strings, and every
 * other column is a decimal int.
 */
using UnityEngine;

/// <summary>
/// One row of the PVP reward table: the reward of a rank range (ranking), of joining, or of an offense count. The i* constants give the CSV column and GetValueAtIndex slot of each field.
/// </summary>
[System.Serializable]
public class PvpReward
{
	#region Const_Member

	/// <summary>
	/// ReadData and GetValueAtIndex use literal numbers equal to these constants rather than the
	/// constants themselves, so a column move has to be made in all three places.
	/// </summary>
	public const byte iPvpId = 0;
	public const byte iRewardType = 1;
	public const byte iTitle = 2;
	public const byte iDescription = 3;
	public const byte iValueMin = 4;
	public const byte iValueMax = 5;
	public const byte iGold = 6;
	public const byte iCashNum = 7;
	public const byte iManastoneNum = 8;
	public const byte iCoin = 9;
	public const byte iStamina = 10;
	public const byte iItemCode = 11;
	public const byte iItemCount = 12;
	public const byte iGacha1 = 13;
	public const byte iGacha1Num = 14;
	public const byte iGacha2 = 15;
	public const byte iGacha2Num = 16;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// Unity serializes these private fields with the asset; the properties below pass values
	/// through without checks.
	/// </summary>
	[SerializeField]
	private int					_pvpId;
	[SerializeField]
	private byte					_rewardType;
	[SerializeField]
	private string					_title;
	[SerializeField]
	private string					_description;
	[SerializeField]
	private int					_valueMin;
	[SerializeField]
	private int					_valueMax;
	[SerializeField]
	private int					_gold;
	[SerializeField]
	private int					_cashNum;
	[SerializeField]
	private int					_manastoneNum;
	[SerializeField]
	private int					_coin;
	[SerializeField]
	private int					_stamina;
	[SerializeField]
	private int					_itemCode;
	[SerializeField]
	private int					_itemCount;
	[SerializeField]
	private int					_gacha1;
	[SerializeField]
	private int					_gacha1Num;
	[SerializeField]
	private int					_gacha2;
	[SerializeField]
	private int					_gacha2Num;
	#endregion // Variable_Member

	#region Property

	public int pvpId { get { return _pvpId; } set { _pvpId = value; } }
	public byte rewardType { get { return _rewardType; } set { _rewardType = value; } }
	public string title { get { return _title; } set { _title = value; } }
	public string description { get { return _description; } set { _description = value; } }
	/// <summary>
	/// valueMin and valueMax are stored exactly as read; nothing here checks that the minimum is
	/// not above the maximum.
	/// </summary>
	public int valueMin { get { return _valueMin; } set { _valueMin = value; } }
	public int valueMax { get { return _valueMax; } set { _valueMax = value; } }
	public int gold { get { return _gold; } set { _gold = value; } }
	public int cashNum { get { return _cashNum; } set { _cashNum = value; } }
	public int manastoneNum { get { return _manastoneNum; } set { _manastoneNum = value; } }
	public int coin { get { return _coin; } set { _coin = value; } }
	public int stamina { get { return _stamina; } set { _stamina = value; } }
	public int itemCode { get { return _itemCode; } set { _itemCode = value; } }
	public int itemCount { get { return _itemCount; } set { _itemCount = value; } }
	public int gacha1 { get { return _gacha1; } set { _gacha1 = value; } }
	public int gacha1Num { get { return _gacha1Num; } set { _gacha1Num = value; } }
	public int gacha2 { get { return _gacha2; } set { _gacha2 = value; } }
	public int gacha2Num { get { return _gacha2Num; } set { _gacha2Num = value; } }
	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants. An empty record or a null reader leaves
	/// every field as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		pvpId = DataFunc.ConvertHexU32(reader.GetField(0));
		// A reward type cell must convert to byte, so text or a value above 255 cannot be read.
		rewardType = reader.GetField<byte>(1);
		// The untyped GetField returns the cell as a string with no type conversion.
		title = reader.GetField(2);
		description = reader.GetField(3);
		valueMin = reader.GetField<int>(4);
		valueMax = reader.GetField<int>(5);
		gold = reader.GetField<int>(6);
		cashNum = reader.GetField<int>(7);
		manastoneNum = reader.GetField<int>(8);
		coin = reader.GetField<int>(9);
		stamina = reader.GetField<int>(10);
		// Item and gacha codes are hex text like the row id, while the counts next to them are
		// plain decimal ints.
		itemCode = DataFunc.ConvertHexU32(reader.GetField(11));
		itemCount = reader.GetField<int>(12);
		gacha1 = DataFunc.ConvertHexU32(reader.GetField(13));
		gacha1Num = reader.GetField<int>(14);
		gacha2 = DataFunc.ConvertHexU32(reader.GetField(15));
		gacha2Num = reader.GetField<int>(16);
	}

	/// <summary>
	/// The field of a column number, null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// rewardType comes back as a boxed byte and the others as boxed int or string, so object
		// Equals against an int does not match column 1 even when the numbers agree.
		switch (index)
		{
		case 0:
			return pvpId;
		case 1:
			return rewardType;
		case 2:
			return title;
		case 3:
			return description;
		case 4:
			return valueMin;
		case 5:
			return valueMax;
		case 6:
			return gold;
		case 7:
			return cashNum;
		case 8:
			return manastoneNum;
		case 9:
			return coin;
		case 10:
			return stamina;
		case 11:
			return itemCode;
		case 12:
			return itemCount;
		case 13:
			return gacha1;
		case 14:
			return gacha1Num;
		case 15:
			return gacha2;
		case 16:
			return gacha2Num;
		default:
			return null;
		}
	}

	/// <summary>
	/// Copies every field into an existing row. A null target throws.
	/// </summary>
	public void CopyTo(PvpReward other)
	{
		// The title and description strings are shared by reference, which needs no deeper copy
		// because strings are immutable.
		other.pvpId = pvpId;
		other.rewardType = rewardType;
		other.title = title;
		other.description = description;
		other.valueMin = valueMin;
		other.valueMax = valueMax;
		other.gold = gold;
		other.cashNum = cashNum;
		other.manastoneNum = manastoneNum;
		other.coin = coin;
		other.stamina = stamina;
		other.itemCode = itemCode;
		other.itemCount = itemCount;
		other.gacha1 = gacha1;
		other.gacha1Num = gacha1Num;
		other.gacha2 = gacha2;
		other.gacha2Num = gacha2Num;
	}
}
