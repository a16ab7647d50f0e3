/*
 * Lazily loads one PotentialTableManager asset from the potentialtable asset bundle and looks up
 * its PotentialTable rows by potentialId, by array position, or by the text of any column.
 * SaveDataCache writes the rows as JSON to an ES2 entry. LoadDataCache swaps them back in whenever
 * that entry exists.
 */
using UnityEngine;
using CsvHelper;

public class PotentialTableManager : ScriptableObject
{
	private static PotentialTableManager _instance;
	
	[SerializeField] PotentialTable[] _data = new PotentialTable[0];
	
	public PotentialTable[] data { get { return _data; } }
	public static PotentialTableManager instance { get { return LoadInstance(); } }
	
	private static PotentialTableManager LoadInstance ()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "potentialtable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialTableManager>(path, "potentialtable", false, false);
		}
		
		return _instance;
	}
	
	/// <summary>
	/// Scans the rows in order and returns the first whose potentialId equals id, or null; there is
	/// no index, so the cost grows with the row count.
	/// </summary>
	public static PotentialTable GetData(int id)
	{
		foreach (var data in instance.data) {
			if (data.potentialId == id)
				return data;
		}
		return null;
	}
	
	public static PotentialTable GetDataAtIndex (int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static PotentialTable GetDataWithValue (int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var v = data.GetValueAtIndex(fieldNo);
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
	
	/// <summary>
	/// Without a cache entry the current rows stay as loaded; otherwise the deserialized array
	/// replaces them outright and nothing is merged.
	/// </summary>
	public void LoadDataCache ()
	{
		var cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;
		
		// 캐시 에서 다시 읽어온다.
		var jsondata = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<PotentialTable[]>(jsondata);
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
		// The ES2 key is fixed, so every save overwrites the same entry.
		var cacheFileName = "PotentialTableJapan";
		return cacheFileName;
	}
}
