using UnityEngine;
using CsvHelper;

public class InfinityDungeonDataManager : ScriptableObject 
{
    private static InfinityDungeonDataManager _instance;

    [SerializeField]
    private InfinityDungeonData[] _data = new InfinityDungeonData[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public InfinityDungeonData GetInfinityDungeonData(int stageId)
    {
        // find infinity dungeon data by stage id
        for (int ii = 0; ii < data.Length; ii++)
        {
            if (data[ii].stageId == stageId)
                return data[ii];
        }

        return null;
    }

    public InfinityDungeonData[] data { get { return _data; } }
    public static InfinityDungeonDataManager instance { get { return LoadInstance(); } }

    static InfinityDungeonDataManager LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }
        return _instance;
    }

    static InfinityDungeonDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // create InfinityDungeonData manager
        string preFix = (0 == (byte)language) ? "" : language.ToString();
        string fileName = "infinitydungeondata" + preFix;
        string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", fileName);
        return ResourceManager.LoadResourceFromAssetBundle<InfinityDungeonDataManager>(assetPath, fileName);
    }

    /// <summary>
    /// Returns a InfinityDungeonData data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static InfinityDungeonData GetData(int id)
    {
        foreach (InfinityDungeonData data in instance.data)
        {
            if (data.stageId == id)
                return data;
        }
        return null;
    }

    public static InfinityDungeonData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static InfinityDungeonData GetDataWithValue(int fieldNo, object value)
    {
        foreach (InfinityDungeonData element in instance.data)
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
        InfinityDungeonData[] data = instance.data;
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

    void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        LoadInstance();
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

        _data = UtilFunc.JsonDeserialize<InfinityDungeonData[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "InfinityDungeonDataJapan";
        return cacheFileName;
    }
}
