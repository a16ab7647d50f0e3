/*
 * Holds per-dungeon defense stage settings keyed by dgId, loaded once as a language-specific
 * singleton with a Korean fallback and reloaded on language change. Its stage helpers ask
 * DefenseStageMonsterDataManager for the highest stage that has monsters in the dungeon's monster
 * group. Stages beyond that point wrap back onto existing stages, while the extra level and extra
 * skill level grow by one step per completed cycle. A JSON cache via ES2 can replace the loaded
 * rows.
 */
using UnityEngine;

public class DefenseStageInfoManager : ScriptableObject
{
	private static DefenseStageInfoManager _instance = null;

	[SerializeField]
	private DefenseStageInfo[] _data = new DefenseStageInfo[0];

	public DefenseStageInfo[] data
	{
		get { return _data; }
	}

	public static DefenseStageInfoManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Linear search returning the first row with this dgId, or null.
	/// </summary>
	public DefenseStageInfo GetDefenseStageInfo(int dgId)
	{
		for (int i = 0; i < _data.Length; i++)
		{
			if (_data[i].dgId == dgId) return _data[i];
		}

		return null;
	}
	
	/// <summary>
	/// Maps a stage past the last defined one back into the range 1 to last. Example: with last
	/// stage 10, stage 23 gives ((23-1)%10)+1 = 3, while stages up to 10 are returned as given. A
	/// row for dgId must exist, because dsInfo is dereferenced.
	/// </summary>
	public int GetBiasedStage(int dgId, int stage)
	{
		int biasedStage = stage;
		
		DefenseStageInfo dsInfo = GetDefenseStageInfo(dgId);
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage(dsInfo.monsterGroupId);
		if (stage > lastExistStage) biasedStage = ((stage - 1) % lastExistStage) + 1;

		return biasedStage;
	}

	public int GetExtraLevel(int dgId, int stage)
	{
		int extraLevel = 0;

		DefenseStageInfo dsInfo = GetDefenseStageInfo(dgId);
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage(dsInfo.monsterGroupId);
		// Counts completed cycles: with last stage 10, stage 23 gives 22/10 = 2, so twice the
		// row's extraLevel; stage 10 or below adds nothing.
		if (stage > lastExistStage) extraLevel = dsInfo.extraLevel * ((stage - 1) / lastExistStage);

		return extraLevel;
	}
	
	public int GetExtraSkillLevel(int dgId, int stage)
	{
		int extraSkillLevel = 0;

		DefenseStageInfo dsInfo = GetDefenseStageInfo(dgId);
		int lastExistStage = DefenseStageMonsterDataManager.instance.GetLastExistStage(dsInfo.monsterGroupId);
		// Uses the same cycle count as GetExtraLevel, applied to extraSkillLevel.
		if (stage > lastExistStage) extraSkillLevel = dsInfo.extraSkillLevel * ((stage - 1) / lastExistStage);

		return extraSkillLevel;
	}

	#region ScriptableObject Manager
	/// <summary>
	/// Loads once, falls back to Korean on a null result, and subscribes OnUnload so a language
	/// change triggers a reload.
	/// </summary>
	private static DefenseStageInfoManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = (DefenseStageInfoManager)CreateInstanceWithLanguage(GameConfig.instance.language);
			// use Safety
			if (_instance == null)
			{
				_instance = (DefenseStageInfoManager)CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}

	private static DefenseStageInfoManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// The language suffix keeps the enum's own casing here, while the other language tables
		// lower-case it.
		string resourceName = (language == VALRITOLanguage.Korean ? "defensestageinfo" : "defensestageinfo" + language.ToString());

		string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);
		return ResourceManager.LoadResourceFromAssetBundle<DefenseStageInfoManager>(assetBundleFilePath, resourceName, false, false);
	}

	public static DefenseStageInfo GetData(int id)
	{
		foreach (DefenseStageInfo data in instance.data)
		{
			if (data.dgId == id)
				return data;
		}
		return null;
	}
	
	public static DefenseStageInfo GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static DefenseStageInfo GetDataWithValue(int fieldNo, object value)
	{
		foreach (DefenseStageInfo data in instance.data)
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
	/// On a language change it unsubscribes, clears the instance and unused assets, then reloads
	/// for the new language.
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
			_data = UtilFunc.JsonDeserialize<DefenseStageInfo[]>(serializedData);
		}
	}

	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}

	private string GetCacheFileName()
	{
		// Fixed cache name shared by all languages.
		string fileName = "DefenseStageInfoJapan";
		return fileName;
	}
	#endregion
}
