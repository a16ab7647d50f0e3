/*
 * Response payloads for server commands, held as plain fields. Every class derives from
 * ResultPacket, which adds ERROR and msg to PacketCmd. ERROR starts as ERROR_MISSING_ERROR_CODE,
 * so a response whose data never sets it reads as that code rather than OK. Some classes take
 * another result as their base to inherit its fields: equip_books comes from
 * Result_GET_EQUIP_BOOK, the login fields from Result_LOGIN, and mail reading builds on
 * Result_SHOP_BUY. Many classes instead repeat the daily_achieve, daily_achieve_code and
 * permanent_achieve_arr group field by field.
 */
using System;
using System.Collections.Generic;

public class ResultPacket : PacketCmd
{
	public ErrorCodes ERROR = ErrorCodes.ERROR_MISSING_ERROR_CODE;
	public string					msg;
}

/// <summary>
/// Base for Result_RECV_REWARD_SUB_STORY, Result_SMELT_EQUIPMENT and Result_CLEAR_TUTORIAL, each of
/// which therefore also carries equip_books.
/// </summary>
public class Result_GET_EQUIP_BOOK : ResultPacket
{
	public List<EquipBook> equip_books;
}

public class Result_LOGIN : ResultPacket
{
	public long lord_idx;
	public string nick_name;
	public string access_code;
	public string server_code;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
	public int remain_count;
	public string monthly_start_date;
	/// <summary>
	/// zone_offset, both attendance counts and user_permission start at -1, so a login result
	/// without them reads -1 rather than 0.
	/// </summary>
	public int zone_offset = -1;
	public int attend_count = -1;
	public int attend_accum_count = -1;
	public bool rev_mail;
	public List<AttendanceShort> attend_short_list;
	public short user_permission = -1;
	/// <summary>
	/// An unassigned reg_date holds default(DateTime), not the current time.
	/// </summary>
	public DateTime reg_date;
}

/// <summary>
/// Adds no fields, so an account-creation result has exactly the Result_LOGIN shape and can be read
/// through a Result_LOGIN reference.
/// </summary>
public class Result_CREATE_ACCOUNT : Result_LOGIN
{
}

public class Result_GET_MY_INFO : ResultPacket
{
	public LordInfo my_info;
	public string line;
	public long hired_soldier_idx;

	public GuildRaidHiredSoldierInfo guild_hired_soldier_info;
	public int left_seconds;
	public int midnight_left_seconds;
	public int midnight_add_minutes;
	public List<GeneInfo> gene_list;
	public List<DailyCountInfo> daily_count;
	public TotalTierInfo total_tier_info;
	public List<ShopBuyCount> shop_buy_count_list;
	public DateTime local_time;
	public EventCoin event_coin;
	public List<AlchemySetEquipmentsCount> alchemy;
	public List<int> levelup_bonus;
}

public class Result_OPEN_MASTERY : ResultPacket
{
	public List<MasteryInfo> mastery_info;
	public LordInfo lord_info;
}

public class Result_GET_MY_MASTERY_INFO : ResultPacket
{
	public List<MasteryInfo> masteries;
}

public class Result_GET_ATTACK_TEAM : ResultPacket
{
	/// <summary>
	/// attack_teams is long[] here, while the field of the same name in Result_VISIT_FRIEND is
	/// string[], so values from the two are not interchangeable.
	/// </summary>
	public long[] attack_teams;
	public short active_slot;
	/// <summary>
	/// Team names are keyed by short, the same type as active_slot.
	/// </summary>
	public Dictionary<short, string> attack_team_name;
}

/// <summary>
/// Empty result classes like this one carry only ERROR and msg beyond PacketCmd's members.
/// </summary>
public class Result_SET_ATTACK_TEAM_NAME : ResultPacket
{
}

public class Result_GET_MY_CREATURE_INFO : ResultPacket
{
	public List<CreatureInfo> creatures;
}

public class Result_GET_MY_MONSTER_INFO : ResultPacket
{
	public List<MonsterInfo> monsters;
}

public class Result_GET_MY_ITEM_INFO : ResultPacket
{
	public List<ItemInfo> items;
}

public class Result_GET_MY_COSTUME_INFO : ResultPacket
{
	public List<CostumeInfo> costumes;
}

public class Result_GET_MY_SOULGEAR_INFO : ResultPacket
{
	public List<SoulGearInfo> soulgears;
}

public class Result_GRADEUP_CREATURE : ResultPacket
{
	public LordInfo lord_info;
	public PotentialInfo potential_info;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_GRADEUP_MULTI_CREATURE : ResultPacket
{
	public LordInfo lord_info;
	/// <summary>
	/// The multi grade-up result holds PotentialMultiInfo, while
	/// Result_SELECT_GRADEUP_MULTI_CREATURE below holds a single PotentialInfo.
	/// </summary>
	public PotentialMultiInfo potential_info;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_GET_GRADEUP_MULTI_CREATURE : ResultPacket
{
	public PotentialMultiInfo potential_info;
}

public class Result_UNLOCK_POTENTIAL : ResultPacket
{
	public int left_manastone;
	public PotentialInfo potential;
}

public class Result_UPGRADE_POTENTIAL_SLOT : ResultPacket
{
	public int left_manastone;
	public PotentialInfo potential;
}

public class Result_ROLLBACK_GRADEUP_CREATURE: ResultPacket
{
	public PotentialInfo potential;
}

public class Result_SELECT_GRADEUP_CREATURE : ResultPacket
{
	public PotentialInfo potential_info;
}

public class Result_SELECT_GRADEUP_MULTI_CREATURE : ResultPacket
{
	public PotentialInfo potential_info;
}

public class Result_SUMEXP_CREATURE : ResultPacket
{
	public int left_gold;
	public int left_cash_gold;
	public int s_result;
	public CreatureInfo creature;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_RESET_MASTERY : ResultPacket
{
	public LordInfo lord_info;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_UPDATE_STAMINA_TIME : ResultPacket
{
	public int left_stamina;
	public int max_stamina;
	public int left_seconds;
}

public class Result_GET_CREATURE_BOOK : ResultPacket
{
	public List<string> creature_book;
}

public class Result_GetCreaturePermission : ResultPacket
{
	public List<string> crs_code;
}

public class Result_START_GAME : ResultPacket
{
	public int dungeon_key;
	public List<LordFriend> recommend_list;
	public bool replay;
}

public class Result_START_GAME_2ND : ResultPacket
{
	public EventTable event_table;
	public CreatureInfo hired_info;
	public CostumeInfo_forFriend hired_costume;
	public List<EquipmentInfo_forFriend> hired_equips;
	/// <summary>
	/// Starts at -1, unlike the zero default of left_stamina in Result_REQ_START_PVP and
	/// Result_UPDATE_STAMINA_TIME.
	/// </summary>
	public int left_stamina = -1;
	public GameReward game_reward;
	public bool is_win_box;
	public List<MasteryInfo> lord_mastery;
	public List<CostumeInfo_forFriend> all_costumes;
	public List<SoulGearInfo> hired_soulgears;
	public List<SoulGearInfo> all_soulgears;
}

public class Result_START_GAME_3RD : ResultPacket
{
	public LordInfo lord_info;
}

public class Result_READ_SUB_STORY : ResultPacket
{
}

/// <summary>
/// Derives from Result_GET_EQUIP_BOOK, so its equip_books list arrives alongside the reward fields.
/// </summary>
public class Result_RECV_REWARD_SUB_STORY : Result_GET_EQUIP_BOOK
{
	public LordInfo lord_info;
	public EquipmentInfo add_equip;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_GET_CLEAR_STAGE : ResultPacket
{
	public List<ClearStageInfo> clear_stage_info;
}

public class Result_GET_MY_EQUIPMENT_INFO : ResultPacket
{
	public List<EquipmentInfo> equipments;
}

public class Result_GRADEUP_EQUIPMENT : ResultPacket
{
	public int left_gold;
	public int left_cash_gold;
	public bool is_success;
	public EquipmentInfo equipment;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
	public EventCoin event_coin;
}

/// <summary>
/// material_type is a byte, so it holds 0 through 255; stuff_idx is a single long here, unlike the
/// List&lt;long&gt; stuff_idx of Result_REBIRTH_CREATURE.
/// </summary>
public class Result_TRANSCEND_EQUIPMENT : ResultPacket
{
	public EquipmentInfo equipment;
	public byte material_type;
	public long stuff_idx;
	public ItemInfo item_used;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_SMELT_EQUIPMENT : Result_GET_EQUIP_BOOK
{
	public LordInfo lord_info;
	public EquipmentInfo equipment;
	public ItemInfo metal_info;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_EQUIPMENT_OPTION_CHANGE : ResultPacket
{
	public EquipmentInfo equipment;
	public ItemInfo used_item;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_SET_EQUIPMENT : ResultPacket
{
	public LordInfo lord_info;
	public List<EquipEquipmentInfo> equips;
	public List<PermanentAchieve> permanent_achieve_arr;
}

/// <summary>
/// Declares equip_books itself instead of inheriting it from Result_GET_EQUIP_BOOK, so it cannot be
/// assigned to that type.
/// </summary>
public class Result_EQUIPMENT_DIVERT : ResultPacket
{
	public ItemInfo item_used;
	public EquipmentInfo equip_divert;
	public List<EquipBook> equip_books;
}

/// <summary>
/// Matches Result_EQUIPMENT_DIVERT except that a list of base_idxs replaces the single item_used.
/// </summary>
public class Result_EQUIPMENT_DIVERT_JP : ResultPacket
{
	public List<long> base_idxs;
	public EquipmentInfo equip_divert;
	public List<EquipBook> equip_books;
}

public class Result_CHECK_NICK_NAME : ResultPacket
{
}

public class Result_SET_ACTIVE_MASTERY : ResultPacket
{
}

public class Result_GET_ACTIVE_MASTERY : ResultPacket
{
	public string active_code;
}

public class Result_REBIRTH_CREATURE : ResultPacket
{
	public LordInfo lord_info;
	public CreatureInfo rebirth_creature;
	public List<long> stuff_idx;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_REBIRTH_CREATURE_USE_ITEM : ResultPacket
{
	public CreatureInfo creature;
	public List<ItemInfo> item_list;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_TAKE_CREATURE : ResultPacket
{
	public CreatureInfo take_creature;
}

public class Result_GET_MY_READ_SUB_STORY_INFO : ResultPacket
{
	public List<ReadSubStoryInfo> read_sub_stories;
}

public class Result_GET_EVENT_TABLE : ResultPacket
{
	public List<EventTable> event_tables;
}

public class Result_GET_FRIEND_LIST : ResultPacket
{
	public List<LordFriend> friend_lists;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_GET_FRIEND_REQ_LIST : ResultPacket
{
	public List<LordFriend> friend_req_lists;
}

public class Result_REQ_SEARCH_FRIEND : ResultPacket
{
	public List<LordFriend> friend_lists;
}

public class Result_REQ_ADD_FRIEND : ResultPacket
{
}

public class Result_ACCEPT_FRIEND : ResultPacket
{
	public LordFriend friend_data;
}

public class Result_REQ_REMOVE_FRIEND : ResultPacket
{
}

public class Result_GET_MAIL_INFO : ResultPacket
{
	public int mail_expire_count;
	public List<MailCount> mail_count_list;
}

public class Result_GET_MAIL_LIST : ResultPacket
{
	public List<Mail> mails;
}

public class Result_SEND_MAIL : ResultPacket
{
	public bool daily_achieve;
	public string daily_achieve_code;
	public int send_count;
}

/// <summary>
/// Inherits every field of Result_SHOP_BUY and adds the read mail.
/// </summary>
public class Result_READ_MAIL : Result_SHOP_BUY
{
	public Mail recv_mail;
}

/// <summary>
/// Through Result_READ_MAIL it also carries recv_mail and the Result_SHOP_BUY fields; error_list
/// adds per-mail error codes, separate from the packet-level ERROR.
/// </summary>
public class Result_READ_MAIL_ALL : Result_READ_MAIL
{
	public ErrorMail[] error_list;

	/// <summary>
	/// Pairs a mail index with the error code for that mail alone.
	/// </summary>
	public class ErrorMail
	{
		public long mail_idx;
		public ErrorCodes error_code;
	}
}

public class Result_VISIT_FRIEND : ResultPacket
{
	public LordInfo f_lord_info;
	public List<CreatureInfo> creatures;
	public List<EquipmentInfo_forFriend> equipments;
	public string[] attack_teams;
	public List<MasteryInfo> lord_mastery;
	public List<CostumeInfo_forFriend> costumes;
	/// <summary>
	/// costumes and all_costumes, like soulgears and all_soulgears, are two separate lists of the
	/// same element type.
	/// </summary>
	public List<CostumeInfo_forFriend> all_costumes;
	public List<SoulGearInfo> soulgears;
	public List<SoulGearInfo> all_soulgears;
}

public class Result_UPDATE_FRIEND_MERCENARY : ResultPacket
{
}

public class Result_SET_HIRED_SOLDIER : ResultPacket
{
	public bool daily_achieve;
	public string daily_achieve_code;
}

public class Result_GET_MY_EXPEDITION_INFO : ResultPacket
{
	public List<ExpeditionGroupInfo> expeditions;
}

public class Result_START_EXPEDITION : ResultPacket
{
	public int left_fp;
	public ExpeditionGroupInfo expedition;
}
public class Result_EXPEDITION_RESULT : ResultPacket
{
	/// <summary>
	/// A byte, so the slot value is limited to 0 through 255.
	/// </summary>
	public byte ex_slot;
	public int price_jewelry;
	public LordInfo lord_info;
	public CreatureInfo creature_info;
	public EventCoin event_coin_info;
	public GeneInfo gene;
	public CreatureInfo gene_creature;
	public ItemInfo item;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
}
public class Result_SET_LINE : ResultPacket
{
}

public class Result_CHECK_DUNGEON_KEY : ResultPacket
{
	public bool use_reborn;
}

/// <summary>
/// Inherits equip_books from Result_GET_EQUIP_BOOK along with its own tutorial rewards.
/// </summary>
public class Result_CLEAR_TUTORIAL : Result_GET_EQUIP_BOOK
{
	public LordInfo lord_info;
	public CreatureInfo creature;
	public List<EquipmentInfo> equipments;
	public EquipmentInfo add_equip;
	public PotentialInfo potential;
	public List<MasteryInfo> mastery_info;
	public List<PermanentAchieve> permanent_achieve_arr;
	public SoulGearInfo soulgear;
}

public class Result_GET_CLEAR_TUTORIAL : ResultPacket
{
	public string[] clear_tutorials;
}

public class Result_CLEAR_LOBBY_QUST : ResultPacket
{
	public LobbyQuestInfo lobby_quest;
	public LordInfo lord_info;
}

public class Result_GET_CLEAR_LOBBY_QUST : ResultPacket
{
	public List<LobbyQuestInfo> lobby_quest_list;
}

public class Result_GetKakaoFriendList : ResultPacket
{
	public List<LordFriend> friend_lists;
}

public class Result_UPDATE_DAILY_DATA : ResultPacket
{
	public List<DailyCountInfo> daily_counts;
	public int left_seconds;
}

public class Result_GET_ATTACK_TEAM_PVP : ResultPacket
{
	public long[] pvp_attack_teams;
}

public class Result_REQ_REGISTER_PVP : ResultPacket
{
}

public class Result_REQ_MATCHING_PVP : ResultPacket
{
	public List<MatchingLordInfo> pvp_matching_list;
	/// <summary>
	/// sort_type defaults to 1, not 0, when unassigned, and rematch_time falls back to
	/// default(DateTime).
	/// </summary>
	public int sort_type = 1;
	public System.DateTime rematch_time;
}

public class Result_REQ_START_PVP : ResultPacket
{
	public int left_stamina;
	public int dungeon_key;
	public MatchingLordInfo revenge_lordinfo;
	public bool replay;
	public string dg_code;
}

/// <summary>
/// Repeats replay and dg_code from Result_REQ_START_PVP but has no stamina or dungeon_key fields.
/// </summary>
public class Result_REQ_START_FRIENDLYPVP  : ResultPacket
{
	public MatchingLordInfo oppenent_lordinfo;
	public bool replay;
	public string dg_code;
}

public class Result_GET_WHOLE_RANKING_PVP : ResultPacket
{
	public List<RankingList> ranking_list;
}

public class Result_GET_PREVIOUS_RANKING_PVP : ResultPacket
{
	public List<RankingList> ranking_list;
}

public class Result_GET_MY_RANKING_INFO_PVP : ResultPacket
{
	public int my_score;
	public int my_rank;
	public int total_users;
	public int total_count;
	public int win_count;	
	public int my_attack_count;	
	public int week_count;
	public int left_stamina;
	public int max_stamina;
	public int left_seconds;
	public string grade_code;
	public string past_season_top;
	public bool has_season_reward;
}

public class Result_GET_FRIEND_RANKING_INFO_PVP : ResultPacket
{
	public List<RankingList> friend_ranking_lists;
}

public class Result_REQ_MY_REWARD_PVP : ResultPacket
{
	public int my_rank;
	public float upper_rate;
	public int attend;
	public LordInfo lord_info;
	public List<ItemInfo> items;
	public string grade_code;
	public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_REQ_RESULT_PVP : ResultPacket
{
	public int my_rank;
	public bool daily_achieve;
	public string daily_achieve_code;
	public List<PermanentAchieve> permanent_achieve_arr;
	public LordInfo lord_info;
	public int reward_stamina;
	public int reward_stamina_pvp;
	/// <summary>
	/// items is a single ItemInfo despite its plural name; the list form is item_list.
	/// </summary>
	public ItemInfo items;
	public List<ItemInfo> item_list;
	public PvPResultRewardInfo view_reward;
	public PvPResultRewardInfo view_join_reward;
	public int my_attack_count;
	public int my_score;
}

/// <summary>
/// Carries no fields of its own, unlike Result_REQ_RESULT_PVP above.
/// </summary>
public class Result_REQ_RESULT_FRIENDLYPVP : ResultPacket
{
}

/// <summary>
/// Has the fields of Result_UPDATE_STAMINA_TIME plus week_count, but is declared separately, so
/// neither type can stand in for the other.
/// </summary>
public class Result_UPDATE_STAMINA_TIME_PVP : ResultPacket
{
	public int week_count;
	public int left_stamina;
	public int max_stamina;
	public int left_seconds;
}

public class Result_GET_MATCHING_HISTORY_PVP : ResultPacket
{
	public List<HistoryInfo> history_list;
}
