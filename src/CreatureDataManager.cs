/*
 * Keeps the creature table as a serialized array inside a ScriptableObject that is loaded lazily
 * from an asset bundle. It tries the bundle for the configured language first and falls back to
 * the Korean bundle when that load returns null. Every static lookup reads the instance property,
 * so the first lookup triggers the load. When the language changes, OnUnload drops the cached
 * instance, asks Unity to unload unused assets, and loads again. A JSON copy of the array can be
 * written to and read back from an ES2 file.
 */
using UnityEngine;

public class CreatureDataManager : ScriptableObject
{
    [SerializeField]
    private CreatureData[] _data = new CreatureData[0];
    public CreatureData[] data { get { return _data; } }

    private static CreatureDataManager _instance = null;
    public static CreatureDataManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// The subscription happens inside the null check, so it is made once per loaded instance. If
    /// both bundle loads return null, nothing is subscribed and the next access tries the loads
    /// again.
    /// </summary>
    private static CreatureDataManager LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            if (_instance == null)
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            }

            // OnUnload is hooked to the language event on the loaded object so a language switch
            // swaps in the table for the new language.
            if (_instance != null)
            {
                EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            }
        }
        return _instance;
    }

    private static CreatureDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Korean uses the bare name, and any other language appends its enum name. For a member
        // named X the file becomes "creaturedataX", and the same string serves as both bundle and
        // asset name.
        string filename = (language == VALRITOLanguage.Korean ? "creaturedata" : "creaturedata" + language.ToString());
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename);
        return ResourceManager.LoadResourceFromAssetBundle<CreatureDataManager>(assetBundlePath, filename);
    }

    /// <summary>
    /// A linear scan that returns the first row whose creatureId equals id, or null when no row
    /// matches.
    /// </summary>
    public static CreatureData GetData(int id)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            CreatureData data = instance.data[i];

            if (data.creatureId == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// This compares the same creatureId field as GetData, so for the same argument both return the
    /// same row.
    /// </summary>
    public static CreatureData GetDataAtDataId(int dataId)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            CreatureData data = instance.data[i];
            if (data.creatureId == dataId)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// An index outside 0..Length-1 returns null instead of throwing.
    /// </summary>
    public static CreatureData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            CreatureData data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Slots 0, 1 and 2 map to moveType0, moveType1 and moveType2, and any other index gives
    /// MovingType.None.
    /// </summary>
    public static MovingType GetMovingTypeAtIndex(CreatureData data, int index)
    {
        switch (index)
        {
            case 0: return (MovingType)data.moveType0;
            case 1: return (MovingType)data.moveType1;
            case 2: return (MovingType)data.moveType2;
        }
        return MovingType.None;
    }


    /// <summary>
    /// The match compares ToString text, so a boxed int 5 matches a field holding 5 in any type
    /// whose text is "5". The first matching row wins.
    /// </summary>
    public static CreatureData GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            CreatureData data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the array position of the first match, or -1 if there is none. Null rows are
    /// skipped.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CreatureData[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            CreatureData data = array[i];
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

    /// <summary>
    /// The handler is unsubscribed before _instance is cleared, so the reload in LoadInstance
    /// leaves one subscription on the new object. The reload reads the current GameConfig language.
    /// </summary>
    private void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);

            _instance = null;
            
            Resources.UnloadUnusedAssets();
        }
        LoadInstance();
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
        // A missing cache file leaves the bundle-loaded array unchanged. Otherwise the whole array
        // is replaced.
        _data = UtilFunc.JsonDeserialize<CreatureData[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }
    
    private string GetCacheFileName()
    {
        // The cache name is fixed and does not depend on the language setting.
        string cacheName = "CreatureDataJapan";
        
        return cacheName;
    }
}
