/*
 * Holds the mana stone cost for each potential phase, loaded once from the "potentialgoldtable"
 * asset bundle. GetGradeComposeCost looks up the row for a phase through the generic field match
 * and reports its manastone value. The rest are the shared lookup and JSON cache helpers.
 */
using UnityEngine;

public class PotentialGoldTableManager : ScriptableObject
{
    [SerializeField]
    private PotentialGoldTable[] _data = new PotentialGoldTable[0];
    public PotentialGoldTable[] data { get { return _data; } }

    private static PotentialGoldTableManager _instance = null;
    public static PotentialGoldTableManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// Only the manastone field is read. A phase with no row sets costManaStone to 0, so callers
    /// cannot tell a missing row from a free one.
    /// </summary>
    public static void GetGradeComposeCost(int potentialPhase, out int costManaStone)
    {
        PotentialGoldTable gradeData = GetDataWithValue((int)PotentialGoldTableField.potentialphase, potentialPhase);

        if (gradeData == null)
        {
            costManaStone = 0;
            return;
        }

        costManaStone = gradeData.manastone;
    }
    
    /// <summary>
    /// The load happens on first access, and a null result is retried on the next access.
    /// </summary>
    private static PotentialGoldTableManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "potentialgoldtable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<PotentialGoldTableManager>(assetBundlePath, "potentialgoldtable");
        }
        return _instance;
    }

    /// <summary>
    /// An index outside the array returns null.
    /// </summary>
    public static PotentialGoldTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            PotentialGoldTable data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Phase numbers match by ToString text of the potentialphase field, and the first matching row
    /// wins.
    /// </summary>
    public static PotentialGoldTable GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            PotentialGoldTable data = instance.data[i];
            object data_value = data.GetValueAtIndex(fieldNo);
            if (data_value.ToString() == value.ToString())
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Null rows are skipped, and the result is -1 when nothing matches.
    /// </summary>
    public static int GetIndexWithValue(int fieldNo, object value)
    {
        PotentialGoldTable[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            PotentialGoldTable data = array[i];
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
        // A missing file leaves the array untouched. Otherwise the JSON replaces it.
        _data = UtilFunc.JsonDeserialize<PotentialGoldTable[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed.
        string cacheName = "PotentialGoldTableJapan";

        return cacheName;
    }
}
