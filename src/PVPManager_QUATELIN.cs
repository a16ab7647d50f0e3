/*
 * Holds the client-side PVP state. Server battle-history records become PVPBattleHistoryInfo
 * snapshots, with each creature rebuilt as a standalone InventoryCreatureData. A singleton manager
 * stores those snapshots, sorts them newest-first, counts recent defenses, decides which losses
 * can still be revenged, and splits them into four category lists. Its time scans stop at the
 * first entry that is not newer, so Sort must run after adding entries and before those queries or
 * CategorizeDataByType. Rank, stamina, reset-matching and reward info wrap a replaceable Data
 * object. Stamina and reset-matching work out their refill deadline as syncTimeWithServer plus
 * remainTimeForUpdate, compared against GameRule.totalSecond. PVPTeamManager covers a single
 * four-slot team.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One finished PVP battle as seen by the local player, including both sides' creature line-ups
/// rebuilt so the game's stat functions can read them.
/// </summary>
public class PVPBattleHistoryInfo
{
    private int _season;
    private DateTime _battleTime;
    private bool _isOffense;
    private bool _isRevenge;
    private bool _isWin;
    private int _acquiredHonourPoint;

    private List<InventoryCreatureData> _myCreatureDatas = new List<InventoryCreatureData>();

    private long _oppUserId;
    private string _oppNickName;
    private int _oppHonourPoint;
    private List<InventoryCreatureData> _oppCreatureDatas = new List<InventoryCreatureData>();

    public PVPBattleHistoryInfo(HistoryInfo rawBattleHistoryInfo)
    {
        // A null record leaves every field at its default: season 0, default DateTime and empty
        // creature lists.
        if (rawBattleHistoryInfo == null)
            return;

        // 시즌
        _season = rawBattleHistoryInfo.week_count;

        // 전투 시간
        _battleTime = rawBattleHistoryInfo.matching_date.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset);

        // 공격/수비
        _isOffense = rawBattleHistoryInfo.is_attack;

        // 복수전
        _isRevenge = rawBattleHistoryInfo.is_revenge;

        // 승리
        _isWin = rawBattleHistoryInfo.is_win;

        // 획득 명예 포인트
        _acquiredHonourPoint = rawBattleHistoryInfo.score_gap;

        // 내 영웅, 코스튬
        foreach(HistoryCreatureInfoSimple iter in rawBattleHistoryInfo.my_crs)
        {
            if(iter != null)
            {
                // The costume is matched by creature code, and List.Find takes the first match;
                // with no costume list or no match, the creature is built without a costume.
                CostumeInfo_forFriend iter2 = null;
                if (rawBattleHistoryInfo.my_cos != null)
                {
                    iter2 = rawBattleHistoryInfo.my_cos.Find((CostumeInfo_forFriend e2) => e2.crs_code == iter.c);
                }
                _myCreatureDatas.Add(CreateCreatureData(iter, iter2));
            }
        }

        // 상대 유저 고유 ID
        _oppUserId = rawBattleHistoryInfo.opp_lord_idx;

        // 상대 유저 대표 캐릭터 닉네임
        _oppNickName = rawBattleHistoryInfo.opp_nick_name;

        // 상대 명예 포인트
        _oppHonourPoint = rawBattleHistoryInfo.opp_score;

        // 상대 영웅, 코스튬
        foreach (HistoryCreatureInfoSimple iter in rawBattleHistoryInfo.opp_crs)
        {
            // The opponent's side is handled the same way as the player's side above, using the
            // opponent's creature and costume lists.
            if (iter != null)
            {
                CostumeInfo_forFriend iter2 = null;
                if (rawBattleHistoryInfo.opp_cos != null)
                {
                    iter2 = rawBattleHistoryInfo.opp_cos.Find((CostumeInfo_forFriend e2) => e2.crs_code == iter.c);
                }
                _oppCreatureDatas.Add(CreateCreatureData(iter, iter2));
            }
        }
    }

    public int season { get { return _season; } }
    public DateTime battleTime { get { return _battleTime; } }
    public bool isOffense { get { return _isOffense; } }
    public bool isRevenge { get { return _isRevenge; } }
    public bool isWin { get { return _isWin; } }
    public int acquiredHonourPoint { get { return _acquiredHonourPoint; } }
    public List<InventoryCreatureData> myCreatureDatas { get { return _myCreatureDatas; } }
 
    public long oppUserId { get { return _oppUserId; } }
    public string oppNickName { get { return _oppNickName; } }
    public int oppHonourPoint { get { return _oppHonourPoint; } }
    public List<InventoryCreatureData> oppCreatureDatas { get { return _oppCreatureDatas; } }

    /// <summary>
    /// Builds a standalone creature from the compact record: only code, level and grade come from
    /// the server. Experience is 0, passive level 1 and mastery 1.0, and a fresh instance ID keeps
    /// the snapshot apart from real inventory creatures.
    /// </summary>
    private InventoryCreatureData CreateCreatureData(HistoryCreatureInfoSimple rawBattleHistoryCreatureInfo, CostumeInfo costumeInfo)
    {
        CreatureInfo creatureInfo = new CreatureInfo();
        creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
        creatureInfo.crs_code = rawBattleHistoryCreatureInfo.c;
        creatureInfo.crs_level = rawBattleHistoryCreatureInfo.l;
        creatureInfo.experience = 0;
        creatureInfo.grade = rawBattleHistoryCreatureInfo.g;
        creatureInfo.passive_level = 1;
        creatureInfo.mastery = 1.0f;

        InventoryCreatureData inventoryCreatureData = new InventoryCreatureData(creatureInfo, LordType.Simplicity);

        if(costumeInfo != null)
        {
            // This writes into the costume object that was passed in, pointing it at the new
            // instance ID so SetCostome links it to this creature.
            costumeInfo.crs_idx = creatureInfo.crs_idx;
            inventoryCreatureData.SetCostome(new InventoryCostumeData(costumeInfo), true);
        }
        
        return inventoryCreatureData;
    }

    /// <summary>
    /// Uses base HP at level rather than a full stat calculation, because the snapshot holds only
    /// code, level and grade; an empty opponent list gives 0.
    /// </summary>
    public float GetOppnentSimplicityTeamHP()
    {
        float attr = 0f;
        foreach (InventoryCreatureData item in _oppCreatureDatas)
        {
            attr += StatContainer.GetBaseMaxHPAtLevel(item);
        }

        return attr;
    }

    /// <summary>
    /// Sums base AP at level over the opponent creatures, matching the HP sum above; an empty list
    /// gives 0.
    /// </summary>
    public float GetOppnentSimplicityTeamAP()
    {
        float attr = 0f;
        foreach (InventoryCreatureData item in _oppCreatureDatas)
        {
            attr += StatContainer.GetBaseAPAtLevel(item);
        }

        return attr;
    }

    /// <summary>
    /// Scores each opponent creature against the given job type: 0 for the same job, +1 for the one
    /// listed job, -1 otherwise. For Rock against opponents Paper, Paper, Scissors, Rock the sum is
    /// 1+1-1+0 = 1. A jobType other than these three gives 0.
    /// </summary>
    public int GetOppnentJobAdvantageForJobType(JobType jobType)
    {
        int result = 0;

        foreach (InventoryCreatureData oppInvenCreatureData in _oppCreatureDatas)
        {
            if (jobType == JobType.Rock)
            {
                result += oppInvenCreatureData.jobType == jobType ? 0 : (oppInvenCreatureData.jobType == JobType.Paper ? 1 : -1);
            }
            else if (jobType == JobType.Scissors)
            {
                result += oppInvenCreatureData.jobType == jobType ? 0 : (oppInvenCreatureData.jobType == JobType.Rock ? 1 : -1);
            }
            else if (jobType == JobType.Paper)
            {
                result += oppInvenCreatureData.jobType == jobType ? 0 : (oppInvenCreatureData.jobType == JobType.Scissors ? 1 : -1);
            }
        }

        return result;
    }
}

/// <summary>
/// Eagerly created singleton that keeps the full history list plus per-category views rebuilt by
/// CategorizeDataByType.
/// </summary>
public class PVPBattleHistoryManager
{
    public static PVPBattleHistoryManager instance { get { return _instance; } }
    private static readonly PVPBattleHistoryManager _instance = new PVPBattleHistoryManager();

    private PVPBattleHistoryManager()
    {
        // One list per category slot; the four slots are indexed by casting PVPBattleType values,
        // so those casts must stay within 0 to 3.
        for (int i = 0; i < _battleHistoriesPerType.Length; ++i)
        {
            _battleHistoriesPerType[i] = new List<PVPBattleHistoryInfo>();
        }
    }

    /// <summary>
    /// Empties both the master list and every category list but keeps the list objects, so
    /// index-based lookups simply find nothing.
    /// </summary>
    public void Clear()
    {
        _battleHistories.Clear();

        foreach (List<PVPBattleHistoryInfo> list in _battleHistoriesPerType)
        {
            list.Clear();
        }
    }

    public void AddBattleHistoryInfo(PVPBattleHistoryInfo battleHistoryInfo)
    {
        // Null entries are dropped. Duplicates are not checked, and the list is not re-sorted, so
        // call Sort after adding.
        if (battleHistoryInfo == null)
            return;

        _battleHistories.Add(battleHistoryInfo);
    }

    public int GetCount()
    {
        return _battleHistories.Count;
    }

    public PVPBattleHistoryInfo GetBattleHistoryInfoAt(int index)
    {
        // Out-of-range indexes give null instead of throwing.
        if (index < 0 || index >= _battleHistories.Count)
            return null;

        return _battleHistories[index];
    }

    //- 내가 공격 당한 횟수
    public int GetDefenseCountAfterSpecificTime(DateTime time)
    {
        // Counts defensive battles strictly newer than time. Because the list is newest-first, the
        // loop stops at the first entry that is not newer. With entries at 10:05 (defense), 10:03
        // (offense) and 9:59 (defense), and time 10:00, the result is 1.
        int count = 0;
        foreach (PVPBattleHistoryInfo iter in _battleHistories)
        {
            if (DateTime.Compare(iter.battleTime, time) > 0)
            {
                if (!iter.isOffense)
                    ++count;
            }
            else
            {
                break;
            }
        }

        return count;
    }

    public bool IsRevengeableBattleHistoryInfo(PVPBattleHistoryInfo battleHistoryInfo)
    {
        // Only a defense the player lost that was not itself a revenge can be revenged; the
        // argument must not be null.
        if (battleHistoryInfo.isOffense || battleHistoryInfo.isRevenge || battleHistoryInfo.isWin)
            return false;

        // Newer battles against the same opponent decide the result. A later revenge attack by the
        // player, or a later non-revenge defense the player lost, makes this entry no longer
        // revengeable. Scanning stops at entries that are not newer, which depends on the list
        // being sorted.
        foreach (PVPBattleHistoryInfo iter in _battleHistories)
        {
            if (DateTime.Compare(iter.battleTime, battleHistoryInfo.battleTime) > 0)
            {
                if (iter.oppUserId == battleHistoryInfo.oppUserId)
                {
                    if ((iter.isOffense && iter.isRevenge) || 
                        (!iter.isOffense && !iter.isRevenge && !iter.isWin))
                    {
                        return false;
                    }
                }
            }
            else
            {
                break;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Sorts descending by battleTime so index 0 is the newest battle; List.Sort is not stable, so
    /// entries with equal times may swap.
    /// </summary>
    public void Sort()
    {
        _battleHistories.Sort(delegate(PVPBattleHistoryInfo e1, PVPBattleHistoryInfo e2)
        {
            return DateTime.Compare(e2.battleTime, e1.battleTime);
        });
    }

    //- 카테고리별 데이터 분류
    public void CategorizeDataByType(int curSeason)
    {
        //Clear all before add
        foreach (List<PVPBattleHistoryInfo> iter in _battleHistoriesPerType)
        {
            // Lists are emptied first so repeated calls do not add the same entry twice.
            iter.Clear();
        }
        
        // Every offense goes to OffenseAll and every defense to DefenseAll. Only current-season
        // revenge attacks go to OffenseRevenge, and only current-season defenses that were
        // revenges or are still revengeable go to DefenseRevenge. Entries keep the master list's
        // order, so sort first.
        foreach (PVPBattleHistoryInfo iter in _battleHistories)
        {
            if (iter.isOffense)
            {
                _battleHistoriesPerType[(int)PVPBattleType.OffenseAll].Add(iter);

                if (iter.season == curSeason && iter.isRevenge)
                {
                    _battleHistoriesPerType[(int)PVPBattleType.OffenseRevenge].Add(iter);
                }
            }
            else
            {
                _battleHistoriesPerType[(int)PVPBattleType.DefenseAll].Add(iter);

                if (iter.season == curSeason)
                {
                    if (iter.isRevenge || IsRevengeableBattleHistoryInfo(iter))
                    {
                        _battleHistoriesPerType[(int)PVPBattleType.DefenseRevenge].Add(iter);
                    }
                }
            }
        }
    }

    /// <summary>
    /// type is cast directly to an array index with no check, so it must map to one of the four
    /// slots.
    /// </summary>
    public int GetCount(PVPBattleType type)
    {
        return _battleHistoriesPerType[(int)type].Count;
    }

    public PVPBattleHistoryInfo GetBattleHistoryInfoAt(PVPBattleType type, int index)
    {
        // Out-of-range indexes in the chosen category give null.
        if (index < 0 || index >= _battleHistoriesPerType[(int)type].Count)
            return null;

        return _battleHistoriesPerType[(int)type][index];
    }

    /// <summary>
    /// Master list of all battle entries, expected newest-first after Sort.
    /// </summary>
    private List<PVPBattleHistoryInfo> _battleHistories = new List<PVPBattleHistoryInfo>();
    private List<PVPBattleHistoryInfo>[] _battleHistoriesPerType = new List<PVPBattleHistoryInfo>[4];
}

/// <summary>
/// Wraps the player's season rank record and derives rates and counts from it. SetData keeps the
/// given reference, so the Update methods change the caller's Data object too.
/// </summary>
public class PVPRankInfo
{
    private Data _internalData = new Data();

    public PVPRankInfo()
    {
    }

    public Data internalData { get { return _internalData; } }

    public int season { get { return _internalData.season; } }
    public int rank { get { return _internalData.rank; }}
    /// <summary>
    /// Rank divided by ranked user count: rank 50 of 1000 gives 0.05. With no ranked users the
    /// result is 0 instead of a division by zero.
    /// </summary>
    public float rankRate { get { return (_internalData.totalRankUser == 0) ? 0.0f : (float)_internalData.rank / (float)_internalData.totalRankUser; } }

    /// <summary>
    /// Before any battle is played, 1000 is reported whatever the stored value is.
    /// </summary>
    public int honourPoint { get { return (_internalData.totalBattleCount == 0) ? 1000 : _internalData.honourPoint; } }
    public int totalBattleCount { get { return _internalData.totalBattleCount; } }
    public int winBattleCount { get { return _internalData.winBattleCount; } }
    /// <summary>
    /// Every battle that is not a win counts as a loss: 10 played with 7 won gives 3.
    /// </summary>
    public int loseBattleCount { get { return _internalData.totalBattleCount - _internalData.winBattleCount; } }
    /// <summary>
    /// Wins over total battles, for example 7 of 10 gives 0.7; with no battles it is 0.
    /// </summary>
    public float winBattleRate { get { return (_internalData.totalBattleCount == 0) ? 0.0f : (float)_internalData.winBattleCount / (float)_internalData.totalBattleCount; } }

    public int offenseBattleCount { get { return _internalData.offenseBattleCount; } }
    /// <summary>
    /// Defense count is derived as total battles minus offense battles, not stored.
    /// </summary>
    public int defenseBattleCount { get { return _internalData.totalBattleCount - _internalData.offenseBattleCount; } }

    public int grade { get { return _internalData.grade; } }

    public bool hasSeasonReward { get { return _internalData.hasSeasonReward; } }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    public void UpdateSeasonData(int season)
    {
        _internalData.season = season;
    }

    public void UpdateOffenseBattleCount(int _offenseBattleCount)
    {
        _internalData.offenseBattleCount = _offenseBattleCount;
    }

    public void UpdateHasSeasonReward(bool _hasSeasonReward)
    {
        _internalData.hasSeasonReward = _hasSeasonReward;
    }

    public class Data
    {
        public int			    season;
        public int			    rank;
        public int			    totalRankUser;

        public int			    honourPoint;

        public int			    totalBattleCount;
        public int			    winBattleCount;
        public int			    offenseBattleCount;

        public int			    grade;
        public bool		        hasSeasonReward;
    }
}

/// <summary>
/// Tracks PVP stamina and when the next server refresh is due. syncTimeWithServer records when the
/// value was last synced in GameRule.totalSecond terms, and remainTimeForUpdate is the countdown
/// from that moment.
/// </summary>
public class PVPStaminaInfo
{
    private Data _internalData = new Data();

    public PVPStaminaInfo()
    {
    }

    public Data internalData { get { return _internalData; } }
    public int curValue { get { return _internalData.curValue; } }
    public int maxValue { get { return _internalData.maxValue; } }
    public double remainTimeForUpdate { get { return _internalData.remainTimeForUpdate; } }
    public double syncTimeWithServer { get { return _internalData.syncTimeWithServer; } }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    /// <summary>
    /// Sets the value directly with no clamp to maxValue and without touching the refresh timer.
    /// </summary>
    public void SetCurValue(int curValue)
    {
        _internalData.curValue = curValue;
    }

    public bool IsEnough(int cost)
    {
        // A cost of 0 or below always passes, and an exact match is enough.
        return _internalData.curValue >= cost;
    }

    public void ChargeToMax()
    {
        // Only raises the value, so a value already above max is kept. Either way the countdown is
        // cleared and the sync stamp moved to now.
        if(_internalData.curValue < _internalData.maxValue)
        {
            _internalData.curValue = _internalData.maxValue;
        }
        _internalData.remainTimeForUpdate = 0.0;
        _internalData.syncTimeWithServer = GameRule.totalSecond;
    }

    /// <summary>
    /// Seconds left until the next refresh, clamped at 0. Synced at 100 with 300 remaining and now
    /// at 250 gives 150. It is 0 when full or not yet synced.
    /// </summary>
    public float GetUpdateRemainTime()
    {
        if (_internalData.syncTimeWithServer >= 0.0 && _internalData.curValue < _internalData.maxValue)
        {
            double targetTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            double remainTime = targetTime - GameRule.totalSecond;

            return Mathf.Max(0f, Convert.ToSingle(remainTime));
        }

        return 0.0f;
    }

    public bool IsRequireSyncWithServer()
    {
        // A negative stamp means no sync has happened since the Data object was created.
        if (_internalData.syncTimeWithServer < 0.0)
        {
            /* 로그인 직후 */
            return true;
        }

        // Only a below-max value whose refresh deadline has strictly passed needs a new sync; a
        // full value never does, even after the deadline.
        if (_internalData.curValue < _internalData.maxValue)
        {
            double targetTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            if (GameRule.totalSecond > targetTime)
            {
                return true;
            }
        }

        return false;
    }

    public class Data
    {
        public int			curValue;
        public int			maxValue;

        public double		remainTimeForUpdate;
        /// <summary>
        /// -1 is the not-yet-synced marker checked by IsRequireSyncWithServer and
        /// GetUpdateRemainTime.
        /// </summary>
        public double		syncTimeWithServer = -1.0;
    }
}

/// <summary>
/// Tracks the count of matchmaking resets with the same refresh timing as PVPStaminaInfo, plus
/// charging to a chosen value.
/// </summary>
public class PVPResetMatchingInfo
{
    private Data _internalData = new Data();

    public PVPResetMatchingInfo()
    {
    }

    public Data internalData { get { return _internalData; } }
    public int curValue { get { return _internalData.curValue; } }
    public int maxValue { get { return _internalData.maxValue; } }
    public double remainTimeForUpdate { get { return _internalData.remainTimeForUpdate; } }
    public double syncTimeWithServer { get { return _internalData.syncTimeWithServer; } }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    public void SetCurValue(int curValue)
    {
        _internalData.curValue = curValue;
    }

    /// <summary>
    /// Passes when the current count covers the cost; a cost of 0 or below always passes.
    /// </summary>
    public bool IsEnough(int cost)
    {
        return _internalData.curValue >= cost;
    }

    public void ChargeToMax()
    {
        if (_internalData.curValue < _internalData.maxValue)
        {
            _internalData.curValue = _internalData.maxValue;
        }
        _internalData.remainTimeForUpdate = 0.0;
        _internalData.syncTimeWithServer = GameRule.totalSecond;
    }

    /// <summary>
    /// Raises the count to at least value, which may go past maxValue. Like ChargeToMax, it also
    /// clears the countdown and moves the sync stamp to now.
    /// </summary>
    public void ChargeToValue(int value)
    {
        if (_internalData.curValue < value)
        {
            _internalData.curValue = value;
        }
        _internalData.remainTimeForUpdate = 0.0;
        _internalData.syncTimeWithServer = GameRule.totalSecond;
    }

    public float GetUpdateRemainTime()
    {
        // Uses the same deadline as stamina: sync stamp plus remaining time, minus now, clamped at
        // 0.
        if (_internalData.syncTimeWithServer >= 0.0 && _internalData.curValue < _internalData.maxValue)
        {
            double targetTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            double remainTime = targetTime - GameRule.totalSecond;

            return Mathf.Max(0f, Convert.ToSingle(remainTime));
        }

        return 0.0f;
    }

    public bool IsRequireSyncWithServer()
    {
        // Needs a sync before the first one has been recorded, or once a below-max count has
        // passed its deadline.
        if (_internalData.syncTimeWithServer < 0.0)
        {
            /* 로그인 직후 */
            return true;
        }

        if (_internalData.curValue < _internalData.maxValue)
        {
            double targetTime = _internalData.remainTimeForUpdate + _internalData.syncTimeWithServer;
            if (GameRule.totalSecond > targetTime)
            {
                return true;
            }
        }

        return false;
    }

    public class Data
    {
        public int curValue;
        public int maxValue;

        public double remainTimeForUpdate;
        /// <summary>
        /// -1 marks that no server sync has been recorded yet.
        /// </summary>
        public double syncTimeWithServer = -1.0;
    }
}


/// <summary>
/// Holds a season reward result. Here rankRate is stored as given, not worked out from rank the way
/// PVPRankInfo does it.
/// </summary>
public class PVPRewardInfo
{
    private Data _internalData = new Data();

    public PVPRewardInfo()
    {
    }

    public Data internalData { get { return _internalData; } }
    public int rank { get { return _internalData.rank; } }
    public float rankRate { get { return _internalData.rankRate; } }
    public int totalBattleCount { get { return _internalData.totalBattleCount; } }
    public int grade { get { return _internalData.grade; } }

    public void SetData(Data data)
    {
        _internalData = data;
    }

    public class Data
    {
        public int		    rank;
        public float	    rankRate;
        public int			totalBattleCount;
        public int			grade;
    }
}


/// <summary>
/// Single PVP team of four creature IDs; all lookups go through the played team index, which is
/// always 0 here.
/// </summary>
public class PVPTeamManager : TeamManager
{
    public PVPTeamManager()
    {
        Init();
    }

    public override int playedTeamIndex
    {
        get
        {
            return _playedTeamIndex;
        }
        set
        {
            // Clamped into 0 to maxTeamCount - 1, so with one team any value becomes 0.
            _playedTeamIndex = UtilFunc.MinMax(0, value, maxTeamCount - 1);
        }
    }

    public virtual bool isValidTeamComposition 
    {
        get
        {
            // Valid only when all four slots hold valid creature IDs; a partly filled team is
            // rejected.
            return GetMemberCount() == maxTeamMemberCount;
        }
    }

    protected virtual void Init()
    {
        // members and myMembers point to the same array, so slot writes through either one are
        // seen by both.
        maxTeamCount = 1;
        maxTeamMemberCount = 4;
        myMembers = new long[maxTeamMemberCount];
        members = myMembers;
        Clear();
    }

    public override void SetMemebersAsync(long[] newMembers, int attackTeamIndex = -1)
    {
        // Copies only the first members.Length IDs, so newMembers must have at least that many.
        long[] tempNewMembers = new long[members.Length];
        for (int i = 0; i < members.Length; ++i)
        {
            tempNewMembers[i] = newMembers[i];
        }

        float combatPower = 0.0f;
        // Slots with invalid IDs or IDs missing from the inventory add nothing to the combat power
        // sent with the request.
        for (int i = 0; i < tempNewMembers.Length; ++i)
        {
            if (Global.IsInvalidValue(tempNewMembers[i]))
                continue;

            InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(tempNewMembers[i]);
            if (inventoryCreatureData != null)
                combatPower += GameRule.GetCombatPower(inventoryCreatureData);
        }

        // This method only sends the team and its combat power to the server and does not write
        // members here.
        NetworkManager.instance.SendReqRegisterPVP(tempNewMembers, combatPower);
    }

    public int GetMemberCount()
    {
        int count = 0;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            // Flat slot index; with team 0 and four members the slots are 0 to 3.
            int index = playedTeamIndex * maxTeamMemberCount + i;
            if (Global.IsValidValue(members[index]))
            {
                ++count;
            }
        }

        return count;
    }

    public InventoryCreatureData GetCreatureDataAt(int memberIndex)
    {
        // Returns null for an empty slot or for an ID that is no longer in the inventory.
        long creatureID = GetMember(playedTeamIndex, memberIndex);
        if (Global.IsInvalidValue(creatureID))
            return null;

        return InventoryCreatureManager.instance.GetItem(creatureID);
    }

    public List<InventoryCreatureData> GetAllCreatureDatas()
    {
        // Collects the creatures in slot order, skipping empty or missing slots, so the list can
        // be shorter than four.
        List<InventoryCreatureData> list = new List<InventoryCreatureData>();
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null)
                list.Add(inventoryCreatureData);
        }

        return list;
    }

    public int GetTeamCP()
    {
        // Sums GameRule combat power over filled slots only; an empty team gives 0.
        int cp = 0;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if(inventoryCreatureData != null)
            {
                cp += GameRule.GetCombatPower(inventoryCreatureData);
            }
        }
        return cp;
    }

    public float GetTeamHP()
    {
        // Uses the full max HP calculation for owned creatures, unlike the base-at-level sums
        // below.
        float attr = 0f;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null)
            {
                attr += StatContainer.CalculateMaxHp(inventoryCreatureData);
            }
        }

        return attr;
    }

    public float GetTeamAP()
    {
        // Full AP over filled slots, the counterpart of GetTeamHP.
        float attr = 0f;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null)
            {
                attr += StatContainer.CalculateAP(inventoryCreatureData);
            }
        }

        return attr;
    }

	/// <summary>
	/// Base HP at level, the same measure used for opponent snapshots, so the two teams can be
	/// compared on equal terms.
	/// </summary>
	public float GetSimplicityTeamHP()
    {
        float attr = 0f;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null)
            {
                attr += StatContainer.GetBaseMaxHPAtLevel(inventoryCreatureData);
            }
        }

        return attr;
    }

    /// <summary>
    /// Base AP at level, matching GetOppnentSimplicityTeamAP for side-by-side comparison.
    /// </summary>
    public float GetSimplicityTeamAP()
    {
        float attr = 0f;
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null)
            {
                attr += StatContainer.GetBaseAPAtLevel(inventoryCreatureData);
            }
        }

        return attr;
    }
	
    public bool HasMemberOfJobType(JobType jobType)
    {
        // Returns at the first filled slot with the job; empty or missing slots are skipped.
        for (int i = 0; i < maxTeamMemberCount; ++i)
        {
            InventoryCreatureData inventoryCreatureData = GetCreatureDataAt(i);
            if (inventoryCreatureData != null && inventoryCreatureData.jobType == jobType)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the base class holds visit cache data for this user by testing GetVisitCache
    /// for null.
    /// </summary>
    public bool IsExistVisitCacheData(long userId) 
    {
        return GetVisitCache(userId) != null;
    }
}
