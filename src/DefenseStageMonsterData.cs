using UnityEngine;

/// <summary>
/// One monster entry of a defense monster group for one stage.
/// </summary>
[System.Serializable]
public class DefenseStageMonsterData
{
	#region Const_Member

	public const byte iMonsterGroupId = 0;
	public const byte iStageNo = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_monsterGroupId;
	[SerializeField]
	private int					_stageNo;
	#endregion // Variable_Member

	#region Property

	public int monsterGroupId
	{
		get { return _monsterGroupId; }
		set { _monsterGroupId = value; }
	}

	public int stageNo
	{
		get { return _stageNo; }
		set { _stageNo = value; }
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

		monsterGroupId = DataFunc.ConvertHexU32(reader.GetField(0));
		stageNo = reader.GetField<int>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return monsterGroupId;
		case 1:
			return stageNo;
		default:
			return null;
		}
	}
}
