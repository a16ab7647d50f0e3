/*
 * Lazily loads a PotentialOpenTableManager asset from the potentialopentable asset bundle path and
 * answers lookups over its rows by array position or by the text of any column. It has no lookup
 * by id, unlike PhaseDataManager and PotentialTableManager, so callers find rows with
 * GetDataWithValue or GetIndexWithValue. The rows can also be saved to and restored from a local
 * ES2 entry as JSON.
 */
using UnityEngine;
using CsvHelper;

public class PotentialOpenTableManager : ScriptableObject
{
	private static PotentialOpenTableManager _instance;
	
	[SerializeField] PotentialOpenTable[] _data = new PotentialOpenTable[0];
	
	public PotentialOpenTable[] data { get { return _data; } }
	public static PotentialOpenTableManager instance { get { return LoadInstance(); } }
	
	private static PotentialOpenTableManager LoadInstance ()
	{
		if (_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "potentialopentable", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<PotentialOpenTableManager>(path, "potentialopentable", false, false);
		}
		
		return _instance;
	}
	
	/// <summary>
	/// A negative or too-large index returns null instead of throwing.
	/// </summary>
	public static PotentialOpenTable GetDataAtIndex (int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		
		return null;
	}
	
	public static PotentialOpenTable GetDataWithValue (int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var v = data.GetValueAtIndex(fieldNo);
			if (v.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the position of the first non-null row whose column fieldNo has the same text as
	/// value, or -1 when none matches; for example, (iManastone, 100) finds the first row with
	/// manastone 100.
	/// </summary>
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
		_data = UtilFunc.JsonDeserialize<PotentialOpenTable[]>(jsondata);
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
		var cacheFileName = "PotentialOpenTableJapan";
		return cacheFileName;
	}
}
