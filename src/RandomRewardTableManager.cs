using UnityEngine;
using System.Collections.Generic;
using CsvHelper;

public class RandomRewardTableManager : ScriptableObject 
{
    private static RandomRewardTableManager _instance;

    [SerializeField]
    private RandomRewardTable[] _data = new RandomRewardTable[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    /// <summary>
    /// 아템 뽑기 시 나올수 있는 확률 테이블의 아이템 리스트들을 반환. 데이터 테이블의 가중치별로.
    /// </summary>
    /// <param name="weight"></param>
    /// <returns></returns>
    public static List<int> GetPossibleItem(int weight)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < instance.data.Length; ++i)
        {
            RandomRewardTable e = instance.data[i];

            if (e.category != (int)CatagoryType.ITEM) continue;
            if (e.weightTable != weight) continue;

            if (false == result.Contains(e.rewardId))
                result.Add(e.rewardId);
        }

        return result;
    }

    /// <summary>
    /// 몬스터 뽑기 시 나올수 있는 몬스터 리스트를 반환. 데이터 테이블의 가중치별로.
    /// </summary>
    /// <param name="weight"></param>
    /// <returns></returns>
    public static List<int> GetMonsterPossible(int weight)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < instance.data.Length; ++i)
        {
            RandomRewardTable e = instance.data[i];

            if (e.category != (int)CatagoryType.CREATURE) continue;
            if (e.weightTable != weight) continue;

            if (false == result.Contains(e.rewardId))
                result.Add(e.rewardId);
        }

        return result;
    }

    public RandomRewardTable[] data { get { return _data; } }
    public static RandomRewardTableManager instance { get { return LoadInstance(); } }

    static RandomRewardTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "randomrewardtable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<RandomRewardTableManager>(assetPath, "randomrewardtable");
        }
        return _instance;
    }

    /// <summary>
    /// Returns a RandomRewardTable data exists in game. Returns null if element does not exist.
    /// </summary>
    /// <param name="id">data id</param>
    /// <returns></returns>
    public static RandomRewardTable GetData(int id)
    {
        foreach (RandomRewardTable data in instance.data)
        {
            if (data.rewardId == id)
                return data;
        }
        return null;
    }

    public static RandomRewardTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static RandomRewardTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (RandomRewardTable element in instance.data)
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
        RandomRewardTable[] data = instance.data;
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

        _data = UtilFunc.JsonDeserialize<RandomRewardTable[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "RandomRewardTableJapan";
        return cacheFileName;
    }
}
