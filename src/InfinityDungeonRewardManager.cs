/*
 * Loads the infinity-dungeon reward table as a ScriptableObject from an asset bundle and keeps it
 * as a lazily created static instance. It picks a per-language file and falls back to the Korean
 * one. Every static lookup goes through the instance property, so the first lookup triggers the
 * load. When the language changes, OnUnload drops the instance and loads it again for the new
 * language. The row array can also be written to and restored from an ES2 cache under a fixed key.
 */
using UnityEngine;

public class InfinityDungeonRewardManager : ScriptableObject
{
	private static InfinityDungeonRewardManager _instance = null;
	
	[UnityEngine.SerializeField]
	private InfinityDungeonReward[] _data = new InfinityDungeonReward[0];
	public InfinityDungeonReward[] data
	{
		get
		{
			return _data;
		}
	}
	
	public static InfinityDungeonRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static InfinityDungeonRewardManager LoadInstance()
	{
		if(_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if(_instance == null)
			{
				// If no asset exists for the configured language, the Korean table is used.
				// _instance stays null only when both loads fail, and the next access tries again.
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			if(_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}
		}

		return _instance;
	}

	static InfinityDungeonRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string fileName;
		if(language == VALRITOLanguage.Korean)
		{
			fileName = "infinitydungeonreward";
		}
		else
		{
			// Korean uses the bare name, and any other language appends its enum name to it.
			fileName = "infinitydungeonreward" + language.ToString();
		}

		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		
		return ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonRewardManager>(path, fileName);
	}
	
	public static InfinityDungeonReward GetData(int id)
	{
		foreach(InfinityDungeonReward e in instance.data)
		{
			// Returns the first row in array order whose dgId equals id, or null if none matches.
			if(e.dgId == id)
			{
				return e;
			}
		}
		return null;
	}	
	
	public static InfinityDungeonReward GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
		{
			return instance.data[index];
		}
		return null;
	}
	
	public static InfinityDungeonReward GetDataWithValue(int fieldNo, object value)
	{
		foreach(InfinityDungeonReward v in instance.data)
		{
		object rValue = v.GetValueAtIndex(fieldNo);
			if(rValue.ToString() == value.ToString())
			{
				return v;
			}
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		InfinityDungeonReward[] p = instance.data;
		for(int i=0; i<p.Length; i++)
		{
			if(p[i] == null)
			{
				continue;
			}
			object rValue = p[i].GetValueAtIndex(fieldNo);
			if(rValue.ToString() == value.ToString())
			{
				return i;
			}
		}
		return -1;
	}

	void OnUnload()
	{
		if(_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
	}

	public void SaveDataCache()
	{
		string json = UtilFunc.JsonSerialize(_data);
		string key = GetCacheFileName();
		ES2.Save<string>(json, key);
	}

	public void LoadDataCache()
	{
		string key = GetCacheFileName();
		if(ES2.Exists(key) == false)
		{
			return;
		}

		string json = ES2.Load<string>(key);
		_data = UtilFunc.JsonDeserialize<InfinityDungeonReward[]>(json);
	}

	public bool IsHaveDataCache()
	{
		string key = GetCacheFileName();
		return ES2.Exists(key);
	}

	string GetCacheFileName()
	{
		string fileName = "InfinityDungeonRewardJapan";
		return fileName;
	}
}
