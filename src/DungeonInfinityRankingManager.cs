/*
 * Keeps endless-dungeon ranking rows per level type in three lists inside one static instance.
 * DungeonInfinityRankInfo turns a raw server rank row into user info, and builds a local creature
 * with costume and soul gears for the hired soldier when one is sent. Lists are filled through
 * AddUserRankInfo, up to 200 rows each, and ordered by SortAndSCR.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DungeonInfinityRankInfo : GameUserInfo
{
    int _rank;
    DateTime _regTime;

    public DungeonInfinityRankInfo(InfinityRankInfo rawRankInfo)
    {
        _userId = rawRankInfo.friend_idx;
        Update(rawRankInfo);
    }

    public int rank
    {
        get { return _rank; }
    }

    public DateTime regTime
    {
        get { return _regTime; }
    }

    /// <summary>
    /// Overwrites every field from the row; _firstCreatureData is reset first so a row without a
    /// soldier clears one built earlier.
    /// </summary>
    public void Update(InfinityRankInfo rawRankInfo)
    {
        _nickName = rawRankInfo.friend_nick;
        _lordLevel = rawRankInfo.lord_level;
        _userId = rawRankInfo.friend_idx;
        _firstCreatureData = null;
        if (rawRankInfo.hired_soldier != null && !string.IsNullOrEmpty(rawRankInfo.hired_soldier.crs_code))
        {
            // fake creature info
            CreatureInfo creatureInfo = new CreatureInfo();
            // The row carries only codes, so the creature gets a locally generated instance id.
            creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
            creatureInfo.crs_code = rawRankInfo.hired_soldier.crs_code;
            creatureInfo.crs_level = rawRankInfo.hired_soldier.crs_level;
            creatureInfo.experience = 0;
            creatureInfo.grade = rawRankInfo.hired_soldier.grade;
            creatureInfo.passive_level = 1;
            creatureInfo.mastery = 1;
            _firstCreatureData = new InventoryCreatureData(creatureInfo, LordType.others);

            if (Global.IsValidValue(rawRankInfo.hired_soldier.costume_code))
            {
                // The generated creature id is written back into the raw row itself.
                rawRankInfo.hired_soldier.crs_idx = creatureInfo.crs_idx;
                // fake costume info
                CostumeInfo costumeInfo = new CostumeInfo();
                costumeInfo.costume_code = rawRankInfo.hired_soldier.costume_code;
                costumeInfo.crs_idx = rawRankInfo.friend_idx;
                costumeInfo.costume_idx = -1;
                _firstCreatureData.SetCostome(new InventoryCostumeData(costumeInfo), true);
            }

            if (rawRankInfo.hired_soldier.soulgear_codes != null)
            {
                // Each soul gear code becomes one gear with its own generated id.
                for (int i = 0; i < rawRankInfo.hired_soldier.soulgear_codes.Count; i++)
                {
                    // fake soul gear info
                    SoulGearInfo seData = new SoulGearInfo();
                    seData.sg_idx = GameRule.instance.GenerateInstanceID();
                    seData.crs_idx = rawRankInfo.friend_idx;
                    seData.sg_code = rawRankInfo.hired_soldier.soulgear_codes[i];
                    _firstCreatureData.SetSoulGear(new InventorySoulGearData(seData, false), false);
                }
            }
        }
        _rank = rawRankInfo.rank;
        _regTime = rawRankInfo.reg_date;
    }

    /// <summary>
    /// Changes the rank only and keeps every other field.
    /// </summary>
    public void UpdateRankOnly(int rank)
    {
        _rank = rank;
    }
}

public class DungeonInfinityRankingManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)levelType, so only level values 0 to 2 have a list.
    /// </summary>
    List<DungeonInfinityRankInfo>[] _userRanks = new List<DungeonInfinityRankInfo>[3];
    public long currentVisitLordID = -1;
    public int currentRegionID = -1;

    DungeonInfinityRankingManager()
    {
        for (int i = 0; i < _userRanks.Length; i++)
        {
            _userRanks[i] = new List<DungeonInfinityRankInfo>();
        }
    }

    /// <summary>
    /// Created with new as a static field, not added to a game object.
    /// </summary>
    private static readonly DungeonInfinityRankingManager _instance = new DungeonInfinityRankingManager();
    public static DungeonInfinityRankingManager instance
    {
        get { return _instance; }
    }

    public void Clear()
    {
        foreach (List<DungeonInfinityRankInfo> list in _userRanks)
        {
            list.Clear();
        }
    }

    public void Clear(DungeonInfinityLevelType levelType)
    {
        // Levels past the array are ignored.
        if (_userRanks.Length <= (int)levelType)
        {
            return;
        }

        _userRanks[(int)levelType].Clear();
    }

    public void AddUserRankInfo(DungeonInfinityLevelType levelType, DungeonInfinityRankInfo userRankInfo)
    {
        // Null rows are ignored, and once a level holds 200 rows further ones are dropped.
        if (userRankInfo == null)
        {
            return;
        }

        int count = _userRanks[(int)levelType].Count;
        if (count >= 200)
        {
            return;
        }

        _userRanks[(int)levelType].Add(userRankInfo);
    }

    public DungeonInfinityRankInfo GetUserRankInfo(DungeonInfinityLevelType levelType, long userId)
    {
        // Returns null when Global.IsInvalidValue rejects the id; otherwise it returns the first
        // row with that userId, or null.
        if (Global.IsInvalidValue((float)userId))
        {
            return null;
        }
        DungeonInfinityRankInfo finding = _userRanks[(int)levelType].Find(delegate(DungeonInfinityRankInfo e)
        {
            return e.userId == userId;
        });

        return finding;
    }

    public DungeonInfinityRankInfo GetUserRankInfoAt(DungeonInfinityLevelType levelType, int index)
    {
        if (index < 0 || index >= _userRanks[(int)levelType].Count)
        {
            return null;
        }
        return _userRanks[(int)levelType][index];
    }

    public int GetCount(DungeonInfinityLevelType levelType)
    {
        int type = (int)levelType;
        if ((type < 0) || (type >= _userRanks.Length))
        {
            return 0;
        }
        return _userRanks[type].Count;
    }

    /// <summary>
    /// Orders ascending by rank, e.g. 3, 1, 2 becomes 1, 2, 3; equal ranks compare as 0, so their
    /// relative order is not fixed.
    /// </summary>
    public void SortAndSCR(DungeonInfinityLevelType rankType)
    {
        List<DungeonInfinityRankInfo> rankings = _userRanks[(int)rankType];
        rankings.Sort(delegate(DungeonInfinityRankInfo e1, DungeonInfinityRankInfo e2)
        {
            int ret = ((e1.rank == e2.rank) ? 0 : ((e1.rank > e2.rank) ? 1 : -1));
            return ret;
        });
    }
}
