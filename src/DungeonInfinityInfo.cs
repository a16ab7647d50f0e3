using System.Collections.Generic;

#if RACE_INFO_IN_INFINITY_INFO // built from DungeonDetailMonsterInfoGUI.cs
public class DungeonMonsterRaceInfo
{
    public MonsterData monsterData;
    public CreatureData creatureData;
    public int count;
}
#endif

/// <summary>
/// A clear record built from one of three server payloads. Only the daily-count payload fills the
/// clear counts.
/// </summary>
public class DungeonClear
{
    int _dungeonID;
    LimitCountPeriodType _limitCountPeriod;
    DungeonData _dungeonData;
    public int dungeonScore = 0;
    public int scoreGrade = 4;
    int _clearCount;
    int _rechargeClearCount;

    DungeonClear() { }

    public DungeonClear(ClearStageInfo info)
    {
        _dungeonID = DataFunc.ConvertHexU32(info.dg_code);
        UpdateDungeonClear(info);
    }

    public DungeonClear(InfinityClear info)
    {
        _dungeonID = DataFunc.ConvertHexU32(info.dg_code);
        UpdateDungeonClear(info);
    }

    public DungeonClear(DailyCountInfo dailyCountInfo)
    {
        _dungeonID = DataFunc.ConvertHexU32(dailyCountInfo.daily_code);
        UpdateDungeonClear(dailyCountInfo);
    }

    public int dungeonID
    {
        get { return _dungeonID; }
    }

    public LimitCountPeriodType limitCountPeriod
    {
        get { return _limitCountPeriod; }
    }

    /// <summary>
    /// Loaded on first use and then cached. It can be null for an unknown id, and callers read its
    /// fields without a null check.
    /// </summary>
    public DungeonData dungeonData
    {
        get
        {
            if (_dungeonData == null)
            {
                _dungeonData = DungeonDataManager.GetData(_dungeonID);
            }
            return _dungeonData;
        }
    }

    public int clearCount
    {
        get
        {
            return _clearCount;
        }
        set
        {
            _clearCount = value;
        }
    }

    public int maxClearCount
    {
        get
        {
            return dungeonData.joinLimit;
        }
    }

    public int rechargeClearCount
    {
        get
        {
            return _rechargeClearCount;
        }
        set
        {
            _rechargeClearCount = value;
        }
    }

    public void UpdateDungeonClear(ClearStageInfo info)
    {
        dungeonScore = info.score;
        scoreGrade = info.score_type;
    }

    /// <summary>
    /// Endless-dungeon clears carry no score, so both score and grade are set to 0.
    /// </summary>
    public void UpdateDungeonClear(InfinityClear info)
    {
        dungeonScore = 0;
        scoreGrade = 0;
    }

    public void UpdateDungeonClear(DailyCountInfo regionClearInfo)
    {
        _limitCountPeriod = regionClearInfo.limit_type;
        clearCount = regionClearInfo.daily_count;
        rechargeClearCount = regionClearInfo.buy_count;
    }

    /// <summary>
    /// The dungeon has a clear limit only when joinLimit is a valid value.
    /// </summary>
    public bool IsLimitedClearCountDungeon()
    {
        return Global.IsValidValue(dungeonData.joinLimit);
    }
}

/// <summary>
/// Clear-count state for one region, where the limit comes from the region's useNo.
/// </summary>
public class RegionClear
{
    int _regionID;
    LimitCountPeriodType _limitCountPeriod;
    RegionData _regionData;
    public List<DungeonData> dungeonList;
    int _totalDungeonCount;
    int _clearCount;
    int _rechargeClearCount;
    public float progressRate;

    public RegionClear(RegionData regionData, int totalDungeonCount)
    {
        _regionID = regionData.regionId;
        _regionData = regionData;
        _totalDungeonCount = totalDungeonCount;
    }

    public int regionID
    {
        get { return _regionID; }
    }

    public LimitCountPeriodType limitCountPeriod
    {
        get { return _limitCountPeriod; }
    }

    public RegionData regionData
    {
        get
        {
            return _regionData;
        }
    }

    public int totalDungeonCount
    {
        get
        {
            return _totalDungeonCount;
        }
    }

    public int clearCount
    {
        get
        {
            return _clearCount;
        }
        set
        {
            _clearCount = value;
        }
    }

    public byte maxClearCount
    {
        get
        {
            return _regionData.useNo;
        }
    }

    public int rechargeClearCount
    {
        get
        {
            return _rechargeClearCount;
        }
        set
        {
            _rechargeClearCount = value;
        }
    }

    /// <summary>
    /// Only the daily-count payload sets the limit period, so it stays at its default until this is
    /// called.
    /// </summary>
    public void UpdateRegionClearCount(DailyCountInfo regionClearInfo)
    {
        _limitCountPeriod = regionClearInfo.limit_type;
        _clearCount = regionClearInfo.daily_count;
        _rechargeClearCount = regionClearInfo.buy_count;
    }

    public bool IsLimitedClearCountRegion()
    {
        return Global.IsValidValue(_regionData.useNo);
    }
}
