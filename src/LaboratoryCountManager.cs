/*
 * Serves the laboratory count table from its asset bundle. The static instance loads lazily and is
 * kept afterwards. Rows are looked up by workIdx, by position, by level for the exp column, or by
 * string comparison of any field. A JSON copy of the rows can be saved to and restored from local
 * ES2 storage under a fixed key.
 */
using UnityEngine;

public class LaboratoryCountManager : ScriptableObject
{
	static LaboratoryCountManager _instance;

	[SerializeField] LaboratoryCount[] _data = new LaboratoryCount[0];

	public LaboratoryCount[] data { get { return _data; } }

	public static LaboratoryCountManager instance { get { return LoadInstance(); } }

	static LaboratoryCountManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "laboratorycount");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCountManager>(bundlePath, "laboratorycount");
		}

		return _instance;
	}

	/// <summary>
	/// Returns the first row with the given workIdx, or null when none has it.
	/// </summary>
	public static LaboratoryCount GetData(int id)
	{
		foreach (LaboratoryCount data in instance.data)
		{
			if (data.workIdx == id)
				return data;
		}

		return null;
	}

	/// <summary>
	/// Level n maps to row n-1, so a table of 10 rows answers levels 1 to 10. Anything outside that
	/// range yields 0.
	/// </summary>
	public static int GetExpForLevelUp(int level)
	{
		if (level <= 0 || level > instance.data.Length)
			return 0;

		return instance.data[level - 1].exp;
	}

	public static LaboratoryCount GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// Compares the field's string form with the value's. The first hit in table order is returned.
	/// </summary>
	public static LaboratoryCount GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCount data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Ignores null rows and returns the first matching position, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCount data in instance.data)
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
	/// Does nothing when no cache is stored, keeping the bundle rows.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<LaboratoryCount[]>(jsonLoadData);
	}

	public bool IsHaveDataCache()
	{
		string cacheFileName = GetCacheFileName();
		return ES2.Exists(cacheFileName);
	}

	string GetCacheFileName()
	{
		string managerName = "LaboratoryCountJapan";
		return (managerName);
	}
	#endregion
}
