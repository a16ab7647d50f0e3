/*
 * Loads the mastery table from an asset bundle and offers static lookups over its rows. The first
 * access through instance loads the asset for the configured language, or the Korean asset if that
 * load returns null. That first access also subscribes OnUnload to the language-update event,
 * which drops the table and reloads it in the new language. A JSON cache written through ES2 can
 * replace the loaded rows.
 */
using UnityEngine;

public class MasteryDataManager : ScriptableObject
{
    private static MasteryDataManager _instance;

    public static MasteryDataManager instance
    {
        get
        {
            // Every read goes through LoadInstance, which loads only while _instance is null, so
            // callers never hold a stale reference across a language change.
            return LoadInstance();
        }
    }

    private static MasteryDataManager LoadInstance()
    {
        if (null == _instance)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            // If the Korean fallback is null as well, nothing is subscribed, null is returned and
            // the next access tries the whole load again.
            if (null == _instance)
            {
                // default
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            }

            if (null != _instance)
            {
                // Subscribed once per successful load, so OnUnload runs for this instance on the
                // next language update.
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
            }
        }

        return _instance;
    }

    private static MasteryDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Korean uses the bare name; any other language appends its enum name, so a member named X
        // gives "masterydataX".
        string resourceName = language == VALRITOLanguage.Korean ? "masterydata" : ("masterydata" + language.ToString());

        string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);

        return ResourceManager.LoadResourceFromAssetBundle<MasteryDataManager>(bundlePath, resourceName);
    }

    public static MasteryData GetData(int id)
    {
        // Linear scan returning the first row whose lmasteryId equals id, or null when no row
        // matches.
        foreach (MasteryData element in instance.data)
        {
            if (id == element.lmasteryId)
            {
                return element;
            }
        }

        return null;
    }

    public static MasteryData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    public static MasteryData GetDataWithValue(int fieldNo, object value)
    {
        foreach (MasteryData element in instance.data)
        {
            object val = element.GetValueAtIndex(fieldNo);
            // Compares string forms, so an int field holding 12 matches value 12 or "12". fieldNo
            // must be a column GetValueAtIndex maps and value must not be null, since ToString is
            // called on both.
            if (val.ToString() == value.ToString())
            {
                return element;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        MasteryData[] arr = instance.data;
        for (int i = 0; i < arr.Length; ++i)
        {
            MasteryData element = arr[i];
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
    private MasteryData[] _data = new MasteryData[0];

    public MasteryData[] data
    {
        get
        {
            return _data;
        }
    }

    private void OnUnload()
    {
        if (null != _instance)
        {
            // Has to run before _instance is cleared, because the handler being removed is built
            // from _instance.
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;

            Resources.UnloadUnusedAssets();
        }

        // Reloads right away in the new language and subscribes the fresh instance.
        LoadInstance();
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
        // Replaces the rows that came from the asset; with no cache file, the loaded rows stay as
        // they are.
        _data = UtilFunc.JsonDeserialize<MasteryData[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    private string GetCacheFileName()
    {
        // The same fixed name is used whatever language is selected.
        string filename = "MasteryDataJapan";
        return filename;
    }
    
}
