using UnityEngine;
using CsvHelper;

public class GuideTitleManager : ScriptableObject 
{
    private static GuideTitleManager _instance;

    [SerializeField]
    private GuideTitle[] _data = new GuideTitle[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public GuideTitle[] data { get { return _data; } }
    public static GuideTitleManager instance { get { return LoadInstance(); } }

    static GuideTitleManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "guidetitle");
            _instance = ResourceManager.LoadResourceFromAssetBundle<GuideTitleManager>(assetPath, "guidetitle");
        }
        return _instance;
    }

    /// <summary>
    /// Returns a GuideTitle data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static GuideTitle GetData(int id)
    {
        foreach (GuideTitle data in instance.data)
        {
            if (data.titleId == id)
                return data;
        }
        return null;
    }

    public static GuideTitle GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static GuideTitle GetDataWithValue(int fieldNo, object value)
    {
        foreach (GuideTitle element in instance.data)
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
        GuideTitle[] data = instance.data;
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

        _data = UtilFunc.JsonDeserialize<GuideTitle[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "GuideTitleJapan";
        return cacheFileName;
    }
}
