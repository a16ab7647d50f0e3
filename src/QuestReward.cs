using UnityEngine;

/// <summary>
/// One row of the PVP quest reward table: the number of listed opponents and the PVP play points it gives.
/// </summary>
[System.Serializable]
public class QuestReward 
{
	#region Const_Member

	public const byte iQuestMatchingNum = 0;
	public const byte iPvpPlayPoint = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_questMatchingNum;
	[SerializeField]
	private int					_pvpPlayPoint;
	#endregion // Variable_Member

	#region Property

	
	public int questMatchingNum 
	{
		get
		{
			return _questMatchingNum;
		}
		
		set
		{
			_questMatchingNum = value;
		}
	}
	
	public int pvpPlayPoint 
	{
		get
		{
			return _pvpPlayPoint;
		}
		
		set
		{
			_pvpPlayPoint = value;
		}
	}
	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 1 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public  void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		
		questMatchingNum = reader.GetField<int>(0);
		pvpPlayPoint = reader.GetField<int>(1);
		
	}
	
	/// <summary>
	/// Column numbers outside 0 to 1 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		
		switch(index)
		{
		case 0:
			return questMatchingNum;
		case 1:
			return pvpPlayPoint;
		default:
			return null;
		}
	}
}
