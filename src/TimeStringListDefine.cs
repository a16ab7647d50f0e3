using UnityEngine;

/// <summary>
/// One row of the time string list: a string id whose text holds a date or time, and the kind of
/// that text (define).
/// </summary>
[System.Serializable]
public class TimeStringListDefine
{
	#region Const_Member

	public const byte iStringId = 0;
	public const byte iDefine = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_stringId;
	[SerializeField]
	private byte				_define;
	#endregion // Variable_Member

	#region Property

	public int stringId
	{
		get { return _stringId; }
		set { _stringId = value; }
	}

	public byte define
	{
		get { return _define; }
		set { _define = value; }
	}
	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		stringId = DataFunc.ConvertHexU32(reader.GetField(iStringId));
		define = reader.GetField<byte>(iDefine);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case iStringId:
			return stringId;
		case iDefine:
			return define;
		default:
			return null;
		}
	}
}
