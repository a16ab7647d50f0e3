/*
 * Data-only classes for lord-related messages, covering event coin table rows and balances,
 * connection info, lobby quest state and bingo rewards.
 */
using System;

#region Event Coin
public class SystemEventCoinEventTable
{
    public int idx; // table index
    public int event_code;
    public Int16 event_type;
    public Int16 event_use_type;
    public DateTime start_date;
    public DateTime end_date;
    public string coin_img;
    public string coocoo_img;
    public string[] event_title;
    public string[] coin_name;
}

public class SystemEventCoinRewardTable
{
    public int idx;
    public int event_code;
    public Int16 event_type;
    public string region_code;
    public string dungeon_code;
    public float reward_rate;
    public int reward_min;
    public int reward_max;
}

public class SystemEventCoinEquipSuccessProb
{
    public int idx;
    public int base_equip_enchant;
    public int event_code;
    public float[] event_prob;
    public int[] coin_cost;
}

public class EventCoin
{
    public int ecoin_count;
    /// <summary>
    /// ecoin_code starts at -1 and ecoin_count at 0 until a value is assigned.
    /// </summary>
    public int ecoin_code = -1;
}
#endregion

public class LordConnectionInfo
{
    public string uuid;
    public Int16 last_zone;
    public Int16 auth_type;
}

public class LobbyQuestInfo
{
    public int quest_code;
    public int quest_code_sub;
    public Int16 quest_state;
}

/// <summary>
/// Each field holds one kind of reward; the reference-type rewards stay null unless they are
/// filled.
/// </summary>
public class BingoReward
{
	public int reward_gold;
	public int reward_jewelry;
	public int reward_manastone;
    public int reward_friendship_point;
    public int reward_stamina;
    public int reward_coin;
    public CostumeInfo reward_costume;
	public CreatureInfo reward_creature;
	public EquipmentInfo reward_equipment;
	public MonsterInfo reward_monster;
	public ItemInfo reward_item;
	public GachaInfo reward_gacha;
    public GachaSetInfo reward_gacha_set;
    public GeneInfo reward_gene;
}
