using UnityEngine;

/// <summary>
/// Description text of an equipment set group.
/// </summary>
[System.Serializable]
public class SetItemDesc
{
	#region Const_Member

	public const byte iSetGroupId = 0;
	public const byte iSetDesc = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_setGroupId;
	[SerializeField]
	private string					_setDesc;
	#endregion // Variable_Member

	#region Property

	public int setGroupId
	{
		get
		{
			return _setGroupId;
		}
		
		set
		{
			_setGroupId = value;
		}
	}

	public string setDesc
	{
		get
		{
			return _setDesc;
		}
		
		set
		{
			_setDesc = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 1 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		setGroupId = DataFunc.ConvertHexU32(reader.GetField(0));
		setDesc = reader.GetField(1);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return setGroupId;
		case 1:
			return setDesc;
		default:
			return null;
		}
	}

	public void CopyTo(SetItemDesc other)
	{
		other.setGroupId = setGroupId;
		other.setDesc = setDesc;
	}
}
