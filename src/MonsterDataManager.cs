/*
 * Loads the monster table from the "monsterdata" asset bundle on the first access and offers
 * static lookups over its rows. The rows can also be saved to, or replaced from, a JSON cache kept
 * through ES2.
 */
using UnityEngine;

public class MonsterDataManager : ScriptableObject
{
    private static MonsterDataManager _instance;


    public static MonsterDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static MonsterDataManager LoadInstance()
    {
        if (null == _instance)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "monsterdata");
            // Loaded once, with no language variant and no reload hook. If the load returns null,
            // the next access tries again.
            _instance = ResourceManager.LoadResourceFromAssetBundle<MonsterDataManager>(bundlePath, "monsterdata");
        }

        return _instance;
    }


    public static MonsterData GetData(int id)
    {
        // Linear scan returning the first row whose monsterId equals id, or null when no row
        // matches.
        foreach (MonsterData element in instance.data)
        {
            if (id == element.monsterId)
            {
                return element;
            }
        }

        return null;
    }

    public static MonsterData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    public static MonsterData GetDataWithValue(int fieldNo, object value)
    {
        foreach (MonsterData element in instance.data)
        {
            object val = element.GetValueAtIndex(fieldNo);
            // Compares string forms, so fieldNo must be a column the row maps and value must not
            // be null. An int field holding 3 matches value 3 or "3".
            if (val.ToString() == value.ToString())
            {
                return element;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        MonsterData[] arr = instance.data;
        for (int i = 0; i < arr.Length; ++i)
        {
            MonsterData element = arr[i];
            // Null entries are skipped, and the result is the position in the full array, with -1
            // when nothing matches.
            if (null == element)
            {
                continue;
            }

            object val = element.GetValueAtIndex(fieldNo);
            if (val.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    [SerializeField]
    private MonsterData[] _data = new MonsterData[0];

    public MonsterData[] data
    {
        get
        {
            return _data;
        }
    }


    public void SaveDataCache()
    {
        // 데이터 변환후
        string json = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(json, filename);
    }

    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename))
        {
            return;
        }

        string json = ES2.Load<string>(filename);
        // Replaces the asset's rows only when the cache file exists.
        _data = UtilFunc.JsonDeserialize<MonsterData[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        string filename = "MonsterDataJapan";
        return filename;
    }
    
}
