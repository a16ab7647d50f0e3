/*
 * Lazily loads the event table asset for the configured language and serves rows by position or by
 * a column's text. It drops and reloads itself when the language changes. Every static lookup goes
 * through instance, which calls LoadInstance; a failed load leaves _instance null, so the next
 * access tries again. The cache methods save and restore _data as JSON through ES2 under one fixed
 * key, whatever language was loaded.
 */
using UnityEngine;
using System;

public class EventDataManager : ScriptableObject
{
	static EventDataManager _instance;
	[SerializeField] EventData[] _data = new EventData[0];
	
	public EventData[] data { get { return _data; } }
	
	public static EventDataManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static EventDataManager LoadInstance ()
	{
		if (_instance == null)
		{
			// Tries the configured language first and falls back to the Korean asset when that
			// load yields null.
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			
			// 언어 설정 변경 했을 때는 일단 언로드 시키고 시작.
			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}
	
	static EventDataManager CreateInstanceWithLanguage (VALRITOLanguage language)
	{
		// English uses the bare name; any other language appends its lower-cased enum name, so
		// Korean becomes eventdatakorean.
		string filename = language == VALRITOLanguage.English ? "eventdata" : "eventdata" + language.ToString().ToLower();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename, false);
		EventDataManager retInstance = ResourceManager.LoadResourceFromAssetBundle<EventDataManager>(path, filename);
		return retInstance;
	}

	public static EventData GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static EventData GetDataWithValue(int fieldNo, object value)
	{
		foreach(EventData obj in instance.data)
		{
			object data = obj.GetValueAtIndex(fieldNo);
			// Values are compared as text, so an int field holding 5 matches either the argument 5
			// or the string "5".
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

	/// <summary>
	/// Runs on OnUpdateLanguage. It detaches itself before clearing _instance because LoadInstance
	/// subscribes the new instance again. It then frees unreferenced assets and reloads for the
	/// language now configured.
	/// </summary>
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
		string filename = GetCacheFileName();
		
		ES2.Save(json, filename);
	}
	
	public void LoadDataCache()
	{
		string filename = GetCacheFileName();
		if(ES2.Exists(filename) == false)
			return;
		
		string json = ES2.Load<string>(filename); 
		_data = UtilFunc.JsonDeserialize<EventData[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "EventDataJapan";
		return filename;
	}
}
