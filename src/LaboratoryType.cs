/*
 * Holds one row of the laboratory type table: mostly byte columns, plus a shop code and a name.
 * ReadData fills it by CSV column position, GetValueAtIndex returns fields by the same positions 0
 * to 5, and CopyTo duplicates a row. LaboratoryTypeManager keys rows by workIdx.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// Laboratory.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LaboratoryType
{
	// "ToolType"
	public const byte iToolType = 0;
	// "ResType"
	public const byte iResType = 1;
	// "WorkType"
	public const byte iWorkType = 2;
	// "WorkIdx"
	public const byte iWorkIdx = 3;
	// "ShopCode"
	public const byte iShopCode = 4;
	// "Name"
	public const byte iName = 5;

	// "ToolType"
	[SerializeField]
	private byte _toolType = (byte)0;
	// "ResType"
	[SerializeField]
	private byte _resType = (byte)0;
	// "WorkType"
	[SerializeField]
	private byte _workType = (byte)0;
	// "WorkIdx"
	[SerializeField]
	private byte _workIdx = (byte)0;
	// "ShopCode"
	[SerializeField]
	private int _shopCode = (int)0;
	// "Name"
	[SerializeField]
	private string _name;


	// "ToolType"
	public byte toolType
	{
		get { return _toolType;  }
		set { _toolType = value;  }
	}

	// "ResType"
	public byte resType
	{
		get { return _resType;  }
		set { _resType = value;  }
	}

	// "WorkType"
	public byte workType
	{
		get { return _workType;  }
		set { _workType = value;  }
	}

	// "WorkIdx"
	public byte workIdx
	{
		get { return _workIdx;  }
		set { _workIdx = value;  }
	}

	// "ShopCode"
	public int shopCode
	{
		get { return _shopCode;  }
		set { _shopCode = value;  }
	}

	// "Name"
	public string name
	{
		get { return _name;  }
		set { _name = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		// Fields are read in column order 0 to 5. Each index must match its i-constant and its
		// GetValueAtIndex case, or lookups by field number reach the wrong column.
		this.toolType = reader.GetField<byte>( 0 );
		this.resType = reader.GetField<byte>( 1 );
		this.workType = reader.GetField<byte>( 2 );
		this.workIdx = reader.GetField<byte>( 3 );
		this.shopCode = reader.GetField<int>( 4 );
		this.name = reader.GetField<string>( 5 );
	}


	/// <summary>
	/// Index 3 returns workIdx, the key GetData uses; indices outside 0 to 5 give null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return toolType;
		case 1:
			return resType;
		case 2:
			return workType;
		case 3:
			return workIdx;
		case 4:
			return shopCode;
		case 5:
			return name;
		}

		return null;
	}


	/// <summary>
	/// Copies every field into other, which must not be null.
	/// </summary>
	public void CopyTo( LaboratoryType other )
	{
		other.toolType = this.toolType;
		other.resType = this.resType;
		other.workType = this.workType;
		other.workIdx = this.workIdx;
		other.shopCode = this.shopCode;
		other.name = this.name;
	}
}
