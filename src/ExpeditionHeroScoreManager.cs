/*
 * Lazily loads the single expeditionheroscore asset and serves ExpeditionHeroScore rows by
 * position or by a column's text, using each row's GetValueAtIndex. The cache methods save and
 * restore _data as JSON through ES2 under a fixed key.
 */
using UnityEngine;

public class ExpeditionHeroScoreManager : ScriptableObject
{
	static ExpeditionHeroScoreManager _instance;
	[SerializeField] ExpeditionHeroScore[] _data = new ExpeditionHeroScore[0];
	
	public ExpeditionHeroScore[] data { get { return _data; } }
	
	public static ExpeditionHeroScoreManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static ExpeditionHeroScoreManager LoadInstance ()
	{
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "expeditionheroscore", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionHeroScoreManager>(path, "expeditionheroscore");
		}
		// Returns null if the bundle load failed. Nothing is kept in that case, so the next call
		// tries again.
		return _instance;
	}

	
	public static ExpeditionHeroScore GetDataAtIndex(int index)
	{
		// Out-of-range indices, negative ones included, return null instead of throwing.
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static ExpeditionHeroScore GetDataWithValue(int fieldNo, object value)
	{
		foreach(ExpeditionHeroScore obj in instance.data)
		{
			object data = obj.GetValueAtIndex(fieldNo);
			// Values are matched on their ToString text, and the first matching row is returned.
			if(data.ToString() == value.ToString())
			{
				return obj;
			}
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for(int i = 0; i < instance.data.Length;i++)
		{
			if(instance.data[i] == null)
				continue;

			object data = instance.data[i].GetValueAtIndex(fieldNo);
			if(data.ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string filename = GetCacheFileName();
		
		ES2.Save(json, filename);
	}
	
	/// <summary>
	/// Replaces _data only when a cache entry exists; otherwise the rows loaded from the asset stay
	/// in place.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false)
			return;
		
		string json = ES2.Load<string>(filename); 
		_data = UtilFunc.JsonDeserialize<ExpeditionHeroScore[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "ExpeditionHeroScoreJapan";
		return filename;
	}
}
