using UnityEngine;

/// <summary>
/// One active skill of the lord: its id, name, icon sprite and the kind of effect it has.
/// </summary>
[System.Serializable]
public class ActiveData
{
	#region Const_Member

	public const byte iLordskillId = 0;
	public const byte iName = 1;
	public const byte iIconString = 2;
	public const byte iEffectType = 3;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_lordskillId;
	[SerializeField]
	private string					_name;
	[SerializeField]
	private string					_iconString;
	[SerializeField]
	private CombatSkillType					_effectType;
	#endregion // Variable_Member

	#region Property

	public int lordskillId
	{
		get { return _lordskillId; }
		set { _lordskillId = value; }
	}

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public string iconString
	{
		get { return _iconString; }
		set { _iconString = value; }
	}

	public CombatSkillType effectType
	{
		get { return _effectType; }
		set { _effectType = value; }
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

		lordskillId = DataFunc.ConvertHexU32(reader.GetField(0));
		name = reader.GetField(1);
		iconString = reader.GetField(2);
		effectType = (CombatSkillType)reader.GetField<int>(3);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return lordskillId;
		case 1:
			return name;
		case 2:
			return iconString;
		case 3:
			return effectType;
		default:
			return null;
		}
	}
}
