/*
 * Holds one CSV row of the skill overlap table. ReadData fills the fields from a record, and
 * GetValueAtIndex returns them by the same column numbers. Id columns, meaning the group, the
 * skill and the four extra skill effect ids, are read as hex text through DataFunc.ConvertHexU32.
 * The reader parses every other column as int, byte, float or string. SkillStringManager turns a
 * row into tooltip text.
 */
using UnityEngine;

/// <summary>
/// One row of the skill overlap table: what a soul gear of a skill group at an enchant level adds to its skill.
/// </summary>
[System.Serializable]
public class SkillOverlapTable
{
	#region Const_Member

	/// <summary>
	/// Column numbers of the record. ReadData and GetValueAtIndex use the same numbers as literals,
	/// so moving a column means changing all three places.
	/// </summary>
	public const byte iGroupId = 0;
	public const byte iEquipLevel = 1;
	public const byte iSkillId = 2;
	public const byte iRange = 3;
	public const byte iEffectRange = 4;
	public const byte iEffectChance = 5;
	public const byte iTurnEnd = 6;
	public const byte iUseParameter = 7;
	/// <summary>
	/// Four effect slots follow, three columns each: skill effect id, value type, value. Slot n
	/// starts at column 8 + 3 × (n − 1), so slot 3 uses columns 14, 15 and 16.
	/// </summary>
	public const byte iEffect01ExtraSkilleffectId = 8;
	public const byte iEffect01ExtravalueType = 9;
	public const byte iEffect01Extravalue = 10;
	public const byte iEffect02ExtraSkilleffectId = 11;
	public const byte iEffect02ExtravalueType = 12;
	public const byte iEffect02Extravalue = 13;
	public const byte iEffect03ExtraSkilleffectId = 14;
	public const byte iEffect03ExtravalueType = 15;
	public const byte iEffect03Extravalue = 16;
	public const byte iEffect04ExtraSkilleffectId = 17;
	public const byte iEffect04ExtravalueType = 18;
	public const byte iEffect04Extravalue = 19;
	public const byte iDesSwitch = 20;
	public const byte iDesSkilldata = 21;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_groupId;
	[SerializeField]
	private int					_equipLevel;
	[SerializeField]
	private int					_skillId;
	[SerializeField]
	private int					_range;
	[SerializeField]
	private int					_effectRange;
	/// <summary>
	/// Stored as a fraction. SkillStringManager shows it rounded after multiplying by 100, so 0.25
	/// is shown as 25%.
	/// </summary>
	[SerializeField]
	private float					_effectChance;
	[SerializeField]
	private int					_turnEnd;
	[SerializeField]
	private int					_useParameter;
	[SerializeField]
	private int					_effect01ExtraSkilleffectId;
	[SerializeField]
	private byte					_effect01ExtravalueType;
	[SerializeField]
	private float					_effect01Extravalue;
	[SerializeField]
	private int					_effect02ExtraSkilleffectId;
	[SerializeField]
	private byte					_effect02ExtravalueType;
	[SerializeField]
	private float					_effect02Extravalue;
	[SerializeField]
	private int					_effect03ExtraSkilleffectId;
	[SerializeField]
	private byte					_effect03ExtravalueType;
	[SerializeField]
	private float					_effect03Extravalue;
	[SerializeField]
	private int					_effect04ExtraSkilleffectId;
	[SerializeField]
	private byte					_effect04ExtravalueType;
	[SerializeField]
	private float					_effect04Extravalue;
	[SerializeField]
	private int					_desSwitch;
	[SerializeField]
	private string					_desSkilldata;
	#endregion // Variable_Member

	#region Property

	public int groupId
	{
		get { return _groupId; }
		set { _groupId = value; }
	}

	public int equipLevel
	{
		get { return _equipLevel; }
		set { _equipLevel = value; }
	}

	public int skillId
	{
		get { return _skillId; }
		set { _skillId = value; }
	}

	/// <summary>
	/// SkillStringManager adds the cast range line only when this is above zero.
	/// </summary>
	public int range
	{
		get { return _range; }
		set { _range = value; }
	}

	public int effectRange
	{
		get { return _effectRange; }
		set { _effectRange = value; }
	}

	public float effectChance
	{
		get { return _effectChance; }
		set { _effectChance = value; }
	}

	/// <summary>
	/// Turn count that SkillStringManager shows only when it is above zero.
	/// </summary>
	public int turnEnd
	{
		get { return _turnEnd; }
		set { _turnEnd = value; }
	}

	public int useParameter
	{
		get { return _useParameter; }
		set { _useParameter = value; }
	}

	public int effect01ExtraSkilleffectId
	{
		get { return _effect01ExtraSkilleffectId; }
		set { _effect01ExtraSkilleffectId = value; }
	}

	public byte effect01ExtravalueType
	{
		get { return _effect01ExtravalueType; }
		set { _effect01ExtravalueType = value; }
	}

	public float effect01Extravalue
	{
		get { return _effect01Extravalue; }
		set { _effect01Extravalue = value; }
	}

	public int effect02ExtraSkilleffectId
	{
		get { return _effect02ExtraSkilleffectId; }
		set { _effect02ExtraSkilleffectId = value; }
	}

	public byte effect02ExtravalueType
	{
		get { return _effect02ExtravalueType; }
		set { _effect02ExtravalueType = value; }
	}

	public float effect02Extravalue
	{
		get { return _effect02Extravalue; }
		set { _effect02Extravalue = value; }
	}

	public int effect03ExtraSkilleffectId
	{
		get { return _effect03ExtraSkilleffectId; }
		set { _effect03ExtraSkilleffectId = value; }
	}

	public byte effect03ExtravalueType
	{
		get { return _effect03ExtravalueType; }
		set { _effect03ExtravalueType = value; }
	}

	public float effect03Extravalue
	{
		get { return _effect03Extravalue; }
		set { _effect03Extravalue = value; }
	}

	public int effect04ExtraSkilleffectId
	{
		get { return _effect04ExtraSkilleffectId; }
		set { _effect04ExtraSkilleffectId = value; }
	}

	public byte effect04ExtravalueType
	{
		get { return _effect04ExtravalueType; }
		set { _effect04ExtravalueType = value; }
	}

	public float effect04Extravalue
	{
		get { return _effect04Extravalue; }
		set { _effect04Extravalue = value; }
	}

	public int desSwitch
	{
		get { return _desSwitch; }
		set { _desSwitch = value; }
	}

	public string desSkilldata
	{
		get { return _desSkilldata; }
		set { _desSkilldata = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns at once, so the row keeps whatever values it
		// already held.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Group, skill and effect id columns are hex text, converted here. The other columns are
		// parsed directly by the reader.
		groupId = DataFunc.ConvertHexU32(reader.GetField(0));
		equipLevel = reader.GetField<int>(1);
		skillId = DataFunc.ConvertHexU32(reader.GetField(2));
		range = reader.GetField<int>(3);
		effectRange = reader.GetField<int>(4);
		effectChance = reader.GetField<float>(5);
		turnEnd = reader.GetField<int>(6);
		useParameter = reader.GetField<int>(7);
		effect01ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(8));
		effect01ExtravalueType = reader.GetField<byte>(9);
		effect01Extravalue = reader.GetField<float>(10);
		effect02ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(11));
		effect02ExtravalueType = reader.GetField<byte>(12);
		effect02Extravalue = reader.GetField<float>(13);
		effect03ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(14));
		effect03ExtravalueType = reader.GetField<byte>(15);
		effect03Extravalue = reader.GetField<float>(16);
		effect04ExtraSkilleffectId = DataFunc.ConvertHexU32(reader.GetField(17));
		effect04ExtravalueType = reader.GetField<byte>(18);
		effect04Extravalue = reader.GetField<float>(19);
		desSwitch = reader.GetField<int>(20);
		// Kept as the raw field text, with no conversion.
		desSkilldata = reader.GetField(21);
	}

	/// <summary>
	/// Returns the field boxed in its own type: float for columns 5, 10, 13, 16 and 19, byte for 9,
	/// 12, 15 and 18, string for 21, and int for the rest.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return groupId;
		case 1:
			return equipLevel;
		case 2:
			return skillId;
		case 3:
			return range;
		case 4:
			return effectRange;
		case 5:
			return effectChance;
		case 6:
			return turnEnd;
		case 7:
			return useParameter;
		case 8:
			return effect01ExtraSkilleffectId;
		case 9:
			return effect01ExtravalueType;
		case 10:
			return effect01Extravalue;
		case 11:
			return effect02ExtraSkilleffectId;
		case 12:
			return effect02ExtravalueType;
		case 13:
			return effect02Extravalue;
		case 14:
			return effect03ExtraSkilleffectId;
		case 15:
			return effect03ExtravalueType;
		case 16:
			return effect03Extravalue;
		case 17:
			return effect04ExtraSkilleffectId;
		case 18:
			return effect04ExtravalueType;
		case 19:
			return effect04Extravalue;
		case 20:
			return desSwitch;
		case 21:
			return desSkilldata;
		// Any column outside 0 to 21, negatives included, gives null.
		default:
			return null;
		}
	}
}
