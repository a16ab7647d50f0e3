/*
 * Holds per-creature intimacy rows, each naming up to three partner creatures (loveC1 to loveC3)
 * with a dialogue for each. The table is loaded lazily from a language-specific bundle with a
 * Korean fallback and is reloaded through OnUnload when the language changes. Partner IDs are
 * normalized through GameRule.GetCreatureID on the way in and out. AreTheyIntimacyRelationship
 * combines these rows with the helper's learn skill table to decide whether two characters count
 * as related.
 */
using UnityEngine;

public class IntimacyDataManager : ScriptableObject
{
    [SerializeField]
    private IntimacyData[] _data = new IntimacyData[0];
    public IntimacyData[] data { get { return _data; } }

    private static IntimacyDataManager _instance = null;
    public static IntimacyDataManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// The input is normalized with GetCreatureID(creatureID, 0) before the row lookup, and the
    /// partner is converted with GetCreatureID(result, 5). The result is -1 when there is no row,
    /// when index is outside 0 to 2, or when the slot holds a value Global.IsInvalidValue rejects.
    /// </summary>
    public static int GetCreatureIDAtIndex(int creatureID, int index)
    {
        int ID = GameRule.GetCreatureID(creatureID, 0);
        IntimacyData data = GetData(ID);
        if(data == null)
            return -1;
            
        int result = -1;
        switch (index)
        {
            case 0: result = data.loveC1; break;
            case 1: result = data.loveC2; break;
            case 2: result = data.loveC3; break;
        }

        if (Global.IsInvalidValue(result))
            return -1;
        
        return GameRule.GetCreatureID(result, 5);
    }

    /// <summary>
    /// The first slot whose ID equals id supplies the dialogue. With no match the result is
    /// string.Empty.
    /// </summary>
    public static string GetCreatureDialogueAtID(IntimacyData data, int id)
    {
        if (data.loveC1 == id) return data.dialogueC1;
        if (data.loveC2 == id) return data.dialogueC2;
        if (data.loveC3 == id) return data.dialogueC3;
        return string.Empty;
    }

    /// <summary>
    /// Masking clears the low four bits of each id before comparison. For example, 0x1234A becomes
    /// 0x12340, so ids that differ only in those bits compare equal.
    /// </summary>
    public static bool AreTheyIntimacyRelationship(Character helper, Character coopHost)
    {
        int helperCreatureID = (int)(helper.data.id & 0xFFFFFFF0L);
        int coopHostCreatureID = (int)(coopHost.data.id & 0xFFFFFFF0L);

        LearnSkillTable learnSkillTable = null;
        // A learn skill table is fetched only for creature helpers, using the grade and a level
        // corrected by StatContainer.
        if (helper.characterType == CharacterType.Creature)
        {
            int fixedLevel = StatContainer.CheckLevelErrorAndGetFixedValue(helper.data);
            learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillTable(helper.data.grade, fixedLevel);
        }

        // The loop breaks after the first row whose creatureId equals the helper's, so later rows
        // with the same creatureId are never checked.
        for (int i = 0; i < IntimacyDataManager.instance.data.Length; i++)
        {
            IntimacyData intimacyData = IntimacyDataManager.GetDataAtIndex(i);
            if(helperCreatureID != intimacyData.creatureId)
                continue;

            // A loveC1 partner returns true. For loveC2 and loveC3 the learn skill table's
            // matching flag decides when a table exists, and otherwise the result is true.
            if (coopHostCreatureID == intimacyData.loveC1)
            {
                return true;
            }
            else if (coopHostCreatureID == intimacyData.loveC2)
            {
                if (learnSkillTable != null) return learnSkillTable.loveC2;
                return true;
            }
            else if (coopHostCreatureID == intimacyData.loveC3)
            {
                if (learnSkillTable != null) return learnSkillTable.loveC3;
                return true;
            }
            
            break;
        }

        return false;
    }

    /// <summary>
    /// A language bundle is tried first, then the Korean one. The OnUnload subscription is made
    /// once per loaded instance.
    /// </summary>
    private static IntimacyDataManager LoadInstance()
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

    private static IntimacyDataManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        // Korean uses "intimacydata", and any other language appends its enum name to form both
        // bundle and asset name.
        string filename = (language == VALRITOLanguage.Korean ? "intimacydata" : "intimacydata" + language.ToString());
        string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", filename);
        return ResourceManager.LoadResourceFromAssetBundle<IntimacyDataManager>(assetBundlePath, filename);
    }

    /// <summary>
    /// Returns the first row whose creatureId equals id, or null.
    /// </summary>
    public static IntimacyData GetData(int id)
    {
        for (int i = 0; i < instance.data.Length; ++i)
        {
            IntimacyData data = instance.data[i];

            if (data.creatureId == id)
            {
                return data;
            }
        }
        return null;
    }

    public static IntimacyData GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            IntimacyData data = instance.data[index];
            return data;
        }
        return null;
    }

    public static IntimacyData GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            IntimacyData data = instance.data[i];
            // The field value and the argument are compared as ToString text.
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        IntimacyData[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            IntimacyData data = array[i];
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
    /// Unsubscribes before clearing, frees unused assets, then reloads for the current language so
    /// one subscription remains.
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
        _data = UtilFunc.JsonDeserialize<IntimacyData[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed regardless of language.
        string cacheName = "IntimacyDataJapan";

        return cacheName;
    }
}
