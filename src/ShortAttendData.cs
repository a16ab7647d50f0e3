/*
 * Holds one ShortAttendData table row as a Unity-serializable object. ReadData fills its 11 fields
 * from a CsvHelper record, GetValueAtIndex returns one by column number, and CopyTo copies all of
 * them onto another row. The i-prefixed constants, the ReadData columns and the switch cases all
 * use the same numbering, 0 to 10.
 */
using UnityEngine;

[System.Serializable]
public class ShortAttendData {
	public const byte iPopupCode = 0;
	public const byte iDayNo = 1;
	public const byte iName = 2;
	public const byte iDesc = 3;
	public const byte iResourceType = 4;
	public const byte iResourceValue01 = 5;
	public const byte iResourceValue02 = 6;
	public const byte iResourceValue03 = 7;
	public const byte iResourceValue04 = 8;
	public const byte iResourceValue05 = 9;
	public const byte iDisplay = 10;
	[SerializeField]
	private int _popupCode;
	[SerializeField]
	private byte _dayNo;
	/// <summary>
	/// name is an int here, unlike the string names of the shop rows, and it is read through
	/// DataFunc.ConvertHexU32.
	/// </summary>
	[SerializeField]
	private int _name;
	[SerializeField]
	private string _desc;
	[SerializeField]
	private byte _resourceType;
	[SerializeField]
	private int _resourceValue01;
	[SerializeField]
	private int _resourceValue02;
	[SerializeField]
	private int _resourceValue03;
	[SerializeField]
	private int _resourceValue04;
	[SerializeField]
	private int _resourceValue05;
	[SerializeField]
	private string _display;
	public int popupCode {
		get { return _popupCode;  }
		set { _popupCode = value;  }
	}
	public byte dayNo {
		get { return _dayNo;  }
		set { _dayNo = value;  }
	}
	public int name {
		get { return _name;  }
		set { _name = value;  }
	}
	public string desc {
		get { return _desc;  }
		set { _desc = value;  }
	}
	public byte resourceType {
		get { return _resourceType;  }
		set { _resourceType = value;  }
	}
	public int resourceValue01 {
		get { return _resourceValue01;  }
		set { _resourceValue01 = value;  }
	}
	public int resourceValue02 {
		get { return _resourceValue02;  }
		set { _resourceValue02 = value;  }
	}
	public int resourceValue03 {
		get { return _resourceValue03;  }
		set { _resourceValue03 = value;  }
	}
	public int resourceValue04 {
		get { return _resourceValue04;  }
		set { _resourceValue04 = value;  }
	}
	public int resourceValue05 {
		get { return _resourceValue05;  }
		set { _resourceValue05 = value;  }
	}
	public string display {
		get { return _display;  }
		set { _display = value;  }
	}

	public void ReadData(CsvHelper.CsvReader reader) {
		// A null reader or an empty record returns early and leaves all fields unchanged.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		popupCode = reader.GetField<int>(0);
		// dayNo must convert to a byte, so values above 255 cannot be read.
		dayNo = reader.GetField<byte>(1);
		// Only name and resourceValue01 pass the raw text through ConvertHexU32; resourceValue02
		// to 05 are read as plain ints.
		name = DataFunc.ConvertHexU32(reader.GetField(2));
		desc = reader.GetField<string>(3);
		resourceType = reader.GetField<byte>(4);
		resourceValue01 = DataFunc.ConvertHexU32(reader.GetField(5));
		resourceValue02 = reader.GetField<int>(6);
		resourceValue03 = reader.GetField<int>(7);
		resourceValue04 = reader.GetField<int>(8);
		resourceValue05 = reader.GetField<int>(9);
		display = reader.GetField<string>(10);
	}

	/// <summary>
	/// Index 2 returns a boxed int for name, not a string. Any index outside 0 to 10 returns null.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch(index) {
		case 0:	return popupCode;
		case 1:	return dayNo;
		case 2:	return name;
		case 3:	return desc;
		case 4:	return resourceType;
		case 5:	return resourceValue01;
		case 6:	return resourceValue02;
		case 7:	return resourceValue03;
		case 8:	return resourceValue04;
		case 9:	return resourceValue05;
		case 10:	return display;
		default: return null;
		}
	}


	/// <summary>
	/// Copies all 11 fields onto other, which must not be null.
	/// </summary>
	public void CopyTo( ShortAttendData other )
	{
		other.popupCode = popupCode;
		other.dayNo = dayNo;
		other.name = name;
		other.desc = desc;
		other.resourceType = resourceType;
		other.resourceValue01 = resourceValue01;
		other.resourceValue02 = resourceValue02;
		other.resourceValue03 = resourceValue03;
		other.resourceValue04 = resourceValue04;
		other.resourceValue05 = resourceValue05;
		other.display = display;
	}
}
