using UnityEngine;

/// <summary>
/// Lord level row: the experience needed for this level and the total experience at its end.
/// </summary>
[System.Serializable]
public class LordLevelTable
{
	#region Const_Member

	public const byte iLevel = 0;
	public const byte iNeedExp = 1;
	public const byte iTotalExp = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_level;
	[SerializeField]
	private int					_needExp;
	[SerializeField]
	private int					_totalExp;
	#endregion // Variable_Member

	#region Property

	public int level
	{
		get
		{
			return _level;
		}
		
		set
		{
			_level = value;
		}
	}

	public int needExp
	{
		get
		{
			return _needExp;
		}
		
		set
		{
			_needExp = value;
		}
	}

	public int totalExp
	{
		get
		{
			return _totalExp;
		}
		
		set
		{
			_totalExp = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 2 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		level = reader.GetField<int>(0);
		needExp = reader.GetField<int>(1);
		totalExp = reader.GetField<int>(2);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 2 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return level;
		case 1:
			return needExp;
		case 2:
			return totalExp;
		default:
			return null;
		}
	}

	public void CopyTo(LordLevelTable other)
	{
		other.level = level;
		other.needExp = needExp;
		other.totalExp = totalExp;
	}
}
