using UnityEngine;

/// <summary>
/// A monthly set period: the alchemy reward it belongs to, its start and end dates and up to four set groups.
/// </summary>
[System.Serializable]
public class SetModTable
{
	#region Const_Member

	public const byte iRewardid = 0;
	public const byte iStartDate = 1;
	public const byte iEndDate = 2;
	public const byte iSetgroupid01 = 3;
	public const byte iSetgroupid02 = 4;
	public const byte iSetgroupid03 = 5;
	public const byte iSetgroupid04 = 6;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_rewardid;
	[SerializeField]
	private string					_startDate;
	[SerializeField]
	private string					_endDate;
	[SerializeField]
	private int					_setgroupid01;
	[SerializeField]
	private int					_setgroupid02;
	[SerializeField]
	private int					_setgroupid03;
	[SerializeField]
	private int					_setgroupid04;
	#endregion // Variable_Member

	#region Property

	public int rewardid
	{
		get
		{
			return _rewardid;
		}
		
		set
		{
			_rewardid = value;
		}
	}

	public string startDate
	{
		get
		{
			return _startDate;
		}
		
		set
		{
			_startDate = value;
		}
	}

	public string endDate
	{
		get
		{
			return _endDate;
		}
		
		set
		{
			_endDate = value;
		}
	}

	public int setgroupid01
	{
		get
		{
			return _setgroupid01;
		}
		
		set
		{
			_setgroupid01 = value;
		}
	}

	public int setgroupid02
	{
		get
		{
			return _setgroupid02;
		}
		
		set
		{
			_setgroupid02 = value;
		}
	}

	public int setgroupid03
	{
		get
		{
			return _setgroupid03;
		}
		
		set
		{
			_setgroupid03 = value;
		}
	}

	public int setgroupid04
	{
		get
		{
			return _setgroupid04;
		}
		
		set
		{
			_setgroupid04 = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 6 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		rewardid = reader.GetField<int>(0);
		startDate = reader.GetField(1);
		endDate = reader.GetField(2);
		setgroupid01 = DataFunc.ConvertHexU32(reader.GetField(3));
		setgroupid02 = DataFunc.ConvertHexU32(reader.GetField(4));
		setgroupid03 = DataFunc.ConvertHexU32(reader.GetField(5));
		setgroupid04 = DataFunc.ConvertHexU32(reader.GetField(6));
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 6 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return rewardid;
		case 1:
			return startDate;
		case 2:
			return endDate;
		case 3:
			return setgroupid01;
		case 4:
			return setgroupid02;
		case 5:
			return setgroupid03;
		case 6:
			return setgroupid04;
		default:
			return null;
		}
	}

	public void CopyTo(SetModTable other)
	{
		other.rewardid = rewardid;
		other.startDate = startDate;
		other.endDate = endDate;
		other.setgroupid01 = setgroupid01;
		other.setgroupid02 = setgroupid02;
		other.setgroupid03 = setgroupid03;
		other.setgroupid04 = setgroupid04;
	}
}
