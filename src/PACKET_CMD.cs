/// <summary>
/// Holds the command names for network packets as compile-time string constants, one per request
/// kind, loosely grouped by feature: account, owned data, creatures, equipment, social, PVP, shop,
/// infinity dungeon, guild and defence. The members are const, so each use is replaced by its
/// literal when callers are compiled, and a changed value only reaches code rebuilt against it.
/// String comparison with these values is exact and case-sensitive. Every value here is distinct,
/// so any of them can serve as a switch case label. Most values repeat their member name, and the
/// few that do not are marked where they occur.
/// </summary>
internal static class PACKET_CMD
{
    /// <summary>
    /// Account lifecycle commands. LOGIN_ANDROID has its own string, so a handler keyed on the
    /// LOGIN value does not match it.
    /// </summary>
    public const string CREATE_ACCOUNT = "CREATE_ACCOUNT";
    public const string LOGIN = "LOGIN";
    public const string LOGIN_ANDROID = "LOGIN_ANDROID";
    public const string LOGOUT = "LOGOUT";
    public const string CHECK_NICK_NAME = "CHECK_NICK_NAME";
    /// <summary>
    /// The GET_MY_ family names reads of the current account's data, with one command per data set.
    /// More members of the family appear further down, for equipment, monsters, costumes, soul gear
    /// and guild.
    /// </summary>
    public const string GET_MY_INFO = "GET_MY_INFO";
    public const string GET_MY_MASTERY_INFO = "GET_MY_MASTERY_INFO";
    public const string GET_MY_CREATURE_INFO = "GET_MY_CREATURE_INFO";
    public const string GET_MY_ITEM_INFO = "GET_MY_ITEM_INFO";
    public const string GET_MY_EXPEDITION_INFO = "GET_MY_EXPEDITION_INFO";
    /// <summary>
    /// Creature progression commands. Several come as a plain form and a variant, such as
    /// REBIRTH_CREATURE with REBIRTH_CREATURE_USE_ITEM and GRADEUP_CREATURE with
    /// GRADEUP_MULTI_CREATURE, and each variant has its own string.
    /// </summary>
    public const string OPEN_MASTERY = "OPEN_MASTERY";
    public const string RESET_MASTERY = "RESET_MASTERY";
    public const string REBIRTH_CREATURE = "REBIRTH_CREATURE";
    public const string REBIRTH_CREATURE_USE_ITEM = "REBIRTH_CREATURE_USE_ITEM";
    public const string GRADEUP_CREATURE = "GRADEUP_CREATURE";
    public const string UNREGISTER = "UNREGISTER";
    public const string UNREGISTER_CANCEL = "UNREGISTER_CANCEL";
    public const string UNLOCK_POTENTIAL = "UNLOCK_POTENTIAL";
    public const string UPGRADE_POTENTIAL_SLOT = "UPGRADE_POTENTIAL_SLOT";
    public const string ROLLBACK_GRADEUP_CREATURE = "ROLLBACK_GRADEUP_CREATURE";
    /// <summary>
    /// The value is spelled with the SELLECT_ prefix that SELLECT_GRADEUP_MULTI_CREATURE also uses,
    /// while the member name uses SELECT_. Code that matches raw strings must use the value, not
    /// the name.
    /// </summary>
    public const string SELECT_GRADEUP_CREATURE = "SELLECT_GRADEUP_CREATURE";
    public const string GRADEUP_MULTI_CREATURE = "GRADEUP_MULTI_CREATURE";
    public const string GET_GRADEUP_MULTI_CREATURE = "GET_GRADEUP_MULTI_CREATURE";
    public const string SELLECT_GRADEUP_MULTI_CREATURE = "SELLECT_GRADEUP_MULTI_CREATURE";
    public const string SUMEXP_CREATURE = "SUMEXP_CREATURE";
    /// <summary>
    /// Attack team commands: naming a team, setting it and reading it back.
    /// </summary>
    public const string SET_ATTACK_TEAM_NAME = "SET_ATTACK_TEAM_NAME";
    public const string SET_ATTACK_TEAM = "SET_ATTACK_TEAM";
    public const string GET_ATTACK_TEAM = "GET_ATTACK_TEAM";
    /// <summary>
    /// Dungeon play commands. START_GAME and START_GAME_2ND are separate strings, and the same
    /// base-plus-_2ND pairing recurs for INFINITY_START_GAME and REQ_START_GAME_DEFENCE.
    /// </summary>
    public const string GAME_RESULT = "GAME_RESULT";
    public const string SUBSENARIO_RESULT = "SUBSENARIO_RESULT";
    public const string UPDATE_STAMINA_TIME = "UPDATE_STAMINA_TIME";
    public const string GET_CREATURE_BOOK = "GET_CREATURE_BOOK";
    public const string START_GAME = "START_GAME";
    public const string START_GAME_2ND = "START_GAME_2ND";
    public const string READ_SUB_STORY = "READ_SUB_STORY";
    public const string RECV_REWARD_SUB_STORY = "RECV_REWARD_SUB_STORY";
    public const string GET_CLEAR_STAGE = "GET_CLEAR_STAGE";
    /// <summary>
    /// Equipment commands. EQUIPMENT_DIVERT_JP has a string distinct from EQUIPMENT_DIVERT, so the
    /// two never match each other.
    /// </summary>
    public const string GET_MY_EQUIPMENT_INFO = "GET_MY_EQUIPMENT_INFO";
    public const string GRADEUP_EQUIPMENT = "GRADEUP_EQUIPMENT";
    public const string TRANSCEND_EQUIPMENT = "TRANSCEND_EQUIPMENT";
    public const string SMELT_EQUIPMENT = "SMELT_EQUIPMENT";
    public const string EQUIPMENT_OPTION_CHANGE = "EQUIPMENT_OPTION_CHANGE";
    public const string SET_EQUIPMENT = "SET_EQUIPMENT";
    public const string EQUIPMENT_DISASSEMBLE = "EQUIPMENT_DISASSEMBLE";
    public const string EQUIPMENT_OPTION_LOCK = "EQUIPMENT_OPTION_LOCK";
    public const string EQUIPMENT_DIVERT = "EQUIPMENT_DIVERT";
    public const string EQUIPMENT_DIVERT_JP = "EQUIPMENT_DIVERT_JP";
    public const string TAKE_CREATURE = "TAKE_CREATURE";
    public const string GET_MY_MONSTER_INFO = "GET_MY_MONSTER_INFO";
    public const string GET_MY_READ_SUB_STORY_INFO = "GET_MY_READ_SUB_STORY_INFO";
    public const string SET_COSTUME = "SET_COSTUME";
    public const string GET_MY_COSTUME_INFO = "GET_MY_COSTUME_INFO";
    public const string GET_MY_SOULGEAR_INFO = "GET_MY_SOULGEAR_INFO";
    public const string SOULGEAR_SET = "SOULGEAR_SET";
    public const string SOULGEAR_ENCHANT = "SOULGEAR_ENCHANT";
    public const string SOULGEAR_MAKE = "SOULGEAR_MAKE";
    public const string SKILL_LEVELUP_CREATURE = "SKILL_LEVELUP_CREATURE";
    public const string GET_EVENT_TABLE = "GET_EVENT_TABLE";
    /// <summary>
    /// Friend and mail commands. READ_MAIL and READ_MAIL_ALL are separate strings rather than one
    /// command with a flag.
    /// </summary>
    public const string GET_FRIEND_LIST = "GET_FRIEND_LIST";
    public const string GET_FRIEND_REQ_LIST = "GET_FRIEND_REQ_LIST";
    public const string GET_MAIL_INFO = "GET_MAIL_INFO";
    public const string GET_MAIL_LIST = "GET_MAIL_LIST";
    public const string READ_MAIL = "READ_MAIL";
    public const string READ_MAIL_ALL = "READ_MAIL_ALL";
    public const string REQ_SEARCH_FRIEND = "REQ_SEARCH_FRIEND";
    public const string REQ_ADD_FRIEND = "REQ_ADD_FRIEND";
    public const string ACCEPT_FRIEND = "ACCEPT_FRIEND";
    public const string REQ_REMOVE_FRIEND = "REQ_REMOVE_FRIEND";
    public const string SEND_MAIL = "SEND_MAIL";
    public const string VISIT_FRIEND = "VISIT_FRIEND";
    public const string UPDATE_FRIEND_MERCENARY = "UPDATE_FRIEND_MERCENARY";
    public const string SET_HIRED_SOLDIER = "SET_HIRED_SOLDIER";
    /// <summary>
    /// Expedition, line, dungeon key, tutorial and daily-data commands.
    /// </summary>
    public const string START_EXPEDITION = "START_EXPEDITION";
    public const string EXPEDITION_RESULT = "EXPEDITION_RESULT";
    public const string SET_LINE = "SET_LINE";
    public const string CHECK_DUNGEON_KEY = "CHECK_DUNGEON_KEY";
    public const string GET_CLEAR_TUTORIAL = "GET_CLEAR_TUTORIAL";
    public const string CLEAR_TUTORIAL = "CLEAR_TUTORIAL";
    public const string UPDATE_DAILY_DATA = "UPDATE_DAILY_DATA";
    /// <summary>
    /// PVP commands mostly end in _PVP. The friendly-match pair ends in FRIENDLYPVP with no
    /// underscore, so a test for the suffix _PVP would not catch REQ_START_FRIENDLYPVP or
    /// REQ_RESULT_FRIENDLYPVP.
    /// </summary>
    public const string GET_ATTACK_TEAM_PVP = "GET_ATTACK_TEAM_PVP";
    public const string REQ_REGISTER_PVP = "REQ_REGISTER_PVP";
    public const string REQ_MATCHING_PVP = "REQ_MATCHING_PVP";
    public const string REQ_START_PVP = "REQ_START_PVP";
    public const string GET_WHOLE_RANKING_PVP = "GET_WHOLE_RANKING_PVP";
    public const string GET_PREVIOUS_RANKING_PVP = "GET_PREVIOUS_RANKING_PVP";
    public const string GET_MY_RANKING_INFO_PVP = "GET_MY_RANKING_INFO_PVP";
    public const string GET_FRIEND_RANKING_INFO_PVP = "GET_FRIEND_RANKING_INFO_PVP";
    public const string REQ_MY_REWARD_PVP = "REQ_MY_REWARD_PVP";
    public const string REQ_RESULT_PVP = "REQ_RESULT_PVP";
    public const string REQ_START_FRIENDLYPVP = "REQ_START_FRIENDLYPVP";
    public const string REQ_RESULT_FRIENDLYPVP = "REQ_RESULT_FRIENDLYPVP";
    public const string UPDATE_STAMINA_TIME_PVP = "UPDATE_STAMINA_TIME_PVP";
    public const string GET_MATCHING_HISTORY_PVP = "GET_MATCHING_HISTORY_PVP";
    public const string REQ_MATCHING_REVENGE_PVP = "REQ_MATCHING_REVENGE_PVP";
    public const string GET_INVALID_MY_REWARD_PVP = "GET_INVALID_MY_REWARD_PVP";
    public const string GET_VISIT_ATTACK_TEAM_PVP = "GET_VISIT_ATTACK_TEAM_PVP";
    /// <summary>
    /// Achievement commands, split into daily and permanent lists, with separate request strings
    /// for rewards.
    /// </summary>
    public const string GET_ACHIEVE_DAILY_LIST = "GET_ACHIEVE_DAILY_LIST";
    public const string UPDATE_ACHIEVE_DAILY_LIST = "UPDATE_ACHIEVE_DAILY_LIST";
    public const string REQ_REWARD_ACHIEVE = "REQ_REWARD_ACHIEVE";
    public const string GET_ACHIEVE_PERMANENT_LIST = "GET_ACHIEVE_PERMANENT_LIST";
    public const string REQ_ACHIEVE_PERMANENT_ACCOUNT = "REQ_ACHIEVE_PERMANENT_ACCOUNT";
    public const string REQ_MONTHLY_DELIVERY = "REQ_MONTHLY_DELIVERY";
    /// <summary>
    /// Assorted single commands, including item use, country change, server info and LIVE.
    /// </summary>
    public const string USE_ITEM = "USE_ITEM";
    public const string CHANGE_COUNTRY = "CHANGE_COUNTRY";
    public const string CHEAT = "CHEAT";
    public const string GET_SERVER_INFO = "GET_SERVER_INFO";
    public const string LIVE = "LIVE";
    public const string GET_EVENT_REWARD = "GET_EVENT_REWARD";
    public const string GET_PROMOTION = "GET_PROMOTION";
    public const string GET_LABORATORY_INFO = "GET_LABORATORY_INFO";
    public const string USE_LABORATORY = "USE_LABORATORY";
    public const string REQ_TRANSFORM_GENE = "REQ_TRANSFORM_GENE";
    /// <summary>
    /// Dungeon board commands: register, read, like and delete.
    /// </summary>
    public const string REGISTER_DUNGEON_BOARD = "REGISTER_DUNGEON_BOARD";
    public const string READ_DUNGEON_BOARD = "READ_DUNGEON_BOARD";
    public const string LIKEIT_DUNGEON_BOARD = "LIKEIT_DUNGEON_BOARD";
    public const string DEL_DUNGEON_BOARD = "DEL_DUNGEON_BOARD";
    public const string SET_SAVE_FORCE = "SET_SAVE_FORCE";
    /// <summary>
    /// Stage matching commands. REQ_STAGE_REMATCHING is listed apart from the first three, but it
    /// belongs to the same REQ_STAGE_ group.
    /// </summary>
    public const string REQ_STAGE_MATCHING = "REQ_STAGE_MATCHING";
    public const string REQ_STAGE_START = "REQ_STAGE_START";
    public const string REQ_STAGE_RESULT = "REQ_STAGE_RESULT";
    public const string GET_MY_HEROES = "GET_MY_HEROES";
    public const string UPDATE_RESET_COUNT = "UPDATE_RESET_COUNT";
    public const string REQ_RESET_PENETRATION = "REQ_RESET_PENETRATION";
    public const string REQ_STAGE_REMATCHING = "REQ_STAGE_REMATCHING";
    /// <summary>
    /// Event coin commands, followed by the equipment lock and lobby quest commands.
    /// </summary>
    public const string GET_EVENT_COIN_EVENT_TABLE = "GET_EVENT_COIN_EVENT_TABLE";
    public const string GET_EVENT_COIN_INFO = "GET_EVENT_COIN_INFO";
    public const string EQUIPMENT_LOCK = "EQUIPMENT_LOCK";
    public const string CLEAR_LOBBY_QUEST = "CLEAR_LOBBY_QUEST";
    public const string GET_CLEAR_LOBBY_QUEST = "GET_CLEAR_LOBBY_QUEST";
    /// <summary>
    /// Shop commands. Store purchases are split by platform into SHOP_BUY_CASH_GOOGLE and
    /// SHOP_BUY_CASH_APPLE, separate from SHOP_BUY and SHOP_BUY_CONTENTS.
    /// </summary>
    public const string GET_SHOP_FIRST_BUY = "GET_SHOP_FIRST_BUY";
    public const string GET_SHOP_LIST = "GET_SHOP_LIST";
    public const string SHOP_BUY = "SHOP_BUY";
    public const string SHOP_BUY_CONTENTS = "SHOP_BUY_CONTENTS";
    public const string SHOP_ENABLE_BUY = "SHOP_ENABLE_BUY";
    public const string SHOP_BUY_CASH_GOOGLE = "SHOP_BUY_CASH_GOOGLE";
    public const string SHOP_BUY_CASH_APPLE = "SHOP_BUY_CASH_APPLE";
    public const string SHOP_SELL = "SHOP_SELL";
    /// <summary>
    /// The value is USE_COUPON, not COUPON, so the member name and the string differ.
    /// </summary>
    public const string COUPON = "USE_COUPON";
    public const string GET_MY_SHOP_POPUP_INFO = "GET_MY_SHOP_POPUP_INFO";
    public const string SET_MY_SHOP_POPUP_INFO = "SET_MY_SHOP_POPUP_INFO";
    public const string GET_EQUIP_BOOK = "GET_EQUIP_BOOK";
    /// <summary>
    /// The LOG_ family reports errors, latency and birthday shop events.
    /// </summary>
    public const string LOG_EXCEPTION_ERRORS = "LOG_EXCEPTION_ERRORS";
    public const string LOG_LATENCY = "LOG_LATENCY";
    public const string LOG_SHOP_BIRTHDAY = "LOG_SHOP_BIRTHDAY";
    public const string TERMS_CONDITIONS = "TERMS_CONDITIONS";
    public const string METAL_PROCCESS = "METAL_PROCCESS";
    /// <summary>
    /// Attendance commands. The short list has its own read and check strings.
    /// </summary>
    public const string GET_ATTENDANCE_LIST = "GET_ATTENDANCE_LIST";
    public const string GET_ATTENDANCE_SHORT_LIST = "GET_ATTENDANCE_SHORT_LIST";
    public const string CHECK_ATTENDANCE_SHORT = "CHECK_ATTENDANCE_SHORT";
    /// <summary>
    /// Infinity dungeon commands, all prefixed INFINITY_. The dungeon key check here is distinct
    /// from CHECK_DUNGEON_KEY.
    /// </summary>
    public const string GET_INFINITY_LIST = "GET_INFINITY_LIST";
    public const string INFINITY_START_GAME = "INFINITY_START_GAME";
    public const string INFINITY_START_GAME_2ND = "INFINITY_START_GAME_2ND";
    public const string INFINITY_RESULT_GAME = "INFINITY_RESULT_GAME";
    public const string INFINITY_CLEAR_LIST = "INFINITY_CLEAR_LIST";
    public const string INFINITY_CHECK_DUNGEON_KEY = "INFINITY_CHECK_DUNGEON_KEY";
    public const string INFINITY_RANK_LIST = "INFINITY_RANK_LIST";
    public const string INFINITY_GET_MY_RANK = "INFINITY_GET_MY_RANK";
    /// <summary>
    /// Guild commands. Most start with GET_ or REQ_ and include GUILD, but GET_INVITED_LIST and
    /// GET_REQ_LIST do not.
    /// </summary>
    public const string GET_MY_GUILD_INFO = "GET_MY_GUILD_INFO";
    public const string REQ_SEARCH_GUILD = "REQ_SEARCH_GUILD";
    public const string GET_INVITED_LIST = "GET_INVITED_LIST";
    public const string REQ_ESTABLISH_GUILD = "REQ_ESTABLISH_GUILD";
    public const string GET_LOG_GUILD = "GET_LOG_GUILD";
    public const string REQ_DO_GUILD = "REQ_DO_GUILD";
    public const string GET_VISIT_GUILD = "GET_VISIT_GUILD";
    public const string GET_REQ_LIST = "GET_REQ_LIST";
    public const string REQ_INVITE_GUILD = "REQ_INVITE_GUILD";
    public const string REQ_MANAGE_GUILD = "REQ_MANAGE_GUILD";
    public const string REQ_JOIN_GUILD = "REQ_JOIN_GUILD";
    public const string GET_FRIEND_GUILD_INFO = "GET_FRIEND_GUILD_INFO";
    public const string GET_ATTENDANCE_GUILD_LIST = "GET_ATTENDANCE_GUILD_LIST";
    public const string REQ_DESTROY_GUILD = "REQ_DESTROY_GUILD";
    public const string GET_REWARD_GUILD = "GET_REWARD_GUILD";
    /// <summary>
    /// The value is GUILD_MARK, so the member name and the string differ.
    /// </summary>
    public const string GET_GUID_MARK = "GUILD_MARK";
    public const string REQ_RESULT_GAME_GUILD = "REQ_RESULT_GAME_GUILD";
    public const string GET_MY_RANK_LIST_GUILD = "GET_MY_RANK_LIST_GUILD";
    public const string GET_RANK_LIST_GUILD = "GET_RANK_LIST_GUILD";
    public const string UPDATE_GUILDRAID_STAMINA = "UPDATE_GUILDRAID_STAMINA";
    public const string START_GUILDRAID = "START_GUILDRAID";
    public const string GET_MAIN_RAID_GUILD = "GET_MAIN_RAID_GUILD";
    public const string REQ_START_GAME_GUILD = "REQ_START_GAME_GUILD";
    /// <summary>
    /// The value is CHECK_DUNGEON_KEY_GUILD. It follows the CHECK_DUNGEON_KEY_ suffix pattern of
    /// CHECK_DUNGEON_KEY_DEFENCE rather than the member name.
    /// </summary>
    public const string REQ_GUILDRAID_CHECK_DUNGEONKEY = "CHECK_DUNGEON_KEY_GUILD";
    public const string SET_HIRED_GUILD = "SET_HIRED_GUILD";
    /// <summary>
    /// Defence mode commands: start, second start, wave, result and dungeon key check.
    /// </summary>
    public const string REQ_START_GAME_DEFENCE = "REQ_START_GAME_DEFENCE";
    public const string REQ_START_GAME_DEFENCE_2ND = "REQ_START_GAME_DEFENCE_2ND";
    public const string REQ_WAVE_GAME_DEFENCE = "REQ_WAVE_GAME_DEFENCE";
    public const string REQ_RESULT_GAME_DEFENCE = "REQ_RESULT_GAME_DEFENCE";
    public const string CHECK_DUNGEON_KEY_DEFENCE = "CHECK_DUNGEON_KEY_DEFENCE";
    /// <summary>
    /// Assorted commands, including level-up bonus, settings and connection info read and write.
    /// </summary>
    public const string REQ_LEVELUP_BONUS = "REQ_LEVELUP_BONUS";
    public const string TEST = "TEST";
    public const string REQ_MY_SETTINGS = "REQ_MY_SETTINGS";
    public const string CONNECTION_INFO_READ = "CONNECTION_INFO_READ";
    public const string CONNECTION_INFO_WRITE = "CONNECTION_INFO_WRITE";
    /// <summary>
    /// Bingo commands: reading bingo state and checking it.
    /// </summary>
    public const string GET_MY_BINGO_INFO = "GET_MY_BINGO_INFO";
    public const string BINGO_CHECK = "BINGO_CHECK";
}
