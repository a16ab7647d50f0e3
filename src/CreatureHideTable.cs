using UnityEngine;

/// <summary>
/// Hide settings of a creature: whether it is left out of the hero list and of the loading screen.
/// </summary>
[System.Serializable]
public class CreatureHideTable
{
	#region Const_Member

	public const byte iId = 0;
	public const byte iHerolist = 1;
	public const byte iLoading = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_id;
	[SerializeField]
	private int					_herolist;
	[SerializeField]
	private int					_loading;
	#endregion // Variable_Member

	#region Property

	public int id
	{
		get { return _id; }
		set { _id = value; }
	}

	public int herolist
	{
		get { return _herolist; }
		set { _herolist = value; }
	}

	public int loading
	{
		get { return _loading; }
		set { _loading = value; }
	}

	#endregion // Property

	/// <summary>
	/// Reads the columns in the order of the i* constants; an empty record leaves the row as it is.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		id = DataFunc.ConvertHexU32(reader.GetField(0));
		herolist = reader.GetField<int>(1);
		loading = reader.GetField<int>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return id;
		case 1:
			return herolist;
		case 2:
			return loading;
		default:
			return null;
		}
	}
}
