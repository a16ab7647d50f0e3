/*
 * Loads the monster power table once from an asset bundle into a static instance and looks up rows
 * by monster id, position or column value. Each row has ten effect-immunity slots:
 * GetEffectImmuneAtIndex reads one slot, and GetEmmuneInfo turns the slots into display text for a
 * monster. Rows can be written to a local ES2 cache as JSON and read back, using one cache file
 * per game language.
 */
using UnityEngine;

public class PowerMonManager : ScriptableObject
{
    #region Properties
    static private PowerMonManager _instance = null;
    #region database
    [SerializeField]
    private PowerMon[] _data = new PowerMon[0];

    public PowerMon[]    data    { get { return _data; } }
    #endregion

    #region cache references
    static public PowerMonManager instance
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
    private static PowerMonManager LoadInstance()
    {
        // The instance is loaded lazily and kept; if the load gives null, the next access tries
        // again.
        if (_instance == null)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable", "powermon");
            _instance = ResourceManager.LoadResourceFromAssetBundle< PowerMonManager >( assetBundlePath, "powermon" );
        }

        return _instance;
    }
    #endregion

    #region accesser [id]
    /// <summary>
    /// A linear scan that returns the first row with a matching monsterId, or null.
    /// </summary>
    static public PowerMon GetData(int id)
    {
        foreach (var item in instance.data)
        {
            if (item.monsterId == id)
                return item;
        }

        return null;
    }

    static public PowerMon GetDataAtIndex(int index)
    {
        if (index < 0 || index >= instance.data.Length)
            return null;

        return instance.data[index];
    }

    /// <summary>
    /// Compares string forms, so values of different numeric types with the same text match.
    /// </summary>
    static public PowerMon GetDataWithValue(int fieldNo, object value)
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
    /// Skips null rows and returns -1 when nothing matches.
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

    # region get emmune info
    /// <summary>
    /// 0xff means no entry: a null row or an index outside 0-9 returns it, and GetEmmuneInfo treats
    /// a stored 0xff the same way.
    /// </summary>
    static public byte GetEffectImmuneAtIndex(PowerMon data, int index)
    {
        if (data == null)
            return 0xff;

        switch (index)
        {
            case 0: return data.effectImmune1;
            case 1: return data.effectImmune2;
            case 2: return data.effectImmune3;
            case 3: return data.effectImmune4;
            case 4: return data.effectImmune5;
            case 5: return data.effectImmune6;
            case 6: return data.effectImmune7;
            case 7: return data.effectImmune8;
            case 8: return data.effectImmune9;
            case 9: return data.effectImmune10;
            default: return 0xff;
        }
    }

    /// <summary>
    /// Returns the text of the index-th displayable immunity, wrapped in a colour tag. Only slots
    /// that are not 0xff and whose string lookup is valid are counted. For example, with slot 0
    /// empty and slots 1 and 2 valid, index 0 gives slot 1 and index 1 gives slot 2. Returns an
    /// empty string when the monster has no row or has too few counted slots.
    /// </summary>
    static public string GetEmmuneInfo(MonsterData monsterData, int index)
    {
        string rst = string.Empty;
        int internal_index = 0;

        PowerMon mData = PowerMonManager.GetData(monsterData.monsterId);
        if (mData != null)
        {
            string tmpStr = string.Empty;
            for (int i = 0; i < 13; ++i)
            {
                // Only slots 0-9 exist, so iterations from 10 onward do nothing.
                if (i >= 10)
                    continue;

                byte immune = PowerMonManager.GetEffectImmuneAtIndex(mData, i);
                if (immune == 0xff)
                    continue;

                tmpStr = StringTableManager.GetString((SkillEffectType)immune);
                if (Global.IsValidValue(tmpStr))
                {
                    if (internal_index == index)
                    {
                        rst = string.Format("[ff5ad9]{0}[-]", tmpStr);
                        break;
                    }
                    else
                    {
                        ++internal_index;
                    }
                }
            }
        }

        return rst;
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
        _data = UtilFunc.JsonDeserialize<PowerMon[]>(data);
    }
    //캐시 데이터가 폴더에 있다면 리턴
    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    //다국어 지원때문에 파일명 뒤에 언어코드 넣음
    private string GetCacheFileName()
    {
        string fileName = string.Format("PowerMon{0}", GameConfig.instance.language.ToString());
        return fileName;
    }
    #endregion
    #endregion
}
