/*
 * Serves the skill effect table from its asset bundle. Rows are grouped by creature, either by id
 * or by prefab name, and each group is collected into a fixed five-slot array. The static instance
 * loads on first access and is kept afterwards. A JSON copy of the rows can be saved to and
 * restored from local ES2 storage under a fixed key.
 */
using UnityEngine;

public class SkillFxDataManager : ScriptableObject
{
	static SkillFxDataManager _instance;

	[SerializeField] SkillFxData[] _data = new SkillFxData[0];

	/// <summary>
	/// Always returns a five-slot array filled in table order with the creature's first rows, up to
	/// five of them. Unused slots stay null, so callers must check each entry.
	/// </summary>
	public static SkillFxData[] GetDataWithcreatureID(int creatureID)
	{
		int count = 0;
		SkillFxData[] result = new SkillFxData[5];
		foreach (SkillFxData data in instance.data)
		{
			if (data.creatureId == creatureID)
			{
				result[count++] = data;
				if (count == 5)
					break;
			}
		}

		return result;
	}

	/// <summary>
	/// Works like the id lookup but matches creaturePrefeb to prefabName without regard to case, by
	/// lowering both strings.
	/// </summary>
	public static SkillFxData[] GetDataWithCreaturePrefabName(string prefabName)
	{
		int count = 0;
		SkillFxData[] result = new SkillFxData[5];
		foreach (SkillFxData data in instance.data)
		{
			if (data.creaturePrefeb.ToLower() != prefabName.ToLower())
				continue;

			result[count] = data;
			count++;

			if (count == 5)
				break;
		}

		return result;
	}

	public SkillFxData[] data { get { return _data; } }

	public static SkillFxDataManager instance { get { return LoadInstance(); } }

	static SkillFxDataManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "skillfxdata");
			_instance = ResourceManager.LoadResourceFromAssetBundle<SkillFxDataManager>(bundlePath, "skillfxdata");
		}

		return _instance;
	}

	/// <summary>
	/// Returns only the first row for the creature id, while GetDataWithcreatureID collects up to
	/// five.
	/// </summary>
	public static SkillFxData GetData(int id)
	{
		foreach (SkillFxData data in instance.data)
		{
			if (data.creatureId == id)
				return data;
		}

		return null;
	}

	public static SkillFxData GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	public static SkillFxData GetDataWithValue(int fieldNo, object value)
	{
		foreach (SkillFxData data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Skips null rows and returns the position of the first string-form match, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (SkillFxData data in instance.data)
		{
			if (data == null)
				continue;

			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return System.Array.IndexOf(instance.data, data);
		}

		return -1;
	}

	#region 캐시 컨트롤
	public void SaveDataCache()
	{
		string removeDataJson = UtilFunc.JsonSerialize(_data);
		string cacheFileName = GetCacheFileName();
		ES2.Save(removeDataJson, cacheFileName);
	}

	/// <summary>
	/// Keeps the bundle rows when no cache is stored.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<SkillFxData[]>(jsonLoadData);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	string GetCacheFileName()
	{
		string managerName = "SkillFxDataJapan";
		return (managerName);
	}
	#endregion
}
