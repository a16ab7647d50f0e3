/*
 * Serves bingo line reward rows through a lazily loaded singleton asset, read from the datatable
 * asset bundle the first time instance is accessed. Rows can be found by rewardId, by array
 * position, or as the first row whose chosen column prints the same text as a given value. The
 * rows can be saved to and restored from a fixed ES2 key as JSON, and a restore replaces the array
 * that every later lookup reads.
 */
using UnityEngine;

/// <summary>
/// 라인 달성 보상 제공 DataTable
/// </summary>
public class BingoLineRewardManager : ScriptableObject
{
    private static BingoLineRewardManager _instance;

    [SerializeField]
    private BingoLineReward[] _data = new BingoLineReward[0];

    public BingoLineReward[] data
    {
        get
        {
            return _data;
        }
    }

    public static BingoLineRewardManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    private static BingoLineRewardManager LoadInstance()
    {
        if (_instance == null)
        {
            string filePath  = ResourceManager.GetAssetBundlePath("/Resources" + "/" + "datatable","bingolinereward");
            _instance = ResourceManager.LoadResourceFromAssetBundle<BingoLineRewardManager>(filePath, "bingolinereward");
        }

        return _instance;
    }

    /// <summary>
    /// A linear scan that returns the first row whose rewardId equals id, so with duplicate ids the
    /// earlier row wins. No match gives null.
    /// </summary>
    public static BingoLineReward GetData(int id)
    {
        foreach (var data in instance.data)
        {
            if (data.rewardId == id)
            {
                return data;
            }
        }
        return null;
    }

    public static BingoLineReward GetDataAtIndex(int index)
    {
        if (index >= 0 && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        return null;
    }

    public static BingoLineReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (BingoLineReward data in instance.data)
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
    /// Null entries are skipped but still counted, so the returned value is the real array position
    /// and can be passed to GetDataAtIndex. A result of -1 means no match.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        BingoLineReward[] datas = instance.data;
        for (int i = 0; i < datas.Length; ++i)
        {
            BingoLineReward data = datas[i];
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
    /// When no cache exists, the asset's own rows stay in place.
    /// </summary>
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename)) return;
        string json_string = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<BingoLineReward[]>(json_string);
    }
    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }
    private string GetCacheFileName()
    {
        string filename = "BingoLineRewardJapan";

        return filename;
    }
}
