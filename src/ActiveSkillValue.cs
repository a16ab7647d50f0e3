/*
 * Holds one row of the lord active skill value table. The row is read from a CSV record by column
 * number, handed back by the same numbers through GetValueAtIndex, and duplicated into another
 * instance by CopyTo.
 */
using UnityEngine;

/// <summary>
/// One row of the lord active skill values: the skill level reached at a lord level.
/// </summary>
[System.Serializable]
public class ActiveSkillValue
{
	#region Const_Member

	public const byte iLordskillId = 0;
	public const byte iSkillLevel = 1;
	public const byte iUserLevel = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_lordskillId;
	[SerializeField]
	private int					_skillLevel;
	[SerializeField]
	private int					_userLevel;
	#endregion // Variable_Member

	#region Property

	public int lordskillId
	{
		get { return _lordskillId; }
		set { _lordskillId = value; }
	}

	public int skillLevel
	{
		get { return _skillLevel; }
		set { _skillLevel = value; }
	}

	public int userLevel
	{
		get { return _userLevel; }
		set { _userLevel = value; }
	}

	#endregion // Property

	/// <summary>
	/// Column 0 goes through DataFunc.ConvertHexU32 as raw text and columns 1 and 2 are read as
	/// int; a null reader or an empty record leaves every field unchanged.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		lordskillId = DataFunc.ConvertHexU32(reader.GetField(0));
		skillLevel = reader.GetField<int>(1);
		userLevel = reader.GetField<int>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return lordskillId;
		case 1:
			return skillLevel;
		case 2:
			return userLevel;
		default:
			return null;
		}
	}

	/// <summary>
	/// Overwrites all three fields of other, which must not be null.
	/// </summary>
	public void CopyTo(ActiveSkillValue other)
	{
		other.lordskillId = lordskillId;
		other.skillLevel = skillLevel;
		other.userLevel = userLevel;
	}
}
