/*
 * Holds the ExpeditionLevelTable rows in a Unity asset that ResourceManager loads from the
 * "expeditionleveltable" bundle entry, caching it in a static field. Rows can be looked up by
 * array position or by a column value. Every static lookup reads through the instance property, so
 * the first lookup performs the load. The row array can be saved to a local JSON cache and read
 * back later, and reading it back replaces the rows that came from the bundle.
 */
using UnityEngine;
using CsvHelper;

public class ExpeditionLevelTableManager : ScriptableObject
{
	private static ExpeditionLevelTableManager _instance;
	
	[SerializeField]
	private ExpeditionLevelTable[] _data = new ExpeditionLevelTable[0];
	
	public ExpeditionLevelTable[] data
	{
		get { return _data; }
	}
	
	public static ExpeditionLevelTableManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	/// <summary>
	/// Loads lazily: the bundle is read only while the cached instance is null, so a load that
	/// returned null is tried again on the next access.
	/// </summary>
	private static ExpeditionLevelTableManager LoadInstance()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "expeditionleveltable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionLevelTableManager>(path, "expeditionleveltable", false, false);
		}
		return _instance;
	}
	
	#region static method
	
	public static ExpeditionLevelTable GetDataAtIndex(int index)
	{
		ExpeditionLevelTableManager manager = instance;
		if (index >= 0 && index < manager.data.Length) {
			return manager.data[index];
		}
		return null;
	}
	
	/// <summary>
	/// Compares the string forms of both sides, so an int column holding 10 matches a value of 10
	/// or "10". The first matching row in array order is returned.
	/// </summary>
	public static ExpeditionLevelTable GetDataWithValue(int fieldNo, object value)
	{
		ExpeditionLevelTableManager manager = instance;
		foreach (ExpeditionLevelTable data in manager.data) {
			object valueAtIndex = data.GetValueAtIndex(fieldNo);
			if (valueAtIndex.ToString() == value.ToString ()) {
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Gives the array position of the first match, skipping null rows, or -1 when no row matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ExpeditionLevelTableManager manager = instance;
		for (int i = 0; i < manager.data.Length; i++) {
			ExpeditionLevelTable data = manager.data [i];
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
		// With no cache file the rows from the bundle stay untouched.
		if (!ES2.Exists(fileName)) {
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		// Replaces the whole array in memory only; the cache file itself is left as it is.
		_data = UtilFunc.JsonDeserialize<ExpeditionLevelTable[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	// キャッシュファイル名生成
	private string GetCacheFileName()
	{
		// With this fixed name the cache key always comes out as "ExpeditionLevelTableJapan".
		string releaseName = "Japan";
		string fileName = "ExpeditionLevelTable" + releaseName;
		return fileName;
	}
	
	#endregion
}
