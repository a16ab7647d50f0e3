using UnityEngine;

/// <summary>
/// Smelt material exchange: how many base metals turn into how many result metals, and the gold it costs.
/// </summary>
[System.Serializable]
public class SmeltExchangeTable
{
	#region Const_Member

	public const byte iExchange = 0;
	public const byte iBaseMetal = 1;
	public const byte iBaseMetalCount = 2;
	public const byte iResultMetal = 3;
	public const byte iResultMetalCount = 4;
	public const byte iGold = 5;
	#endregion // Const_Member

	#region Variable_Member

	[SerializeField]
	private int					_exchange;
	[SerializeField]
	private int					_baseMetal;
	[SerializeField]
	private int					_baseMetalCount;
	[SerializeField]
	private int					_resultMetal;
	[SerializeField]
	private int					_resultMetalCount;
	[SerializeField]
	private int					_gold;
	#endregion // Variable_Member

	#region Property

	public int exchange
	{
		get
		{
			return _exchange;
		}
		
		set
		{
			_exchange = value;
		}
	}

	public int baseMetal
	{
		get
		{
			return _baseMetal;
		}
		
		set
		{
			_baseMetal = value;
		}
	}

	public int baseMetalCount
	{
		get
		{
			return _baseMetalCount;
		}
		
		set
		{
			_baseMetalCount = value;
		}
	}

	public int resultMetal
	{
		get
		{
			return _resultMetal;
		}
		
		set
		{
			_resultMetal = value;
		}
	}

	public int resultMetalCount
	{
		get
		{
			return _resultMetalCount;
		}
		
		set
		{
			_resultMetalCount = value;
		}
	}

	public int gold
	{
		get
		{
			return _gold;
		}
		
		set
		{
			_gold = value;
		}
	}

	#endregion // Property

	/// <summary>
	/// Reads columns 0 to 5 in the order of the i* constants. An empty record or a null reader
	/// leaves every field at its previous value.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		exchange = reader.GetField<int>(0);
		baseMetal = DataFunc.ConvertHexU32(reader.GetField(1));
		baseMetalCount = reader.GetField<int>(2);
		resultMetal = DataFunc.ConvertHexU32(reader.GetField(3));
		resultMetalCount = reader.GetField<int>(4);
		gold = reader.GetField<int>(5);
	}

	/// <summary>
	/// Returns the boxed field for a column number from 0 to 5 and null for any other.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0:
			return exchange;
		case 1:
			return baseMetal;
		case 2:
			return baseMetalCount;
		case 3:
			return resultMetal;
		case 4:
			return resultMetalCount;
		case 5:
			return gold;
		default:
			return null;
		}
	}

	public void CopyTo(SmeltExchangeTable other)
	{
		other.exchange = exchange;
		other.baseMetal = baseMetal;
		other.baseMetalCount = baseMetalCount;
		other.resultMetal = resultMetal;
		other.resultMetalCount = resultMetalCount;
		other.gold = gold;
	}
}
