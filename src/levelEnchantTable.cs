/*
 * Defines the row types for level enchant data and the manager for the level table.
 * levelEnchantFormular holds three columns and levelEnchantTable two; each is read by position
 * from a CSV record and exposed by column number for generic lookups. levelEnchantTableManager
 * loads its asset once from the datatable bundle into a static, looks rows up by index or column
 * value, and can save or restore the rows through an ES2 JSON cache.
 */
using UnityEngine;

[System.Serializable]
public class levelEnchantFormular
{
	/// <summary>
	/// Column numbers used by ReadData and GetValueAtIndex, in the same order.
	/// </summary>
	public const byte iSuccess = (byte)0;
	public const byte iWeight = (byte)1;
	public const byte iValue = (byte)2;

	[SerializeField]
	private byte	_success;
	public byte success
	{
		get { return _success; }
		set { _success = value; }
	}

	[SerializeField]
	private int	_weight;
	public int weight
	{
		get { return _weight; }
		set { _weight = value; }
	}

	[SerializeField]
	private float	_value;
	public float value
	{
		get { return _value; }
		set { _value = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves the previous values in place.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		success = (byte)reader.GetField<byte>(0);
		weight = (int)reader.GetField<int>(1);
		value = (float)reader.GetField<float>(2);
	}

	/// <summary>
	/// Boxed value of column 0 to 2, and null for any other number.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch ((int)index)
		{
			case 0: return success;
			case 1: return weight;
			case 2: return value;
			default: return null;
		}
	}

	public void CopyTo(levelEnchantFormular other)
	{
		other.success = this.success;
		other.weight = this.weight;
		other.value = this.value;
	}
}


[System.Serializable]
public class levelEnchantTable
{
	/// <summary>
	/// Column numbers of the level and exp values.
	/// </summary>
	public const byte iLevel = (byte)0;
	public const byte iExp = (byte)1;

	[SerializeField]
	private int	_level;
	public int level
	{
		get { return _level; }
		set { _level = value; }
	}

	[SerializeField]
	private int	_exp;
	public int exp
	{
		get { return _exp; }
		set { _exp = value; }
	}

	/// <summary>
	/// Reads level from column 0 and exp from column 1; an empty record changes nothing.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
			return;

		level = (int)reader.GetField<int>(0);
		exp = (int)reader.GetField<int>(1);
	}

	public object GetValueAtIndex(int index)
	{
		switch ((int)index)
		{
			case 0: return level;
			case 1: return exp;
			default: return null;
		}
	}

	public void CopyTo(levelEnchantTable other)
	{
		other.level = this.level;
		other.exp = this.exp;
	}
}

public class levelEnchantTableManager : ScriptableObject
{
    private static levelEnchantTableManager _instance = null;

	[SerializeField]
	private levelEnchantTable[]	_data = new levelEnchantTable[0];
	public levelEnchantTable[] data
	{
		get { return _data; }
	}

	public static levelEnchantTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// The static is filled only after a load succeeds; until then each access retries the bundle
	/// load.
	/// </summary>
	private static levelEnchantTableManager LoadInstance()
	{
		if (_instance == null)
		{
			string assetName = ResourceManager.GetAssetBundlePath("/Resources/datatable", "levelenchanttable");
			_instance = (levelEnchantTableManager)ResourceManager.LoadResourceFromAssetBundle<levelEnchantTableManager>(assetName, "levelenchanttable", false, false);
		}
		return _instance;
	}

	public static levelEnchantTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// Matches on ToString output, so with fieldNo 0 the value 10 finds a row whose level is 10;
	/// the first match wins.
	/// </summary>
	public static levelEnchantTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (levelEnchantTable data in instance.data)
		{
			object v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return data;
		}
		return null;
	}

	/// <summary>
	/// Returns the position of the first matching row, skipping null rows, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		levelEnchantTable[] table = instance.data;
		for (int index = 0; index < table.Length; index++)
		{
			levelEnchantTable data = table[index];
			if (data == null)
			{
				continue;
			}

			object v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return index;
		}
		return -1;
	}

	public void SaveDataCache()
	{
		string jsonText = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();

		ES2.Save(jsonText, fileName);
	}

	/// <summary>
	/// Keeps the bundle rows if no cache file exists; otherwise the cached JSON replaces them.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
			return;

		string jsonText = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<levelEnchantTable[]>(jsonText);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	/// <summary>
	/// Save, load and the existence check all use this name, so they always refer to the same cache
	/// entry.
	/// </summary>
	string GetCacheFileName()
	{
		// 서버(국가)별로 달라질 수 있는 데이터는 그 구분자를 이름에 추가해 준다.
		string storeType = "Japan";
		string className = "levelEnchantTable" + storeType;
		return className;
	}
}
