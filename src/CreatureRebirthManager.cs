/*
 * Holds the creature rebirth table, loaded once from the "creaturerebirth" asset bundle with no
 * language variant and no reload on language change. Rows are matched by creature id and grade,
 * and a rebirth count is turned into a grade differently by different methods. All lookups scan
 * the array linearly through the lazily loaded instance. A JSON copy can be saved to and restored
 * from ES2.
 */
using UnityEngine;

public class CreatureRebirthManager : ScriptableObject
{
    [SerializeField]
    private CreatureRebirth[] _data = new CreatureRebirth[0];
    public CreatureRebirth[] data { get { return _data; } }

    private static CreatureRebirthManager _instance = null;
    public static CreatureRebirthManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// Grade is rebirthCount + 1. For example, rebirthCount 0 looks for the grade 1 row whose
    /// creatureId equals creatureID exactly, and null means no such row.
    /// </summary>
    public static CreatureRebirth GetRebirthData(int rebirthCount, int creatureID)
    {
        int grade = rebirthCount + 1;

        foreach (CreatureRebirth rebirth in instance.data)
        {
            if(rebirth.grade != grade)
                continue;
                
            if(rebirth.creatureId != creatureID)
                continue;

            return rebirth;
        }
        return null;
    }

    /// <summary>
    /// Rows match through GameRule.IsSameCreature, not exact equality. For count 0 the grade 1
    /// row's creatureId is returned. For count n &gt; 0 the grade n row's creatureId2 is returned,
    /// so count 2 reads creatureId2 from the grade 2 row. The result is -1 when nothing matches.
    /// </summary>
    public static int GetCreatureIDAsRebirth(int rebirthCount, int creatureID)
    {
        foreach (CreatureRebirth rebirth in instance.data)
        {
            if (GameRule.IsSameCreature(rebirth.creatureId, creatureID))
            {
                if (rebirthCount == 0)
                {
                    if (rebirth.grade == rebirthCount + 1)
                    {
                        return rebirth.creatureId;
                    }
                }
                else if (rebirth.grade == rebirthCount)
                {
                    return rebirth.creatureId2;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Slots 0, 1 and 2 map to monsterId1, monsterId2 and monsterId3, and any other index gives -1.
    /// </summary>
    public static int GetMaterialIDAtIndex(CreatureRebirth data, int index)
    {
        switch (index)
        {
            case 0: return data.monsterId1;
            case 1: return data.monsterId2;
            case 2: return data.monsterId3;
        }
        return -1;
    }

    /// <summary>
    /// There is no fallback bundle here. A null load leaves _instance null, and the next access
    /// retries.
    /// </summary>
    private static CreatureRebirthManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "creaturerebirth");
            _instance = ResourceManager.LoadResourceFromAssetBundle<CreatureRebirthManager>(assetBundlePath, "creaturerebirth");
        }
        return _instance;
    }

    /// <summary>
    /// Only creatureId is compared, so when a creature has rows for several grades this returns
    /// whichever row comes first in the array.
    /// </summary>
    public static CreatureRebirth GetData(int id)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            CreatureRebirth data = instance.data[i];
            if (data.creatureId == id)
            {
                return data;
            }
        }
        return null;
    }


    public static CreatureRebirth GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            CreatureRebirth data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Rows are compared by ToString text of the chosen field, and the first match is returned.
    /// </summary>
    public static CreatureRebirth GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            CreatureRebirth data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Null rows are skipped, and -1 means no row's field text equals the value's text.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CreatureRebirth[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            CreatureRebirth data = array[i];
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
        // When the cache file exists, its contents replace the whole array. When it is missing,
        // the array is left as it is.
        _data = UtilFunc.JsonDeserialize<CreatureRebirth[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed.
        string cacheName = "CreatureRebirthJapan";

        return cacheName;
    }
}
