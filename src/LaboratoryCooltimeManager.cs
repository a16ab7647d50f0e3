/*
 * Serves the laboratory cooldown table from its asset bundle. The static instance loads on first
 * access and is kept afterwards. Rows are found by workIdx, by position, by level for the exp
 * column, or by comparing any field's string form with a value. A JSON copy of the rows can be
 * saved to and restored from local ES2 storage under a fixed key.
 */
using UnityEngine;

public class LaboratoryCooltimeManager : ScriptableObject
{
	static LaboratoryCooltimeManager _instance;

	[SerializeField] LaboratoryCooltime[] _data = new LaboratoryCooltime[0];

	public LaboratoryCooltime[] data { get { return _data; } }

	public static LaboratoryCooltimeManager instance { get { return LoadInstance(); } }

	static LaboratoryCooltimeManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "laboratorycooltime");
			_instance = ResourceManager.LoadResourceFromAssetBundle<LaboratoryCooltimeManager>(bundlePath, "laboratorycooltime");
		}

		return _instance;
	}

	/// <summary>
	/// Scans linearly and returns the first row whose workIdx matches, or null.
	/// </summary>
	public static LaboratoryCooltime GetData(int id)
	{
		foreach (LaboratoryCooltime data in instance.data)
		{
			if (data.workIdx == id)
				return data;
		}

		return null;
	}

	/// <summary>
	/// Level n reads row n-1, so level 1 gives data[0].exp. Levels below 1 or above the row count
	/// give 0.
	/// </summary>
	public static int GetExpForLevelUp(int level)
	{
		if (level <= 0 || level > instance.data.Length)
			return 0;

		return instance.data[level - 1].exp;
	}

	public static LaboratoryCooltime GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
	}

	/// <summary>
	/// Matches by string form, so values of different boxed types can still match. The first row in
	/// table order wins.
	/// </summary>
	public static LaboratoryCooltime GetDataWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCooltime data in instance.data)
		{
			object fieldValue = data.GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return data;
		}

		return null;
	}

	/// <summary>
	/// Skips null rows and returns the position of the first match, or -1.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		foreach (LaboratoryCooltime data in instance.data)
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
	/// Leaves the bundle rows in place when no cache is stored.
	/// </summary>
	public void LoadDataCache()
	{
		string cacheFileName = GetCacheFileName();
		if (!ES2.Exists(cacheFileName))
			return;

		var jsonLoadData = ES2.Load<string>(cacheFileName);
		_data = UtilFunc.JsonDeserialize<LaboratoryCooltime[]>(jsonLoadData);
	}

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string managerName = "LaboratoryCooltimeJapan";
        return (managerName);
    }
    #endregion
}
