/*
 * Loads the lord gender table asset from its asset bundle the first time instance is read, then
 * answers lookups by row index or by the value of one field; the row array can also be saved to
 * and restored from an ES2 cache kept under one fixed name. Value lookups compare fields as text,
 * through ToString, so the int 1 matches a field holding "1".
 */
using UnityEngine;

/// <summary>
/// Holds the lord gender rows from the "lordgenderdata" bundle asset and offers index and field-value
/// lookups over them.
/// </summary>
public class LordGenderDataManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private LordGenderData[]	_data = new LordGenderData[0];

	public LordGenderData[] data {
		get {
			return _data;
		}
	}

	private static LordGenderDataManager		_instance = null;
	
	public static LordGenderDataManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static LordGenderDataManager LoadInstance()
	{
		// The asset is loaded once and reused; if loading returns null, the next access tries
		// again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "lordgenderdata", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<LordGenderDataManager>(assetPath, "lordgenderdata");
		}
		return _instance;
	}

	public static LordGenderData GetDataAtIndex(int index)
	{
		// An out-of-range index, such as -1 or data.Length, gives null instead of throwing.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static LordGenderData GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(LordGenderData data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Compared as text and the first matching row wins, so when two rows hold the same
			// value only the earlier one is ever returned.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		LordGenderData[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			// Null rows are skipped, and the index returned is still the row's position in the
			// whole array.
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		// -1 when no row matches.
		return -1;
	}

	#endregion // Function

	#region CachedData

	public void SaveDataCache()
	{
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		// Replaces the loaded rows wholesale with the cached ones; without a cache the current
		// rows are kept.
		_data = UtilFunc.JsonDeserialize<LordGenderData[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "LordGenderDataJapan";
		return fileName;
	}

	#endregion // CachedData
}
