/*
 * Serves the bingo check reward rows through a lazily loaded singleton asset. The first read of
 * instance loads it from the datatable asset bundle, and every static lookup goes through that
 * instance. Lookups either take an array position or scan for the first row whose column, fetched
 * by GetValueAtIndex, prints the same text as the given value. A JSON copy of the rows can be
 * saved to and restored from an ES2 key, and a restore replaces the rows that all later lookups
 * see.
 */
using UnityEngine;

/// <summary>
/// 빙고 수령 보상 제공 DataTable
/// </summary>
public class BingoCheckRewardManager : ScriptableObject
{
    private static BingoCheckRewardManager _instance;

    [SerializeField]
    private BingoCheckReward[] _data = new BingoCheckReward[0];

    public BingoCheckReward[] data
    {
        get
        {
            return _data;
        }
    }

    public static BingoCheckRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    /// <summary>
    /// Unity's null check also treats a destroyed asset as null, so the bundle is loaded again in
    /// that case. Otherwise the cached reference is returned.
    /// </summary>
    private static BingoCheckRewardManager LoadInstance()
    {
        if (_instance == null)
        {
            string filePath  = ResourceManager.GetAssetBundlePath("/Resources" + "/" + "datatable","bingocheckreward");
            _instance =  ResourceManager.LoadResourceFromAssetBundle<BingoCheckRewardManager>(filePath, "bingocheckreward");
        }

        return _instance;
    }

    public static BingoCheckReward GetDataAtIndex(int index)
    {
        if (index >= 0 && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        return null;
    }

    /// <summary>
    /// fieldNo should be one of BingoCheckReward's i* constants. Matching is by text, so an int 3
    /// finds a byte column holding 3.
    /// </summary>
    public static BingoCheckReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (BingoCheckReward data in instance.data)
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
        BingoCheckReward[] datas = instance.data;
        for (int i = 0; i < datas.Length; ++i)
        {
            BingoCheckReward data = datas[i];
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
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        string json_string = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<BingoCheckReward[]>(json_string);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }
    private string GetCacheFileName()
    {
        string filename = "BingoCheckRewardJapan";

        return filename;
    }
}
