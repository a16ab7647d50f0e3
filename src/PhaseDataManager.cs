/*
 * Lazily loads a single PhaseDataManager asset from an asset bundle and answers lookups over its
 * PhaseData array by id, by array position, or by any column's value. The same array can be
 * written as JSON to a local ES2 entry and read back from it. LoadDataCache replaces the loaded
 * rows whenever that entry exists.
 */
using UnityEngine;
using CsvHelper;

public class PhaseDataManager : ScriptableObject
{
	private static PhaseDataManager _instance;
	
	[SerializeField] PhaseData[] _data = new PhaseData[0];
	
	public PhaseData[] data { get { return _data; } }
	public static PhaseDataManager instance { get { return LoadInstance(); } }
	
	/// <summary>
	/// _instance is set only while it is still null, so if the load returns null, the next access
	/// to instance tries the bundle again.
	/// </summary>
	private static PhaseDataManager LoadInstance ()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "phasedata", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PhaseDataManager>(path, "phasedata", false, false);
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Returns the first row whose dgId equals id, or null; if ids repeat, later rows are never
	/// reached.
	/// </summary>
	public static PhaseData GetData(int id)
	{
		foreach (var data in instance.data) {
			if (data.dgId == id)
				return data;
		}
		return null;
	}
	
	public static PhaseData GetDataAtIndex (int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static PhaseData GetDataWithValue (int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var v = data.GetValueAtIndex(fieldNo);
			// Both sides are compared as text, so passing 3 or "3" matches a byte column that
			// holds 3.
			if (v.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue (int fieldNo, object value)
	{
		var targetArray = instance.data;
		for (var i=0;i<targetArray.Length;i++) {
			if (targetArray[i] == null)
				continue;
			var v = targetArray[i].GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	
	public void SaveDataCache ()
	{
		// 데이터를 캐시에 올린다.
		var jsondata = UtilFunc.JsonSerialize(_data);
		var cacheFileName = GetCacheFileName();
		ES2.Save(jsondata, cacheFileName);
	}
	
	public void LoadDataCache ()
	{
		var cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;
		
		// 캐시 에서 다시 읽어온다.
		var jsondata = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<PhaseData[]>(jsondata);
	}
	
	// 캐시가 있는지 파악한다.
	public bool IsHaveDataCache()
	{
		var cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}
	
	// 캐시 키 생성
	private string GetCacheFileName ()
	{
		var cacheFileName = "PhaseDataJapan";
		return cacheFileName;
	}
}
