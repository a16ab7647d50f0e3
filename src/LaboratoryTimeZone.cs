/*
 * Holds one row of the time zone table: four byte columns that ReadData reads from CSV,
 * GetValueAtIndex returns by number, and CopyTo duplicates. LaboratoryTimeZoneManager finds rows
 * by timeZoneIdx.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// LaboratoryTimezone.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LaboratoryTimeZone
{
	// "TimeZoneIdx"
	public const byte iTimeZoneIdx = 0;
	// "UseCount"
	public const byte iUseCount = 1;
	// "StartHour"
	public const byte iStartHour = 2;
	// "EndHour"
	public const byte iEndHour = 3;

	// "TimeZoneIdx"
	[SerializeField]
	private byte _timeZoneIdx = (byte)0;
	// "UseCount"
	[SerializeField]
	private byte _useCount = (byte)0;
	// "StartHour"
	[SerializeField]
	private byte _startHour = (byte)0;
	// "EndHour"
	[SerializeField]
	private byte _endHour = (byte)0;


	// "TimeZoneIdx"
	public byte timeZoneIdx
	{
		get { return _timeZoneIdx;  }
		set { _timeZoneIdx = value;  }
	}

	// "UseCount"
	public byte useCount
	{
		get { return _useCount;  }
		set { _useCount = value;  }
	}

	// "StartHour"
	public byte startHour
	{
		get { return _startHour;  }
		set { _startHour = value;  }
	}

	// "EndHour"
	public byte endHour
	{
		get { return _endHour;  }
		set { _endHour = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		// Leaves all four fields unchanged when there is no reader or the record is empty.
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		this.timeZoneIdx = reader.GetField<byte>( 0 );
		this.useCount = reader.GetField<byte>( 1 );
		// startHour and endHour are stored exactly as read, with no check on their order or on
		// their range beyond what a byte holds.
		this.startHour = reader.GetField<byte>( 2 );
		this.endHour = reader.GetField<byte>( 3 );
	}


	/// <summary>
	/// Column numbers 0 to 3 map to the fields in declaration order; any other number yields null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return timeZoneIdx;
		case 1:
			return useCount;
		case 2:
			return startHour;
		case 3:
			return endHour;
		}

		return null;
	}


	public void CopyTo( LaboratoryTimeZone other )
	{
		other.timeZoneIdx = this.timeZoneIdx;
		other.useCount = this.useCount;
		other.startHour = this.startHour;
		other.endHour = this.endHour;
	}
}
