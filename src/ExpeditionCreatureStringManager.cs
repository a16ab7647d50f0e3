/*
 * Lazily loads the expedition creature string table for the configured language, falling back to
 * Korean, and finds rows by creatureId, by position or by a column's text. On a language change,
 * OnUnload drops the loaded asset and loads the matching one. The cache methods save and restore
 * _data as JSON through ES2 under one fixed key, whatever language was loaded.
 */
using UnityEngine;

public class ExpeditionCreatureStringManager : ScriptableObject
{
	static ExpeditionCreatureStringManager _instance;
	[SerializeField] ExpeditionCreatureString[] _data = new ExpeditionCreatureString[0];
	
	public ExpeditionCreatureString[] data { get { return _data; } }
	
	
	public static ExpeditionCreatureStringManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	static ExpeditionCreatureStringManager LoadInstance ()
	{
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			
			// 언어 설정 변경 했을 때는 일단 언로드 시키고 시작.
			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}
		return _instance;
	}

	static ExpeditionCreatureStringManager CreateInstanceWithLanguage (VALRITOLanguage language)
	{
		// The language name is appended without lower-casing, so Korean resolves to
		// expeditioncreaturestringKorean while English uses the bare name.
		string filename = language == VALRITOLanguage.English ? "expeditioncreaturestring" : "expeditioncreaturestring" + language.ToString();
		string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename, false);
		ExpeditionCreatureStringManager retInstance = ResourceManager.LoadResourceFromAssetBundle<ExpeditionCreatureStringManager>(path, filename);
		return retInstance;
	}

	/// <summary>
	/// Returns the first row whose creatureId equals id, or null. The id is compared with the int
	/// that ConvertHexU32 produced.
	/// </summary>
	public static ExpeditionCreatureString GetData(int id)
	{
		foreach(ExpeditionCreatureString data in instance.data)
		{
			if(data.creatureId == id)
				return data;
		}
		return null;
	}
	public static ExpeditionCreatureString GetDataAtIndex(int index)
	{
		if(index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// Skips null entries and null field values, and returns the first row whose field text equals value's text.
	/// </summary>
	public static ExpeditionCreatureString GetDataWithValue(int fieldNo, object value)
	{
		foreach(ExpeditionCreatureString obj in instance.data)
		{
			if(obj == null)
				continue;

			object data = obj.GetValueAtIndex(fieldNo);
			if(data != null && data.ToString() == value.ToString())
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
			// A field that returns null, such as an unset string column, is skipped instead of
			// compared.
			if(data != null && data.ToString() == value.ToString())
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Detaches from OnUpdateLanguage before clearing _instance because LoadInstance subscribes the
	/// new instance again. It then frees unreferenced assets and reloads with the language now
	/// configured.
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
		_data = UtilFunc.JsonDeserialize<ExpeditionCreatureString[]>(json);
	}
	
	public bool IsHaveDataCache()
	{
		string filename = GetCacheFileName();
		return ES2.Exists(filename);
	}
	
	string GetCacheFileName()
	{
		string filename = "ExpeditionCreatureStringJapan";
		return filename;
	}
}
