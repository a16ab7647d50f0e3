/*
 * Holds one side scene row loaded from CSV and gives it back by column number. ReadData parses
 * columns 0 to 12 in a fixed order. It reads the scene, hero and equipment reward ids through
 * DataFunc.ConvertHexU32, the four condition types as bytes, and the gold, player exp and cash
 * rewards as plain ints. GetValueAtIndex maps the same numbers back to the fields, so column n
 * read in comes out at index n.
 */
using UnityEngine;

/// <summary>
/// One row of the side scene table: the heroes (or costumes, by condition type) that open it and its first-view reward. The i* constants give the CSV column and GetValueAtIndex slot of each field.
/// </summary>
[System.Serializable]
public class SubSceneData
{
	#region Const_Member

	/// <summary>
	/// ReadData and GetValueAtIndex use literal column numbers equal to these constants, so moving
	/// a column means changing all three places together.
	/// </summary>
	public const byte iSubsceneId = 0;
	public const byte iSsCreatureId1 = 1;
	public const byte iSsConditionType1 = 2;
	public const byte iSsCreatureId2 = 3;
	public const byte iSsConditionType2 = 4;
	public const byte iSsCreatureId3 = 5;
	public const byte iSsConditionType3 = 6;
	public const byte iSsCreatureId4 = 7;
	public const byte iSsConditionType4 = 8;
	public const byte iSsRewardGold = 9;
	public const byte iSsRewardPlayerexp = 10;
	public const byte iSsRewardCash = 11;
	public const byte iSsRewardEquip = 12;
	#endregion // Const_Member

	#region Variable_Member

	/// <summary>
	/// The fields are private but carry SerializeField so Unity serializes the row; other code
	/// reaches them only through the properties below.
	/// </summary>
	[SerializeField]
	private int					_subsceneId;
	[SerializeField]
	private int					_ssCreatureId1;
	[SerializeField]
	private byte					_ssConditionType1;
	[SerializeField]
	private int					_ssCreatureId2;
	[SerializeField]
	private byte					_ssConditionType2;
	[SerializeField]
	private int					_ssCreatureId3;
	[SerializeField]
	private byte					_ssConditionType3;
	[SerializeField]
	private int					_ssCreatureId4;
	[SerializeField]
	private byte					_ssConditionType4;
	[SerializeField]
	private int					_ssRewardGold;
	[SerializeField]
	private int					_ssRewardPlayerexp;
	[SerializeField]
	private int					_ssRewardCash;
	[SerializeField]
	private int					_ssRewardEquip;
	#endregion // Variable_Member

	#region Property

	public int subsceneId { get { return _subsceneId; } set { _subsceneId = value; } }
	public int ssCreatureId1 { get { return _ssCreatureId1; } set { _ssCreatureId1 = value; } }
	public byte ssConditionType1 { get { return _ssConditionType1; } set { _ssConditionType1 = value; } }
	public int ssCreatureId2 { get { return _ssCreatureId2; } set { _ssCreatureId2 = value; } }
	public byte ssConditionType2 { get { return _ssConditionType2; } set { _ssConditionType2 = value; } }
	public int ssCreatureId3 { get { return _ssCreatureId3; } set { _ssCreatureId3 = value; } }
	public byte ssConditionType3 { get { return _ssConditionType3; } set { _ssConditionType3 = value; } }
	public int ssCreatureId4 { get { return _ssCreatureId4; } set { _ssCreatureId4 = value; } }
	public byte ssConditionType4 { get { return _ssConditionType4; } set { _ssConditionType4 = value; } }
	public int ssRewardGold { get { return _ssRewardGold; } set { _ssRewardGold = value; } }
	public int ssRewardPlayerexp { get { return _ssRewardPlayerexp; } set { _ssRewardPlayerexp = value; } }
	public int ssRewardCash { get { return _ssRewardCash; } set { _ssRewardCash = value; } }
	public int ssRewardEquip { get { return _ssRewardEquip; } set { _ssRewardEquip = value; } }
	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants. An empty record or a null reader leaves
	/// every field as it was.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// Nothing is cleared on this early return, so an instance read again with an empty record
		// keeps the values of its earlier row.
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Ids pass through ConvertHexU32 as hex text, while the reward amounts in columns 9 to 11
		// are parsed as decimal ints instead.
		subsceneId = DataFunc.ConvertHexU32(reader.GetField(0));
		ssCreatureId1 = DataFunc.ConvertHexU32(reader.GetField(1));
		ssConditionType1 = reader.GetField<byte>(2);
		ssCreatureId2 = DataFunc.ConvertHexU32(reader.GetField(3));
		ssConditionType2 = reader.GetField<byte>(4);
		ssCreatureId3 = DataFunc.ConvertHexU32(reader.GetField(5));
		ssConditionType3 = reader.GetField<byte>(6);
		ssCreatureId4 = DataFunc.ConvertHexU32(reader.GetField(7));
		ssConditionType4 = reader.GetField<byte>(8);
		ssRewardGold = reader.GetField<int>(9);
		ssRewardPlayerexp = reader.GetField<int>(10);
		ssRewardCash = reader.GetField<int>(11);
		// The equipment reward is an id, so it is read as hex like the scene and hero ids, unlike
		// the other three rewards.
		ssRewardEquip = DataFunc.ConvertHexU32(reader.GetField(12));
	}

	/// <summary>
	/// The field of a column number, null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// Values come back boxed as their field type. Columns 2, 4, 6 and 8 give a byte and the
		// rest an int, so column 2 must be unboxed as byte before it is widened to int.
		switch (index)
		{
		case 0:
			return subsceneId;
		case 1:
			return ssCreatureId1;
		case 2:
			return ssConditionType1;
		case 3:
			return ssCreatureId2;
		case 4:
			return ssConditionType2;
		case 5:
			return ssCreatureId3;
		case 6:
			return ssConditionType3;
		case 7:
			return ssCreatureId4;
		case 8:
			return ssConditionType4;
		case 9:
			return ssRewardGold;
		case 10:
			return ssRewardPlayerexp;
		case 11:
			return ssRewardCash;
		case 12:
			return ssRewardEquip;
		// Any number outside 0 to 12, such as -1 or 13, falls here.
		default:
			return null;
		}
	}
}
