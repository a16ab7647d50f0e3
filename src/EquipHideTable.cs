using UnityEngine;

/// <summary>
/// Hide settings of an equipment or set group: whether it is shown in the collection and while loading.
/// </summary>
[System.Serializable]
public class EquipHideTable
{
	#region Const_Member

	public const byte iId = 0;
	public const byte iType = 1;
	public const byte iCollection = 2;
	public const byte iLoading = 3;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_type;
	[SerializeField]
	private int					_collection;
	[SerializeField]
	private int					_loading;
	#endregion // Variable_Member

	#region Property

	public int id
	{
		get
		{
			return _id;
		}
		
		set
		{
			_id = value;
		}
	}

	public int type
	{
		get
		{
			return _type;
		}
		
		set
		{
			_type = value;
		}
	}

	public int collection
	{
		get
		{
			return _collection;
		}
		
		set
		{
			_collection = value;
		}
	}

	public int loading
	{
		get
		{
			return _loading;
		}
		
		set
		{
			_loading = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 3 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		id = DataFunc.ConvertHexU32(reader.GetField(0));
		type = reader.GetField<int>(1);
		collection = reader.GetField<int>(2);
		loading = reader.GetField<int>(3);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 3 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return id;
		case 1:
			return type;
		case 2:
			return collection;
		case 3:
			return loading;
		default:
			return null;
		}
	}

	public void CopyTo(EquipHideTable other)
	{
		other.id = id;
		other.type = type;
		other.collection = collection;
		other.loading = loading;
	}
}
