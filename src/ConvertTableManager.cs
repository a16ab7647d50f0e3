using UnityEngine;
using CsvHelper;

public class ConvertTableManager : ScriptableObject 
{
    private static ConvertTableManager _instance;

    [SerializeField]
    private ConvertTable[] _data = new ConvertTable[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public static int GetCostAsOptionLockCount(ConvertTable table, int lockCount)
    {
        switch (lockCount)
        {
            case 0: return table.optionHoldCount0;
            case 1: return table.optionHoldCount1;
            case 2: return table.optionHoldCount2;
            case 3: return table.optionHoldCount3;
            default: return 0;
        }
    }

    public ConvertTable[] data { get { return _data; } }
    public static ConvertTableManager instance { get { return LoadInstance(); } }

    static ConvertTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "converttable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<ConvertTableManager>(assetPath, "converttable");
        }
        return _instance;
    }

    /// <summary>
    /// Returns a ConvertTable data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static ConvertTable GetData(int id)
    {
        foreach (ConvertTable data in instance.data)
        {
            if (data.convertId == id)
                return data;
        }
        return null;
    }

    public static ConvertTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static ConvertTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (ConvertTable element in instance.data)
        {
            object fieldValue = element.GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return element;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        ConvertTable[] data = instance.data;
        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i] == null) continue;
            object fieldValue = data[i].GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string serializedObjectStr = UtilFunc.JsonSerialize(_data);
        string cacheFileName = GetCacheFileName();

        // save with ES2
        ES2.Save<string>(serializedObjectStr, cacheFileName);
    }

    public void LoadDataCache()
    {
        string cacheFileName = GetCacheFileName();

        if (!ES2.Exists(cacheFileName))
            return;

        string serializedObjectStr = ES2.Load<string>(cacheFileName);

        _data = UtilFunc.JsonDeserialize<ConvertTable[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "ConvertTableJapan";
        return cacheFileName;
    }
}
