/*
 * Lazily loads the single eventequipsuccessprob asset, which has no language variant, and serves
 * its rows by position or by a column's text value. The cache methods save and reload _data as
 * JSON through ES2 under a fixed key.
 */
using UnityEngine;

public class EventEquipSuccessProbManager : ScriptableObject
{
	static EventEquipSuccessProbManager _instance;
	[SerializeField] EventEquipSuccessProb[] _data = new EventEquipSuccessProb[0];
	
	public EventEquipSuccessProb[] data { get { return _data; } }
	
	public static EventEquipSuccessProbManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static EventEquipSuccessProbManager LoadInstance ()
	{
		// A null load result is not remembered, so each later access to instance tries the asset
		// bundle load again.
		if (_instance == null)
		{
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", "eventequipsuccessprob", false);
			_instance = ResourceManager.LoadResourceFromAssetBundle<EventEquipSuccessProbManager>(path, "eventequipsuccessprob");
		}
		return _instance;
	}

	
	public static EventEquipSuccessProb GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EventEquipSuccessProb GetDataWithValue(int fieldNo, object value)
	{
		foreach(EventEquipSuccessProb obj in instance.data)
		{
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
		// Null rows are skipped; -1 means no row's column text equals the text of value.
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
	/// With no saved cache this returns and keeps the asset's rows; with one, _data is replaced by
	/// the deserialized array.
	/// </summary>
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false)
			return;
		
		string json = ES2.Load<string>(filename); 
		_data = UtilFunc.JsonDeserialize<EventEquipSuccessProb[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "EventEquipSuccessProbJapan";
		return filename;
	}
}
