using UnityEngine;

/// <summary>
/// Enchant cost row: the gold an enchant costs from this enchant count, one column per equipment grade.
/// </summary>
[System.Serializable]
public class EquipSuccessProbability
{
	#region Const_Member

	public const byte iBaseEquipEnchant = 0;
	public const byte iGoldCost = 1;
	public const byte iGoldCost2 = 2;
	public const byte iGoldCost3 = 3;
	public const byte iGoldCost4 = 4;
	public const byte iGoldCost5 = 5;
	public const byte iGoldCost6 = 6;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_baseEquipEnchant;
	[SerializeField]
	private int					_goldCost;
	[SerializeField]
	private int					_goldCost2;
	[SerializeField]
	private int					_goldCost3;
	[SerializeField]
	private int					_goldCost4;
	[SerializeField]
	private int					_goldCost5;
	[SerializeField]
	private int					_goldCost6;
	#endregion // Variable_Member

	#region Property

	public int baseEquipEnchant
	{
		get
		{
			return _baseEquipEnchant;
		}
		
		set
		{
			_baseEquipEnchant = value;
		}
	}

	public int goldCost
	{
		get
		{
			return _goldCost;
		}
		
		set
		{
			_goldCost = value;
		}
	}

	public int goldCost2
	{
		get
		{
			return _goldCost2;
		}
		
		set
		{
			_goldCost2 = value;
		}
	}

	public int goldCost3
	{
		get
		{
			return _goldCost3;
		}
		
		set
		{
			_goldCost3 = value;
		}
	}

	public int goldCost4
	{
		get
		{
			return _goldCost4;
		}
		
		set
		{
			_goldCost4 = value;
		}
	}

	public int goldCost5
	{
		get
		{
			return _goldCost5;
		}
		
		set
		{
			_goldCost5 = value;
		}
	}

	public int goldCost6
	{
		get
		{
			return _goldCost6;
		}
		
		set
		{
			_goldCost6 = value;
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

		baseEquipEnchant = reader.GetField<int>(0);
		goldCost = reader.GetField<int>(1);
		goldCost2 = reader.GetField<int>(2);
		goldCost3 = reader.GetField<int>(3);
		goldCost4 = reader.GetField<int>(4);
		goldCost5 = reader.GetField<int>(5);
		goldCost6 = reader.GetField<int>(6);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 6 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return baseEquipEnchant;
		case 1:
			return goldCost;
		case 2:
			return goldCost2;
		case 3:
			return goldCost3;
		case 4:
			return goldCost4;
		case 5:
			return goldCost5;
		case 6:
			return goldCost6;
		default:
			return null;
		}
	}

	public void CopyTo(EquipSuccessProbability other)
	{
		other.baseEquipEnchant = baseEquipEnchant;
		other.goldCost = goldCost;
		other.goldCost2 = goldCost2;
		other.goldCost3 = goldCost3;
		other.goldCost4 = goldCost4;
		other.goldCost5 = goldCost5;
		other.goldCost6 = goldCost6;
	}
}
