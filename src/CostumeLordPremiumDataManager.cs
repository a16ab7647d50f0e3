/*
 * Lazily loads the lord premium costume rows from an asset bundle into a singleton and answers
 * lookups by costume number, by array position or by any numbered field. Every static lookup goes
 * through instance, so the first call loads the table, and a null load result is retried on the
 * next call. SaveDataCache and LoadDataCache keep a JSON copy of the rows in ES2.
 */
using UnityEngine;

public class CostumeLordPremiumDataManager : ScriptableObject
{
	private static CostumeLordPremiumDataManager _instance;

	[SerializeField]
	private CostumeLordPremiumData[] _data = new CostumeLordPremiumData[0];

	/// <summary>
	/// Returns the first row whose costumeNumber equals costumeID, or null, so later rows with the
	/// same number are never reached.
	/// </summary>
	public static CostumeLordPremiumData GetDataAtId(int costumeID)
	{
		foreach(CostumeLordPremiumData aData in instance.data)
		{
			if(aData.costumeNumber == costumeID)	return aData;
		}
		
		return null;
	}
	
	public CostumeLordPremiumData[] data
	{
		get { return _data; }
	}
	public static CostumeLordPremiumDataManager instance
	{
		get { return LoadInstance(); }
	}
	
	private static CostumeLordPremiumDataManager LoadInstance()
	{
		if( _instance == null )
		{
			string pathAsset = ResourceManager.GetAssetBundlePath("/Resources/datatable", "costumelordpremiumdata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<CostumeLordPremiumDataManager>(pathAsset, "costumelordpremiumdata");
		}
		return _instance;
	}


	public static CostumeLordPremiumData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		else
			return null;
	}

	public static CostumeLordPremiumData GetDataWithValue(int fieldNo, object value)
	{
		foreach(CostumeLordPremiumData aData in instance.data)
		{
			object itemValue = aData.GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return aData;
		}
		
		return null;
	}
	
	/// <summary>
	/// Null rows are skipped. The result is an array position, or -1 when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CostumeLordPremiumData[] array = instance.data;
		for(int i = 0; i < array.Length; ++i)
		{
			if(array[i] == null)	continue;
			object itemValue = array[i].GetValueAtIndex(fieldNo);
			if(itemValue.ToString() == value.ToString())	return i;
		}

		return -1;
	}

	#region Save Data Cache
	public void SaveDataCache()
	{
		string dataString = UtilFunc.JsonSerialize(this._data);
		string filename = GetCacheFileName();
		ES2.Save(dataString, filename);
	}
	
	/// <summary>
	/// A missing cache leaves the loaded rows untouched; otherwise the whole array is replaced.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		
		if (!ES2.Exists(filename))
			return;
		
		string dataString = ES2.Load<string>(filename);
		this._data = UtilFunc.JsonDeserialize<CostumeLordPremiumData[]>(dataString);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	private string GetCacheFileName()
	{
		string filename = "CostumeLordPremiumDataJapan";
		return filename;
	}
	#endregion
}
