/*
 * Holds the gold cost of experience composition by creature level, loaded once from the
 * "expcomposecost" asset bundle. GetEXPComposeCost finds the row for a level through the generic
 * field lookup and reduces the gold by the lord's mastery rate. The remaining methods are the
 * shared index, field-value and JSON cache helpers.
 */
using UnityEngine;

public class EXPComposeCostManager : ScriptableObject
{
    [SerializeField]
    private EXPComposeCost[] _data = new EXPComposeCost[0];
    public EXPComposeCost[] data { get { return _data; } }

    private static EXPComposeCostManager _instance = null;
    public static EXPComposeCostManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// A level with no row costs 0. The reduction is rounded up, so the cost rounds down. For
    /// example, needGold 1000 with rate 0.1234 gives CeilToInt(123.4) = 124, so the cost is 876.
    /// </summary>
    public static int GetEXPComposeCost(int creatureLevel)
    {
        EXPComposeCost expComposeCost = GetDataWithValue((int)EXPComposeCostField.level, creatureLevel);
        if (expComposeCost == null)
        {
            return 0;
        }

        int cost = expComposeCost.needGold;

        cost -= Mathf.CeilToInt(cost * LordUserManager.instance.lordData.lordMasteryPower.needGoldReduceRateInComposeCreature);

        return cost;
    }
    
    /// <summary>
    /// The load happens on first access, and a null result is retried on the next access.
    /// </summary>
    private static EXPComposeCostManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "expcomposecost");
            _instance = ResourceManager.LoadResourceFromAssetBundle<EXPComposeCostManager>(assetBundlePath, "expcomposecost");
        }
        return _instance;
    }

    public static EXPComposeCost GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            EXPComposeCost data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// The int level is matched by ToString text against the level field, and the first matching
    /// row wins.
    /// </summary>
    public static EXPComposeCost GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            EXPComposeCost data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Null rows are skipped, and the first matching position is returned, or -1.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        EXPComposeCost[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            EXPComposeCost data = array[i];
            if (data == null)
            {
                continue;
            }
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string jsonStr = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();

        ES2.Save(jsonStr, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if (!ES2.Exists(fileName))
        {
            return;
        }
        string jsonStr = ES2.Load<string>(fileName);
        // A missing cache file keeps the current array. Otherwise the deserialized array replaces
        // it.
        _data = UtilFunc.JsonDeserialize<EXPComposeCost[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed.
        string cacheName = "EXPComposeCostJapan";

        return cacheName;
    }
}
