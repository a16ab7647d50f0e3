/*
 * Holds the monthly endless-dungeon state as a singleton created on first access: the dungeon and
 * route lists for one level type, their schedule entries, clear records grouped by level type, and
 * per-level dungeon totals taken from the static tables. DataInit keeps the dungeons of one
 * region, or of every infinity region, that have a schedule entry whose stageMonth matches the
 * stored yymm. It copies schedule and stage fields into each DungeonData and splits the results
 * into main and side lists. Server events reaching OnInfinityDungeonEvent set the order: a
 * schedule update resets clear records, and a data update rebuilds totals and lists for the
 * highest unlocked level type. The yymm and list-version values live in ES2 save files, and the
 * stage table can be saved to JSON and restored from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DungeonInfinityManager
{
    static DungeonInfinityManager _instance;
    /// <summary>
    /// Starts as Max and is set by DataInit when isAll is false, and by the data-update event.
    /// </summary>
    public DungeonInfinityLevelType currentInfinityLevelType = DungeonInfinityLevelType.Max;
    public bool isShowNewSeason;
    /// <summary>
    /// dungeonDataes and routeDataes are filled together by DataInit, so index i of one matches
    /// index i of the other; the side lists pair up the same way.
    /// </summary>
    public List<DungeonData> dungeonDataes = new List<DungeonData>();
    public List<RouteData> routeDataes = new List<RouteData>();
    public List<DungeonData> sideDungeonDataes = new List<DungeonData>();
    public List<RouteData> sideRouteDataes = new List<RouteData>();
    /// <summary>
    /// Filled by DataInit with the schedule entry that matched each dungeon; GetFirstTurnCamp reads
    /// it.
    /// </summary>
    public Dictionary<DungeonData, InfinityDungeonSchedule> dungeonScheduleDic = new Dictionary<DungeonData, InfinityDungeonSchedule>();
    /// <summary>
    /// Filled by AddDungeonClear and emptied by ClearInfinityClearRecord when a new schedule
    /// arrives.
    /// </summary>
    public Dictionary<DungeonInfinityLevelType, List<DungeonClear>> dungeonClearList = new Dictionary<DungeonInfinityLevelType, List<DungeonClear>>();
    /// <summary>
    /// Filled once by DataInitTotalCount and never cleared, so the totals are computed once per
    /// instance.
    /// </summary>
    public Dictionary<DungeonInfinityLevelType, int> dungeonTotalCount = new Dictionary<DungeonInfinityLevelType, int>();
    /// <summary>
    /// Appended to the player's nickname to name the ES2 file that records which stages have
    /// already been shown.
    /// </summary>
    readonly string es2Identifier = "InfinityBespeakEvent.dat";

    public int yymm
    {
        get
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "yymm");
            // Returns -1 when nothing has been saved yet, and UpdateInfinityDungeonSchedule then
            // sends that -1 to the server.
            int result = (ES2.Exists(path) == false) ? -1 : ES2.Load<int>(path);
            return result;
        }
        set
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "yymm");
            ES2.Save(value, path);
        }
    }

    public int infinityDungeonSystemListVersion
    {
        get
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "infinityDungeonSystemListVersion");
            // ClearLocalCache resets this to -1, and LoadInfinityDungeonSchedule stops early while
            // Global.IsInvalidValue rejects it.
            int result = (ES2.Exists(path) == false) ? -1 : ES2.Load<int>(path);
            return result;
        }
        set
        {
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "infinityDungeonSystemListVersion");
            ES2.Save(value, path);
        }
    }

    public int infinityMyRank = -1;
    public bool canEnter = true;
    public bool canEtnerNextDungeon = true;

    /// <summary>
    /// Cache keyed by calendar month number; isExistDawnHell fills it with whether any Hell-region
    /// stage is scheduled for that month.
    /// </summary>
    public Dictionary<int,bool> existDawnHell = new Dictionary<int, bool>();

    public static DungeonInfinityManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DungeonInfinityManager();
                // The handler is attached only here, when the instance is created, so it is
                // subscribed exactly once.
                EventGenerator.instance.OnInfinityDungeonEvent += _instance.OnInfinityDungeonEvent;
            }
            return _instance;
        }
    }

    #region DataProcess

    public void Clear()
    {
        dungeonDataes.Clear();
    }

    public void ClearInfinityClearRecord()
    {
        dungeonClearList.Clear();
    }

    /// <summary>
    /// Counts every infinity dungeon per level type, substages included; for example, 12 dungeons
    /// in the Normal region, 2 of them substages, give Normal = 12. The early return makes later
    /// calls do nothing.
    /// </summary>
    void DataInitTotalCount()
    {
        if (dungeonTotalCount.Count > 0)
        {
            return;
        }
        foreach (var data in DungeonDataManager.instance.data)
        {
            if (GameRule.instance.IsInfinityDungeon(data.regionId) == false)
            {
                continue;
            }
            DungeonInfinityLevelType type = GameRule.instance.GetInfinityLevelType(data.regionId);
            if (dungeonTotalCount.ContainsKey(type) == false)
            {
                dungeonTotalCount.Add(type, 0);
            }
            dungeonTotalCount[type]++;
        }
    }

    /// <summary>
    /// With isAll true, every infinity region is loaded, levelType is ignored and
    /// currentInfinityLevelType keeps its old value; otherwise only the region for levelType is
    /// loaded.
    /// </summary>
    public void DataInit(DungeonInfinityLevelType levelType, bool isAll = false)
    {
        dungeonDataes.Clear();
        sideDungeonDataes.Clear();
        routeDataes.Clear();
        sideRouteDataes.Clear();
        dungeonScheduleDic.Clear();
        int regionID = -1;
        if (isAll == false)
        {
            regionID = GameRule.instance.GetInfinityDungoenRegionID(levelType);
            currentInfinityLevelType = levelType;
        }

        // Only the last two digits of the stored value are compared with stageMonth, e.g. 1907 %
        // 100 = 7; an unsaved -1 stays -1.
        int yymm = instance.yymm % 100;
        InfinityDungeonData infinityData = null;
        RouteData routeData = null;
        DungeonType type;
        foreach (var data in DungeonDataManager.instance.data)
        {
            if (isAll)
            {
                if (GameRule.instance.IsInfinityDungeon(data.regionId) == false)
                {
                    continue;
                }

            }
            else
            {
                if (data.regionId != regionID)
                {
                    continue;
                }
            }

            // A dungeon is added once for each schedule entry matching both the month and its id,
            // and the dictionary keeps the last such entry.
            foreach (var sddata in InfinityDungeonScheduleManager.instance.data)
            {
                if (sddata.stageMonth != yymm)
                {
                    continue;
                }

                if (data.dgId != sddata.dgId)
                {
                    continue;
                }
                // These writes change the shared DungeonData objects held by DungeonDataManager,
                // so other readers of that table see the scheduled values.
                data.endTurn = sddata.endTurn;
                data.extraLevel = sddata.extraLevel;
                data.extraSkillLevel = sddata.extraSkillLevel;
                infinityData = InfinityDungeonDataManager.GetData(sddata.stageId);
                // When no stage row exists, the map, description and miNo from earlier keep their
                // values.
                if (infinityData != null)
                {
                    data.mapPrefeb = infinityData.mapPrefeb;
                    data.mainDesc = infinityData.mainDesc;
                    data.miNo = infinityData.miNo;
                }

                routeData = RouteDataManager.GetRouteAtDungeonId(data.dgId);
                type = (DungeonType)data.dgType;
                // InfinitySubStage dungeons go to the side lists and every other type to the main
                // lists, so each pair of lists stays aligned.
                if (type == DungeonType.InfinitySubStage)
                {
                    sideDungeonDataes.Add(data);
                    sideRouteDataes.Add(routeData);
                }
                else
                {
                    dungeonDataes.Add(data);
                    routeDataes.Add(routeData);
                }
                dungeonScheduleDic[data] = sddata;
            }

        }
    }

    public DungeonData GetInifinityData(int index)
    {
        // Out-of-range indexes and indexes rejected by Global.IsInvalidValue return null before
        // the list is touched.
        if (dungeonDataes.Count <= index || Global.IsInvalidValue(index)) return null;

        try
        {
            return dungeonDataes[index];
        }
        catch
        {

            return null;
        }
    }

    /// <summary>
    /// Picks the boss type for the current level: when Hell is scheduled this month, each level
    /// maps to its own boss type; otherwise Normal maps to NormalBoss and any other level to
    /// HardBoss. Only the main list from the last DataInit is searched.
    /// </summary>
    public bool IsCurrentLastBoss(int dungeonID)
    {
        DungeonType dungeonType = DungeonType.InfinityHellBoss;
        if (instance.isExistDawnHell())
        {
            switch (currentInfinityLevelType)
            {
                case DungeonInfinityLevelType.Normal:
                    dungeonType = DungeonType.InfinityNormalBoss;
                    break;
                case DungeonInfinityLevelType.Hard:
                    dungeonType = DungeonType.InfinityHardBoss;
                    break;
                case DungeonInfinityLevelType.Hell:
                    dungeonType = DungeonType.InfinityHellBoss;
                    break;
            }
        }
        else
        {
            dungeonType = (currentInfinityLevelType == DungeonInfinityLevelType.Normal) ? DungeonType.InfinityNormalBoss : DungeonType.InfinityHardBoss;
        }

        foreach (var data in dungeonDataes)
        {
            if (data.dgType != (byte)dungeonType)
            {
                continue;
            }

            if (data.dgId == dungeonID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the same level-to-boss mapping for the given level and returns the first main-list
    /// dungeon of that type. It finds one only if the last DataInit loaded that level's region.
    /// </summary>
    public DungeonData GetLastBossDungeonDataAtLevelType(DungeonInfinityLevelType levelType)
    {
        DungeonType dungeonType = DungeonType.InfinityHellBoss;
        if (instance.isExistDawnHell())
        {
            switch (levelType)
            {
                case DungeonInfinityLevelType.Normal:
                    dungeonType = DungeonType.InfinityNormalBoss;
                    break;
                case DungeonInfinityLevelType.Hard:
                    dungeonType = DungeonType.InfinityHardBoss;
                    break;
                case DungeonInfinityLevelType.Hell:
                    dungeonType = DungeonType.InfinityHellBoss;
                    break;
            }
        }
        else
        {
            dungeonType = (levelType == DungeonInfinityLevelType.Normal) ? DungeonType.InfinityNormalBoss : DungeonType.InfinityHardBoss;
        }

        foreach (var data in dungeonDataes)
        {
            if (data.dgType == (byte)dungeonType)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Main routes are searched before side routes, and the first dgId match wins.
    /// </summary>
    public RouteData GetInfinityDungeonRouteData(int dungeonID)
    {
        foreach (var data in routeDataes)
        {
            if (data.dgId == dungeonID)
            {
                return data;
            }
        }

        foreach (var data in sideRouteDataes)
        {
            if (data.dgId == dungeonID)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the stage id through this month's schedule entries. The loop does not break, so when
    /// several entries match, the last one wins. It returns null when none match or no stage row
    /// has that id.
    /// </summary>
    public InfinityDungeonData GetInfinityDungeonData(int dungeonID)
    {
        int stageId = -1;
        int yymm = instance.yymm % 100;
        foreach (var data in InfinityDungeonScheduleManager.instance.data)
        {
            if (data.stageMonth != yymm)
            {
                continue;
            }

            if (data.dgId == dungeonID)
            {
                stageId = data.stageId;
            }

        }
        if (Global.IsInvalidValue(stageId))
        {
            return null;
        }

        foreach (var data in InfinityDungeonDataManager.instance.data)
        {
            if (data.stageId == stageId)
            {
                return data;
            }
        }
        return null;
    }

    public GameCampType GetFirstTurnCamp(int dungeonID)
    {
        foreach (var pair in dungeonScheduleDic)
        {
            if (pair.Key.dgId == dungeonID)
            {
                // Opponent0 moves first when Global.IsValidValue accepts the schedule's
                // monsterFirstTurn; otherwise, and for dungeons not in the dictionary, Player0
                // moves first.
                return (Global.IsValidValue(pair.Value.monsterFirstTurn)) ? GameCampType.Opponent0 : GameCampType.Player0;
            }
        }
        return GameCampType.Player0;
    }

    /// <summary>
    /// A second clear for the same dungeon id is ignored. The record's grade is set to 1, replacing
    /// the 0 the InfinityClear constructor sets, and dungeonData must resolve because its regionId
    /// picks the level list.
    /// </summary>
    public void AddDungeonClear(InfinityClear infinityClearInfo)
    {
        DungeonClear dungeonClear = new DungeonClear(infinityClearInfo);

        if (GetDungeonClear(dungeonClear.dungeonID) != null)
        {
            return;
        }

        DungeonInfinityLevelType type = GameRule.instance.GetInfinityLevelType(dungeonClear.dungeonData.regionId);
        dungeonClear.scoreGrade = 1;
        if (dungeonClearList.ContainsKey(type) == false)
        {
            dungeonClearList.Add(type, new List<DungeonClear>());
        }
        dungeonClearList[type].Add(dungeonClear);

        // After the record is stored, the stage is written to the per-user shown-stages file
        // unless it is already there.
        SaveInfinityDungeonData(dungeonClear.dungeonID);
    }

    void SaveInfinityDungeonData(int dungeonId)
    {

        InfinityDungeonData data = instance.GetInfinityDungeonData(dungeonId);
        if (data == null)
        {
            return;
        }

        if (IsExistShowData(data))
        {
            return;
        }

        SaveShowEventData(data);
    }

    public bool IsExistShowData(InfinityDungeonData infinitydungeondata)
    {
        // The file name is the nickname followed by es2Identifier, and the tag is mapPrefeb from
        // index 8 onward; SaveShowEventData builds both the same way.
        string FileName = string.Format("{0}{1}", LordUserManager.instance.lordUser.nickName, es2Identifier);
        string tag = infinitydungeondata.mapPrefeb.Substring(8);
        bool isExist = false;

        try
        {
            if (ES2.Exists(FileName))
            {
                using (ES2Reader reader = ES2Reader.Create(FileName))
                {
                    if (reader.TagExists(tag))
                    {
                        isExist = true;
                    }
                }
            }
        }
        catch
        {
        }

        return isExist;
    }

    void SaveShowEventData(InfinityDungeonData infinitydungeondata)
    {
        string FileName = string.Format("{0}{1}", LordUserManager.instance.lordUser.nickName, es2Identifier);
        string tag = string.Empty;
        string key = infinitydungeondata.mapPrefeb.Substring(8);

        try
        {
            using (ES2Writer writer = ES2Writer.Create(FileName))
            {
                // Stores "stageId|miNo" under the mapPrefeb-derived key; for example, stageId 5
                // and miNo 3 give "5|3".
                writer.Write<string>(string.Format("{0}|{1}", infinitydungeondata.stageId, infinitydungeondata.miNo), key);
                writer.Save();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Scans every level type's list and returns the first record with this id, or null.
    /// </summary>
    public DungeonClear GetDungeonClear(int dungeonID)
    {
        foreach (DungeonInfinityLevelType type in dungeonClearList.Keys)
        {
            foreach (DungeonClear data in dungeonClearList[type])
            {
                if (data.dungeonID == dungeonID)
                {
                    return data;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 0 when the level has no records; with containSubStage false, InfinitySubStage clears
    /// are not counted.
    /// </summary>
    public int GetDungeonClearCount(DungeonInfinityLevelType levelType, bool containSubStage = true)
    {
        if (dungeonClearList.ContainsKey(levelType) == false)
        {
            return 0;
        }

        if (containSubStage)
        {
            return dungeonClearList[levelType].Count;
        }
        else
        {
            int count = 0;

            foreach (var data in dungeonClearList[levelType])
            {
                if (data.dungeonData.dgType == (byte)DungeonType.InfinitySubStage)
                {
                    continue;
                }

                count++;
            }
            return count;
        }
    }

    /// <summary>
    /// Compares totals and clears without substages; with no records and no totals for a level,
    /// both are 0 and the result is true.
    /// </summary>
    public bool IsAllClearLevelType(DungeonInfinityLevelType levelType)
    {
        int totalDungeonCount = GetDungeonTotalCount(levelType, false);
        int clearDungeonCount = GetDungeonClearCount(levelType, false);
        return totalDungeonCount == clearDungeonCount;
    }

    /// <summary>
    /// Without substages, the count starts from the stored total and drops one for each
    /// InfinitySubStage dungeon in the level's region; for example, a total of 12 with 2 substages
    /// gives 10.
    /// </summary>
    public int GetDungeonTotalCount(DungeonInfinityLevelType levelType, bool containSubStage = true)
    {
        if (dungeonTotalCount.ContainsKey(levelType) == false)
        {
            return 0;
        }
        if (containSubStage)
        {
            return dungeonTotalCount[levelType];
        }
        else
        {
            int count = dungeonTotalCount[levelType];
            int regionId = GameRule.instance.GetInfinityDungoenRegionID(levelType);
            for (int i = 0; i < DungeonDataManager.instance.data.Length; i++)
            {
                DungeonData dungeonData = DungeonDataManager.instance.data[i];
                if (dungeonData.regionId != regionId)
                {
                    continue;
                }

                if (dungeonData.dgType == (byte)DungeonType.InfinitySubStage)
                {
                    count--;
                }
            }


            return count;
        }
    }

    /// <summary>
    /// Hell needs this month's Hell schedule and every Hard dungeon cleared; Hard needs every
    /// Normal dungeon cleared; anything else falls back to Normal.
    /// </summary>
    public DungeonInfinityLevelType GetLevelTypePossibleMax()
    {
        if (instance.isExistDawnHell() &&
            IsAllClearLevelType(DungeonInfinityLevelType.Hard))
        {
            return DungeonInfinityLevelType.Hell;
        }
        else if (IsAllClearLevelType(DungeonInfinityLevelType.Normal))
        {
            return DungeonInfinityLevelType.Hard;
        }

        return DungeonInfinityLevelType.Normal;
    }

    public bool isExistDawnHell()
    {

        // The current calendar month is compared directly with stageMonth, unlike DataInit, which
        // uses the stored yymm.
        int mm = DateTime.Now.Month;

        if(existDawnHell.ContainsKey(mm))
        {
            return existDawnHell[mm];
        }

        int regionId = GameRule.instance.GetInfinityDungoenRegionID(DungeonInfinityLevelType.Hell);
        foreach (var data in DungeonDataManager.instance.data)
        {

            if (data.regionId != regionId)
            {
                continue;
            }

            foreach (var sddata in InfinityDungeonScheduleManager.instance.data)
            {
                if (sddata.stageMonth != mm)
                {
                    continue;
                }

                if (data.dgId != sddata.dgId)
                {
                    continue;
                }

                // The answer is cached for the month, so later calls return without scanning the
                // tables.
                existDawnHell.Add(mm, true);

                return true;
            }
        }

        existDawnHell.Add(mm, false);

        return false;
    }

    #endregion

    #region NetworkProcess

    /// <summary>
    /// Returns at once while dungeonKey is nonzero. Next, a full monster or equipment inventory
    /// opens the matching expansion prompt, and failing the stamina check stops the start.
    /// Recommended mercenaries are requested when fewer than 3 recommended-mercenary friends exist.
    /// </summary>
    public void StartGame()
    {
        if (LordUserManager.instance.lordUser.dungeonKey != 0)
        {
            return;
        }

        int dungeonID = DungeonManager.instance.curDungeon.dgId;
        DungeonData dungeonData = DungeonManager.instance.curDungeon;
        if (InventoryMonsterManager.instance.canReceive == false)
        {
            ShopManager.instance.ProcessAskExpandMonsterInven();
            return;
        }
        if (InventoryEquipmentManager.instance.canReceive == false)
        {
            ShopManager.instance.ProcessAskExpandEquipmentInven();
            return;
        }
        if (DungeonManager.instance.CheckAndChargeStamina(dungeonData, true) == false)
        {
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_GoDungeon, GUIManager.instance.gameObject);
        bool recommandMercenary = false;
        if (FriendManager.instance.GetCount(FriendType.DungeonRecommendMercenary) < 3)
        {
            recommandMercenary = true;
        }

        NetworkManager.instance.SendInfinityDungeonStartGame(dungeonID, recommandMercenary);
    }

    public void SendGameResult(bool isWin, int monsterKillCount)
    {
        if (GameStage.instance.isClearedStage)
        {
            // On a cleared stage, the local gauge is replaced with the server copy before it is
            // sent.
            LordUserManager.instance.lordData.lordGauge = LordUserManager.instance.lordData.lordGaugeServerData;
        }

        NetworkManager.instance.SendInfinityDungeonGameResult(DungeonManager.instance.curDungeonId,
                                                            LordUserManager.instance.lordUser.dungeonKey,
                                                            LordUserManager.instance.lordData.lordGauge,
                                                            monsterKillCount,
                                                            isWin,
                                                            AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog()
                                                            );
    }

    public void ClearGameFlag()
    {
        canEtnerNextDungeon = true;
    }

    public void UpdateInfinityDungeonSchedule()
    {
        // Sends the stored yymm and list version, each -1 when nothing has been saved.
        NetworkManager.instance.SendInfinityDungeonList(yymm, infinityDungeonSystemListVersion);
    }

    /// <summary>
    /// After this, LoadInfinityDungeonSchedule returns early until a new version is stored.
    /// </summary>
    public void ClearLocalCache()
    {
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        ES2.Delete(path);
        infinityDungeonSystemListVersion = -1;
    }

    /// <summary>
    /// Saves the whole stage table as JSON; the private overload taking a dungeon id does something
    /// else and records a shown stage.
    /// </summary>
    public void SaveInfinityDungeonData()
    {
        string jsonData = UtilFunc.JsonSerialize(InfinityDungeonDataManager.instance.data);
        string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        ES2.Save(jsonData, path);
    }

    public void LoadInfinityDungeonSchedule()
    {
        if (Global.IsInvalidValue(infinityDungeonSystemListVersion))
        {
            return;
        }

        string path = string.Empty;
        string JsonData = string.Empty;
        int i = 0;

        path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOInfinityDungeon, "InfinityDungeonData");
        JsonData = ES2.Exists(path) ? ES2.Load<string>(path) : string.Empty;

        if (string.IsNullOrEmpty(JsonData))
        {
            return;
        }

        // Saved rows are copied by position into the existing table rows, stopping at the shorter
        // of the two arrays, so extra saved rows are ignored.
        InfinityDungeonData[] saveData = UtilFunc.JsonDeserialize<InfinityDungeonData[]>(JsonData);
        foreach (InfinityDungeonData data in InfinityDungeonDataManager.instance.data)
        {
            if (saveData.Length <= i) break;
            data.stageId = saveData[i].stageId;
            data.mapPrefeb = saveData[i].mapPrefeb;
            data.miNo = saveData[i].miNo;
            i++;
        }

        // Totals are rebuilt and every infinity region is loaded with isAll true, so
        // currentInfinityLevelType is not changed here.
        Clear();
        DataInitTotalCount();
        DataInit(GetLevelTypePossibleMax(),true);
    }

    /// <summary>
    /// The table counts as ready when it is non-empty and Global.IsValidValue accepts the first
    /// row's mapPrefeb; later rows are not checked.
    /// </summary>
    public bool VerificationInfinityDungeon()
    {
        InfinityDungeonData[] saveData = InfinityDungeonDataManager.instance.data;
        if (saveData == null || saveData.Length == 0)
        {
            return false;
        }

        if (Global.IsInvalidValue(saveData[0].mapPrefeb))
        {
            return false;
        }

        return true;
    }

    #endregion

    #region EventProcess

    void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        switch (dungeonEvent)
        {
            // A new schedule marks a new season and drops all clear records, so the data update
            // that follows requests the clear list from the server.
            case InfinityDungeonEvent.UpdateScheduleData:
                instance.isShowNewSeason = true;
                instance.ClearInfinityClearRecord();
                break;
            case InfinityDungeonEvent.UpdateInifnityData:
                // Re-enables entry, counts totals, selects the highest unlocked level and rebuilds
                // its lists. Without a new season, the enter event is raised directly.
                canEnter = true;
                DataInitTotalCount();
                currentInfinityLevelType = instance.GetLevelTypePossibleMax();
                DataInit(currentInfinityLevelType);
                if (isShowNewSeason)
                {
                    NetworkManager.instance.SendGetClearInfinityDungeon();
                }
                else
                {
                    EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterInfinityDungeonRegion, true);
                }
                break;
            // The enter event is raised only after the clear list has arrived, so level selection
            // sees the new records.
            case InfinityDungeonEvent.UpdateClearList:
                EventGenerator.instance.UpdateInfinityDungeonEvent(InfinityDungeonEvent.EnterInfinityDungeonRegion, true);
                break;
            case InfinityDungeonEvent.EnterPreventByNotUpdate:
                // Blocks entry and wipes the cached stage data and its version.
                canEnter = false;
                ClearLocalCache();
                break;
        }
    }

    #endregion
}
