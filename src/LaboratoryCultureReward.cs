/*
 * Holds one row of the culture reward table, keyed by creatureId, with two text columns and four
 * integer columns. ReadData fills it from a CSV record by position, GetValueAtIndex returns fields
 * by the same positions 0 to 6, and CopyTo duplicates a row. LaboratoryCultureRewardManager finds
 * rows through creatureId and through GetValueAtIndex.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// LaboratoryCultureReward.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LaboratoryCultureReward
{
	// "CreatureId"
	public const byte iCreatureId = 0;
	// "Title"
	public const byte iTitle = 1;
	// "Name"
	public const byte iName = 2;
	// "ValueNo"
	public const byte iValueNo = 3;
	// "ValueOpen"
	public const byte iValueOpen = 4;
	// "ValueMin"
	public const byte iValueMin = 5;
	// "ValueMax"
	public const byte iValueMax = 6;

	// "CreatureId"
	[SerializeField]
	private int _creatureId = (int)0;
	// "Title"
	[SerializeField]
	private string _title;
	// "Name"
	[SerializeField]
	private string _name;
	// "ValueNo"
	[SerializeField]
	private int _valueNo = (int)0;
	// "ValueOpen"
	[SerializeField]
	private int _valueOpen = (int)0;
	// "ValueMin"
	[SerializeField]
	private int _valueMin = (int)0;
	// "ValueMax"
	[SerializeField]
	private int _valueMax = (int)0;


	// "CreatureId"
	public int creatureId
	{
		get { return _creatureId;  }
		set { _creatureId = value;  }
	}

	// "Title"
	public string title
	{
		get { return _title;  }
		set { _title = value;  }
	}

	// "Name"
	public string name
	{
		get { return _name;  }
		set { _name = value;  }
	}

	// "ValueNo"
	public int valueNo
	{
		get { return _valueNo;  }
		set { _valueNo = value;  }
	}

	// "ValueOpen"
	public int valueOpen
	{
		get { return _valueOpen;  }
		set { _valueOpen = value;  }
	}

	// "ValueMin"
	public int valueMin
	{
		get { return _valueMin;  }
		set { _valueMin = value;  }
	}

	// "ValueMax"
	public int valueMax
	{
		get { return _valueMax;  }
		set { _valueMax = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		// Returns without touching any field when there is no reader or the record is empty.
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		// The id column is converted from its raw text by DataFunc.ConvertHexU32 rather than read
		// as an int, so GetData compares ids against that converted value.
		this.creatureId = DataFunc.ConvertHexU32( reader.GetField( 0 ) );
		this.title = reader.GetField<string>( 1 );
		this.name = reader.GetField<string>( 2 );
		this.valueNo = reader.GetField<int>( 3 );
		this.valueOpen = reader.GetField<int>( 4 );
		this.valueMin = reader.GetField<int>( 5 );
		this.valueMax = reader.GetField<int>( 6 );
	}


	/// <summary>
	/// Indices 1 and 2 return strings, which are null if ReadData never set them; indices outside 0
	/// to 6 return null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return creatureId;
		case 1:
			return title;
		case 2:
			return name;
		case 3:
			return valueNo;
		case 4:
			return valueOpen;
		case 5:
			return valueMin;
		case 6:
			return valueMax;
		}

		return null;
	}


	/// <summary>
	/// Copies all seven fields; title and name are strings, so both rows then refer to the same
	/// immutable string objects.
	/// </summary>
	public void CopyTo( LaboratoryCultureReward other )
	{
		other.creatureId = this.creatureId;
		other.title = this.title;
		other.name = this.name;
		other.valueNo = this.valueNo;
		other.valueOpen = this.valueOpen;
		other.valueMin = this.valueMin;
		other.valueMax = this.valueMax;
	}
}
