/*
 * Lazily loads the eventrewarddata asset and finds reward rows by region id, by position or by a
 * column's text. The cache methods save and restore _data as JSON through ES2 under a fixed key.
 */
using UnityEngine;

public class EventRewardDataManager : ScriptableObject
{
	static EventRewardDataManager _instance;
	[SerializeField] EventRewardData[] _data = new EventRewardData[0];
	
	public EventRewardData[] data { get { return _data; } }
	
	public static EventRewardDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static EventRewardDataManager LoadInstance ()
	{
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "eventrewarddata", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EventRewardDataManager>(path, "eventrewarddata");
		}
		return _instance;
	}

	/// <summary>
	/// Matches id against regionId, not eventCode, and returns the first such row. When several
	/// rows share a region, only the earliest one in the table is found.
	/// </summary>
	public static EventRewardData GetData(int id)
	{
		foreach(EventRewardData data in instance.data)
		{
			if(data.regionId == id)
				return data;
		}
		return null;
	}
	

	public static EventRewardData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EventRewardData GetDataWithValue(int fieldNo, object value)
	{
		foreach(EventRewardData obj in instance.data)
		{
			// Comparison uses ToString text. For fieldNo iRegionId the stored int prints in
			// decimal, so value must be that decimal number.
			object data = obj.GetValueAtIndex(fieldNo);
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
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false)
			return;
		
		string json = ES2.Load<string>(filename); 
		_data = UtilFunc.JsonDeserialize<EventRewardData[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "EventRewardDataJapan";
		return filename;
	}
}
