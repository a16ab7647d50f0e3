using UnityEngine;

/// <summary>
/// The shop item that pays for the given rematch count of a stage.
/// </summary>
[System.Serializable]
public class StagerematchingData
{
	#region Const_Member

	public const byte iStagerematchingNo = 0;
	public const byte iShopId = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_stagerematchingNo;
	[SerializeField]
	private int					_shopId;
	#endregion // Variable_Member

	#region Property

	public int stagerematchingNo
	{
		get { return _stagerematchingNo; }
		set { _stagerematchingNo = value; }
	}

	public int shopId
	{
		get { return _shopId; }
		set { _shopId = value; }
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

		stagerematchingNo = reader.GetField<int>(0);
		shopId = DataFunc.ConvertHexU32(reader.GetField(1));
	}

	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return stagerematchingNo;
		case 1:
			return shopId;
		default:
			return null;
		}
	}
}
