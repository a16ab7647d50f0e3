using UnityEngine;

/// <summary>
/// One equipment that a reward weight group can give.
/// </summary>
[System.Serializable]
public class EquipReward
{
	#region Const_Member

	public const byte iWeightNo = 0;
	public const byte iEquipCode = 1;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_weightNo;
	[SerializeField]
	private int					_equipCode;
	#endregion // Variable_Member

	#region Property

	public int weightNo
	{
		get
		{
			return _weightNo;
		}
		
		set
		{
			_weightNo = value;
		}
	}

	public int equipCode
	{
		get
		{
			return _equipCode;
		}
		
		set
		{
			_equipCode = value;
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

		weightNo = reader.GetField<int>(0);
		equipCode = DataFunc.ConvertHexU32(reader.GetField(1));
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 1 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return weightNo;
		case 1:
			return equipCode;
		default:
			return null;
		}
	}

	public void CopyTo(EquipReward other)
	{
		other.weightNo = weightNo;
		other.equipCode = equipCode;
	}
}
