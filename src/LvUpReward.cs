using UnityEngine;

/// <summary>
/// One step of the level-up package: the lord level that gives its reward.
/// </summary>
[System.Serializable]
public class LvUpReward
{
	#region Const_Member

	public const byte iLevelAchieve = 0;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_levelAchieve;
	#endregion // Variable_Member

	#region Property

	public int levelAchieve
	{
		get { return _levelAchieve; }
		set { _levelAchieve = value; }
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

		levelAchieve = reader.GetField<int>(0);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return levelAchieve;
		default:
			return null;
		}
	}
}
