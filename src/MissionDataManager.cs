/*
 * Loads the mission table from the "missiondata" asset bundle on the first access and offers
 * static lookups over its rows. The rows can also be saved to, or replaced from, a JSON cache kept
 * through ES2.
 */
using UnityEngine;

public class MissionDataManager : ScriptableObject
{
    private static MissionDataManager _instance;


    public static MissionDataManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static MissionDataManager LoadInstance()
    {
        if (null == _instance)
        {
            string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "missiondata");
            // Loaded once, with no language variant and no reload hook. If the load returns null,
            // the next access tries again.
            _instance = ResourceManager.LoadResourceFromAssetBundle<MissionDataManager>(bundlePath, "missiondata");
        }

        return _instance;
    }


    public static MissionData GetData(int id)
    {
        // Linear scan returning the first row whose missionId equals id, or null when no row
        // matches.
        foreach (MissionData element in instance.data)
        {
            if (id == element.missionId)
            {
                return element;
            }
        }

        return null;
    }

    public static MissionData GetDataAtIndex(int index)
    {
        // Returns null for an index outside 0 to Length - 1 rather than throwing.
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    public static MissionData GetDataWithValue(int fieldNo, object value)
    {
        foreach (MissionData element in instance.data)
        {
            object val = element.GetValueAtIndex(fieldNo);
            // Compares string forms, so fieldNo must be a column the row maps and value must not
            // be null. Search value "7" finds a row whose targetNo is 7.
            if (val.ToString() == value.ToString())
            {
                return element;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        MissionData[] arr = instance.data;
        for (int i = 0; i < arr.Length; ++i)
        {
            MissionData element = arr[i];
            // Null entries are skipped here, and the index returned is the position in the full
            // array, with -1 when nothing matches.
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
    private MissionData[] _data = new MissionData[0];

    public MissionData[] data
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
        _data = UtilFunc.JsonDeserialize<MissionData[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        string filename = "MissionDataJapan";
        return filename;
    }
    
}
