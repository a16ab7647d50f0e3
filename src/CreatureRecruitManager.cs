/*
 * Holds the creature recruit table for the current language, loaded lazily from an asset bundle,
 * and answers lookups by creature, index or field value. Loading tries the language-specific file
 * and falls back to the Korean one. It also subscribes to the language-change event, so OnUnload
 * can drop and reload the table; a JSON copy can be cached through ES2.
 */
using UnityEngine;

public class CreatureRecruitManager : ScriptableObject {
	/// <summary>
	/// Returns the recruit text of the first row that GameRule.IsSameCreature pairs with the given
	/// ID, or an empty string; unlike GetData, it does not need an exact ID match.
	/// </summary>
	public static string GetStringBySameCreature(int creatureID)
	{
		foreach (CreatureRecruit crs in CreatureRecruitManager.instance.data)
		{
			if (GameRule.IsSameCreature(creatureID, crs.creatureId))
			{
				return crs.recruit;
			}
		}

		return string.Empty;
	}
	
	private static CreatureRecruitManager _instance = null;

	[SerializeField]
	private CreatureRecruit[] _data = new CreatureRecruit[0];
	public CreatureRecruit[] data { get { return _data; } }

	public static CreatureRecruitManager instance
	{
		get
		{
			return CreatureRecruitManager.LoadInstance();
		}
	}

	private static CreatureRecruitManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			// Korean is the fallback when no table loads for the current language; if both fail,
			// _instance stays null and the next access retries.
			if(_instance == null)
			{
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}

			// Each freshly loaded table subscribes here, including the one OnUnload reloads, so it
			// is notified on the next language change.
			if(_instance != null)
				{EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;}
		}
		
		return _instance;
	}

	private static CreatureRecruitManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// Korean uses the bare name; other languages append the enum name, so Japanese loads
		// "creaturerecruitJapanese".
		string languageFilenameExtension = language == VALRITOLanguage.Korean ? "" : ("" + language);
		string fileName = string.Concat("creaturerecruit", languageFilenameExtension);
		string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<CreatureRecruitManager>(assetPath, fileName);
	}

	/// <summary>
	/// Exact creatureId match; the first row wins, null if absent.
	/// </summary>
	public static CreatureRecruit GetData(int id)
	{
		foreach (CreatureRecruit crs in CreatureRecruitManager.instance.data)
		{
			if(crs.creatureId == id)
				return crs;
		}
		
		return null;
	}

	public static CreatureRecruit GetDataAtIndex(int index)
	{
		if (index >= 0 && index < CreatureRecruitManager.instance.data.Length)
			return CreatureRecruitManager.instance.data[index];

		return null;
	}

	public static CreatureRecruit GetDataWithValue(int fieldNo, object value)
	{
		foreach (CreatureRecruit crs in CreatureRecruitManager.instance.data)
		{
			object currentData = crs.GetValueAtIndex(fieldNo);
			if (currentData.ToString() == value.ToString())
				return crs;
		}
		
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		CreatureRecruit[] data = CreatureRecruitManager.instance.data;
		for (int i = 0; i < data.Length; i++)
		{
			if (data[i] == null) continue;
			object currentData = data[i].GetValueAtIndex(fieldNo);
			if (currentData.ToString() == value.ToString())
				return i;
		}
		
		return -1;
	}

    /// <summary>
    /// Unsubscribes before clearing _instance, since the handler is reached through _instance.
    /// LoadInstance then loads the table for the new language and subscribes it again.
    /// </summary>
    void OnUnload()
    {
		if (_instance != null) {
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
            Resources.UnloadUnusedAssets();
		}
		LoadInstance();
    }

	public void SaveDataCache()
	{
		string jsonData = UtilFunc.JsonSerialize(_data);
		string fileName = GetCacheFileName();
		ES2.Save(jsonData, fileName);
	}

	public void LoadDataCache()
	{
		string fileName = GetCacheFileName();
		if (!ES2.Exists(fileName)) return;

		string jsonData = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<CreatureRecruit[]>(jsonData);
	}

	public bool IsHaveDataCache()
	{
		string fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	/// <summary>
	/// A constant key, so changing language does not give a separate cache slot.
	/// </summary>
	private string GetCacheFileName()
	{
		string fileName = "CreatureRecruitJapan";
		return fileName;
	}
}
