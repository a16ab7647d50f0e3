using UnityEngine;
using System.Collections.Generic;
using CsvHelper;

public class EquipRewardManager : ScriptableObject 
{
    private static EquipRewardManager _instance;

    [SerializeField]
    private EquipReward[] _data = new EquipReward[0];        // Do not edit! This is updated automatically by CSVScriptableObjectGanerator

    public static List<int> GetEquipPossible(int weight)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < instance.data.Length; ++i)
        {
            EquipReward e = instance.data[i];

            if (e.weightNo != weight) continue;
            if (result.Contains(e.equipCode)) continue;

            result.Add(e.equipCode);
        }

        return result;
    }

    public EquipReward[] data { get { return _data; } }
    public static EquipRewardManager instance { get { return LoadInstance(); } }

    static EquipRewardManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetPath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "equiprewardJapan");
            _instance = ResourceManager.LoadResourceFromAssetBundle<EquipRewardManager>(assetPath, "equiprewardJapan");
        }
        return _instance;
    }

    public static EquipReward GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return instance.data[index];
        }
        return null;
    }

    public static EquipReward GetDataWithValue(int fieldNo, object value)
    {
        foreach (EquipReward element in instance.data)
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
        EquipReward[] data = instance.data;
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

        _data = UtilFunc.JsonDeserialize<EquipReward[]>(serializedObjectStr);
    }

    public bool IsHaveDataCache()
    {
        string cacheFileName = GetCacheFileName();
        return ES2.Exists(cacheFileName);
    }

    string GetCacheFileName()
    {
        string cacheFileName = "EquipRewardJapan";
        return cacheFileName;
    }
}
