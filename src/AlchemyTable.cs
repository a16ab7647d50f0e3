/*
 * Defines one serializable row of the alchemy table: eight fields read from a CSV record, readable
 * by column number, and copyable into another row. The public i* constants give the column
 * numbers, and ReadData, GetValueAtIndex and the manager's field-number lookups all rely on the
 * same order, 0 to 7. Unity serializes the private fields, and the properties only wrap them.
 */
using UnityEngine;

[System.Serializable]
public class AlchemyTable 
{
	#region Const_Member

	/// <summary>
	/// Column numbers shared by ReadData and GetValueAtIndex; a caller passes one as fieldNo to the
	/// manager lookups, for example iAlchemyMax (3) selects alchemyMax.
	/// </summary>
	public const byte iGrade = 0;
	public const byte iAlchemyLevel = 1;
	public const byte iAlchemyPointid = 2;
	public const byte iAlchemyMax = 3;
	public const byte iAlchemyReward = 4;
	public const byte iAlchemySetcountid = 5;
	public const byte iAlchemySetcount = 6;
	public const byte iAlchemyRewardSet = 7;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private byte					_grade;
	[SerializeField]
	private byte					_alchemyLevel;
	[SerializeField]
	private int					_alchemyPointid;
	[SerializeField]
	private int					_alchemyMax;
	[SerializeField]
	private int					_alchemyReward;
	[SerializeField]
	private int					_alchemySetcountid;
	[SerializeField]
	private byte					_alchemySetcount;
	[SerializeField]
	private int					_alchemyRewardSet;
	#endregion // Variable_Member

	#region Property

	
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
	
	public byte alchemyLevel 
	{
		get
		{
			return _alchemyLevel;
		}
		
		set
		{
			_alchemyLevel = value;
		}
	}
	
	public int alchemyPointid 
	{
		get
		{
			return _alchemyPointid;
		}
		
		set
		{
			_alchemyPointid = value;
		}
	}
	
	public int alchemyMax 
	{
		get
		{
			return _alchemyMax;
		}
		
		set
		{
			_alchemyMax = value;
		}
	}
	
	public int alchemyReward 
	{
		get
		{
			return _alchemyReward;
		}
		
		set
		{
			_alchemyReward = value;
		}
	}
	
	public int alchemySetcountid 
	{
		get
		{
			return _alchemySetcountid;
		}
		
		set
		{
			_alchemySetcountid = value;
		}
	}
	
	public byte alchemySetcount 
	{
		get
		{
			return _alchemySetcount;
		}
		
		set
		{
			_alchemySetcount = value;
		}
	}
	
	public int alchemyRewardSet 
	{
		get
		{
			return _alchemyRewardSet;
		}
		
		set
		{
			_alchemyRewardSet = value;
		}
	}
	#endregion // Property

	public  void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field at its previous value rather than
		// clearing it.
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		grade = reader.GetField<byte>(0);
		alchemyLevel = reader.GetField<byte>(1);
		// Columns 2 and 5 are read as raw text and converted with DataFunc.ConvertHexU32, unlike
		// the other int columns, which GetField<int> parses directly.
		alchemyPointid = DataFunc.ConvertHexU32(reader.GetField(2));
		alchemyMax = reader.GetField<int>(3);
		alchemyReward = reader.GetField<int>(4);
		alchemySetcountid = DataFunc.ConvertHexU32(reader.GetField(5));
		alchemySetcount = reader.GetField<byte>(6);
		alchemyRewardSet = reader.GetField<int>(7);
		
	}
	
	public object GetValueAtIndex(int index)
	{
		
		// Returns the field boxed as its own type, byte or int, which is why the manager compares
		// results by ToString; any index outside 0 to 7 yields null.
		switch(index)
		{
		case 0:
			return grade;
		case 1:
			return alchemyLevel;
		case 2:
			return alchemyPointid;
		case 3:
			return alchemyMax;
		case 4:
			return alchemyReward;
		case 5:
			return alchemySetcountid;
		case 6:
			return alchemySetcount;
		case 7:
			return alchemyRewardSet;
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Overwrites all eight fields of other with this row's values, so other must already be an
	/// existing instance.
	/// </summary>
	public void CopyTo(AlchemyTable other)
	{
		other.grade = grade;
		other.alchemyLevel = alchemyLevel;
		other.alchemyPointid = alchemyPointid;
		other.alchemyMax = alchemyMax;
		other.alchemyReward = alchemyReward;
		other.alchemySetcountid = alchemySetcountid;
		other.alchemySetcount = alchemySetcount;
		other.alchemyRewardSet = alchemyRewardSet;
	}
}
