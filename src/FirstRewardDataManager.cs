/*
 * Keeps the FirstRewardData rows in a Unity asset loaded from the "firstrewarddata" bundle entry
 * on first use and cached statically. Rows can be looked up by dgId, by array position or by a
 * column value compared as text. A local JSON cache can store the current rows and later replace
 * them in memory, leaving the bundled asset file untouched.
 */
using UnityEngine;
using CsvHelper;

public class FirstRewardDataManager : ScriptableObject
{
	private static FirstRewardDataManager _instance;
	
	[SerializeField]
	private FirstRewardData[] _data = new FirstRewardData[0];
	
	public FirstRewardData[] data
	{
		get { return _data; }
	}
	
	public static FirstRewardDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	/// <summary>
	/// Loads only while the cached instance is null. Unity's null comparison on a ScriptableObject
	/// also treats a destroyed asset as null, so it would be loaded again.
	/// </summary>
	private static FirstRewardDataManager LoadInstance()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "firstrewarddata", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<FirstRewardDataManager>(path, "firstrewarddata", false, false);
		}
		return _instance;
	}
	
	#region static method
	
	/// <summary>
	/// Matches on dgId, not on the id column. The first row with that dgId wins, so any later
	/// duplicates cannot be reached through this method.
	/// </summary>
	public static FirstRewardData GetData(int id)
	{
		FirstRewardDataManager manager = instance;
		foreach (FirstRewardData data in manager.data) {
			if (data.dgId == id) {
				return data;
			}
		}
		return null;
	}
	
	public static FirstRewardData GetDataAtIndex(int index)
	{
		FirstRewardDataManager manager = instance;
		if (index >= 0 && index < manager.data.Length) {
			return manager.data[index];
		}
		return null;
	}
	
	/// <summary>
	/// Compares text forms, so a byte resourceType of 2 matches a value of 2 passed as an int,
	/// since both print as "2".
	/// </summary>
	public static FirstRewardData GetDataWithValue(int fieldNo, object value)
	{
		FirstRewardDataManager manager = instance;
		foreach (FirstRewardData data in manager.data) {
			object valueAtIndex = data.GetValueAtIndex(fieldNo);
			if (valueAtIndex.ToString() == value.ToString ()) {
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		FirstRewardDataManager manager = instance;
		for (int i = 0; i < manager.data.Length; i++) {
			FirstRewardData data = manager.data [i];
			// Null rows are passed over; -1 means no row matched.
			if (data == null) {
				continue;
			}
			object valueAtIndex = data.GetValueAtIndex(fieldNo);
			if (valueAtIndex.ToString () == value.ToString ()) {
				return i;
			}
		}
		return -1;
	}
	
	#endregion
	
	#region instance method
	
	// データキャッシュ保存
	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(json, fileName);
	}
	
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName)) {
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<FirstRewardData[]>(json);
	}
	
	/// <summary>
	/// Only reports whether the cache file exists; it loads nothing.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	// キャッシュファイル名生成
	private string GetCacheFileName()
	{
		// The cache name always comes out as "FirstRewardDataJapan".
		string releaseName = "Japan";
		string fileName = "FirstRewardData" + releaseName;
		return fileName;
	}
	
	#endregion
}
