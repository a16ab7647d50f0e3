/*
 * Serves price table rows through a singleton asset that the instance property loads once from the
 * datatable asset bundle and then reuses. Static lookups read rows by array position, or scan for
 * the first row whose column, fetched by GetValueAtIndex, has the same ToString text as the value
 * given. SaveDataCache, LoadDataCache and IsHaveDataCache move the rows to and from a fixed ES2
 * key as JSON.
 */
using UnityEngine;


public class CashPriceTableManager : ScriptableObject
{
    private static CashPriceTableManager _instance;

    [SerializeField]
    private CashPriceTable[] _data = new CashPriceTable[0];

    public  CashPriceTable[] data
    {
        get
        {
            return _data;
        }
    }

    public static CashPriceTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static CashPriceTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string filePath  = ResourceManager.GetAssetBundlePath("/Resources" + "/" + "datatable","cashpricetable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<CashPriceTableManager>(filePath, "cashpricetable");
        }

        return _instance;
    }

    /// <summary>
    /// Out-of-range indexes, negatives included, give null instead of throwing. The returned row is
    /// the shared instance, so changes to it are seen by every caller.
    /// </summary>
    public static CashPriceTable GetDataAtIndex(int index)
    {
        if (index >= 0 && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        return null;
    }

    public static CashPriceTable GetDataWithValue(int fieldNo, object value)
    {
        foreach( CashPriceTable data in instance.data)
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
        CashPriceTable[] datas = instance.data;
        for (int i = 0; i < datas.Length; ++i)
        {
            CashPriceTable data = datas[i];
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
    /// Replaces _data only when the key exists. Call SaveDataCache first, or IsHaveDataCache to
    /// check, because a missing cache silently keeps the bundled rows.
    /// </summary>
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        string json_string = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<CashPriceTable[]>(json_string);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }
    private string GetCacheFileName()
    {
        string filename = "CashPriceTableJapan";

        return filename;
    }
}
