using UnityEngine;
using CsvHelper;

public class MapObjectDataManager : ScriptableObject 
{
    private static MapObjectDataManager _instance;

    [SerializeField]
    private MapObjectData[] _data = new MapObjectData[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public MapObjectData GetRandomMapObjectData(int objectGroup, int objectIdOffset, float probability) {

        MapObjectData[] mapObjectDataList = System.Array.FindAll<MapObjectData>(data, (e) => { return e.objectGroup == objectGroup; });
        if (mapObjectDataList.Length == 0) return null;

        float probabilityStart = 0.0f;
        float probabilityEnd = 0.0f;

        MapObjectData randomMapObjectData = mapObjectDataList[0];

        for (int ii = 0; ii < mapObjectDataList.Length; ii++)
        {
            probabilityEnd = probabilityStart + mapObjectDataList[ii].summonRate;

            if (probability > probabilityStart && probability <= probabilityEnd)
            {
                randomMapObjectData = mapObjectDataList[ii];
                break;
            }

            probabilityStart = probabilityEnd;
        }

        int matchedMapObjectId = randomMapObjectData.objectId + objectIdOffset;
        return System.Array.Find<MapObjectData>(data, (e) => { return e.objectId == matchedMapObjectId; });
    }

    public MapObjectData[] data { get { return _data; } }
    public static MapObjectDataManager instance { get { return LoadInstance(); } }

    static MapObjectDataManager LoadInstance()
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

    static MapObjectDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // create MapObjectData manager
        string preFix = (0 == (byte)language) ? "" : language.ToString();
        string mapobjectFileName = "mapobjectdata" + preFix;
        string mapobjectAssetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", mapobjectFileName);
        return ResourceManager.LoadResourceFromAssetBundle<MapObjectDataManager>(mapobjectAssetPath, mapobjectFileName);
    }

    /// <summary>
    /// Returns a MapObjectData data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static MapObjectData GetData(int id)
    {
        foreach (MapObjectData data in instance.data)
        {
            if (data.objectId == id)
                return data;
        }
        return null;
    }

    public static MapObjectData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static MapObjectData GetDataWithValue(int fieldNo, object value)
    {
        foreach (MapObjectData element in instance.data)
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
        MapObjectData[] data = instance.data;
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

        _data = UtilFunc.JsonDeserialize<MapObjectData[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "MapObjectDataJapan";
        return cacheFileName;
    }
}
