/*
 * Serves the equipment upgrade table from its asset bundle. Each row is keyed by the enchant count
 * it upgrades from and carries one gold cost per equipment grade. The static instance loads on
 * first access and is kept afterwards. Rows can be found by position, or by comparing any field's
 * string form with a value. A JSON copy of the rows can be saved to and restored from local ES2
 * storage under a fixed key.
 */
using UnityEngine;

public class EquipSuccessProbabilityManager : ScriptableObject
{
	static EquipSuccessProbabilityManager _instance;
	[SerializeField] EquipSuccessProbability[] _data = new EquipSuccessProbability[0];

	/// <summary>
	/// Takes the first row whose baseEquipEnchant equals enchantCount and picks the cost column for
	/// the grade: White through Rainbow map to goldCost through goldCost6. A grade outside these
	/// six never returns, so the scan moves on and ends with cost 0 and null. It reads the shared
	/// instance, not this object.
	/// </summary>
	public EquipSuccessProbability GetEquipUpradeTable(int enchantCount, int equipGrade, out int cost)
	{
		foreach (EquipSuccessProbability item in instance.data)
		{
			if (item.baseEquipEnchant != enchantCount)
				continue;

			switch (equipGrade)
			{
				case (int)EquipGrade.White:
					cost = item.goldCost;
					return item;
				case (int)EquipGrade.Green:
					cost = item.goldCost2;
					return item;
				case (int)EquipGrade.Blue:
					cost = item.goldCost3;
					return item;
				case (int)EquipGrade.Red:
					cost = item.goldCost4;
					return item;
				case (int)EquipGrade.Gold:
					cost = item.goldCost5;
					return item;
				case (int)EquipGrade.Rainbow:
					cost = item.goldCost6;
					return item;
			}
		}

		cost = 0;
		return null;
	}

	public EquipSuccessProbability[] data { get { return _data; } }

	public static EquipSuccessProbabilityManager instance { get { return LoadInstance(); } }

	static EquipSuccessProbabilityManager LoadInstance()
	{
		if (_instance == null)
		{
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "equipsuccessprobability");
			_instance = ResourceManager.LoadResourceFromAssetBundle<EquipSuccessProbabilityManager>(bundlePath, "equipsuccessprobability");
		}

		return _instance;
	}

	public static EquipSuccessProbability GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length)
			return instance.data[index];

		return null;
    }

    /// <summary>
    /// Compares string forms, so an int 5 matches a field whose value prints as 5. The first match
    /// in table order wins.
    /// </summary>
    public static EquipSuccessProbability GetDataWithValue(int fieldNo, object value)
    {
        foreach (EquipSuccessProbability data in instance.data)
        {
            object fieldValue = data.GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
                return data;
        }

        return null;
    }

    /// <summary>
    /// Skips null rows and returns the array position of the first match, or -1 when nothing
    /// matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        foreach (EquipSuccessProbability data in instance.data)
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
        _data = UtilFunc.JsonDeserialize<EquipSuccessProbability[]>(jsonLoadData);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string managerName = "EquipSuccessProbabilityJapan";
        return (managerName);
    }
#endregion
}
