/*
 * Serves defense reward rows from a language-specific data table, loaded once as a singleton with
 * a fallback to the Korean table and reloaded when EventGenerator reports a language change.
 * Rewards are keyed by dungeon id (dgId) and stageCount. GetDefenseReward returns a new object for
 * one wave, optionally with the stage 1 reward added. GetDefenseTotalReward returns new objects
 * for every reached row, with the first row scaled by the wave count. The table can also be
 * round-tripped through a JSON cache saved with ES2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DefenseRewardManager : ScriptableObject
{
	private static DefenseRewardManager _instance = null;

	[SerializeField]
	private DefenseReward[] _data = new DefenseReward[0];

	public DefenseReward[] data
	{
		get { return _data; }
	}

	public static DefenseRewardManager instance
	{
		get
		{
			return LoadInstance();
		}
	}

	/// <summary>
	/// Needs both a stage 1 row and a row whose stageCount equals waveCount for dgId; otherwise it
	/// returns null. The result is a new object, so the additions leave the fields of _data's rows
	/// untouched. Example: stage 3 gold 50 and stage 1 gold 10 with isAddBaseReward give gold 60.
	/// For waveCount 1 the stage 1 gold is doubled to 20.
	/// </summary>
	public DefenseReward GetDefenseReward(int dgId, int waveCount, bool isAddBaseReward = false)
	{
		List<DefenseReward> rewardList = new List<DefenseReward>(_data);

		DefenseReward baseRewardData = rewardList.Find(e => e.dgId == dgId && e.stageCount == 1);
		if (baseRewardData == null) return null;

		DefenseReward resultData = rewardList.Find(e => e.dgId == dgId && e.stageCount == waveCount);
		if (resultData == null) return null;

		DefenseReward cloneData = new DefenseReward();
		if (resultData != null)
		{
			resultData.CopyTo(cloneData);
			if (isAddBaseReward)
			{
				cloneData.rewardGold += baseRewardData.rewardGold;
				cloneData.rewardLordExp += baseRewardData.rewardLordExp;
				cloneData.rewardCreatureExp += baseRewardData.rewardCreatureExp;
			}
		}
		else
			baseRewardData.CopyTo(cloneData);

		return cloneData;
	}

	/// <summary>
	/// Collects new objects for every row of dgId whose stageCount is at most waveCount, then
	/// multiplies the lowest stage's gold, lord exp and creature exp by waveCount. Example: rows at
	/// stages 1, 2 and 5 with waveCount 3 yield stages 1 and 2, and stage 1 gold 10 becomes 30.
	/// Returns an empty list when nothing matches.
	/// </summary>
	public List<DefenseReward> GetDefenseTotalReward(int dgId, int waveCount)
	{
		List<DefenseReward> rewardList = new List<DefenseReward>();
		for (int i = 0; i < _data.Length; i++)
		{
			if (_data[i].dgId == dgId && waveCount >= _data[i].stageCount)
			{
				DefenseReward cloneData = new DefenseReward();
				_data[i].CopyTo(cloneData);
				rewardList.Add(cloneData);
			}
		}
		
		if (rewardList.Count == 0) return rewardList;

		// Sorting first makes index 0 the lowest stageCount before it is scaled.
		rewardList.Sort((drA, drB) => drA.stageCount.CompareTo(drB.stageCount));
		rewardList[0].rewardGold *= waveCount;
		rewardList[0].rewardLordExp *= waveCount;
		rewardList[0].rewardCreatureExp *= waveCount;
		return rewardList;
	}

	#region ScriptableObject Manager
	/// <summary>
	/// Loads once and subscribes OnUnload to language changes. A failed load of the configured
	/// language falls back to Korean, and a null result leaves the next call to retry.
	/// </summary>
	private static DefenseRewardManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = (DefenseRewardManager)CreateInstanceWithLanguage(GameConfig.instance.language);
			// use Safety
			if (_instance == null)
			{
				_instance = (DefenseRewardManager)CreateInstanceWithLanguage(VALRITOLanguage.Korean);
			}
			
			if (_instance != null)
			{
				EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
			}
		}
		return _instance;
	}

	private static DefenseRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		string resourceName = (language == VALRITOLanguage.Korean ? "defensereward" : "defensereward" + language.ToString().ToLower());

		string assetBundleFilePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);
		return ResourceManager.LoadResourceFromAssetBundle<DefenseRewardManager>(assetBundleFilePath, resourceName, false, false);
	}

	/// <summary>
	/// Returns the first row with this dgId, whatever its stageCount.
	/// </summary>
	public static DefenseReward GetData(int id)
	{
		foreach (DefenseReward data in instance.data)
		{
			if (data.dgId == id)
				return data;
		}
		return null;
	}
	
	public static DefenseReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];
		return null;
	}
	
	public static DefenseReward GetDataWithValue(int fieldNo, object value)
	{
		foreach (DefenseReward data in instance.data)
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
	/// Unsubscribing with a newly built delegate works because delegate equality compares target
	/// and method. After clearing the instance and unloading unused assets, it reloads at once for
	/// the current language.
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
			_data = UtilFunc.JsonDeserialize<DefenseReward[]>(serializedData);
		}
	}

	public bool IsHaveDataCache()
	{
		string cachefileName = GetCacheFileName();
		return ES2.Exists(cachefileName);
	}

	private string GetCacheFileName()
	{
		// Fixed name, shared by all languages.
		string fileName = "DefenseRewardJapan";
		return fileName;
	}
	#endregion
}
