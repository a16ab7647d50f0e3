/*
 * Loads the _cn banned-string table from an asset bundle the first time instance is read and
 * caches it in a static field, so every static lookup shares one loaded object. Lookups return a
 * row by array position, or the first row, or its position, whose chosen column matches a value by
 * string form. The rows can also be saved as JSON in an ES2 file and loaded back, which replaces
 * the rows that later lookups scan.
 */
using UnityEngine;

public class BannedStringTableChinese_cnManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private BannedStringTableChinese_cn[]	_data = new BannedStringTableChinese_cn[0];

	public BannedStringTableChinese_cn[] data {
		get {
			return _data;
		}
	}

	private static BannedStringTableChinese_cnManager		_instance = null;
	
	public static BannedStringTableChinese_cnManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static BannedStringTableChinese_cnManager LoadInstance()
	{
		// Unity's null test also treats a destroyed asset as null, so the bundle is loaded again;
		// if the load yields null, the next access retries.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "bannedstringtablechinese_cn", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableChinese_cnManager>(assetPath, "bannedstringtablechinese_cn");
		}
		return _instance;
	}

	public static BannedStringTableChinese_cn GetDataAtIndex(int index)
	{
		// Positions below 0 or at or past Length give null instead of throwing.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static BannedStringTableChinese_cn GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(BannedStringTableChinese_cn data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Both values are compared by their ToString results, so a byte chat value of 1
			// matches an int 1 passed in; the first such row in array order wins.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BannedStringTableChinese_cn[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			// Null rows are skipped here, and -1 is returned when no row matches.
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
		// Serializes the entire current row array and stores it under the fixed cache name.
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// Without a saved file, the rows already in memory remain in use.
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableChinese_cn[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "BannedStringTableChinese_cnJapan";
		return fileName;
	}

	#endregion // CachedData
}
