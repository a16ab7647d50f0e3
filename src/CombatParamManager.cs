/*
 * Gives access to the combat parameter rows through a singleton asset, loaded from the datatable
 * asset bundle the first time instance is read. Every static helper goes through instance, so the
 * first call to any of them triggers the load. Rows can be fetched by position or by matching a
 * column's ToString text, and the whole array can be cached to and restored from an ES2 key as
 * JSON.
 */
using UnityEngine;


public class CombatParamManager : ScriptableObject
{
    private static CombatParamManager _instance;

    [SerializeField]
    private CombatParam[] _data = new CombatParam[0];

    public  CombatParam[] data
    {
        get
        {
            return _data;
        }
    }

    public static CombatParamManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static CombatParamManager LoadInstance()
    {
        if (_instance == null)
        {
            string filePath  = ResourceManager.GetAssetBundlePath("/Resources" + "/" + "datatable","combatparam");
            _instance = ResourceManager.LoadResourceFromAssetBundle<CombatParamManager>(filePath, "combatparam");
        }

        return _instance;
    }

    public static CombatParam GetDataAtIndex(int index)
    {
        if (index >= 0 && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        return null;
    }

    /// <summary>
    /// For example, GetDataWithValue(CombatParam.iDirectionFactor, 1.5f) returns the first row
    /// whose directionFactor prints as 1.5, or null if none does.
    /// </summary>
    public static CombatParam GetDataWithValue(int fieldNo, object value)
    {
        foreach( CombatParam data in instance.data)
        {
            object itemValue = data.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CombatParam[] datas = instance.data;
        for (int i = 0; i < datas.Length; ++i)
        {
            CombatParam data = datas[i];
            if (data == null) continue;
            object itemValue = data.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Writes the current rows, including any restored earlier by LoadDataCache, under the same
    /// fixed key that LoadDataCache and IsHaveDataCache read.
    /// </summary>
    public void SaveDataCache()
    {
        string json_string = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(json_string, filename);
    }
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        string json_string = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CombatParam[]>(json_string);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }
    private string GetCacheFileName()
    {
        string filename = "CombatParamJapan";

        return filename;
    }
}
