/*
 * Holds the achievement table, which is loaded from an asset bundle chosen by language, and serves
 * lookups over it. The static instance property loads the table on first use. It tries the
 * configured language first and falls back to the Korean table, then reloads itself whenever the
 * language changes. CategorizeDataByType builds the per-type lists, and it must run before any
 * count or index lookup that takes an AchievementType. A JSON copy of the rows can be saved to and
 * restored from local ES2 storage under a fixed key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchieveDataManager : ScriptableObject
{
	#region 매니저 본체
	/// <summary>
	/// Six buckets indexed by the integer value of achieveTap. Each bucket is null until
	/// CategorizeDataByType runs.
	/// </summary>
	private List<AchieveData>[] achieveDatasPerType;

	public AchieveDataManager()
	{
		_data = new AchieveData[0];
		achieveDatasPerType = new List<AchieveData>[6];
	}

	/// <summary>
	/// Rebuilds all six lists from empty, so calling it again does not duplicate rows. Rows are
	/// read from the shared instance and keep table order, and an achieveTap outside 0..5 would
	/// index past the array.
	/// </summary>
	public void CategorizeDataByType()
	{
		for (int index = 0; index < 6; ++index)
			achieveDatasPerType[index] = new List<AchieveData>();
		foreach (AchieveData data in instance.data)
			achieveDatasPerType[(int)data.achieveTap].Add(data);
	}

	public int GetDataCount(AchievementType type)
	{
		return achieveDatasPerType[(int)type].Count;
	}

	/// <summary>
	/// Returns null instead of throwing when the index is outside the bucket. For example, index 3
	/// in a bucket of 3 rows gives null.
	/// </summary>
	public AchieveData GetDataAtIndex(AchievementType type, int index)
	{
		if (index < 0 || index >= instance.achieveDatasPerType[(int)type].Count)
			return null;
		return achieveDatasPerType[(int)type][index];
	}

	public AchieveData GetDataByManagedAchievementId(int managedAchievementId)
	{
		return Array.Find(data, (e) => { return (e.achieveNumber == managedAchievementId); });
	}

	/// <summary>
	/// Finds the row with the same tab and type whose achieveOrder is one higher, so order 2 leads
	/// to order 3. It returns null at the end of that chain.
	/// </summary>
	public AchieveData GetDataForNextAccumSubject(AchieveData achieveData)
	{
		return Array.Find(data, (e) => { return (e.achieveTap == achieveData.achieveTap && e.achieveType == achieveData.achieveType && e.achieveOrder == achieveData.achieveOrder + 1); });
	}

	/// <summary>
	/// For equipment, monster, gene and item rewards, value carries the row id and value2 the
	/// count. For every other reward type, value is the count and value2 is 0.
	/// </summary>
	public static void GetReward(AchieveData data, out RewardType type, out int value, out int value2)
	{
		type = EnumFunctions.instance.GetRewardType((ServerResourceType)data.resourceType);
		switch (type)
		{
			case RewardType.Equipment:
			case RewardType.Monster:
			case RewardType.Gene:
			case RewardType.Item:
				value = (int)data.id;
				value2 = data.resourceCount;
				break;
			default:
				value = data.resourceCount;
				value2 = 0;
				break;
		}
	}

	[SerializeField] AchieveData[] _data;
	public AchieveData[] data { get { return _data; } }

	static AchieveDataManager _instance;
	public static AchieveDataManager instance { get { return LoadInstance(); } }

	/// <summary>
	/// If the bundle for the configured language gives nothing, the Korean table is tried. OnUnload
	/// is subscribed only when some table actually loaded.
	/// </summary>
	static AchieveDataManager LoadInstance()
	{
		if (_instance == null)
		{
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);
			if (_instance == null)
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);

			if (_instance != null)
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
		}

		return _instance;
	}

	private static AchieveDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// The Korean table uses the bare name, and every other language appends the enum member's
		// name.
		string fileName = language == VALRITOLanguage.Korean ? "achievedata" : "achievedata" + language.ToString();
		string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
		return ResourceManager.LoadResourceFromAssetBundle<AchieveDataManager>(bundlePath, fileName);
	}

	public static AchieveData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static AchieveData GetDataWithValue(int fieldNo, object value)
	{
		foreach (AchieveData data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (AchieveData data in instance.data)
		{
			if (data == null)
				continue;

			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return System.Array.IndexOf(instance.data, data);
		}

		return -1;
	}

	/// <summary>
	/// Unsubscribes before clearing, so the next load registers the handler exactly once. It then
	/// reloads at once, so the new language's table is in place.
	/// </summary>
	void OnUnload()
	{
		if (_instance != null)
		{
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
			_instance = null;
			Resources.UnloadUnusedAssets();
		}

		LoadInstance();
	}
	#endregion

	#region 캐시 컨트롤
	public void SaveDataCache()
	{
		string removeDataJson = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(removeDataJson, cacheFileName);
	}

	/// <summary>
	/// Leaves _data untouched when no cache is stored. After a load, the per-type lists still hold
	/// the old rows until CategorizeDataByType runs again.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<AchieveData[]>(jsonLoadData);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	string GetCacheFileName()
	{
		string managerName = "AchieveDataJapan";
		return (managerName);
	}
	#endregion
}
