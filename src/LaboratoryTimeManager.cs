/*
 * Serves the laboratory time table from its asset bundle. The static instance loads on first
 * access and stays loaded. Rows can be fetched by workIdx, by position, by level for the exp
 * column, or by comparing any field's string form. A JSON copy of the rows can be saved to and
 * restored from local ES2 storage under a fixed key.
 */
using UnityEngine;

public class LaboratoryTimeManager : ScriptableObject
{
	static LaboratoryTimeManager _instance;

	[SerializeField] LaboratoryTime[] _data = new LaboratoryTime[0];

	public LaboratoryTime[] data { get { return _data; } }

	public static LaboratoryTimeManager instance { get { return LoadInstance(); } }

	static LaboratoryTimeManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "laboratorytime");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryTimeManager>(bundlePath, "laboratorytime");
		}

		return _instance;
	}

	/// <summary>
	/// Linear scan that returns the first row whose workIdx equals id, or null.
	/// </summary>
	public static LaboratoryTime GetData(int id)
	{
		foreach (LaboratoryTime data in instance.data)
		{
			if (data.workIdx == id)
				return data;
		}

		return null;
	}

	/// <summary>
	/// Reads row level-1, so level 2 gives data[1].exp. A level of 0 or less, or beyond the row
	/// count, gives 0.
	/// </summary>
	public static int GetExpForLevelUp(int level)
	{
		if (level <= 0 || level > instance.data.Length)
			return 0;

		return instance.data[level - 1].exp;
	}

	public static LaboratoryTime GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// A field matches when its string form equals the value's. The first such row is returned.
	/// </summary>
	public static LaboratoryTime GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryTime data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Null rows are skipped. Returns the index of the first match, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryTime data in instance.data)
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
	/// Keeps the bundle rows when no cache exists.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<LaboratoryTime[]>(jsonLoadData);
	}

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string managerName = "LaboratoryTimeJapan";
        return (managerName);
    }
    #endregion
}
