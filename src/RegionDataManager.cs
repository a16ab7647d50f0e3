/*
 * Keeps one lazily loaded table of RegionData rows for the current language and answers lookups on
 * it. The first read of instance loads the asset, falling back to the Korean table, and subscribes
 * OnUnload to language changes, and OnUnload then drops and reloads the table. The lookups scan
 * the array from the start.
 */
using System;
using UnityEngine;

public class RegionDataManager : ScriptableObject
{
    private static RegionDataManager _instance;

    [SerializeField] private RegionData[] _data = new RegionData[0];

    public RegionData[] data { get { return _data; } }

	public static RegionDataManager instance
	{
		get
		{
			return LoadInstance();
		}
    }

    private static RegionDataManager LoadInstance()
    {
		if (_instance == null)
		{
			// Tries the configured language first; if that load gives null, the Korean table is
			// used instead, and only a non-null result is subscribed.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
    }

	private static RegionDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
        // Korean uses the bare name regiondata, and any other language appends its lowercased enum
        // name to it.
        var assetName = (language == VALRITOLanguage.Korean) ? "regiondata" : "regiondata" + language.ToString().ToLower();
        var assetbundle = ResourceManager.GetAssetBundlePath("/Resources/datatable", assetName, false);
        return ResourceManager.LoadResourceFromAssetBundle<RegionDataManager>(assetbundle, assetName, false, false);
   	}

	public static RegionData GetData(int id)
	{
		foreach (var data in instance.data)
		{
            if (data.regionId == id)
                return data;
		}
		return null;
    }

	public static RegionData GetDataAtIndex(int index)
	{
   		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
    }

    public static RegionData GetDataWithValue(int fieldNo, object value)
    {
        foreach (var data in instance.data)
        {
            var v = data.GetValueAtIndex(fieldNo);
            // Matches by ToString text, so an int 3 finds a byte field holding 3, and the first
            // matching row wins.
            if (v.ToString() == value.ToString())
                return data;
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        var data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i] == null) continue;

            var v = data[i].GetValueAtIndex(fieldNo);
            if (v.ToString() == value.ToString())
                return i;
        }
        return -1;
    }

	private void OnUnload()
	{
		if (_instance != null)
		{
            // Unsubscribing before clearing stops the old instance from being called again;
            // LoadInstance then loads the table for the new language and subscribes the new
            // instance.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
		}
		LoadInstance();
    }

	public void SaveDataCache()
	{
        var json = UtilFunc.JsonSerialize(_data);
        var cacheFile = GetCacheFileName();
        ES2.Save(json, cacheFile);
	}

	public void LoadDataCache()
	{
        var cacheFile = GetCacheFileName();
        if (!ES2.Exists(cacheFile))
            return;

        var json = ES2.Load<string>(cacheFile);
        _data = UtilFunc.JsonDeserialize<RegionData[]>(json);
	}

	public bool IsHaveDataCache()
	{
        var cacheFile = GetCacheFileName();
        return ES2.Exists(cacheFile);
	}

	private string GetCacheFileName()
	{
        // The name is fixed, so every language shares one ES2 cache entry, and LoadDataCache
        // replaces _data whichever language was loaded.
        string assetName = "RegionDataJapan";
        return assetName;
	}
}
