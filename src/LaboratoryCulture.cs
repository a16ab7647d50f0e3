/*
 * Holds one row of the Laboratory culture table. ReadData fills the fields from a CSV record by
 * column position, GetValueAtIndex hands any field back boxed by that same position, and CopyTo
 * duplicates a row into another instance. The i-constants, the enum members, the ReadData column
 * numbers and the GetValueAtIndex cases all share one numbering, so adding or moving a column
 * means changing all of them together.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// Laboratory.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LaboratoryCulture
{
	// "WorkIdx"
	public const byte iWorkIdx = 0;
	// "CultureApparatusNo"
	public const byte iCultureApparatusNo = 1;
	// "ActionNo"
	public const byte iActionNo = 2;
	// "Cooltime"
	public const byte iCooltime = 3;
	// "NeedItemid"
	public const byte iNeedItemid = 4;
	// "NeedNo"
	public const byte iNeedNo = 5;
	// "Type"
	public const byte iType = 6;
	// "Popup"
	public const byte iPopup = 7;

	/// <summary>
	/// Field numbers for LaboratoryCultureManager.GetDataWithValue: the gene item a culture uses.
	/// </summary>
	public enum ColumnName
	{
		ItemId = iNeedItemid,
	}

	/// <summary>
	/// Gives the same column number as ColumnName.ItemId, 4, under a second name; casting either
	/// member to int yields the field number at which GetValueAtIndex returns needItemid.
	/// </summary>
	public enum Property
	{
		GeneItemNo = iNeedItemid,
	}

	// "WorkIdx"
	[SerializeField]
	private byte _workIdx = (byte)0;
	// "CultureApparatusNo"
	[SerializeField]
	private int _cultureApparatusNo = (int)0;
	// "ActionNo"
	[SerializeField]
	private int _actionNo = (int)0;
	// "Cooltime"
	[SerializeField]
	private int _cooltime = (int)0;
	// "NeedItemid"
	[SerializeField]
	private int _needItemid = (int)0;
	// "NeedNo"
	[SerializeField]
	private int _needNo = (int)0;
	// "Type"
	[SerializeField]
	private byte _type = (byte)0;
	// "Popup"
	[SerializeField]
	private byte _popup = (byte)0;


	// "WorkIdx"
	public byte workIdx
	{
		get { return _workIdx;  }
		set { _workIdx = value;  }
	}

	// "CultureApparatusNo"
	public int cultureApparatusNo
	{
		get { return _cultureApparatusNo;  }
		set { _cultureApparatusNo = value;  }
	}

	// "ActionNo"
	public int actionNo
	{
		get { return _actionNo;  }
		set { _actionNo = value;  }
	}

	// "Cooltime"
	public int cooltime
	{
		get { return _cooltime;  }
		set { _cooltime = value;  }
	}

	// "NeedItemid"
	public int needItemid
	{
		get { return _needItemid;  }
		set { _needItemid = value;  }
	}

	// "NeedNo"
	public int needNo
	{
		get { return _needNo;  }
		set { _needNo = value;  }
	}

	// "Type"
	public byte type
	{
		get { return _type;  }
		set { _type = value;  }
	}

	// "Popup"
	public byte popup
	{
		get { return _popup;  }
		set { _popup = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		// A null reader or an empty record leaves every field at its current value, so a freshly
		// created row keeps its zero defaults.
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		this.workIdx = reader.GetField<byte>( 0 );
		this.cultureApparatusNo = reader.GetField<int>( 1 );
		this.actionNo = reader.GetField<int>( 2 );
		this.cooltime = reader.GetField<int>( 3 );
		// Column 4 is the only column here taken as raw text and passed through
		// DataFunc.ConvertHexU32 instead of a typed GetField call.
		this.needItemid = DataFunc.ConvertHexU32( reader.GetField( 4 ) );
		this.needNo = reader.GetField<int>( 5 );
		this.type = reader.GetField<byte>( 6 );
		this.popup = reader.GetField<byte>( 7 );
	}


	/// <summary>
	/// Returns the field at the given column number boxed as object; for example, 4 gives
	/// needItemid as a boxed int. Any number outside 0 to 7 falls through to null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return workIdx;
		case 1:
			return cultureApparatusNo;
		case 2:
			return actionNo;
		case 3:
			return cooltime;
		case 4:
			return needItemid;
		case 5:
			return needNo;
		case 6:
			return type;
		case 7:
			return popup;
		}

		return null;
	}


	/// <summary>
	/// Overwrites all eight fields of other, which must not be null.
	/// </summary>
	public void CopyTo( LaboratoryCulture other )
	{
		other.workIdx = this.workIdx;
		other.cultureApparatusNo = this.cultureApparatusNo;
		other.actionNo = this.actionNo;
		other.cooltime = this.cooltime;
		other.needItemid = this.needItemid;
		other.needNo = this.needNo;
		other.type = this.type;
		other.popup = this.popup;
	}
}
