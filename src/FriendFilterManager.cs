/*
 * Keeps the FriendFilter rows in a Unity asset loaded from the "friendfilter" bundle entry on
 * first access and cached statically. Rows are found by array position or by a column value
 * compared as text, since there is no id lookup. The rows can be saved to a local JSON cache and
 * restored from it, which replaces the bundled rows in memory.
 */
using UnityEngine;
using CsvHelper;

public class FriendFilterManager : ScriptableObject
{
	private static FriendFilterManager _instance;

	[SerializeField]
	private FriendFilter[] _data = new FriendFilter[0];

	public FriendFilter[] data
	{
		get { return _data; }
	}

	public static FriendFilterManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	private static FriendFilterManager LoadInstance()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "friendfilter", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<FriendFilterManager>(path, "friendfilter", false, false);
		}
		return _instance;
	}
	
	#region static method

	/// <summary>
	/// Out-of-range positions, negatives included, return null rather than throwing.
	/// </summary>
	public static FriendFilter GetDataAtIndex(int index)
	{
		FriendFilterManager manager = instance;
		if (index >= 0 && index < manager.data.Length) {
			return manager.data[index];
		}
		return null;
	}
	
	public static FriendFilter GetDataWithValue(int fieldNo, object value)
	{
		FriendFilterManager manager = instance;
		foreach (FriendFilter data in manager.data) {
			object valueAtIndex = data.GetValueAtIndex(fieldNo);
			if (valueAtIndex.ToString() == value.ToString ()) {
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// For example, fieldNo 1 with value 7 returns the position of the first row whose filterDate2
	/// is 7. Null rows are skipped, and -1 means no row matched.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		FriendFilterManager manager = instance;
		for (int i = 0; i < manager.data.Length; i++) {
			FriendFilter data = manager.data [i];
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
		_data = UtilFunc.JsonDeserialize<FriendFilter[]>(json);
	}
	
	/// <summary>
	/// Only checks that the cache file exists; it does not load it.
	/// </summary>
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	// キャッシュファイル名生成
	private string GetCacheFileName()
	{
		// The cache key is always "FriendFilterJapan".
		string releaseName = "Japan";
		string fileName = "FriendFilter" + releaseName;
		return fileName;
	}
	
	#endregion
}
