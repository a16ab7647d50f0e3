/*
 * Loads the English banned-string table from an asset bundle on first access and caches it in a
 * static field; every static lookup reads the rows through instance, so any lookup can trigger the
 * load. Rows are found by array position or by comparing one column's string form with a value.
 * The rows can also be written as JSON to an ES2 file and read back, which replaces the array
 * later lookups use.
 */
using UnityEngine;

public class BannedStringTableEnglishManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private BannedStringTableEnglish[]	_data = new BannedStringTableEnglish[0];

	public BannedStringTableEnglish[] data {
		get {
			return _data;
		}
	}

	private static BannedStringTableEnglishManager		_instance = null;
	
	public static BannedStringTableEnglishManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static BannedStringTableEnglishManager LoadInstance()
	{
		// Unity's null test also treats a destroyed asset as null, so the bundle is loaded again;
		// if the load yields null, each later access tries again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "bannedstringtableenglish", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableEnglishManager>(assetPath, "bannedstringtableenglish");
		}
		return _instance;
	}

	public static BannedStringTableEnglish GetDataAtIndex(int index)
	{
		// Positions below 0 or at or past Length give null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static BannedStringTableEnglish GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(BannedStringTableEnglish data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Comparison is by ToString, so the value "2" matches a row whose chat byte is 2; only
			// the first match is returned.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BannedStringTableEnglish[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			// Null rows are skipped, and -1 means that no row matched.
			if(dataArr[i] == null)
				continue;
			
			object cmp = dataArr[i].GetValueAtIndex(fieldNo);
			if(cmp.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}

	#endregion // Function

	#region CachedData

	public void SaveDataCache()
	{
		// Stores the whole current row array as JSON text under the fixed cache name.
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// When no saved file exists, the rows in memory are kept.
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableEnglish[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "BannedStringTableEnglishJapan";
		return fileName;
	}

	#endregion // CachedData
}
