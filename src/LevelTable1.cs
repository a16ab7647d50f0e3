/*
 * Holds one row of level table 1: the level, the experience it needs and a running total. ReadData
 * fills the row from a CSV record by position, GetValueAtIndex returns fields by positions 0 to 2,
 * and CopyTo duplicates it.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// LevelTable1.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LevelTable1
{
	// "Level"
	public const byte iLevel = 0;
	// "NeedExp"
	public const byte iNeedExp = 1;
	// "TotalExp"
	public const byte iTotalExp = 2;

	// "Level"
	[SerializeField]
	private byte _level = (byte)0;
	// "NeedExp"
	[SerializeField]
	private int _needExp = (int)0;
	// "TotalExp"
	[SerializeField]
	private int _totalExp = (int)0;


	// "Level"
	public byte level
	{
		get { return _level;  }
		set { _level = value;  }
	}

	// "NeedExp"
	public int needExp
	{
		get { return _needExp;  }
		set { _needExp = value;  }
	}

	// "TotalExp"
	public int totalExp
	{
		get { return _totalExp;  }
		set { _totalExp = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		// level is a byte, so only levels 0 to 255 fit; the two experience columns are plain ints
		// and are stored as read.
		this.level = reader.GetField<byte>( 0 );
		this.needExp = reader.GetField<int>( 1 );
		this.totalExp = reader.GetField<int>( 2 );
	}


	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return level;
		case 1:
			return needExp;
		case 2:
			return totalExp;
		}

		return null;
	}


	public void CopyTo( LevelTable1 other )
	{
		other.level = this.level;
		other.needExp = this.needExp;
		other.totalExp = this.totalExp;
	}
}
