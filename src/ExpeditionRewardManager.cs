/*
 * Keeps the ExpeditionReward rows in a Unity asset loaded through ResourceManager from the
 * "expeditionreward" bundle entry and cached in a static field. Every static lookup reads through
 * the instance property, so the first lookup performs the load. Rows can be found by region id, by
 * array position or by any column number with values compared as text. The array can also be saved
 * to a local JSON cache and restored from it, which overrides the bundled rows in memory.
 */
using UnityEngine;
using CsvHelper;

public class ExpeditionRewardManager : ScriptableObject
{
	private static ExpeditionRewardManager _instance;
	
	[SerializeField]
	private ExpeditionReward[] _data = new ExpeditionReward[0];
	
	public ExpeditionReward[] data
	{
		get { return _data; }
	}
	
	public static ExpeditionRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}
	
	private static ExpeditionRewardManager LoadInstance()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "expeditionreward", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionRewardManager>(path, "expeditionreward", false, false);
		}
		return _instance;
	}
	
	#region static method
	
	/// <summary>
	/// A linear scan on regionId that returns the first match, or null if none match. When region
	/// ids repeat, the later rows are never returned here.
	/// </summary>
	public static ExpeditionReward GetData(int id)
	{
		ExpeditionRewardManager manager = instance;
		foreach (ExpeditionReward data in manager.data) {
			if (data.regionId == id) {
				return data;
			}
		}
		return null;
	}
	
	public static ExpeditionReward GetDataAtIndex(int index)
	{
		ExpeditionRewardManager manager = instance;
		if (index >= 0 && index < manager.data.Length) {
			return manager.data[index];
		}
		return null;
	}
	
	/// <summary>
	/// fieldNo takes the ExpeditionReward column constants. For example, iGold with value 500
	/// matches a row whose gold is 500, because both sides print as "500".
	/// </summary>
	public static ExpeditionReward GetDataWithValue(int fieldNo, object value)
	{
		ExpeditionRewardManager manager = instance;
		foreach (ExpeditionReward data in manager.data) {
			object valueAtIndex = data.GetValueAtIndex(fieldNo);
			if (valueAtIndex.ToString() == value.ToString ()) {
				return data;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		ExpeditionRewardManager manager = instance;
		for (int i = 0; i < manager.data.Length; i++) {
			ExpeditionReward data = manager.data [i];
			// Null entries are skipped and do not count as a match.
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
	
	/// <summary>
	/// Without a cache file the bundled rows stay in place.
	/// </summary>
	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName)) {
			return;
		}
		
		string json = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<ExpeditionReward[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}
	
	// キャッシュファイル名生成
	private string GetCacheFileName()
	{
		// The cache key always comes out as "ExpeditionRewardJapan".
		string releaseName = "Japan";
		string fileName = "ExpeditionReward" + releaseName;
		return fileName;
	}
	
	#endregion
}
