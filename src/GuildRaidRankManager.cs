/*
 * Stores guild raid rankings as a singleton: one list of guild member entries and, for each
 * GuildRaidGuildRankType, a current list and a last list of guild entries. The Add methods append
 * received entries. The SortAndSCR methods then order each list by score, highest first, and
 * assign ranks in which tied scores share a rank. Lookups go either by ID or by list position.
 */
using System.Collections.Generic;

public class GuildRaidRankManager
{
    GuildRaidRankManager()
    {
        // Every slot of both arrays gets an empty list here, so later code can use the lists
        // without null checks.
        for (int i = 0; i < guildRankList.Length; i++)
        {
            guildRankList[i] = new List<GuildRaidGuildRankInfo>();
        }

        for (int i = 0; i < lastGuildRankList.Length; i++)
        {
            lastGuildRankList[i] = new List<GuildRaidGuildRankInfo>();
        }
    }
    private static readonly GuildRaidRankManager _instance = new GuildRaidRankManager();

    List<GuildRaidGuildMemberRankInfo> guildmemberRankList = new List<GuildRaidGuildMemberRankInfo>();
    List<GuildRaidGuildRankInfo>[] guildRankList = new List<GuildRaidGuildRankInfo>[(int)GuildRaidGuildRankType.Count];
    List<GuildRaidGuildRankInfo>[] lastGuildRankList = new List<GuildRaidGuildRankInfo>[(int)GuildRaidGuildRankType.Count];

    /// <summary>
    /// Same value as guildMemberRankCount: the number of stored member entries.
    /// </summary>
    public int myGuildAttendence
    {
        get { return guildmemberRankList.Count; }
    }

    public int guildMemberRankCount
    {
        get { return guildmemberRankList.Count; }
    }

    public int todayGuildRankListCount
    {
        get { return guildRankList[(int)GuildRaidGuildRankType.OneDay].Count; }
    }

    public int weekGuildRankListCount
    {
        get { return guildRankList[(int)GuildRaidGuildRankType.OneWeek].Count; }
    }

    public static GuildRaidRankManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Empties both sets of guild lists; the member list is not touched.
    /// </summary>
    public void Clear()
    {
        foreach (List<GuildRaidGuildRankInfo> createUserInfomation in guildRankList)
        {
            createUserInfomation.Clear();
        }

        foreach (List<GuildRaidGuildRankInfo> createUserInfomation in lastGuildRankList)
        {
            createUserInfomation.Clear();
        }
    }

    public void Clear(GuildRaidGuildRankType rankType)
    {
        guildRankList[(int)rankType].Clear();
    }

    public void AddGuildMemberRankInfo(GuildRaidGuildMemberRankInfo memberRankInfo)
    {
        if (memberRankInfo == null) return;

        // A member whose friend_idx is already present is not added again; guild entries added
        // below have no such check.
        if (GetGuildMemberRankInfo(memberRankInfo.friend_idx) == null)
        {
            guildmemberRankList.Add(memberRankInfo);
        }
    }

    public void AddGuildRankInfo(GuildRaidGuildRankType rankType, GuildRaidGuildRankInfo rankInfo)
    {
        if (rankInfo == null) return;

        guildRankList[(int)rankType].Add(rankInfo);
    }

    public void AddLastGuildRankInfo(GuildRaidGuildRankType rankType, GuildRaidGuildRankInfo rankInfo)
    {
        if (rankInfo == null) return;

        lastGuildRankList[(int)rankType].Add(rankInfo);
    }

    /// <summary>
    /// An int argument binds to the index overload below, so the ID must be passed as a long to
    /// search by ID. Invalid IDs return null without a search.
    /// </summary>
    public GuildRaidGuildMemberRankInfo GetGuildMemberRankInfo(long memberID)
    {
        if (Global.IsInvalidValue(memberID)) return null;

        GuildRaidGuildMemberRankInfo guildMemberInfo = guildmemberRankList.Find(
            delegate(GuildRaidGuildMemberRankInfo e)
            {
                return e.friend_idx == memberID;
            }
        );

        return guildMemberInfo;
    }

    public GuildRaidGuildMemberRankInfo GetGuildMemberRankInfo(int index)
    {
        // Returns null when the index is at or past the end of the list.
        if (guildmemberRankList.Count <= index) return null;
        return guildmemberRankList[index];
    }

    public GuildRaidGuildRankInfo GetGuildRankInfo(GuildRaidGuildRankType rankType, long guildID)
    {
        if (Global.IsInvalidValue(guildID)) return null;

        GuildRaidGuildRankInfo guildMemberInfo = guildRankList[(int)rankType].Find(
            delegate(GuildRaidGuildRankInfo e)
            {
                return e.guild_idx == guildID;
            }
        );

        return guildMemberInfo;
    }

    public GuildRaidGuildRankInfo GetGuildRankInfo(GuildRaidGuildRankType rankType, int index)
    {
        // Returns null for a rank type beyond the array or an index at or past the end of that
        // list.
        if (guildRankList.Length <= (int)rankType) return null;
        if (guildRankList[(int)rankType].Count <= index) return null;

        return guildRankList[(int)rankType][index];
    }

    public GuildRaidGuildRankInfo GetLastGuildRankInfo(GuildRaidGuildRankType rankType, long guildID)
    {
        if (Global.IsInvalidValue(guildID)) return null;

        GuildRaidGuildRankInfo guildMemberInfo = lastGuildRankList[(int)rankType].Find(
            delegate(GuildRaidGuildRankInfo e)
            {
                return e.guild_idx == guildID;
            }
        );

        return guildMemberInfo;
    }

    public GuildRaidGuildRankInfo GetLastGuildRankInfo(GuildRaidGuildRankType rankType, int index)
    {
        if (lastGuildRankList.Length <= (int)rankType) return null;
        if (lastGuildRankList[(int)rankType].Count <= index) return null;

        return lastGuildRankList[(int)rankType][index];
    }

    public int GetRankingCount(GuildRaidGuildRankType rankType)
    {
        // -1 marks a rank type out of range, which is distinct from the 0 of an empty list.
        if (guildRankList == null || (guildRankList.Length <= (int)rankType)) return -1;

        return guildRankList[(int)rankType].Count;
    }

    public void SortAndSCRMemberRank()
    {
        guildmemberRankList.Sort(
            delegate(GuildRaidGuildMemberRankInfo e1, GuildRaidGuildMemberRankInfo e2)
            {
                // A higher rank_score sorts first, and equal scores fall back to ascending
                // friend_idx, so the order is repeatable.
                int result = (e1.rank_score == e2.rank_score) ? 0 : (e1.rank_score > e2.rank_score) ? -1 : 1;
                if (result == 0)
                {
                    result = e1.friend_idx.CompareTo(e2.friend_idx);
                }
                return result;
            }
        );

        bool bLastMaxRank = false;
        // Tied scores share a rank: scores 100, 80, 80, 50 give ranks 1, 2, 2, 4, because a tie
        // copies the previous rank and any other entry takes its position plus one.
        if (guildmemberRankList.Count > 0) guildmemberRankList[0].UpdateRankOnly(1);
        for (int i = 1; i < guildmemberRankList.Count; ++i)
        {
            if (guildmemberRankList[i].rank_score == guildmemberRankList[i - 1].rank_score)
            {
                guildmemberRankList[i].UpdateRankOnly(guildmemberRankList[i - 1].rank);
                if (i == (guildmemberRankList.Count -1))
                {
                    bLastMaxRank = true;
                }
            }
            else
            {
                guildmemberRankList[i].UpdateRankOnly(i + 1);
            }
        }
        
        // When the last entry ties its predecessor, it keeps the shared rank. Otherwise it is set
        // to the list count, for example 4 for the fourth entry.
        if (bLastMaxRank == false && guildmemberRankList.Count > 0)
        {
            guildmemberRankList[guildmemberRankList.Count - 1].UpdateRankOnly(guildmemberRankList.Count);
        }
    }

    public void SortAndSCRGuildRank(GuildRaidGuildRankType rankType)
    {
        List<GuildRaidGuildRankInfo> rankList = guildRankList[(int)rankType];
        rankList.Sort(
            delegate(GuildRaidGuildRankInfo e1, GuildRaidGuildRankInfo e2)
            {
                // Same ordering as the member list, with guild_idx breaking ties.
                int result = (e1.rank_score == e2.rank_score) ? 0 : (e1.rank_score > e2.rank_score) ? -1 : 1;
                if (result == 0)
                {
                    result = e1.guild_idx.CompareTo(e2.guild_idx);
                }
                return result;
            }
        );

        bool bLastMaxRank = false;
        if (rankList.Count > 0) rankList[0].UpdateRankOnly(1);
        for (int i = 1; i < rankList.Count; ++i)
        {
            if (rankList[i].rank_score == rankList[i - 1].rank_score)
            {
                rankList[i].UpdateRankOnly(rankList[i - 1].rank);
                if (i == (rankList.Count - 1))
                {
                    bLastMaxRank = true;
                }
            }
            else
            {
                rankList[i].UpdateRankOnly(i + 1);
            }
        }

        if (bLastMaxRank == false && rankList.Count > 0)
        {
            rankList[rankList.Count - 1].UpdateRankOnly(rankList.Count);
        }

        //어제 보여줌
        rankList = lastGuildRankList[(int)rankType];
        // The last lists are sorted the same way, but only tied entries are re-ranked, by copying
        // the previous rank. Every other entry keeps the rank it arrived with, and the first entry
        // is never changed.
        rankList.Sort(
            delegate(GuildRaidGuildRankInfo e1, GuildRaidGuildRankInfo e2)
            {
                int result = (e1.rank_score == e2.rank_score) ? 0 : (e1.rank_score > e2.rank_score) ? -1 : 1;
                if (result == 0)
                {
                    result = e1.guild_idx.CompareTo(e2.guild_idx);
                }
                return result;
            }
        );

        for (int i = 1; i < rankList.Count; ++i)
        {
            if (rankList[i].rank_score == rankList[i - 1].rank_score)
            {
                rankList[i].UpdateRankOnly(rankList[i - 1].rank);
            }
        }
    }
}
