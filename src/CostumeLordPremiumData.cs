using UnityEngine;

/// <summary>
/// One row of the lord premium costume table: the costume number and the two background sprites shown with it.
/// </summary>
[System.Serializable]
public class CostumeLordPremiumData
{
	#region Const_Member

	public const byte iCostumeNumber = 0;
	public const byte iBackground = 1;
	public const byte iBackground2 = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_costumeNumber;
	[SerializeField]
	private string					_background;
	[SerializeField]
	private string					_background2;
	#endregion // Variable_Member

	#region Property

	public int costumeNumber
	{
		get
		{
			return _costumeNumber;
		}
		
		set
		{
			_costumeNumber = value;
		}
	}

	public string background
	{
		get
		{
			return _background;
		}
		
		set
		{
			_background = value;
		}
	}

	public string background2
	{
		get
		{
			return _background2;
		}
		
		set
		{
			_background2 = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 2 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		costumeNumber = DataFunc.ConvertHexU32(reader.GetField(0));
		background = reader.GetField(1);
		background2 = reader.GetField(2);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 2 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return costumeNumber;
		case 1:
			return background;
		case 2:
			return background2;
		default:
			return null;
		}
	}

	public void CopyTo(CostumeLordPremiumData other)
	{
		other.costumeNumber = costumeNumber;
		other.background = background;
		other.background2 = background2;
	}
}
