/*
 * Holds one defense stage row and fills it from a CSV record through ReadData, whose column
 * numbers match the i* constants and GetValueAtIndex. Ids are parsed as hex, counts, levels and
 * range as decimal, and targetTag and dgGuide are kept as raw text.
 */
using UnityEngine;

/// <summary>
/// Settings of one defense dungeon: its monster group, wave count, the tag of the object to protect and the tip text.
/// </summary>
[System.Serializable]
public class DefenseStageInfo
{
	#region Const_Member

	public const byte iDgId = 0;
	public const byte iMonsterGroupId = 1;
	public const byte iMaxStageCount = 2;
	public const byte iExtraLevel = 3;
	public const byte iExtraSkillLevel = 4;
	public const byte iTargetTag = 5;
	public const byte iObjectProtectRange = 6;
	public const byte iDgGuide = 7;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_dgId;
	[SerializeField]
	private int					_monsterGroupId;
	[SerializeField]
	private int					_maxStageCount;
	[SerializeField]
	private int					_extraLevel;
	/// <summary>
	/// Read with GetField&lt;byte&gt;, so the cell must fit 0 to 255.
	/// </summary>
	[SerializeField]
	private byte					_extraSkillLevel;
	[SerializeField]
	private string					_targetTag;
	[SerializeField]
	private int					_objectProtectRange;
	[SerializeField]
	private string					_dgGuide;
	#endregion // Variable_Member

	#region Property

	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int monsterGroupId
	{
		get { return _monsterGroupId; }
		set { _monsterGroupId = value; }
	}

	public int maxStageCount
	{
		get { return _maxStageCount; }
		set { _maxStageCount = value; }
	}

	public int extraLevel
	{
		get { return _extraLevel; }
		set { _extraLevel = value; }
	}

	public byte extraSkillLevel
	{
		get { return _extraSkillLevel; }
		set { _extraSkillLevel = value; }
	}

	public string targetTag
	{
		get { return _targetTag; }
		set { _targetTag = value; }
	}

	public int objectProtectRange
	{
		get { return _objectProtectRange; }
		set { _objectProtectRange = value; }
	}

	public string dgGuide
	{
		get { return _dgGuide; }
		set { _dgGuide = value; }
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

		// Both ids are hex codes; an empty or unreadable cell gives -1 rather than an error.
		dgId = DataFunc.ConvertHexU32(reader.GetField(0));
		monsterGroupId = DataFunc.ConvertHexU32(reader.GetField(1));
		maxStageCount = reader.GetField<int>(2);
		extraLevel = reader.GetField<int>(3);
		extraSkillLevel = reader.GetField<byte>(4);
		// The tag text is stored exactly as read, with no trimming or check.
		targetTag = reader.GetField(5);
		objectProtectRange = reader.GetField<int>(6);
		dgGuide = reader.GetField(7);
	}

	/// <summary>
	/// Returns each field boxed by column number, 0 to 7, and null for any other index.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return dgId;
		case 1:
			return monsterGroupId;
		case 2:
			return maxStageCount;
		case 3:
			return extraLevel;
		case 4:
			// This comes back as a boxed byte, so its ToString matches the other numbers, but
			// Equals against a boxed int of the same value is false.
			return extraSkillLevel;
		case 5:
			return targetTag;
		case 6:
			return objectProtectRange;
		case 7:
			return dgGuide;
		default:
			return null;
		}
	}
}
