/*
 * Holds the player's guild raid state as a singleton. SetGuildRaidList copies a main raid packet
 * into the week count, last week's top guild name, the scores, the daily top guilds and the reward
 * result. CheckGuildRaidRewardEvent later turns that reward result into events and alarms. The
 * class also recommends creatures for each raid day from that day's dungeon: first the creatures
 * named by the dungeon's passive skill preconditions, then creatures of the job type with the
 * advantage over the boss, caching the lists per day. SendGameResult reports a finished raid
 * battle to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildRaidManager
{
    /// <summary>
    /// The reward result is created here so SetGuildRaidRewardInfo can always call Clear on it.
    /// </summary>
    private GuildRaidManager() { rewardResult = new GuildRaidRewardResult(); }
    private static readonly GuildRaidManager _instance = new GuildRaidManager();

    private int _weekCount = -1;
    public int weekCount
    {
        get
        {
            // Loaded from the save file only while the cached value is invalid; a missing file
            // leaves -1 in place.
            if (Global.IsInvalidValue(_weekCount))
            {
                string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuildUserData, "guildRaidWeekCount");
                _weekCount = ES2.Exists(path)? ES2.Load<int>(path) : -1;
            }
            return _weekCount;
        }
        set
        {
            // Every assignment is also written to the save file under the same key the getter
            // reads.
            _weekCount = value;
            string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOGuildUserData, "guildRaidWeekCount");
            ES2.Save(_weekCount, path);
        }
    }

    private string _preWeekTopGuildName;
    public string preWeekTopGuildName
    {
        get { return _preWeekTopGuildName; }
    }

    private int _myScore;
    public int myScore
    {
        get { return _myScore; }
    }

    private GuildMyRank _myGuildInfo;
    public GuildMyRank myGuildInfo
    {
        get { return _myGuildInfo; }
    }

    private Dictionary<int, GuildDailyRank> _dailyTopGuildInfos;
    public Dictionary<int, GuildDailyRank> dailyTopGuildInfos
    {
        get { return _dailyTopGuildInfos; }
    }

    public GuildRaidRewardResult rewardResult;

    private GuildRaidHiredSoldierInfo _guildRaidMercenaryInfo;
    public GuildRaidHiredSoldierInfo guildRaidMercenaryInfo
    {
        get { return _guildRaidMercenaryInfo; }
    }

    public void SetGuildRaidMercenaryInfo(GuildRaidHiredSoldierInfo iGuildRaidMercenaryInfo)
    {
        _guildRaidMercenaryInfo = iGuildRaidMercenaryInfo;
    }
    
    public static GuildRaidManager instance
    {
        get { return _instance; }
    }

    public void SetGuildRaidList(Result_GET_MAIN_RAID_GUILD packet)
    {
        weekCount = packet.week_count;
        _preWeekTopGuildName = packet.pre_week_top;
        // Non-positive scores are stored as 0.
        _myScore = (packet.my_score > 0) ? packet.my_score : 0;
        if(_myGuildInfo == null)
        {
            _myGuildInfo = new GuildMyRank();
        }

        // If the packet has no guild rank, the previous values in _myGuildInfo stay.
        if(packet.my_guild_rank != null)
        {
            _myGuildInfo.guild_all = packet.my_guild_rank.guild_all;
            // The rank is stored one higher than the packet value, so a packet rank of 0 is kept
            // as 1.
            _myGuildInfo.guild_rank = packet.my_guild_rank.guild_rank + 1;
            _myGuildInfo.guild_score = (packet.my_guild_rank.guild_score > 0) ? packet.my_guild_rank.guild_score : 0;
        }

        if(_dailyTopGuildInfos == null)
        {
            _dailyTopGuildInfos = new Dictionary<int, GuildDailyRank>();
        }

        if(packet.daily_first != null)
        {
            for(int i=0; i< packet.daily_first.Count; ++i)
            {
                // An existing day entry is updated in place with UpdateInfo, so references already
                // handed out see the new values. A new day stores the packet object itself. Days
                // missing from the packet are never removed.
                if(_dailyTopGuildInfos.ContainsKey(packet.daily_first[i].day_count))
                {
                    GuildDailyRank info = _dailyTopGuildInfos[packet.daily_first[i].day_count];
                    info.UpdateInfo(packet.daily_first[i]);
                }
                else
                {
                    _dailyTopGuildInfos.Add(packet.daily_first[i].day_count, packet.daily_first[i]);
                }
            }
        }

        //보상 유무 확인 이벤트
        SetGuildRaidRewardInfo(packet.reward_info);
    }

    public GuildDailyRank GetGuildNameInDayTop(GuildRaidDay day)
    {
        // Each key is read as a System.DayOfWeek and mapped to a raid day, and the first key whose
        // raid day matches wins. The dictionary is created only by SetGuildRaidList, so that call
        // must come first.
        foreach (int key in dailyTopGuildInfos.Keys)
        {
            System.DayOfWeek dayOfWeek = (System.DayOfWeek)key;
            GuildRaidDay curDay = GameRule.instance.GetGuildRaidDay(dayOfWeek);
            if (day != curDay)
                continue;

            return dailyTopGuildInfos[key];
        }
        return null;
    }

    public void SendGameResult()
    {
        // Runs before the score reads below, so addPoint and currentPoint are read after this call
        // has acted on the score manager.
        BattleManager.instance.GuildRaidScoreStartTurn();
        int raidScore = BattleManager.instance.raidScoreManager.addPoint;
        int currentRaidScore = BattleManager.instance.raidScoreManager.currentPoint;

        DungeonType dungeonType = (DungeonType)DungeonManager.instance.curDungeon.dgType;
        int alphaGrade;
        // Scenario dungeons always report grade 1. Other dungeons turn the running raid score into
        // a guild raid grade, then into a ScoreGradeType, and send its byte value.
        if(dungeonType == DungeonType.Scenario)
        {
            alphaGrade = 1;
        }
        else
        {
            GuildRaidScoreGradeType guildRaidScoreGradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(currentRaidScore);
            ScoreGradeType scoreGradeType = GameRule.instance.GetScoreGradeAsGuildRaidScoreGrade(guildRaidScoreGradeType);
            alphaGrade = (byte)scoreGradeType;
        }

        NetworkManager.instance.SendGameResultGuildRaid(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, LordUserManager.instance.lordData.lordGauge, raidScore, alphaGrade);
    }

    public int GetTodayDungeonHighScore()
    {
        int todayDungeonId = GameRule.instance.GetGuildRaidTodayDungeonID();
        // Returns 0 when today has no valid raid dungeon, when the dungeon has no clear record, or
        // when it is a scenario dungeon; otherwise it returns the stored dungeon score.
        if (Global.IsInvalidValue(todayDungeonId)) return 0;

        DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(todayDungeonId);
        if (dungeonClear == null) return 0;
        if (dungeonClear.dungeonData.dgType == (int)DungeonType.Scenario) return 0;

        return dungeonClear.dungeonScore;
    }

    public void SetTodayGuildRaidScore(int score)
    {
        _myScore = score;
    }

    public GuildRaidHiredSoldierInfo GetDefaultGuildRaidMercenaryInfo()
    {
        GuildRaidHiredSoldierInfo guildRaidHiredSoldierInfo = new GuildRaidHiredSoldierInfo();
        
        // For every raid day the recommended list is rebuilt and stored in the cache, replacing
        // any list cached earlier. The first recommendation becomes that day's mercenary. With
        // none, the creature with the highest combat power is used outside visit mode, and -1 is
        // stored when neither exists.
        for (int i = 0; i < (int)GuildRaidDay.Count; i++)
        {
            List<InventoryCreatureData> bestCharacterList = new List<InventoryCreatureData>();
            GuildRaidDay day = (GuildRaidDay)i;
            GetBestCharacterForGuildRaid(day, bestCharacterList);
            bestGuildRaidCreatureListArray[i] = bestCharacterList;

            if(bestCharacterList.Count > 0)
            {
                guildRaidHiredSoldierInfo.SetGuildRaidMercenaryIDAtDay(GameRule.instance.GetDayOfWeek(day), bestCharacterList[0].instanceId);
            }
            else
            {
                InventoryCreatureData lordData = null;
                if (false == InventoryCreatureManager.instance.currentIsVisitModeCreature)
                {
                    lordData = GameRule.GetBestCombatPowerCreature(InventoryCreatureManager.instance.items);
                }
                if (lordData != null)
                {
                    guildRaidHiredSoldierInfo.SetGuildRaidMercenaryIDAtDay(GameRule.instance.GetDayOfWeek(day), lordData.instanceId);
                }
                else
                {
                    guildRaidHiredSoldierInfo.SetGuildRaidMercenaryIDAtDay(GameRule.instance.GetDayOfWeek(day), -1);
                }
            }
        }

        return guildRaidHiredSoldierInfo;
    }

    /// <summary>
    /// Per-day cache indexed by GuildRaidDay; a null slot means that day has not been computed yet.
    /// </summary>
    List<InventoryCreatureData>[] bestGuildRaidCreatureListArray = new List<InventoryCreatureData>[(int)GuildRaidDay.Count];
    public List<InventoryCreatureData> GetBestCharacterForGuildRaid(GuildRaidDay day)
    {
        // Days out of range return null. A computed list is kept until
        // GetDefaultGuildRaidMercenaryInfo rebuilds it, so later inventory changes do not show
        // here before then.
        if(bestGuildRaidCreatureListArray.Length <= (int)day || (int)day < 0) return null;

        if (bestGuildRaidCreatureListArray[(int)day] == null)
        {
            List<InventoryCreatureData> bestCharacterList = new List<InventoryCreatureData>();
            GetBestCharacterForGuildRaid(day, bestCharacterList);

            bestGuildRaidCreatureListArray[(int)day] = bestCharacterList;
        }

        return bestGuildRaidCreatureListArray[(int)day];
    }

    /// <summary>
    /// Fills the list with the first-choice creature, if any, followed by up to two job-type picks.
    /// Passing false for the clear flag appends to what the caller already put in the list.
    /// </summary>
    public void GetBestCharacterForGuildRaid(GuildRaidDay day, List<InventoryCreatureData> bestCreatureList, bool bestCreatureListClear = true)
    {
        if (bestCreatureList == null) return;

        if (bestCreatureListClear)
        {
            bestCreatureList.Clear();
        }

        InventoryCreatureData firstBestCreature = Get1stBestCreature(day);
        if (firstBestCreature != null)
        {
            bestCreatureList.Add(firstBestCreature);
        }
        // false here keeps the first-choice creature that was just added.
        Get2nd3rdBestCreature(day, firstBestCreature, bestCreatureList, false);
    }

    InventoryCreatureData Get1stBestCreature(GuildRaidDay day)
    {
        // In visit mode no inventory lookup runs, so the result is null.
        List<int> firstBestCreatureIDList = Get1stBestCreatureID(day);
        InventoryCreatureData bestCharacter = null;
        if(InventoryCreatureManager.instance.currentIsVisitModeCreature == false)
        {
            bestCharacter = InventoryCreatureManager.instance.GetItemAsSameCreature(firstBestCreatureIDList);
        }
        return bestCharacter;
    }

    void Get2nd3rdBestCreature(GuildRaidDay day, InventoryCreatureData firstBestCharcter, List<InventoryCreatureData> bestCreatureList, bool bestCreatureListClear = true)
    {
        if (bestCreatureList == null)
        {
            Debug.LogError("Get2ndBestCreature() ERROR! bestCreatureList == null");
            return;
        }

        if (bestCreatureListClear)
        {
            bestCreatureList.Clear();
        }

        // With no boss the job type is JobType.None, and the inventory lookup uses that value.
        JobType bestType = GetBestTypeAtDay(day);
        List<InventoryCreatureData> creatureData = new List<InventoryCreatureData>();
        if(InventoryCreatureManager.instance.currentIsVisitModeCreature == false)
        {
            InventoryCreatureManager.instance.GetItemAsJopType(bestType, creatureData);
        }
        if (creatureData.Count == 0) return;

        if (firstBestCharcter != null)
        {
            // The first-choice creature is removed so it cannot appear twice in the list.
            creatureData.Remove(firstBestCharcter);
        }
        if (creatureData.Count == 0) return;
        creatureData.Sort(new InventoryCreatureSort.GuildRaidRecommend());
        bestCreatureList.Add(creatureData[0]);
        // The second sorted creature is added only when it ties the top one on both grade and
        // level. For example, two creatures at grade 5, level 30 are both added, while levels 30
        // and 29 add only the first.
        if (creatureData.Count > 1 && creatureData[0].grade == creatureData[1].grade && creatureData[0].level == creatureData[1].level)
        {
            bestCreatureList.Add(creatureData[1]);
        }
    }

    public DungeonMonsterRaceInfo GetBossRaceInfoAtDay(GuildRaidDay guildRaidDay)
    {
        List<DungeonMonsterRaceInfo> monsterList = new List<DungeonMonsterRaceInfo>();
        DungeonData dungeonDataAtDay = GetDayDungeonData(guildRaidDay);
        DungeonManager.GetDungeonMonsterList(dungeonDataAtDay, monsterList);
        // Returns the first monster whose boss field is one of the four boss types below; an empty
        // list or no boss gives null.
        if (monsterList.Count == 0) return null;

        for (int i = 0; i < monsterList.Count; ++i)
        {
            DungeonMonsterRaceInfo dungeonMonsterRaceInfo = monsterList[i];
            MonsterType monsterType = (MonsterType)dungeonMonsterRaceInfo.monsterData.boss;
            switch (monsterType)
            {
                case MonsterType.NormalBossMonster:
                case MonsterType.BossMonster:
                case MonsterType.ChallengeBossMonster:
                case MonsterType.InfinityBossMonster:
                    return dungeonMonsterRaceInfo;
                default:
                    break;
            }
        }

        return null;
    }

    JobType GetBestTypeAtDay(GuildRaidDay guildRaidDay)
    {
        DungeonMonsterRaceInfo dungeonMonsterRaceInfo = GetBossRaceInfoAtDay(guildRaidDay);
        if (dungeonMonsterRaceInfo == null) return JobType.None;

        // The boss creature's job type is found from its creature ID, and the job type with the
        // advantage over it is returned.
        GameRule.CreatureNumberingInfo numberingInfo = GameRule.GetCreatureNumbering(dungeonMonsterRaceInfo.creatureData.creatureId);
        JobType bestType = GameRule.GetAdvantageJopType(numberingInfo.jobType);
        return bestType;
    }

    static DungeonData GetDayDungeonData(GuildRaidDay guildRaidDay)
    {
        int dungeonIdAtDay = GetDayDungeonId(guildRaidDay);
        DungeonData dungeonDataAtDay = DungeonDataManager.GetData(dungeonIdAtDay);
        return dungeonDataAtDay;
    }

    static List<int> GetGuildRaidPassiveSkillIdListForDay(GuildRaidDay guildRaidDay)
    {
        int todayDungeonId = GetDayDungeonId(guildRaidDay);
        List<int> guildRaidPassiveSkillIdListForDay = DungeonPassiveTableManager.GetSkillIds(todayDungeonId);
        return guildRaidPassiveSkillIdListForDay;
    }

    /// <summary>
    /// Maps the raid day to a System.DayOfWeek and asks GameRule for that day's raid dungeon ID;
    /// both static helpers above go through here.
    /// </summary>
    static private int GetDayDungeonId(GuildRaidDay guildRaidDay)
    {
        System.DayOfWeek dayOfWeek = GameRule.instance.GetDayOfWeek(guildRaidDay);
        int todayDungeonId = GameRule.instance.GetGuildRaidDungeonIDAtDay(dayOfWeek);
        return todayDungeonId;
    }

    public List<int> Get1stBestCreatureID(GuildRaidDay guildRaidDay)
    {
        List<int> bestCharacterIDList = new List<int>();
        List<int> guildRaidPassiveSkillIdListForDay = GetGuildRaidPassiveSkillIdListForDay(guildRaidDay);
        // Each of the day's dungeon passive skills adds its creature IDs to one shared list,
        // because false skips the clear between skills.
        for (int i = 0; i < guildRaidPassiveSkillIdListForDay.Count; ++i)
        {
            int mapPassiveSkillID = guildRaidPassiveSkillIdListForDay[i];
            Get1stBestCharacterID(mapPassiveSkillID, bestCharacterIDList, false);
        }

        return bestCharacterIDList;
    }

    static void Get1stBestCharacterID(int mapPassiveSkillID, List<int> bestCharacterIDList, bool CharacterIDListClear = true)
    {
        if (bestCharacterIDList == null) return;
        if (CharacterIDListClear)
        {
            bestCharacterIDList.Clear();
        }

        SkillData skillData = SkillDataManager.GetData(mapPassiveSkillID);
        List<SkillEffectTable> effectList = new List<SkillEffectTable>();
        // Effects of both precondition types are gathered. The second call passes false, as this
        // class does wherever a list should be appended to rather than cleared.
        GameRule.GetEffectListWithPrecondition(skillData, EffectConditionType.PartyMemberIdOnlyPlayerParty, effectList);
        GameRule.GetEffectListWithPrecondition(skillData, EffectConditionType.StartPartyMemberIdOnlyPlayerParty, effectList, false);

        foreach (SkillEffectTable skillEffectTable in effectList)
        {
            // Each valid preconValue2 is taken as a creature ID, and an ID already in the list is
            // skipped, so the result has no duplicates.
            if (Global.IsValidValue(skillEffectTable.preconValue2) && !bestCharacterIDList.Contains(skillEffectTable.preconValue2))
            {
                bestCharacterIDList.Add(skillEffectTable.preconValue2);
            }
        }
    }

    public InventoryCreatureData GetMyTodayMercenaryCreature()
    {
        // Today's weekday selects the stored mercenary ID, which is then looked up in the
        // inventory; with no mercenary info set, the lookup gets -1.
        System.DayOfWeek dayOfWeek = GameRule.instance.GetCurrentDayOfWeek();
        InventoryCreatureData mercenaryCreatureData = GetGuildRaidMercenaryAtDay(dayOfWeek);
        return mercenaryCreatureData;
    }

    InventoryCreatureData GetGuildRaidMercenaryAtDay(System.DayOfWeek dayOfWeek)
    {
        long mercenaryCreatureID = GetMercenaryCreatureIDAtDay(dayOfWeek);
        InventoryCreatureData mercenaryCreatureData = InventoryCreatureManager.instance.GetItem(mercenaryCreatureID);
        return mercenaryCreatureData;
    }

    public long GetMercenaryCreatureIDAtDay(System.DayOfWeek dayOfWeek)
    {
        if (guildRaidMercenaryInfo == null) return -1;
        long mercenaryCreatureID = guildRaidMercenaryInfo.GetGuildRaidMercenaryIDAtDay(dayOfWeek);
        return mercenaryCreatureID;
    }
    public void SetGuildRaidRewardInfo(GuildRaidRewardInfoAll rewardInfoAll)
    {
        // Cleared first, so a null reward info leaves an empty result rather than the previous
        // packet's rewards.
        rewardResult.Clear();

        if (rewardInfoAll == null) return;

        // day_count is read as a System.DayOfWeek before it is mapped to a raid day. Each reward
        // below is set only when the packet has it: reward_lord becomes dailyReward, reward_daily
        // becomes dailyGuildReward, and reward_guild becomes weekReward.
        rewardResult.rewardDay = GameRule.instance.GetGuildRaidDay((System.DayOfWeek)rewardInfoAll.day_count);

        if (rewardInfoAll.reward_lord != null)
        {
            rewardResult.dailyReward = new GuildRaidRewardInfo(rewardInfoAll.reward_lord);
        }

        if (rewardInfoAll.reward_daily != null)
        {
            rewardResult.dailyGuildReward = new GuildRaidRewardInfo(rewardInfoAll.reward_daily);
        }

        if (rewardInfoAll.reward_guild != null)
        {
            rewardResult.weekReward = new GuildRaidRewardInfo(rewardInfoAll.reward_guild);
        }
    }

    public void CheckGuildRaidRewardEvent()
    {
        if (rewardResult == null) return;

        bool hasReward = rewardResult.IsReceiveReward();
        if (hasReward)
        {
            EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.ReceiveRewardToday);
        }
        else
        {
            EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.ReceiveRewardFail);

            // The failure alarm shows only while the received flag is still false. The flag is set
            // to true after every check, so later failures raise the event without the alarm.
            if (GuildSystemManager.instance.receivedGuildRaidRewardInfo == false)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.GuildRaidRewardFail);
            }
        }
        
        GuildSystemManager.instance.receivedGuildRaidRewardInfo = true;
    }
}
