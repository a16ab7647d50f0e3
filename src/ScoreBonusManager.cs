/*
 * Holds the bonus rate for each score grade, loaded once from the "scorebonus" asset bundle.
 * GetBonusRateWithGrade matches a grade against the Grade field through the generic text lookup
 * and defaults to zero. The rest are the shared index, field-value and JSON cache helpers.
 */
using UnityEngine;

public class ScoreBonusManager : ScriptableObject
{
    [SerializeField]
    private ScoreBonus[] _data = new ScoreBonus[0];
    public ScoreBonus[] data { get { return _data; } }

    private static ScoreBonusManager _instance = null;
    public static ScoreBonusManager instance { get { return LoadInstance(); } }

    /// <summary>
    /// The enum is cast to int first so ToString yields its numeric text, for example "2", instead
    /// of the member name. A grade with no row gives 0.
    /// </summary>
    public static float GetBonusRateWithGrade(ScoreGradeType gradeType)
    {
        ScoreBonus scoreBonus = GetDataWithValue((int)ScoreBonusField.Grade, (int)gradeType);
        return scoreBonus != null ? scoreBonus.bonus : 0.0f;
    }

    /// <summary>
    /// The load happens on first access, and a null result is retried on the next access.
    /// </summary>
    private static ScoreBonusManager LoadInstance()
    {
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "scorebonus");
            _instance = ResourceManager.LoadResourceFromAssetBundle<ScoreBonusManager>(assetBundlePath, "scorebonus");
        }
        return _instance;
    }

    /// <summary>
    /// An index outside the array returns null.
    /// </summary>
    public static ScoreBonus GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            ScoreBonus data = instance.data[index];
            return data;
        }
        return null;
    }

    /// <summary>
    /// The first row whose field text equals the value's text is returned.
    /// </summary>
    public static ScoreBonus GetDataWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            ScoreBonus data = instance.data[i];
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
        ScoreBonus[] array = instance.data;
        for (int i = 0; i < array.Length; i++)
        {
            ScoreBonus data = array[i];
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
        // A missing cache file keeps the current array.
        _data = UtilFunc.JsonDeserialize<ScoreBonus[]>(jsonStr);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        // The cache name is fixed.
        string cacheName = "ScoreBonusJapan";

        return cacheName;
    }
}
