/*
 * Holds sub-scene rows with four creature or costume slots, a condition type per slot, and reward
 * fields. The table is loaded lazily from a language-specific bundle with a Korean fallback and
 * reloaded through OnUnload on language change. Slot helpers map an index 0 to 3 onto the numbered
 * fields. needLordCostume combines them with CostumeDataManager and GameRule to find a slot that
 * requires a lord costume. GetReward picks a single reward by a fixed priority.
 */
using UnityEngine;

public class SubSceneDataManager : ScriptableObject
{
    [SerializeField]
    private SubSceneData[] _data = new SubSceneData[0];
    public SubSceneData[] data { get { return _data; } }

    private static SubSceneDataManager _instance = null;
    public static SubSceneDataManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// Tries the configured language, then Korean. The OnUnload subscription is made once per
    /// loaded instance, and a null result is retried on the next access.
    /// </summary>
    private static SubSceneDataManager LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

            if (_instance == null)
            {
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            }

            if (_instance != null)
            {
                EventGenerator.instance.OnUpdateLanguage += new EventGenerator.DelegateUpdateLanguage(_instance.OnUnload);
            }
        }
        return _instance;
    }

    private static SubSceneDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Korean uses "subscenedata", and any other language appends its enum name.
        string filename = (language == VALRITOLanguage.Korean ? "subscenedata" : "subscenedata" + language.ToString());
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename);
        return ResourceManager.LoadResourceFromAssetBundle<SubSceneDataManager>(assetBundlePath, filename);
    }

    /// <summary>
    /// Returns the first row whose subsceneId equals id, or null.
    /// </summary>
    public static SubSceneData GetData(int id)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            SubSceneData data = instance.data[i];

            if (data.subsceneId == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Slots 0 to 3 map to ssCreatureId1 to ssCreatureId4, and any other index gives -1.
    /// </summary>
    public static int GetDataIdAtIndex(SubSceneData data, int index)
    {
        switch (index)
        {
            case 0: return data.ssCreatureId1;
            case 1: return data.ssCreatureId2;
            case 2: return data.ssCreatureId3;
            case 3: return data.ssCreatureId4;
        }

        return -1;
    }

    /// <summary>
    /// Returns the condition type of the same slot that GetDataIdAtIndex reads, or None for an
    /// index outside 0 to 3.
    /// </summary>
    public static SubSceneItemType isCostume(SubSceneData data, int index)
    {
        switch (index)
        {
            case 0: return (SubSceneItemType)data.ssConditionType1;
            case 1: return (SubSceneItemType)data.ssConditionType2;
            case 2: return (SubSceneItemType)data.ssConditionType3;
            case 3: return (SubSceneItemType)data.ssConditionType4;
        }

        return SubSceneItemType.None;
    }

    /// <summary>
    /// Scans the four slots in order and returns the first whose condition is Costume and whose id,
    /// after DataFunc.ConvertDecToHex, names a lord costume. The result is -1 if none does.
    /// </summary>
    public int needLordCostume(SubSceneData subData)
    {
        for (int i = 0; i < 4; i++)
        {
            if (isCostume(subData, i) == SubSceneItemType.Costume)
            {
                int resId = GetDataIdAtIndex(subData, i);
                resId = DataFunc.ConvertDecToHex(resId);
                if (isLordCostume(resId))
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// A costume missing from CostumeDataManager counts as not a lord costume.
    /// </summary>
    private bool isLordCostume(int dataId)
    {
        CostumeData costData = CostumeDataManager.GetDataWithValue((int)CostumeField.id, dataId);
        if (costData == null)
        {
            return false;
        }

        int lordId = costData.creatureId;

        return GameRule.instance.IsLordTableID(costData.creatureId);
    }

    /// <summary>
    /// Priority is gold, then lord EXP, then red ruby from the cash field, then equipment. Only the
    /// first valid field is reported. With none valid, type is None and value is -1.
    /// </summary>
    public static void GetReward(SubSceneData data, out RewardType type, out int value)
    {
        if (Global.IsValidValue(data.ssRewardGold))
        {
            type = RewardType.Gold;
            value = data.ssRewardGold;
        }
        else if (Global.IsValidValue(data.ssRewardPlayerexp))
        {
            type = RewardType.LordEXP;
            value = data.ssRewardPlayerexp;
        }
        else if (Global.IsValidValue(data.ssRewardCash))
        {
            type = RewardType.RedRuby;
            value = data.ssRewardCash;
        }
        else if (Global.IsValidValue(data.ssRewardEquip))
        {
            type = RewardType.Equipment;
            value = data.ssRewardEquip;
        }
        else
        {
            type = RewardType.None;
            value = -1;
        }
    }

    /// <summary>
    /// Matches by subsceneId rather than reference, so an equal-id copy finds the table row's
    /// position. The result is -1 when absent.
    /// </summary>
    public static int GetIndex(SubSceneData findData)
    {
        int index = 0;

        foreach (SubSceneData data in instance.data)
        {
            if (findData.subsceneId == data.subsceneId)
                return index;

            index++;
        }

        return -1;
    }

    /// <summary>
    /// An index outside the array returns null.
    /// </summary>
    public static SubSceneData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            SubSceneData data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Compares the chosen field and the value as ToString text, and the first match wins.
    /// </summary>
    public static SubSceneData GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            SubSceneData data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Null rows are skipped, and -1 means no match.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        SubSceneData[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            SubSceneData data = array[i];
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
    /// Unsubscribes before clearing, so the reload leaves a single handler. It then frees unused
    /// assets and reloads for the current language.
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
        // When the cache file exists, it replaces the whole array.
        _data = UtilFunc.JsonDeserialize<SubSceneData[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed regardless of language.
        string cacheName = "SubSceneDataJapan";

        return cacheName;
    }
}
