/*
 * Provides the CombatPowerTable2 rows through a singleton asset, loaded from the datatable asset
 * bundle when instance is first read and kept in a static field afterwards. Lookups read by array
 * position or find the first row whose chosen column prints the same text as the given value. The
 * rows can be written to and read back from a fixed ES2 key as JSON.
 */
using UnityEngine;


public class CombatPowerTable2Manager : ScriptableObject
{
    private static CombatPowerTable2Manager _instance;

    [SerializeField]
    private CombatPowerTable2[] _data = new CombatPowerTable2[0];

    public  CombatPowerTable2[] data
    {
        get
        {
            return _data;
        }
    }

    public static CombatPowerTable2Manager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static CombatPowerTable2Manager LoadInstance()
    {
        if (_instance == null)
        {
            string filePath  = ResourceManager.GetAssetBundlePath("/Resources" + "/" + "datatable","combatpowertable2");
            _instance = ResourceManager.LoadResourceFromAssetBundle<CombatPowerTable2Manager>(filePath, "combatpowertable2");
        }

        return _instance;
    }

    public static CombatPowerTable2 GetDataAtIndex(int index)
    {
        if (index >= 0 && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        return null;
    }

    public static CombatPowerTable2 GetDataWithValue(int fieldNo, object value)
    {
        foreach( CombatPowerTable2 data in instance.data)
        {
            object itemValue = data.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the array position of the first match, skipping null rows without renumbering. It
    /// returns -1 when nothing matches or the table is empty.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        CombatPowerTable2[] datas = instance.data;
        for (int i = 0; i < datas.Length; ++i)
        {
            CombatPowerTable2 data = datas[i];
            if (data == null) continue;
            object itemValue = data.GetValueAtIndex(fieldNo);
            if (itemValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    public void SaveDataCache()
    {
        string json_string = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(json_string, filename);
    }
    /// <summary>
    /// A missing key leaves the rows as loaded from the bundle. Otherwise the deserialized array
    /// replaces them for every later lookup on the shared instance.
    /// </summary>
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        string json_string = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CombatPowerTable2[]>(json_string);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }
    /// <summary>
    /// The key is a constant, so every save overwrites the same single cache entry for this table.
    /// </summary>
    private string GetCacheFileName()
    {
        string filename = "CombatPowerTable2Japan";

        return filename;
    }
}
