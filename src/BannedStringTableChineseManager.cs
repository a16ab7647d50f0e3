/*
 * Loads the Chinese banned-string table from an asset bundle on first access and caches it in a
 * static field; every static lookup reads the rows through instance. Rows can be fetched by array
 * position or by the string form of one column. The rows can also be saved as JSON in an ES2 file
 * and loaded back, which swaps in the saved array for later lookups.
 */
using UnityEngine;

public class BannedStringTableChineseManager : ScriptableObject
{
	#region Property

	[SerializeField]
	private BannedStringTableChinese[]	_data = new BannedStringTableChinese[0];

	public BannedStringTableChinese[] data {
		get {
			return _data;
		}
	}

	private static BannedStringTableChineseManager		_instance = null;
	
	public static BannedStringTableChineseManager instance {
		get {
			return LoadInstance();
		}
	}

	#endregion // Property

	#region Function

	private static BannedStringTableChineseManager LoadInstance()
	{
		// Unity's null test also treats a destroyed asset as null, so the bundle is loaded again;
		// if the load yields null, each later access tries again.
		if (null == _instance)
		{
			string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "bannedstringtablechinese", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<BannedStringTableChineseManager>(assetPath, "bannedstringtablechinese");
		}
		return _instance;
	}

	public static BannedStringTableChinese GetDataAtIndex(int index)
	{
		// Positions below 0 or at or past Length give null.
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
	                          
		return null;
	}

	public static BannedStringTableChinese GetDataWithValue(int fieldNo, object value)
	{	
		 foreach(BannedStringTableChinese data in instance.data)
		 {
			object cmp = data.GetValueAtIndex(fieldNo);
			// Matching uses ToString on both sides, so passing the string "5" for the id column
			// matches a row whose int id is 5; the first match wins.
			if(cmp.ToString() == value.ToString())
			{
				return data;
			}
		 }
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		BannedStringTableChinese[] dataArr = instance.data;
		for (int i = 0; i < dataArr.Length; ++i)
		{
			// Null rows are skipped, and -1 signals that no row matched.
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
		// Writes the full current row array as JSON under the fixed cache name.
		string serializedObj = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(serializedObj, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		// No saved file means the current rows stay as they are.
		if (ES2.Exists(fileName) == false)
			return;
		
		string serializedObj = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<BannedStringTableChinese[]>(serializedObj);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		string fileName = "BannedStringTableChineseJapan";
		return fileName;
	}

	#endregion // CachedData
}
