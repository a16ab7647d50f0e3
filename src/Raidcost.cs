using UnityEngine;

/// <summary>
/// One row of the guild raid entry cost: the cost of the n-th entry in keys, or in cash when keys are short.
/// </summary>
[System.Serializable]
public class Raidcost
{
	#region Const_Member

	public const byte iCount = 0;
	public const byte iKeyCost = 1;
	public const byte iCashCost = 2;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_count;
	[SerializeField]
	private int					_keyCost;
	[SerializeField]
	private int					_cashCost;
	#endregion // Variable_Member

	#region Property

	public int count
	{
		get { return _count; }
		set { _count = value; }
	}

	public int keyCost
	{
		get { return _keyCost; }
		set { _keyCost = value; }
	}

	public int cashCost
	{
		get { return _cashCost; }
		set { _cashCost = value; }
	}

	#endregion // Property

	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}
		count = reader.GetField<int>(0);
		keyCost = reader.GetField<int>(1);
		cashCost = reader.GetField<int>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return count;
		case 1:
			return keyCost;
		case 2:
			return cashCost;
		default:
			return null;
		}
	}

	public void CopyTo(Raidcost other)
	{
		other.count = count;
		other.keyCost = keyCost;
		other.cashCost = cashCost;
	}
}
