/*
 * Holds one row of the laboratory time table. ReadData fills it from a CSV record, GetValueAtIndex
 * reads fields back by column number, and CopyTo duplicates a row. Column positions 0 to 6 are
 * shared by the i-constants, ReadData and GetValueAtIndex, so a column change must be made in all
 * three.
 */
using UnityEngine;
using System;

// -------------------------------------------------------------------------------------
// LaboratoryTime.csv
// -------------------------------------------------------------------------------------
[Serializable]
public class LaboratoryTime
{
	// "WorkIdx"
	public const byte iWorkIdx = 0;
	// "Level"
	public const byte iLevel = 1;
	// "Exp"
	public const byte iExp = 2;
	// "Img"
	public const byte iImg = 3;
	// "Reward"
	public const byte iReward = 4;
	// "TimezoneIdx"
	public const byte iTimezoneIdx = 5;
	// "Cashcount"
	public const byte iCashcount = 6;

	// "WorkIdx"
	[SerializeField]
	private byte _workIdx = (byte)0;
	// "Level"
	[SerializeField]
	private byte _level = (byte)0;
	// "Exp"
	[SerializeField]
	private int _exp = (int)0;
	// "Img"
	[SerializeField]
	private string _img;
	// "Reward"
	[SerializeField]
	private int _reward = (int)0;
	// "TimezoneIdx"
	[SerializeField]
	private byte _timezoneIdx = (byte)0;
	// "Cashcount"
	[SerializeField]
	private byte _cashcount = (byte)0;


	// "WorkIdx"
	public byte workIdx
	{
		get { return _workIdx;  }
		set { _workIdx = value;  }
	}

	// "Level"
	public byte level
	{
		get { return _level;  }
		set { _level = value;  }
	}

	// "Exp"
	public int exp
	{
		get { return _exp;  }
		set { _exp = value;  }
	}

	// "Img"
	public string img
	{
		get { return _img;  }
		set { _img = value;  }
	}

	// "Reward"
	public int reward
	{
		get { return _reward;  }
		set { _reward = value;  }
	}

	// "TimezoneIdx"
	public byte timezoneIdx
	{
		get { return _timezoneIdx;  }
		set { _timezoneIdx = value;  }
	}

	// "Cashcount"
	public byte cashcount
	{
		get { return _cashcount;  }
		set { _cashcount = value;  }
	}


	public void ReadData( CsvHelper.CsvReader reader )
	{
		if ( reader == null || reader.IsRecordEmpty() )
			return;

		// The byte columns (workIdx, level, timezoneIdx, cashcount) only accept 0 to 255; a value
		// outside that range makes the typed GetField conversion fail.
		this.workIdx = reader.GetField<byte>( 0 );
		this.level = reader.GetField<byte>( 1 );
		this.exp = reader.GetField<int>( 2 );
		// img is read as plain text, while every other column goes through a typed conversion.
		this.img = reader.GetField<string>( 3 );
		this.reward = reader.GetField<int>( 4 );
		this.timezoneIdx = reader.GetField<byte>( 5 );
		this.cashcount = reader.GetField<byte>( 6 );
	}


	/// <summary>
	/// Boxes the requested field; for example, 5 returns timezoneIdx as a boxed byte, so callers
	/// must compare by text or unbox to byte. Other numbers return null.
	/// </summary>
	public object GetValueAtIndex( int index )
	{
		switch (index)
		{
		case 0:
			return workIdx;
		case 1:
			return level;
		case 2:
			return exp;
		case 3:
			return img;
		case 4:
			return reward;
		case 5:
			return timezoneIdx;
		case 6:
			return cashcount;
		}

		return null;
	}


	public void CopyTo( LaboratoryTime other )
	{
		other.workIdx = this.workIdx;
		other.level = this.level;
		other.exp = this.exp;
		other.img = this.img;
		other.reward = this.reward;
		other.timezoneIdx = this.timezoneIdx;
		other.cashcount = this.cashcount;
	}
}
