using UnityEngine;

/// <summary>
/// Disassembly row keyed by equipment category, grade and quality.
/// </summary>
[System.Serializable]
public class EquipDisassemble
{
	#region Const_Member

	public const byte iCategory = 0;
	public const byte iGrade = 1;
	public const byte iQuality = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_category;
	[SerializeField]
	private byte					_grade;
	[SerializeField]
	private int					_quality;
	#endregion // Variable_Member

	#region Property

	public int category
	{
		get
		{
			return _category;
		}
		
		set
		{
			_category = value;
		}
	}

	public byte grade
	{
		get
		{
			return _grade;
		}
		
		set
		{
			_grade = value;
		}
	}

	public int quality
	{
		get
		{
			return _quality;
		}
		
		set
		{
			_quality = value;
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

		category = reader.GetField<int>(0);
		grade = reader.GetField<byte>(1);
		quality = reader.GetField<int>(2);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 2 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return category;
		case 1:
			return grade;
		case 2:
			return quality;
		default:
			return null;
		}
	}

	public void CopyTo(EquipDisassemble other)
	{
		other.category = category;
		other.grade = grade;
		other.quality = quality;
	}
}
