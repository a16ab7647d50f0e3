/*
 * Holds the bingo event table as a lazily loaded singleton asset. The table is picked by the
 * configured game language, with a fallback to the Korean table. Rows can be looked up by event
 * code and level, by array index, or by a field value compared as text. The loaded instance
 * reloads itself when EventGenerator raises a language change, and the table can be saved to or
 * replaced from a JSON cache stored through ES2.
 */
using System;
using UnityEngine;

public class BingoEventDataManager : ScriptableObject
{
	private static BingoEventDataManager _instance = null;

	[SerializeField]
	private BingoEventData[] _data = new BingoEventData[0];

	public BingoEventData[] data
	{
		get { return _data; }
	}

	public static BingoEventDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Returns the first row whose eventCode and eventLevel both match, or null when none does;
	/// rows are read through the singleton rather than this object's own array.
	/// </summary>
	public BingoEventData getEventData(int eventcode,int level)
	{

		foreach (BingoEventData data in instance.data)
		{
			if (data.eventCode == eventcode && data.eventLevel == level)
				return data;
		}
		return null;
	}

	#region ScriptableObject Manager
	/// <summary>
	/// Returns the cached instance, so loading and event subscription happen once until OnUnload
	/// clears it. A null result for the configured language falls back to the Korean table; if both
	/// fail, null is returned and the next call tries again.
	/// </summary>
	private static BingoEventDataManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = (BingoEventDataManager)CreateInstanceWithLanguage(GameConfig.instance.language);
			// use Safety
			if (_instance == null)
			{
				_instance = (BingoEventDataManager)CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}
	
	private static BingoEventDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Korean uses the bare name; other languages append the lower-cased enum name.
		string resourceName = (language == VALRITOLanguage.Korean ? "bingoeventdata" : "bingoeventdata" + language.ToString().ToLower());

		string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);
		return ResourceManager.LoadResourceFromAssetBundle<BingoEventDataManager>(assetBundleFilePath, resourceName, false, false);
	}
	
	public static BingoEventData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	/// <summary>
	/// Compares by ToString, so an int 5 matches a field holding the string "5"; value must not be
	/// null because ToString is called on it.
	/// </summary>
	public static BingoEventData GetDataWithValue(int fieldNo, object value)
	{
		foreach (BingoEventData data in instance.data)
		{
			object index = data.GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++)
		{
			if (instance.data[i] == null)
				continue;
			
			object index = instance.data[i].GetValueAtIndex(fieldNo);
			if (index.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// Runs on a language change: it detaches itself, drops the instance so the next load picks the
	/// new language, and frees unreferenced assets. It then reloads at once, which also
	/// resubscribes.
	/// </summary>
	private void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		
		// for reload
		LoadInstance();
	}
	#endregion

	#region DataTable Cache
	public void SaveDataCache()
	{
		// json으로 변환하여 데이터 저장
		string serialized_Data = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save<string>(serialized_Data, fileName);
	}
	
	public void LoadDataCache()
	{
		string cachefileName = GetCacheFileName();
		if (ES2.Exists(cachefileName))
		{
			string serializedData = ES2.Load<string>(cachefileName);
			// When no cache exists, _data is left as it was.
			_data = UtilFunc.JsonDeserialize<BingoEventData[]>(serializedData);
		}
	}
	
	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}
	
	private string GetCacheFileName()
	{
		// The cache name is fixed, so every language shares one cache entry.
		string fileName = "BingoEventDataJapan";
		return fileName;
	}
	#endregion
}
