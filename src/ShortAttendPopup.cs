/*
 * Holds one ShortAttendPopup table row as a Unity-serializable object with 12 fields. ReadData
 * fills them from a CsvHelper record, GetValueAtIndex returns one by column number, and CopyTo
 * copies them all onto another row; the i-prefixed constants give the shared numbering 0 to 11.
 * popupCode is also a field of ShortAttendData, where it is column 0 instead of 1.
 */
using UnityEngine;

[System.Serializable]
public class ShortAttendPopup {
	public const byte iTarget = 0;
	public const byte iPopupCode = 1;
	public const byte iStartDate = 2;
	public const byte iEndDate = 3;
	public const byte iRewardEndDate = 4;
	public const byte iAbsenceIgnore = 5;
	public const byte iDueDays = 6;
	public const byte iDueEnds = 7;
	public const byte iLastlogin = 8;
	public const byte iPopupTitle = 9;
	public const byte iPopupDesc = 10;
	public const byte iPopupWarning = 11;
	[SerializeField]
	private byte _target;
	[SerializeField]
	private int _popupCode;
	/// <summary>
	/// The three date fields and lastlogin are kept as the raw CSV text, and nothing here parses
	/// them.
	/// </summary>
	[SerializeField]
	private string _startDate;
	[SerializeField]
	private string _endDate;
	[SerializeField]
	private string _rewardEndDate;
	[SerializeField]
	private byte _absenceIgnore;
	[SerializeField]
	private byte _dueDays;
	[SerializeField]
	private byte _dueEnds;
	[SerializeField]
	private string _lastlogin;
	[SerializeField]
	private int _popupTitle;
	[SerializeField]
	private int _popupDesc;
	[SerializeField]
	private int _popupWarning;
	public byte target {
		get { return _target;  }
		set { _target = value;  }
	}
	public int popupCode {
		get { return _popupCode;  }
		set { _popupCode = value;  }
	}
	public string startDate {
		get { return _startDate;  }
		set { _startDate = value;  }
	}
	public string endDate {
		get { return _endDate;  }
		set { _endDate = value;  }
	}
	public string rewardEndDate {
		get { return _rewardEndDate;  }
		set { _rewardEndDate = value;  }
	}
	public byte absenceIgnore {
		get { return _absenceIgnore;  }
		set { _absenceIgnore = value;  }
	}
	public byte dueDays {
		get { return _dueDays;  }
		set { _dueDays = value;  }
	}
	public byte dueEnds {
		get { return _dueEnds;  }
		set { _dueEnds = value;  }
	}
	public string lastlogin {
		get { return _lastlogin;  }
		set { _lastlogin = value;  }
	}
	public int popupTitle {
		get { return _popupTitle;  }
		set { _popupTitle = value;  }
	}
	public int popupDesc {
		get { return _popupDesc;  }
		set { _popupDesc = value;  }
	}
	public int popupWarning {
		get { return _popupWarning;  }
		set { _popupWarning = value;  }
	}

	public void ReadData(CsvHelper.CsvReader reader) {
		// A null reader or an empty record returns early and keeps every field as it was.
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}
		// target, absenceIgnore, dueDays and dueEnds are byte columns and must convert to a value
		// from 0 to 255.
		target = reader.GetField<byte>(0);
		popupCode = reader.GetField<int>(1);
		startDate = reader.GetField<string>(2);
		endDate = reader.GetField<string>(3);
		rewardEndDate = reader.GetField<string>(4);
		absenceIgnore = reader.GetField<byte>(5);
		dueDays = reader.GetField<byte>(6);
		dueEnds = reader.GetField<byte>(7);
		lastlogin = reader.GetField<string>(8);
		// The popup title, description and warning columns go through DataFunc.ConvertHexU32 on
		// the raw text, unlike popupCode, which is a plain int.
		popupTitle = DataFunc.ConvertHexU32(reader.GetField(9));
		popupDesc = DataFunc.ConvertHexU32(reader.GetField(10));
		popupWarning = DataFunc.ConvertHexU32(reader.GetField(11));
	}

	/// <summary>
	/// Indices 2, 3, 4 and 8 return strings, and the rest return boxed bytes or ints. An index
	/// outside 0 to 11 returns null.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch(index) {
		case 0:	return target;
		case 1:	return popupCode;
		case 2:	return startDate;
		case 3:	return endDate;
		case 4:	return rewardEndDate;
		case 5:	return absenceIgnore;
		case 6:	return dueDays;
		case 7:	return dueEnds;
		case 8:	return lastlogin;
		case 9:	return popupTitle;
		case 10:	return popupDesc;
		case 11:	return popupWarning;
		default: return null;
		}
	}


	/// <summary>
	/// Copies all 12 fields onto other, which must not be null.
	/// </summary>
	public void CopyTo( ShortAttendPopup other )
	{
		other.target = target;
		other.popupCode = popupCode;
		other.startDate = startDate;
		other.endDate = endDate;
		other.rewardEndDate = rewardEndDate;
		other.absenceIgnore = absenceIgnore;
		other.dueDays = dueDays;
		other.dueEnds = dueEnds;
		other.lastlogin = lastlogin;
		other.popupTitle = popupTitle;
		other.popupDesc = popupDesc;
		other.popupWarning = popupWarning;
	}
}
