/*
 * Data classes for guild and guild raid messages, with a few helpers that turn server data into
 * client objects. GuildRaidRewardInfo has a copy constructor that rebuilds its nested item, gacha
 * and rank objects. GuildRaidHiredSoldierInfo maps a weekday to one of seven mercenary fields. The
 * two raid rank classes fix their identity field at construction and let Update refresh the rest
 * or UpdateRankOnly change only the rank. GuildRaidGuildMemberRankInfo also builds a creature for
 * display, with costume and soul gears, from the member's hired soldier.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// Rewards from a guild raid, together with the guild's daily and weekly rank.
/// </summary>
public class GuildRaidRewardInfo
{
    public ItemInfo items;
    public GuildMyRank daily_rank;
    public GuildMyRank weekly_rank;
    public string reward_id;
    public List<GachaInfo> gacha;
    public int gold;
    public int manastone;    
    public int score;

    public GuildRaidRewardInfo() { }
    /// <summary>
    /// Builds new nested item, gacha and rank objects, so later edits to those objects on the copy
    /// do not reach the source. A null nested field stays null. Only the listed fields are copied,
    /// so a field added to ItemInfo, GachaInfo or GuildMyRank has to be added here as well. A null
    /// info throws.
    /// </summary>
    public GuildRaidRewardInfo(GuildRaidRewardInfo info)
    {
        if (info.items != null)
        {
            items = new ItemInfo();
            items.item_code = info.items.item_code;
            items.item_count = info.items.item_count;
            items.item_idx = info.items.item_idx;
        }

        if (info.gacha != null)
        {
            gacha = new List<GachaInfo>();
            foreach (var var in info.gacha)
            {
                GachaInfo newInfo = new GachaInfo();
                newInfo.gacha_code = var.gacha_code;
                newInfo.gacha_count = var.gacha_count;
                gacha.Add(newInfo);
            }
        }

        this.gold = info.gold;
        this.manastone = info.manastone;        
        this.reward_id = info.reward_id;
        this.score = info.score;

        if (info.daily_rank != null)
        {
            this.daily_rank = new GuildMyRank();
            this.daily_rank.guild_all = info.daily_rank.guild_all;
            this.daily_rank.guild_rank = info.daily_rank.guild_rank;
            this.daily_rank.guild_score = info.daily_rank.guild_score;
        }
        if (info.weekly_rank != null)
        {
            this.weekly_rank = new GuildMyRank();
            this.weekly_rank.guild_all = info.weekly_rank.guild_all;
            this.weekly_rank.guild_rank = info.weekly_rank.guild_rank;
            this.weekly_rank.guild_score = info.weekly_rank.guild_score;
        }
    }
}

/// <summary>
/// Groups the per-lord, daily and guild reward sets with a day count.
/// </summary>
public class GuildRaidRewardInfoAll
{
    public int day_count;
    public GuildRaidRewardInfo reward_lord;
    public GuildRaidRewardInfo reward_daily;
    public GuildRaidRewardInfo reward_guild;
}

#region Guild Raid Definitions
/// <summary>
/// One hired mercenary instance ID per weekday, each in its own field, plus update_date.
/// </summary>
public class GuildRaidHiredSoldierInfo
{
    public long mon_crs_idx; // 周一
    public long tue_crs_idx; // 周二
    public long wed_crs_idx; // 周三
    public long thu_crs_idx; // 周四
    public long fri_crs_idx; // 周五
    public long sat_crs_idx; // 周六
    public long sun_crs_idx; // 周日
    public string update_date;

    /// <summary>
    /// DayOfWeek names only these seven days, so -1 is returned only for a value cast from outside
    /// that range.
    /// </summary>
    public long GetGuildRaidMercenaryIDAtDay(DayOfWeek day)
    {
        switch (day)
        {
        case DayOfWeek.Monday:
            return mon_crs_idx;
        case DayOfWeek.Tuesday:
            return tue_crs_idx;
        case DayOfWeek.Wednesday:
            return wed_crs_idx;
        case DayOfWeek.Thursday:
            return thu_crs_idx;
        case DayOfWeek.Friday:
            return fri_crs_idx;
        case DayOfWeek.Saturday:
            return sat_crs_idx;
        case DayOfWeek.Sunday:
            return sun_crs_idx;
        }
        return -1L;
    }

    /// <summary>
    /// A day value outside the seven named days changes no field.
    /// </summary>
    public void SetGuildRaidMercenaryIDAtDay(DayOfWeek day, long instanceId)
    {
        switch (day)
        {
        case DayOfWeek.Monday:
            mon_crs_idx = instanceId;
            break;
        case DayOfWeek.Tuesday:
            tue_crs_idx = instanceId;
            break;
        case DayOfWeek.Wednesday:
            wed_crs_idx = instanceId;
            break;
        case DayOfWeek.Thursday:
            thu_crs_idx = instanceId;
            break;
        case DayOfWeek.Friday:
            fri_crs_idx = instanceId;
            break;
        case DayOfWeek.Saturday:
            sat_crs_idx = instanceId;
            break;
        case DayOfWeek.Sunday:
            sun_crs_idx = instanceId;
            break;
        }
    }
}

/// <summary>
/// Raid rank entry for one guild member, carrying a creature built from the member's hired soldier.
/// </summary>
public class GuildRaidGuildMemberRankInfo : GuildRankMyInfo
{
    protected InventoryCreatureData _firstCreatureData;

    public InventoryCreatureData firstCreatureData { get { return _firstCreatureData; } }

    /// <summary>
    /// friend_idx is set only here, so Update can refresh the entry without changing which member
    /// it is.
    /// </summary>
    public GuildRaidGuildMemberRankInfo(GuildRaidMemberRankingList rawRankInfo)
    {
        this.friend_idx = rawRankInfo.friend_idx;
        Update(rawRankInfo);
    }

    /// <summary>
    /// Replaces nickname, level, rank, score and creature. The creature is reset to null first, so
    /// a member with no hired soldier or an empty crs_code ends up with none.
    /// </summary>
    public void Update(GuildRaidMemberRankingList rawRankInfo)
    {
        this.friend_nick = rawRankInfo.friend_nick;
        this.lord_level = rawRankInfo.lord_level;

        this._firstCreatureData = null;

        if (rawRankInfo.hired_soldier != null && !string.IsNullOrEmpty(rawRankInfo.hired_soldier.crs_code))
        {
            CreatureInfo creatureInfo = new CreatureInfo();

            // Each Update gives the creature a new instance ID generated by GameRule.
            creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
            creatureInfo.crs_code = rawRankInfo.hired_soldier.crs_code;
            creatureInfo.crs_level = rawRankInfo.hired_soldier.crs_level;
            creatureInfo.experience = 0; // 대표몬스터일 경우 경험치는 사용안함
            creatureInfo.grade = rawRankInfo.hired_soldier.grade;
            creatureInfo.passive_level = 1;
            creatureInfo.mastery = 1f;
            // 대표몬스터는 '고용된 몬스터'이므로 주인이 훔칠수 없다.
            this._firstCreatureData = new InventoryCreatureData(creatureInfo, LordType.Rival);

            // A costume is attached only when Global.IsValidValue accepts its code, and it is
            // given a costume_idx of -1.
            if (Global.IsValidValue(rawRankInfo.hired_soldier.costume_code))
            {
                creatureInfo.crs_idx = rawRankInfo.hired_soldier.crs_idx;
                CostumeInfo costumeInfo = new CostumeInfo();
                costumeInfo.costume_code = rawRankInfo.hired_soldier.costume_code;
                costumeInfo.crs_idx = rawRankInfo.friend_idx;
                costumeInfo.costume_idx = -1;
                this._firstCreatureData.SetCostome(new InventoryCostumeData(costumeInfo), true);
            }

            // One soul gear per code, each with its own generated instance ID.
            if (rawRankInfo.hired_soldier.soulgear_codes != null)
            {
                for (int j = 0; j < rawRankInfo.hired_soldier.soulgear_codes.Count; j++)
                {
                    SoulGearInfo soulGearInfo = new SoulGearInfo();
                    soulGearInfo.sg_idx = GameRule.instance.GenerateInstanceID();
                    soulGearInfo.crs_idx = rawRankInfo.friend_idx;
                    soulGearInfo.sg_code = rawRankInfo.hired_soldier.soulgear_codes[j];
                    this._firstCreatureData.SetSoulGear(new InventorySoulGearData(soulGearInfo, false), false);
                }
            }
        }

        this.rank = rawRankInfo.rank;
        this.rank_score = rawRankInfo.rank_score;
    }

    /// <summary>
    /// Changes only the rank; nickname, score and creature stay as they are.
    /// </summary>
    public void UpdateRankOnly(int rank)
    {
        this.rank = rank;
    }
}

/// <summary>
/// Guild-level raid ranking entry built from a GuildRankInfo.
/// </summary>
public class GuildRaidGuildRankInfo : GuildRankInfo
{
    public GuildRaidGuildRankInfo() { }
    /// <summary>
    /// guild_idx is copied only here; Update refreshes every other shown field.
    /// </summary>
    public GuildRaidGuildRankInfo(GuildRankInfo info)
    {
        this.guild_idx = info.guild_idx;
        Update(info);
    }

    public void Update(GuildRankInfo info)
    {
        this.guild_name = info.guild_name;
        this.guild_count = info.guild_count;
        this.guild_max_count = info.guild_max_count;
        this.guild_intro = info.guild_intro;
        this.guild_emblem_panel = info.guild_emblem_panel;
        this.guild_emblem_logo = info.guild_emblem_logo;
        // Negative scores are clamped, so -5 becomes 0, while 0 and positive scores pass through
        // unchanged.
        this.rank_score = (info.rank_score > 0 ? info.rank_score : 0);
        this.rank = info.rank;
    }

    public void UpdateRankOnly(int rank)
    {
        this.rank = rank;
    }
}
#endregion

/// <summary>
/// One guild history entry: the actor's nickname, an int action code and when it happened.
/// </summary>
public class GuildHistory
{
    public string nick_name;
    public int actions;
    public DateTime action_time;
}

/// <summary>
/// A guild member's level, dates, member type and the two hired soldier entries.
/// </summary>
public class GuildMember
{
    public long guild_lord_idx;
    public int lord_level;
    public DateTime reg_date;
    public DateTime last_play_date;
    public int member_type;    

    public string guild_member_nick;
    public string line;
    public HiredInfo hired_soldier;
    public HiredInfo hired_guild_soldier;

    public bool is_attendace;
}

// 길드출석
public class AttendanceGuildInfo
{
    /// <summary>
    /// Per-entry attendance data; each reward_* field holds one kind of reward.
    /// </summary>
    public int idx;
    public int attend_count;
    public int attend_date;
    public int reward_gold;
    public int reward_jewelry;
    public int reward_manastone;
    public string reward_gene;
    public int reward_count;
    public string reward_monster;
    public int reward_mon_level;
    public int reward_friendship;
    public string reward_equip;
    public string reward_item;
    public int reward_item_count;
    public string reward_capsule;
    public int reward_stamina;
}
