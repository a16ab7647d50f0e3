/*
 * A serializable row of the lord mastery table, filled from one CSV record by ReadData, with
 * column numbers given by the fourteen i* constants. GetValueAtIndex returns the same columns
 * boxed for field lookups, and CopyTo writes every field into another instance.
 */
using UnityEngine;

/// <summary>
/// One lord mastery: its place in the mastery board, the points it needs and uses, its factor per level and texts.
/// </summary>
[System.Serializable]
public class MasteryData
{
	#region Const_Member

	public const byte iLmasteryId = 0;
	public const byte iCategory = 1;
	public const byte iRowNo = 2;
	public const byte iColumnNo = 3;
	public const byte iMaxNo = 4;
	public const byte iLordpointUse = 5;
	public const byte iLordpointRequire = 6;
	public const byte iMasteryidRequire = 7;
	public const byte iMasteryFactor = 8;
	public const byte iShowType = 9;
	public const byte iIconString = 10;
	public const byte iName = 11;
	public const byte iDesc = 12;
	public const byte iNoLearnDesc = 13;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_lmasteryId;
	[SerializeField]
	private byte					_category;
	/// <summary>
	/// Row and column place the mastery within its category's board; both are bytes, so each lies
	/// in 0 to 255.
	/// </summary>
	[SerializeField]
	private byte					_rowNo;
	[SerializeField]
	private byte					_columnNo;
	/// <summary>
	/// maxNo is also read with GetField&lt;byte&gt;, so the table's value has to fit 0 to 255.
	/// </summary>
	[SerializeField]
	private byte					_maxNo;
	/// <summary>
	/// lordpointUse is a byte while lordpointRequire is an int, so the two columns are read with
	/// different conversions and a use above 255 cannot be stored.
	/// </summary>
	[SerializeField]
	private byte					_lordpointUse;
	[SerializeField]
	private int					_lordpointRequire;
	/// <summary>
	/// Holds another mastery's id. It is read through the same conversion as lmasteryId, so the two
	/// compare directly.
	/// </summary>
	[SerializeField]
	private int					_masteryidRequire;
	[SerializeField]
	private float					_masteryFactor;
	[SerializeField]
	private byte					_showType;
	[SerializeField]
	private string					_iconString;
	[SerializeField]
	private string					_name;
	[SerializeField]
	private string					_desc;
	[SerializeField]
	private string					_noLearnDesc;
	#endregion // Variable_Member

	#region Property

	public int lmasteryId
	{
		get
		{
			return _lmasteryId;
		}
		
		set
		{
			_lmasteryId = value;
		}
	}

	public byte category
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

	public byte rowNo
	{
		get
		{
			return _rowNo;
		}
		
		set
		{
			_rowNo = value;
		}
	}

	public byte columnNo
	{
		get
		{
			return _columnNo;
		}
		
		set
		{
			_columnNo = value;
		}
	}

	public byte maxNo
	{
		get
		{
			return _maxNo;
		}
		
		set
		{
			_maxNo = value;
		}
	}

	public byte lordpointUse
	{
		get
		{
			return _lordpointUse;
		}
		
		set
		{
			_lordpointUse = value;
		}
	}

	public int lordpointRequire
	{
		get
		{
			return _lordpointRequire;
		}
		
		set
		{
			_lordpointRequire = value;
		}
	}

	public int masteryidRequire
	{
		get
		{
			return _masteryidRequire;
		}
		
		set
		{
			_masteryidRequire = value;
		}
	}

	public float masteryFactor
	{
		get
		{
			return _masteryFactor;
		}
		
		set
		{
			_masteryFactor = value;
		}
	}

	public byte showType
	{
		get
		{
			return _showType;
		}
		
		set
		{
			_showType = value;
		}
	}

	public string iconString
	{
		get
		{
			return _iconString;
		}
		
		set
		{
			_iconString = value;
		}
	}

	public string name
	{
		get
		{
			return _name;
		}
		
		set
		{
			_name = value;
		}
	}

	public string desc
	{
		get
		{
			return _desc;
		}
		
		set
		{
			_desc = value;
		}
	}

	public string noLearnDesc
	{
		get
		{
			return _noLearnDesc;
		}
		
		set
		{
			_noLearnDesc = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 13 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		// Both id columns, 0 and 7, are converted from text through DataFunc.ConvertHexU32. The
		// other numeric columns use CsvHelper's typed GetField, and columns 10 to 13 are kept as
		// raw text.
		lmasteryId = DataFunc.ConvertHexU32(reader.GetField(0));
		category = reader.GetField<byte>(1);
		rowNo = reader.GetField<byte>(2);
		columnNo = reader.GetField<byte>(3);
		maxNo = reader.GetField<byte>(4);
		lordpointUse = reader.GetField<byte>(5);
		lordpointRequire = reader.GetField<int>(6);
		masteryidRequire = DataFunc.ConvertHexU32(reader.GetField(7));
		masteryFactor = reader.GetField<float>(8);
		showType = reader.GetField<byte>(9);
		iconString = reader.GetField(10);
		name = reader.GetField(11);
		desc = reader.GetField(12);
		noLearnDesc = reader.GetField(13);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 13 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return lmasteryId;
		case 1:
			return category;
		case 2:
			return rowNo;
		case 3:
			return columnNo;
		case 4:
			return maxNo;
		case 5:
			return lordpointUse;
		case 6:
			return lordpointRequire;
		case 7:
			return masteryidRequire;
		case 8:
			return masteryFactor;
		case 9:
			return showType;
		case 10:
			return iconString;
		case 11:
			return name;
		case 12:
			return desc;
		case 13:
			return noLearnDesc;
		default:
			return null;
		}
	}

	/// <summary>
	/// other must not be null; CopyTo assigns to it without a check.
	/// </summary>
	public void CopyTo(MasteryData other)
	{
		// All fourteen fields are assigned, so other ends up equal field by field; the strings
		// become the same string objects, which cannot be changed in place.
		other.lmasteryId = lmasteryId;
		other.category = category;
		other.rowNo = rowNo;
		other.columnNo = columnNo;
		other.maxNo = maxNo;
		other.lordpointUse = lordpointUse;
		other.lordpointRequire = lordpointRequire;
		other.masteryidRequire = masteryidRequire;
		other.masteryFactor = masteryFactor;
		other.showType = showType;
		other.iconString = iconString;
		other.name = name;
		other.desc = desc;
		other.noLearnDesc = noLearnDesc;
	}
}
