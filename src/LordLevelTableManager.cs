/*
 * Loads the lord level table once from an asset bundle into a static instance. It offers lookups
 * over the row array by experience, by position or by column value. The rows can also be written
 * to a local ES2 cache as JSON and read back, and LoadDataCache replaces the rows the instance
 * already holds.
 */
using UnityEngine;

public class LordLevelTableManager : ScriptableObject
{
    #region Properties
    static private LordLevelTableManager _instance = null;
    #region database
    [SerializeField]
    private LordLevelTable[] _data = new LordLevelTable[0];

    public LordLevelTable[]    data    { get { return _data; } }
    #endregion

    #region cache references
    static public LordLevelTableManager instance
    {
        get
        {
            return LoadInstance();
        }
    }

    #endregion
    #endregion

    #region Methods
    #region loader
    private static LordLevelTableManager LoadInstance()
    {
        // The instance is loaded on first access and reused after that; if the load gives null,
        // _instance stays null and the next access tries again.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "lordleveltable");
            _instance = ResourceManager.LoadResourceFromAssetBundle<LordLevelTableManager>(assetBundlePath, "lordleveltable");
        }

        return _instance;
    }
    #endregion

    #region accesser [expectationLevel]
    /// <summary>
    /// Scans in array order and returns the first row whose totalExp is strictly greater than
    /// curEXP. For example, with rows at 100 and 250, curEXP 100 returns the 250 row. Returns null
    /// when no row's totalExp exceeds curEXP.
    /// </summary>
    static public LordLevelTable GetTableAsExpectationLevel( int curEXP )
    {
        foreach( var item in instance.data )
        {
            if( item.totalExp > curEXP )
                return item;
        }

        return null;
    }
    #endregion

    #region accesser [index]
    static public LordLevelTable GetDataAtIndex(int index)
    {
        if (index < 0 || index >= instance.data.Length)
            return null;

        return instance.data[index];
    }
    #endregion

    #region accesser [value]    
    /// <summary>
    /// Matches by comparing string forms, so an int 3 matches a byte column holding 3. The first
    /// match in array order is returned, or null if there is none.
    /// </summary>
    static public LordLevelTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (var item in instance.data)
        {
            object dataValue = item.GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
                return item;
        }

        return null;
    }

    /// <summary>
    /// Uses the same string match as GetDataWithValue, but skips null rows and returns the
    /// position, or -1 when nothing matches.
    /// </summary>
    static public int GetIndexWithValue(int fieldNo, object value)
    {
        var array = instance.data;
        for (int i = 0; i < array.Length; ++i)
        {
            if (array[i] == null)
                continue;

            object dataValue = array[i].GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
                return i;
        }

        return -1;
    }
    #endregion

    #region Save - Load
    public void SaveDataCache()
    {
        string mAllStringData = UtilFunc.JsonSerialize(_data);
        string fileName = GetCacheFileName();
        ES2.Save(mAllStringData, fileName);
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // With no cache file, the rows already held stay in place.
        if (!ES2.Exists(fileName)) return;

        string data = ES2.Load< string >(fileName);
        _data = UtilFunc.JsonDeserialize< LordLevelTable[] >(data);
    }
    //캐시 데이터가 폴더에 있다면 리턴
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    private string GetCacheFileName()
    {
        string fileName = "LordLevelTableJapan";
        return fileName;
    }
    #endregion
    #endregion
}
