/*
 * Holds one fourteen-column row of the set table. ReadData, GetValueAtIndex and the i* constants
 * share one column order, so adding or moving a column means changing all three together. ReadData
 * converts each text column to its stored type: the group id through DataFunc.ConvertHexU32,
 * counts, grades and skill ids as int, the combat power as float, and column 8 as a flag.
 */
using UnityEngine;

/// <summary>
/// One row of the equipment set table: the bonus of a set group when setitemNum pieces are worn. The i* constants give the CSV column and GetValueAtIndex slot of each field.
/// </summary>
[System.Serializable]
public class SetItemTable
{
	#region Const_Member

	public const byte iSetgroupid = 0;
	public const byte iSetitemNum = 1;
	public const byte iEquipType = 2;
	public const byte iItemGrade = 3;
	public const byte iSetName = 4;
	public const byte iSetPreconditionText = 5;
	public const byte iSetPreconditionid = 6;
	public const byte iPreconValue2 = 7;
	public const byte iSetCptype = 8;
	public const byte iSetCombatpower = 9;
	public const byte iSetSkillid01 = 10;
	public const byte iSetSkillid02 = 11;
	public const byte iSetSkillid03 = 12;
	public const byte iSetSkillid04 = 13;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_setgroupid;
	[SerializeField]
	private int					_setitemNum;
	[SerializeField]
	private int					_equipType;
	[SerializeField]
	private int					_itemGrade;
	[SerializeField]
	private string					_setName;
	[SerializeField]
	private string					_setPreconditionText;
	[SerializeField]
	private int					_setPreconditionid;
	[SerializeField]
	private int					_preconValue2;
	/// <summary>
	/// Stored as a bool, but the CSV column holds an integer; ReadData converts it.
	/// </summary>
	[SerializeField]
	private bool					_setCptype;
	[SerializeField]
	private float					_setCombatpower;
	[SerializeField]
	private int					_setSkillid01;
	[SerializeField]
	private int					_setSkillid02;
	[SerializeField]
	private int					_setSkillid03;
	[SerializeField]
	private int					_setSkillid04;
	#endregion // Variable_Member

	#region Property

	public int setgroupid { get { return _setgroupid; } set { _setgroupid = value; } }
	public int setitemNum { get { return _setitemNum; } set { _setitemNum = value; } }
	public int equipType { get { return _equipType; } set { _equipType = value; } }
	public int itemGrade { get { return _itemGrade; } set { _itemGrade = value; } }
	public string setName { get { return _setName; } set { _setName = value; } }
	public string setPreconditionText { get { return _setPreconditionText; } set { _setPreconditionText = value; } }
	public int setPreconditionid { get { return _setPreconditionid; } set { _setPreconditionid = value; } }
	public int preconValue2 { get { return _preconValue2; } set { _preconValue2 = value; } }
	public bool setCptype { get { return _setCptype; } set { _setCptype = value; } }
	public float setCombatpower { get { return _setCombatpower; } set { _setCombatpower = value; } }
	public int setSkillid01 { get { return _setSkillid01; } set { _setSkillid01 = value; } }
	public int setSkillid02 { get { return _setSkillid02; } set { _setSkillid02 = value; } }
	public int setSkillid03 { get { return _setSkillid03; } set { _setSkillid03 = value; } }
	public int setSkillid04 { get { return _setSkillid04; } set { _setSkillid04 = value; } }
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

		// Column 0 goes as raw text to DataFunc.ConvertHexU32, while the numeric columns are
		// parsed by GetField<int>.
		setgroupid = DataFunc.ConvertHexU32(reader.GetField(0));
		setitemNum = reader.GetField<int>(1);
		equipType = reader.GetField<int>(2);
		itemGrade = reader.GetField<int>(3);
		// Text columns 4 and 5 are kept as read, with no conversion.
		setName = reader.GetField(4);
		setPreconditionText = reader.GetField(5);
		setPreconditionid = reader.GetField<int>(6);
		preconValue2 = reader.GetField<int>(7);
		// Any nonzero integer, such as 1 or 2, gives true, and 0 gives false. Non-integer text
		// such as "true" makes GetField<int> throw.
		setCptype = reader.GetField<int>(8) != 0;
		setCombatpower = reader.GetField<float>(9);
		// The four skill id columns are read as plain ints, not through ConvertHexU32 like the
		// group id.
		setSkillid01 = reader.GetField<int>(10);
		setSkillid02 = reader.GetField<int>(11);
		setSkillid03 = reader.GetField<int>(12);
		setSkillid04 = reader.GetField<int>(13);
	}

	/// <summary>
	/// The field of a column number, null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		// Case numbers equal the i* constants and the ReadData columns, so
		// GetValueAtIndex(iSetName) returns the string read from column 4.
		switch (index)
		{
		case 0:
			return setgroupid;
		case 1:
			return setitemNum;
		case 2:
			return equipType;
		case 3:
			return itemGrade;
		case 4:
			return setName;
		case 5:
			return setPreconditionText;
		case 6:
			return setPreconditionid;
		case 7:
			return preconValue2;
		case 8:
			// Returns the boxed bool, so a text lookup on this field compares against "True" or
			// "False", the forms that bool.ToString gives.
			return setCptype;
		case 9:
			return setCombatpower;
		case 10:
			return setSkillid01;
		case 11:
			return setSkillid02;
		case 12:
			return setSkillid03;
		case 13:
			return setSkillid04;
		default:
			return null;
		}
	}
}
