/*
 * Defines the request messages a client sends to a game server, one class per command. Each
 * constructor runs its base constructor first and then assigns CMD, so a new instance already
 * carries its command name and the caller only fills the public fields before handing it on. Most
 * classes derive from PacketAuth and a few from PacketCmd. Some derive from another packet class
 * to reuse its fields: the infinity start requests build on the start-game requests, and both
 * result requests build on Packet_GAME_RESULT_BASE. Because the derived constructor body runs
 * last, its CMD replaces the one set by the parent. CheatMail is a plain data holder with no CMD.
 */
using System.Collections.Generic;

/// <summary>
/// Inherits kill_count, dungeon_key, now_lord_gauge and clear_stage from Packet_GAME_RESULT_BASE.
/// That base declares no constructor and never sets CMD, so this constructor is what gives the
/// result its command name.
/// </summary>
public class Packet_GAME_RESULT : Packet_GAME_RESULT_BASE
{
	public Packet_GAME_RESULT() : base()
	{
		CMD = "GAME_RESULT";
	}

	/// <summary>
	/// Both flags default to false, so a result sent without setting them reads as neither a win
	/// nor a sub story clear.
	/// </summary>
	public bool is_win;			//승패여부
	public bool is_clear_sub;	//서브스토리
	public int score_bonus;

	/// <summary>
	/// Left null unless the caller attaches a replay; the same pattern appears on the PVP, stage
	/// and infinity result requests.
	/// </summary>
	public string replay_data = null;
}

public class Packet_UPDATE_STAMINA_TIME : PacketAuth
{
	public Packet_UPDATE_STAMINA_TIME() : base()
	{
		CMD = "UPDATE_STAMINA_TIME";
	}
}

public class Packet_GET_CREATURE_BOOK : PacketAuth
{
	public Packet_GET_CREATURE_BOOK() : base()
	{
		CMD = "GET_CREATURE_BOOK";
	}
}

/// <summary>
/// Packet_INFINITY_START_GAME derives from this class, so any field added here is also sent with
/// that request.
/// </summary>
public class Packet_START_GAME : PacketAuth
{
	/// <summary>
	/// Defaults to false, so no friend recommendation is asked for unless the caller sets it.
	/// </summary>
	public bool req_recommend_friend = false;
	public string dg_code;

	public Packet_START_GAME() : base()
	{
		CMD = "START_GAME";
	}
}

/// <summary>
/// Packet_INFINITY_START_GAME_2ND derives from this class and adds only yymm, so changes to these
/// fields affect both requests.
/// </summary>
public class Packet_START_GAME_2ND : PacketAuth
{
	public long friend_idx;
	public string dg_code;
	public int dg_key;
	public int combat_force;
	/// <summary>
	/// Starts null; the caller has to assign a list before sending, or the field goes out empty.
	/// </summary>
	public List<long> attack_team;

	public Packet_START_GAME_2ND() : base()
	{
		CMD = "START_GAME_2ND";
	}
}

public class Packet_READ_SUB_STORY : PacketAuth
{
	/// <summary>
	/// Reading a sub story and claiming its reward are separate requests, and both are keyed by the
	/// same ss_code.
	/// </summary>
	public int ss_code;

	public Packet_READ_SUB_STORY() : base()
	{
		CMD = "READ_SUB_STORY";
	}
}

public class Packet_RECV_REWARD_SUB_STORY : PacketAuth
{
	public int ss_code;
	public Packet_RECV_REWARD_SUB_STORY() : base()

	{
		CMD = "RECV_REWARD_SUB_STORY";
	}
}

public class Packet_GET_CLEAR_STAGE : PacketAuth
{
	public Packet_GET_CLEAR_STAGE() : base()
	{
		CMD = "GET_CLEAR_STAGE";
	}
}

public class Packet_GET_MY_EQUIPMENT_INFO : PacketAuth
{
	/// <summary>
	/// Starts null until the caller supplies the equipment indices to query.
	/// </summary>
	public List<long> equip_idx_list;

	public Packet_GET_MY_EQUIPMENT_INFO() : base()
	{
		CMD = "GET_MY_EQUIPMENT_INFO";
	}
}

public class Packet_GRADEUP_EQUIPMENT : PacketAuth
{
	public long base_idx;			//합성기준
	public long stuff_idx;			//합성재료
	/// <summary>
	/// Defaults to false, so a grade up only uses the event coin when the caller opts in.
	/// </summary>
	public bool use_event_coin = false;

	public Packet_GRADEUP_EQUIPMENT() : base()
	{
		CMD = "GRADEUP_EQUIPMENT";
	}
	
}

public class Packet_TRANSCEND_EQUIPMENT : PacketAuth
{
	public long base_idx;			//초월기준					
	/// <summary>
	/// The comments on the next two fields pair them with this value: type 0 goes with stuff_idx
	/// and types 1 and 2 go with item_code. Nothing in this class checks that pairing, so the
	/// caller must fill the field that matches the chosen type.
	/// </summary>
	public byte material_type;	//초월 재료 타입 0: 장비 1:재료 2:돌
	public long stuff_idx;			//초월재료 장비IDX
	public string item_code;		//초월재료 재료, 돌 CODE

	public Packet_TRANSCEND_EQUIPMENT() : base()
	{
		CMD = "TRANSCEND_EQUIPMENT";
	}
}

public class Packet_SMELT_EQUIPMENT : PacketAuth
{
	public long base_idx;

	public Packet_SMELT_EQUIPMENT() : base()
	{
		CMD = "SMELT_EQUIPMENT";
	}
}

public class Packet_EQUIPMENT_OPTION_CHANGE : PacketAuth
{
	public long base_idx;

	/// <summary>
	/// Uses short entries and starts null; the caller assigns the list before sending.
	/// </summary>
	public List<short> lock_list;

	public Packet_EQUIPMENT_OPTION_CHANGE() : base()
	{
		CMD = "EQUIPMENT_OPTION_CHANGE";
	}
}

public class Packet_SET_EQUIPMENT : PacketAuth 
{
	public long crs_idx;
	public long equip_idx;
	/// <summary>
	/// use_jewelry and shop_code sit alongside the slot and item indices, so one request carries
	/// both the placement and the purchase details.
	/// </summary>
	public bool use_jewelry;
	public string shop_code;

	public Packet_SET_EQUIPMENT() : base()
	{
		CMD = "SET_EQUIPMENT";
	}
}

public class Packet_EQUIPMENT_DIVERT : PacketAuth 
{
	public long base_idx;
	public string divert_equip_code;
	public string use_item_code;

	public Packet_EQUIPMENT_DIVERT() : base()
	{
		CMD = "EQUIPMENT_DIVERT";
	}
}


/// <summary>
/// Unlike Packet_EQUIPMENT_DIVERT it takes a list of base indices and has no use_item_code field.
/// </summary>
public class Packet_EQUIPMENT_DIVERT_JP : PacketAuth 
{
	public List<long> base_idxs;
	public string divert_equip_code;

	public Packet_EQUIPMENT_DIVERT_JP() : base()
	{
		CMD = "EQUIPMENT_DIVERT_JP";
	}
}



/// <summary>
/// Derives from PacketCmd rather than PacketAuth, as do Packet_GET_SERVER_INFO, Packet_TEST and
/// Packet_UNREGISTER_CANCEL.
/// </summary>
public class Packet_CHECK_NICK_NAME : PacketCmd
{
	/// <summary>
	/// Starts as an empty string rather than null, so an unset name is still sent as a string
	/// value.
	/// </summary>
	public string nick_name = string.Empty;

	public Packet_CHECK_NICK_NAME()
		: base()
	{
		CMD = "CHECK_NICK_NAME";
	}
}

//크리쳐 환생---------------------------------------------------------------
public class Packet_REBIRTH_CREATURE : PacketAuth
{
	public long crs_idx;	//크리쳐 idx

	public Packet_REBIRTH_CREATURE() : base()
	{
		CMD = "REBIRTH_CREATURE";
	}
}

// 아이템으로 크리쳐 환생
public class Packet_REBIRTH_CREATURE_USE_ITEM : PacketAuth
{
	public long crs_idx; // 크리쳐 idx
	/// <summary>
	/// The item variant carries both the creature index and the item index; Packet_REBIRTH_CREATURE
	/// sends only the creature index.
	/// </summary>
	public long item_idx; // 환생 아이템 idx

	public Packet_REBIRTH_CREATURE_USE_ITEM()
		: base()
	{
		CMD = "REBIRTH_CREATURE_USE_ITEM";
	}
}

//----------------------------------------------------------------------------

public class Packet_TAKE_CREATURE : PacketAuth
{
	public string crs_code;	//크리쳐코드

	public Packet_TAKE_CREATURE() : base()
	{
		CMD = "TAKE_CREATURE";
	}
}

//----------------------------------------------------------------------------

public class Packet_GET_MY_MONSTER_INFO : PacketAuth
{
	public Packet_GET_MY_MONSTER_INFO() : base()
	{
		CMD = "GET_MY_MONSTER_INFO";
	}
}

public class Packet_GET_MY_ITEM_INFO : PacketAuth
{
	public Packet_GET_MY_ITEM_INFO() : base()
	{
		CMD = "GET_MY_ITEM_INFO";
	}
}

// 코스튬-------------------------------------------------------------------

public class Packet_GET_MY_COSTUME_INFO : PacketAuth
{
	public Packet_GET_MY_COSTUME_INFO() : base()
	{
		CMD = "GET_MY_COSTUME_INFO";
	}
}

// 영혼장비-----------------------------------------------------------------

public class Packet_GET_MY_SOULGEAR_INFO : PacketAuth
{
	public Packet_GET_MY_SOULGEAR_INFO() : base()
	{
		CMD = "GET_MY_SOULGEAR_INFO";
	}
}

public class Packet_ROLLBACK_GRADEUP_CREATURE : PacketAuth
{
	public long crs_idx;
	public long rollback_idx;

	public Packet_ROLLBACK_GRADEUP_CREATURE() : base()
	{
		CMD = "ROLLBACK_GRADEUP_CREATURE";
	}
}

public class Packet_SELECT_GRADEUP_CREATURE : PacketAuth
{
	public long crs_idx;
	public long potential_idx;
	public Packet_SELECT_GRADEUP_CREATURE() : base()
	{
		// The command string is written SELLECT_GRADEUP_CREATURE, which differs in spelling from
		// the class name, so a text search on the class name will not find the command.
		CMD = "SELLECT_GRADEUP_CREATURE";
	}
}

public class Packet_GET_GRADEUP_MULTI_CREATURE : PacketAuth
{
	public Packet_GET_GRADEUP_MULTI_CREATURE()
		: base()
	{
		CMD = "GET_GRADEUP_MULTI_CREATURE";
	}
}

/// <summary>
/// Extends the single select request with potential_multi_idx and selected_num; its command string
/// uses the same SELLECT spelling.
/// </summary>
public class Packet_SELECT_GRADEUP_MULTI_CREATURE : PacketAuth
{
	public long crs_idx;
	public long potential_idx;
	public long potential_multi_idx;
	public int selected_num;
	public Packet_SELECT_GRADEUP_MULTI_CREATURE()
		: base()
	{
		CMD = "SELLECT_GRADEUP_MULTI_CREATURE";
	}
}

// Cheat -------------------------------------------
public class CheatMail
{
	/// <summary>
	/// m_kind has no initializer, so it holds the enum's default value unless assigned.
	/// </summary>
	public MailKind m_kind;
	/// <summary>
	/// m_who and m_type both start as Cheat, so a new instance is marked as a cheat mail without
	/// further setup.
	/// </summary>
	public MailWho m_who = MailWho.Cheat;
	public MailSendType m_type = MailSendType.Cheat;
	/// <summary>
	/// The expiry offset defaults to 604800 seconds unless the caller overrides it.
	/// </summary>
	public long add_second = 604800L;
	public string m_value;
	public int item_type;
	public string value_01;
	public string value_02;
	public string value_03;
	public string value_04;
	public string value_05;
	public string ForString;
	public int count;
	
	/// <summary>
	/// The constructor is empty and sets no CMD, because CheatMail is not derived from any packet
	/// class.
	/// </summary>
	public CheatMail()
	{
	}
}

public class Packet_GET_MY_READ_SUB_STORY_INFO : PacketAuth
{
	public Packet_GET_MY_READ_SUB_STORY_INFO() : base()
	{
		CMD = "GET_MY_READ_SUB_STORY_INFO";
	}
}

public class Packet_GET_EVENT_TABLE : PacketAuth
{
	public Packet_GET_EVENT_TABLE() : base()
	{
		CMD = "GET_EVENT_TABLE";
	}
}

public class Packet_GET_FRIEND_LIST : PacketAuth
{
	public Packet_GET_FRIEND_LIST() : base()
	{
		CMD = "GET_FRIEND_LIST";
	}
}

public class Packet_GET_FRIEND_REQ_LIST : PacketAuth
{
	public Packet_GET_FRIEND_REQ_LIST() : base()
	{
		CMD = "GET_FRIEND_REQ_LIST";
	}
}

// 우편함 -------------------------------------------

public class Packet_GET_MAIL_INFO : PacketAuth
{
	public Packet_GET_MAIL_INFO() : base()
	{
		CMD = "GET_MAIL_INFO";
	}
}

public class Packet_GET_MAIL_LIST : PacketAuth
{
	public MailKind m_kind;
	/// <summary>
	/// mail_idx starts at -1 and count_of_list at 20, so a request built without changes asks with
	/// those two values.
	/// </summary>
	public long mail_idx = -1L;
	public int count_of_list = 20;

	public Packet_GET_MAIL_LIST() : base()
	{
		CMD = "GET_MAIL_LIST";
	}
}

// 친구 -----------------------------------------------

public class Packet_REQ_SEARCH_FRIEND : PacketAuth
{
	public string look_for_nick;		//검색할 닉네임

	public Packet_REQ_SEARCH_FRIEND() : base()
	{
		CMD = "REQ_SEARCH_FRIEND";
	}

	
}

public class Packet_REQ_ADD_FRIEND : PacketAuth
{
	/// <summary>
	/// Adding a friend is keyed by the lord index, while accepting or removing one also sends a
	/// list index.
	/// </summary>
	public long req_lord_idx;

	public Packet_REQ_ADD_FRIEND() : base()
	{
		CMD = "REQ_ADD_FRIEND";
	}

}

public class Packet_ACCEPT_FRIEND : PacketAuth
{
	public long list_idx;			//리스트 idx
	public long friend_idx;			//친구로 추가하려는 유저 idx
	/// <summary>
	/// The existing comment calls this the rejection flag, while the field is named accept; the
	/// packet only carries the bool and does not interpret it.
	/// </summary>
	public bool accept;				//거절여부
	
	public Packet_ACCEPT_FRIEND() : base()
	{
		CMD = "ACCEPT_FRIEND";
	}

}

public class Packet_READ_MAIL : PacketAuth
{
	public long read_idx;			

	public Packet_READ_MAIL() : base()
	{
		CMD = "READ_MAIL";
	}
}

/// <summary>
/// read_list starts null, so the caller has to supply the mail indices before sending.
/// </summary>
public class Packet_READ_MAIL_ALL : PacketAuth
{
	//해당 목록의 메일을 전부 읽습니다.
	public List<long> read_list;
	
	public Packet_READ_MAIL_ALL() : base()
	{
		CMD = "READ_MAIL_ALL";
	}
}

public class Packet_REQ_REMOVE_FRIEND : PacketAuth
{
	public long req_list_idx;
	public long req_lord_idx;

	public Packet_REQ_REMOVE_FRIEND() : base()
	{
		CMD = "REQ_REMOVE_FRIEND";
	}

}

public class Packet_SEND_MAIL : PacketAuth
{
	public int item_type;
	/// <summary>
	/// Starts null; the caller fills in the recipients, and item_type is sent alongside as a plain
	/// int.
	/// </summary>
	public List<long> recv_friend_list;		//받을 친구 리스트

	public Packet_SEND_MAIL() : base()
	{
		CMD = "SEND_MAIL";
	}
}

public class Packet_VISIT_FRIEND : PacketAuth
{
	public long req_lord_idx;		//방문할 유저 idx

	public Packet_VISIT_FRIEND() : base()
	{
		CMD = "VISIT_FRIEND";
	}

	
}


public class Packet_UPDATE_FRIEND_MERCENARY : PacketAuth
{
	public Packet_UPDATE_FRIEND_MERCENARY() : base()
	{
		CMD = "UPDATE_FRIEND_MERCENARY";
	}
}

public class Packet_SET_HIRED_SOLDIER : PacketAuth
{
	public long crs_idx;

	public Packet_SET_HIRED_SOLDIER() : base()
	{
		CMD = "SET_HIRED_SOLDIER";
	}
}

// 원정 --------------------------------------------------
public class Packet_GET_MY_EXPEDITION_INFO : PacketAuth
{
	public Packet_GET_MY_EXPEDITION_INFO() : base()
	{
		CMD = "GET_MY_EXPEDITION_INFO";
	}
}

public class Packet_START_EXPEDITION : PacketAuth
{
	/// <summary>
	/// slot_pos is a byte, so only values from 0 to 255 fit.
	/// </summary>
	public byte slot_pos;
	public string region_code;
	public long my_crs_idx;
	/// <summary>
	/// friend_idx and friend_code are separate arrays that start null, and nothing in this class
	/// links their lengths.
	/// </summary>
	public long[] friend_idx;
	public string[] friend_code;
	public Packet_START_EXPEDITION() : base()
	{
		CMD = "START_EXPEDITION";
	}
}

public class Packet_EXPEDITION_RESULT : PacketAuth
{
	public long ex_idx;
	public bool use_cash;
	
	public Packet_EXPEDITION_RESULT() : base()
	{
		CMD = "EXPEDITION_RESULT";
	}
}





public class Packet_SET_LINE : PacketAuth
{
	public string line;

	public Packet_SET_LINE() : base()
	{
		CMD = "SET_LINE";
	}
}

// 던전 키 확인.---------------------------------------------------------
public class Packet_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	/// <summary>
	/// The infinity variant of this check names the same kind of key dg_key rather than
	/// dungeon_key.
	/// </summary>
	public int dungeon_key;

	public Packet_CHECK_DUNGEON_KEY() : base()
	{
		CMD = "CHECK_DUNGEON_KEY";
	}

}

// 일일 데이타 갱신 요청
public class Packet_UPDATE_DAILY_DATA : PacketAuth
{
	public Packet_UPDATE_DAILY_DATA()
		: base()
	{
		CMD = "UPDATE_DAILY_DATA";
	}
}

#region 튜토리얼

public class Packet_CLEAR_TUTORIAL : PacketAuth
{
	public string tutorial_code;
	public long base_idx;
	public long crs_idx;
	public long pt_crs_idx;
	public long potential_idx;
	public long ex_idx;
	/// <summary>
	/// Starts as an empty list instead of null, so a caller can add entries directly without
	/// allocating one.
	/// </summary>
	public List<ReqOpenMastery> open_codes = new List<ReqOpenMastery>();

	public Packet_CLEAR_TUTORIAL() : base()
	{
		CMD = "CLEAR_TUTORIAL";
	}
}

// 튜토리얼 정보 요청
public class Packet_GET_CLEAR_TUTORIAL : PacketAuth
{
	public Packet_GET_CLEAR_TUTORIAL() : base()
	{
		CMD = "GET_CLEAR_TUTORIAL";
	}
}

#endregion 튜토리얼

#region 로비 퀘스트

public class Packet_CLEAR_LOBBY_QUEST : PacketAuth
{
	public int quest_code;
	public int quest_code_sub;
	/// <summary>
	/// quest_state is a short, narrower than the int quest codes sent beside it.
	/// </summary>
	public short quest_state;

	public Packet_CLEAR_LOBBY_QUEST() : base()
	{
		CMD = "CLEAR_LOBBY_QUEST";
	}
}

public class Packet_GET_CLEAR_LOBBY_QUEST : PacketAuth
{
	public Packet_GET_CLEAR_LOBBY_QUEST() : base()
	{
		CMD = "GET_CLEAR_LOBBY_QUEST";
	}
}

#endregion 로비 퀘스트

#region 에러로그

public class Packet_LOG_EXCEPTION_ERRORS : PacketAuth
{
	public string uuid;
	public string error_comment;
	/// <summary>
	/// The date is sent as a string, so its format is whatever the caller writes.
	/// </summary>
	public string occur_date;

	public Packet_LOG_EXCEPTION_ERRORS() : base()
	{
		CMD = "LOG_EXCEPTION_ERRORS";
	}
}

#endregion

#region PVP


public class Packet_GET_ATTACK_TEAM_PVP : PacketAuth
{
	public Packet_GET_ATTACK_TEAM_PVP() : base()
	{
		CMD = "GET_ATTACK_TEAM_PVP";
	}
}

public class Packet_REQ_REGISTER_PVP : PacketAuth
{
	/// <summary>
	/// The team is a long array here, while the start requests use List&lt;long&gt;.
	/// </summary>
	public long[] pvp_attack_teams;
	public int combat_force;
	
	public Packet_REQ_REGISTER_PVP() : base()
	{
		CMD = "REQ_REGISTER_PVP";
	}
}

public class Packet_REQ_MATCHING_PVP : PacketAuth
{
	public string dg_code;
	public long revenge_lord_idx;
	/// <summary>
	/// is_matching, revenge_lord_idx and combat_force all travel in one request, so the caller sets
	/// each of them before sending.
	/// </summary>
	public bool is_matching;
	public int combat_force;
	
	public Packet_REQ_MATCHING_PVP() : base()
	{
		CMD = "REQ_MATCHING_PVP";
	}
}

public class Packet_REQ_START_PVP : PacketAuth
{
	public string dg_code;
	public bool is_revenge;
	public long opp_lord_idx;
	public List<long> attack_team;
	
	public Packet_REQ_START_PVP() : base()
	{
		CMD = "REQ_START_PVP";
	}
}

public class Packet_REQ_START_FRIENDLYPVP : PacketAuth
{
	public long opp_lord_idx;
	public List<long> attack_team;

	public Packet_REQ_START_FRIENDLYPVP() : base()
	{
		CMD = "REQ_START_FRIENDLYPVP";
	}
}

public class Packet_GET_WHOLE_RANKING_PVP : PacketAuth
{
	/// <summary>
	/// The comment gives pages in steps of 10; nothing in this class checks the value.
	/// </summary>
	public int rank_page;	//10, 20, 30 ...
	
	public Packet_GET_WHOLE_RANKING_PVP() : base()
	{
		CMD = "GET_WHOLE_RANKING_PVP";
	}
}

public class Packet_GET_PREVIOUS_RANKING_PVP : PacketAuth
{
	/// <summary>
	/// Same page convention as the whole ranking request, applied to the previous ranking.
	/// </summary>
	public int rank_page;	//10, 20, 30 ...
	
	public Packet_GET_PREVIOUS_RANKING_PVP() : base()
	{
		CMD = "GET_PREVIOUS_RANKING_PVP";
	}
}

public class Packet_GET_MY_RANKING_INFO_PVP : PacketAuth
{
	public Packet_GET_MY_RANKING_INFO_PVP() : base()
	{
		CMD = "GET_MY_RANKING_INFO_PVP";
	}
}

public class Packet_GET_FRIEND_RANKING_INFO_PVP : PacketAuth
{
	public Packet_GET_FRIEND_RANKING_INFO_PVP() : base()
	{
		CMD = "GET_FRIEND_RANKING_INFO_PVP";
	}
}

public class Packet_REQ_MY_REWARD_PVP : PacketAuth
{
	public Packet_REQ_MY_REWARD_PVP() : base()
	{
		CMD = "REQ_MY_REWARD_PVP";
	}
}

public class Packet_REQ_RESULT_PVP : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public bool is_win;
	public int score_bonus;

	/// <summary>
	/// Starts null like the other replay fields; the friendly PVP result has no replay field at
	/// all.
	/// </summary>
	public string replay_data = null;

	public Packet_REQ_RESULT_PVP() : base()
	{
		CMD = "REQ_RESULT_PVP";
	}
}

public class Packet_REQ_RESULT_FRIENDLYPVP : PacketAuth
{
	public string dg_code;
	public bool is_win;

	public Packet_REQ_RESULT_FRIENDLYPVP() : base()
	{
		CMD = "REQ_RESULT_FRIENDLYPVP";
	}
}

public class Packet_UPDATE_STAMINA_TIME_PVP : PacketAuth
{
	public Packet_UPDATE_STAMINA_TIME_PVP() : base()
	{
		CMD = "UPDATE_STAMINA_TIME_PVP";
	}
}

#endregion PVP

public class Packet_GET_MATCHING_HISTORY_PVP : PacketAuth
{
	public Packet_GET_MATCHING_HISTORY_PVP() : base()
	{
		CMD = "GET_MATCHING_HISTORY_PVP";
	}
}

/// <summary>
/// Derives from PacketCmd rather than PacketAuth.
/// </summary>
public class Packet_GET_SERVER_INFO : PacketCmd
{
	public Packet_GET_SERVER_INFO() : base()
	{
		CMD = "GET_SERVER_INFO";
	}
}

#region 상점 카테고리 리뉴얼

public class Packet_SHOP_ENABLE_BUY : PacketAuth
{
	public string shop_code;

	public Packet_SHOP_ENABLE_BUY() : base()
	{
		CMD = "SHOP_ENABLE_BUY";
	}
}

public class Packet_SHOP_BUY_CASH_GOOGLE : PacketAuth
{
	public int country;
	public string code;
	public string price;
	public string shop_code;
	/// <summary>
	/// The Google and Apple purchase requests share these five fields, and Apple adds product_id.
	/// </summary>
	public string sign_data;

	public Packet_SHOP_BUY_CASH_GOOGLE() : base()
	{
		CMD = "SHOP_BUY_CASH_GOOGLE";
	}
}

public class Packet_SHOP_BUY_CASH_APPLE : PacketAuth
{
	public int country;
	public string code;
	public string price;
	public string shop_code;
	public string sign_data;
	public string product_id;

	public Packet_SHOP_BUY_CASH_APPLE() : base()
	{
		CMD = "SHOP_BUY_CASH_APPLE";
	}
}

public class Packet_SHOP_BUY : PacketAuth
{
	public string shop_code;
	public int buy_count;
	/// <summary>
	/// Defaults to -1, which is what gets sent when the caller leaves it unset.
	/// </summary>
	public int event_no = -1;	//이벤트에서 구매할경우 필요
	public string region_code;
	public string dungeon_code;

	/// <summary>
	/// nick_name sits in the general buy request next to region and dungeon codes, all left null
	/// unless set.
	/// </summary>
	public string nick_name;

	public Packet_SHOP_BUY() : base()
	{
		CMD = "SHOP_BUY";
	}
}

public class Packet_SHOP_BUY_CONTENTS : PacketAuth
{
	public string shop_code;
	public int buy_count;

	public Packet_SHOP_BUY_CONTENTS() : base()
	{
		CMD = "SHOP_BUY_CONTENTS";
	}
}

public class Packet_GET_SHOP_LIST : PacketAuth
{
	public int shop_time_idx;

	public Packet_GET_SHOP_LIST() : base()
	{
		CMD = "GET_SHOP_LIST";
	}
}

public class Packet_LIVE : PacketAuth
{
	public Packet_LIVE() : base()
	{
		CMD = "LIVE";
	}
}

public class Packet_TEST : PacketCmd
{
	public Packet_TEST() : base()
	{
		CMD = "TEST";
	}
}

public class Packet_GET_SHOP_FIRST_BUY : PacketAuth
{
	public Packet_GET_SHOP_FIRST_BUY() : base()
	{
		CMD = "GET_SHOP_FIRST_BUY";
	}
}

public class Packet_SHOP_SELL : PacketAuth
{
	/// <summary>
	/// The field name is spelled sell_sutff_type; mon_level_type below defaults to -1 unless set.
	/// </summary>
	public string sell_sutff_type;
	public List<long> stuff_array;
	public short mon_level_type = -1;

	public Packet_SHOP_SELL() : base()
	{
		CMD = "SHOP_SELL";
	}
}

#endregion 상점 카테고리 리뉴얼

public class Packet_REGISTER_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public string content;

	public Packet_REGISTER_DUNGEON_BOARD() : base()
	{
		CMD = "REGISTER_DUNGEON_BOARD";
	}
}

public class Packet_READ_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;

	public Packet_READ_DUNGEON_BOARD() : base()
	{
		CMD = "READ_DUNGEON_BOARD";
	}
}


public class Packet_LIKEIT_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;
	/// <summary>
	/// The like state is sent as a BoardLike value, together with the language, dungeon code and
	/// post index that pick the post.
	/// </summary>
	public BoardLike like;

	public Packet_LIKEIT_DUNGEON_BOARD() : base()
	{
		CMD = "LIKEIT_DUNGEON_BOARD";
	}
}

public class Packet_DEL_DUNGEON_BOARD : PacketAuth
{
	public int lang;
	public string dg_code;
	public long board_idx;
	

	public Packet_DEL_DUNGEON_BOARD() : base()
	{
		CMD = "DEL_DUNGEON_BOARD";
	}
}

public class Packet_COUPON : PacketAuth
{
	public int coupon_type;
	public string coupon_code;

	public Packet_COUPON()
		: base()
	{
		// The command string is USE_COUPON, which does not match the class name.
		CMD = "USE_COUPON";
	}
}

// 업적 --------------------------------------------------

public class Packet_GET_ACHIEVE_DAILY_LIST : PacketAuth
{
	public Packet_GET_ACHIEVE_DAILY_LIST()
		: base()
	{
		CMD = "GET_ACHIEVE_DAILY_LIST";
	}
}

public class Packet_UPDATE_ACHIEVE_DAILY_LIST : PacketAuth
{
	public Packet_UPDATE_ACHIEVE_DAILY_LIST()
		: base()
	{
		CMD = "UPDATE_ACHIEVE_DAILY_LIST";
	}
}

public class Packet_REQ_REWARD_ACHIEVE : PacketAuth
{
	public string acv_code;		//업적코드

	public Packet_REQ_REWARD_ACHIEVE() : base()
	{
		CMD = "REQ_REWARD_ACHIEVE";
	}
}

public class Packet_GET_ACHIEVE_PERMANENT_LIST : PacketAuth
{
	/// <summary>
	/// acv_tap is a plain int, so the 0 and 1 choices given in its comment are not enforced here.
	/// </summary>
	public int acv_tap;		//0 : 내 업적 , 1 : 계정업적

	public Packet_GET_ACHIEVE_PERMANENT_LIST() : base()
	{
		CMD = "GET_ACHIEVE_PERMANENT_LIST";
	}
}

public class Packet_GET_VISIT_ATTACK_TEAM_PVP : PacketAuth
{
	public long req_lord_idx;
	public Packet_GET_VISIT_ATTACK_TEAM_PVP()
		: base()
	{
		CMD = "GET_VISIT_ATTACK_TEAM_PVP";
	}
}

// 이벤트 보상.---------------------------------------------------------
public class Packet_GET_EVENT_REWARD : PacketAuth
{
	public Packet_GET_EVENT_REWARD() : base()
	{
		CMD = "GET_EVENT_REWARD";
	}
}

public class Packet_GET_PROMOTION : PacketAuth
{
	public Packet_GET_PROMOTION() : base()
	{
		CMD = "GET_PROMOTION";
	}
}

// 메탈연구소---------------------------------------------------------
public class Packet_GET_LABORATORY_INFO : PacketAuth
{
	public Packet_GET_LABORATORY_INFO() : base()
	{
		CMD = "GET_LABORATORY_INFO";
	}
}

public class Packet_USE_LABORATORY : PacketAuth
{
	public byte tool_type;
	/// <summary>
	/// use_cash defaults to false, so the laboratory is used without cash unless the caller opts
	/// in.
	/// </summary>
	public bool use_cash;

	public Packet_USE_LABORATORY() : base()
	{
		CMD = "USE_LABORATORY";
	}
}

public class Packet_REQ_TRANSFORM_GENE : PacketAuth
{
	public string item_code;	//유전자 변경할 아이템
	public bool use_cash;

	public string creature_id;	//크리쳐 코드

	public Packet_REQ_TRANSFORM_GENE() : base()
	{
		CMD = "REQ_TRANSFORM_GENE";
	}
}

// 아이템 사용.
public class Packet_USE_ITEM : PacketAuth
{
	public string item_code;

	public Packet_USE_ITEM() : base()
	{
		CMD = "USE_ITEM";
	}
}


public class Packet_SET_COSTUME : PacketAuth
{
	public long costume_idx;
	/// <summary>
	/// The same request is used both to set and to clear a costume on the creature, and the soul
	/// gear set request follows this shape.
	/// </summary>
	public long crs_idx;	//셋 or 해제할 크리쳐

	public Packet_SET_COSTUME() : base()
	{
		CMD = "SET_COSTUME";
	}
}


public class Packet_SOULGEAR_SET : PacketAuth
{
	public long sg_idx;
	public long crs_idx;	//셋 or 해제할 크리쳐

	public Packet_SOULGEAR_SET() : base()
	{
		CMD = "SOULGEAR_SET";
	}
}

public class Packet_SOULGEAR_ENCHANT : PacketAuth
{
	public long sg_idx;
	public long item_idx;

	public Packet_SOULGEAR_ENCHANT() : base()
	{
		CMD = "SOULGEAR_ENCHANT";
	}
}

public class Packet_SOULGEAR_MAKE : PacketAuth
{
	public long item_idx;
	public string sg_code;

	public Packet_SOULGEAR_MAKE() : base()
	{
		CMD = "SOULGEAR_MAKE";
	}
}





public class Packet_SET_SAVE_FORCE : PacketAuth
{
	public int combat_force;

	public Packet_SET_SAVE_FORCE()
		: base()
	{
		CMD = "SET_SAVE_FORCE";
	}
}

#region 패배 강화


public class Packet_REQ_STAGE_MATCHING : PacketAuth
{
	public int stage;				//진입하려는 스테이지
	public string dg_code;
	public int combat_force;
	/// <summary>
	/// Defaults to false, so a matching is not marked mandatory unless the caller sets it.
	/// </summary>
	public bool is_mandatory = false;

	public Packet_REQ_STAGE_MATCHING() : base()
	{
		CMD = "REQ_STAGE_MATCHING";
	}
}

public class Packet_REQ_STAGE_START : PacketAuth
{
	public long opp_lord_idx;		
	public int stage;				//진입하려는 스테이지
	public string dg_code;
	public List<long> attack_team;

	public Packet_REQ_STAGE_START() : base()
	{
		CMD = "REQ_STAGE_START";
	}
}

public class Packet_REQ_STAGE_RESULT : PacketAuth
{
	public string dg_code;
	public int dungeon_key;
	public int now_lord_gauge;
	public bool is_win;
	public int stage;
	public int opp_combat_force;
	/// <summary>
	/// Starts null; the caller supplies the hero list along with the stage number and the
	/// opponent's combat force.
	/// </summary>
	public List<HeroesInfo> my_heroes;
	public int score_bonus;

	public string replay_data = null;

	public Packet_REQ_STAGE_RESULT() : base()
	{
		CMD = "REQ_STAGE_RESULT";
	}
}

public class Packet_GET_MY_HEROES : PacketAuth
{
	public Packet_GET_MY_HEROES() : base()
	{
		CMD = "GET_MY_HEROES";
	}
}

/// <summary>
/// 차감했던 입장 횟수 복구
/// </summary>
public class Packet_UPDATE_RESET_COUNT : PacketAuth
{
	public Packet_UPDATE_RESET_COUNT() : base()
	{
		CMD = "UPDATE_RESET_COUNT";
	}
}

public class Packet_REQ_RESET_PENETRATION : PacketAuth
{
	public Packet_REQ_RESET_PENETRATION() : base()
	{
		CMD = "REQ_RESET_PENETRATION";
	}
}

public class Packet_REQ_STAGE_REMATCHING : PacketAuth
{
	public int stage;
	public string dg_code;
	public int combat_force;

	public Packet_REQ_STAGE_REMATCHING() : base()
	{
		CMD = "REQ_STAGE_REMATCHING";
	}
}

#endregion

public class Packet_UNREGISTER : PacketAuth
{
	/// <summary>
	/// This value travels in both the unregister request and its cancel request; the cancel one
	/// derives from PacketCmd.
	/// </summary>
	public string site_user_id;		// 사이트 유저 암호화 id 초기화 요청시 암호화된 값과 비교

	public Packet_UNREGISTER()
		: base()
	{
		CMD = "UNREGISTER";
	}
}

public class Packet_UNREGISTER_CANCEL : PacketCmd
{
	public string site_user_id;		// 사이트 유저 암호화 id 초기화 요청시 암호화된 값과 비교

	public Packet_UNREGISTER_CANCEL()
		: base()
	{
		CMD = "UNREGISTER_CANCEL";
	}
}

public class Packet_CHANGE_COUNTRY : PacketAuth
{
	/// <summary>
	/// All three values start at -1, so fields the caller leaves unset go out as -1.
	/// </summary>
	public int country = -1;
	public int language = -1;
	public int zone_offset = -1;

	public Packet_CHANGE_COUNTRY()
		: base()
	{
		CMD = "CHANGE_COUNTRY";
	}
}

public class Packet_LOG_LATENCY : PacketAuth
{
	public int latency;
	/// <summary>
	/// These strings start empty rather than null, so an unset value is still sent as a string.
	/// </summary>
	public string region = string.Empty;
	public string time_zone = string.Empty;
	public string log_cmd = string.Empty;

	public Packet_LOG_LATENCY() : base()
	{
		CMD = "LOG_LATENCY";
	}
}


// 크리쳐 스킬 레벨업
public class Packet_SKILL_LEVELUP_CREATURE : PacketAuth
{
	public string gene_code;		// 크리쳐 코드
	public string skill_code;		// 스킬 코드

	public Packet_SKILL_LEVELUP_CREATURE()
		: base()
	{
		CMD = "SKILL_LEVELUP_CREATURE";
	}
}

// 메탈 분해.
public class Packet_METAL_PROCCESS : PacketAuth
{
	public bool is_decomposition;		// 연마:false 분해:true
	public string metal_code;
	/// <summary>
	/// count defaults to 1, so a single unit is processed unless the caller raises it.
	/// </summary>
	public int count = 1;

	public Packet_METAL_PROCCESS() : base()
	{
		CMD = "METAL_PROCCESS";
	}
}

/// <summary>
/// 업적 일괄보상
/// </summary>
public class Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT : PacketAuth
{
	public Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT() : base()
	{
		CMD = "REQ_ACHIEVE_PERMANENT_ACCOUNT";
	}
}

/// <summary>
/// 월간배송
/// </summary>

public class Packet_REQ_MONTHLY_DELIVERY : PacketAuth
{
	public Packet_REQ_MONTHLY_DELIVERY() : base()
	{
		CMD = "REQ_MONTHLY_DELIVERY";
	}
}

/// <summary>
/// 출석체크 리스트
/// </summary>

public class Packet_GET_ATTENDANCE_LIST : PacketAuth
{
	public int attendance_time_idx;

	public Packet_GET_ATTENDANCE_LIST() : base()
	{
		CMD = "GET_ATTENDANCE_LIST";
	}
}
/// <summary>
/// 단기 출석체크 리스트
/// </summary>

public class Packet_GET_ATTENDANCE_SHORT_LIST : PacketAuth
{
	public int system_attendance_short_update_idx;

	public Packet_GET_ATTENDANCE_SHORT_LIST() : base()
	{
		CMD = "GET_ATTENDANCE_SHORT_LIST";
	}
}

public class Packet_CHECK_ATTENDANCE_SHORT : PacketAuth
{
	public Packet_CHECK_ATTENDANCE_SHORT() : base()
	{
		CMD = "CHECK_ATTENDANCE_SHORT";
	}
}

/// <summary>
/// 내 설정 정보 요청.
/// </summary>
public class Packet_REQ_MY_SETTINGS : PacketAuth
{
	public bool is_set;			// true면 저장, false면 request only
	/// <summary>
	/// data_info is a single string, so any key and value layout inside it is up to the code that
	/// fills and reads it.
	/// </summary>
	public string data_info;	// 키, 벨류값으로 알아서 나눠서 사용

	public Packet_REQ_MY_SETTINGS() : base()
	{
		CMD = "REQ_MY_SETTINGS";
	}
}


public class Packet_GET_MY_SHOP_POPUP_INFO : PacketAuth
{
	public Packet_GET_MY_SHOP_POPUP_INFO() : base()
	{
		CMD = "GET_MY_SHOP_POPUP_INFO";
	}
}

public class Packet_SET_MY_SHOP_POPUP_INFO : PacketAuth
{
	public int popup_code;
	public bool expired;

	public Packet_SET_MY_SHOP_POPUP_INFO() : base()
	{
		CMD = "SET_MY_SHOP_POPUP_INFO";
	}
}

public class Packet_GET_EQUIP_BOOK : PacketAuth
{
	/// <summary>
	/// Both the last and the first book index are sent in the same request.
	/// </summary>
	public long last_book_idx;
	public long first_book_idx;

	public Packet_GET_EQUIP_BOOK() : base()
	{
		CMD = "GET_EQUIP_BOOK";
	}
}

public class Packet_EQUIPMENT_DISASSEMBLE : PacketAuth
{
	public List<long> equip_list;

	public Packet_EQUIPMENT_DISASSEMBLE() : base()
	{
		CMD = "EQUIPMENT_DISASSEMBLE";
	}
}



public class Packet_LOG_SHOP_BIRTHDAY : PacketAuth
{
	public string birthday = string.Empty;

	public Packet_LOG_SHOP_BIRTHDAY() : base()
	{
		CMD = "LOG_SHOP_BIRTHDAY";
	}
}

public class Packet_TERMS_CONDITIONS : PacketAuth
{
	public string site_user_id;
	/// <summary>
	/// tnc_num defaults to 1 unless the caller sets another number.
	/// </summary>
	public int tnc_num = 1;

	public Packet_TERMS_CONDITIONS()
		: base()
	{
		CMD = "TERMS_CONDITIONS";
	}
}

// 무한대전
public class Packet_GET_INFINITY_LIST : PacketAuth
{
	/// <summary>
	/// yymm is a plain int here and in the infinity 2nd start and result requests; nothing in this
	/// class checks its value.
	/// </summary>
	public int yymm;
	public int system_infinity_update_idx;

	public Packet_GET_INFINITY_LIST() : base()
	{
		CMD = "GET_INFINITY_LIST";	//무한대전 리스트
	}
}

/// <summary>
/// Adds no fields; the base constructor first sets START_GAME, then this body replaces it with
/// INFINITY_START_GAME.
/// </summary>
public class Packet_INFINITY_START_GAME : Packet_START_GAME
{
	public Packet_INFINITY_START_GAME() : base()
	{
		CMD = "INFINITY_START_GAME";
	}
}

/// <summary>
/// Inherits friend_idx, dg_code, dg_key, combat_force and attack_team, and adds yymm; CMD is
/// replaced the same way as in the infinity start request.
/// </summary>
public class Packet_INFINITY_START_GAME_2ND : Packet_START_GAME_2ND
{
	public int yymm;

	public Packet_INFINITY_START_GAME_2ND() : base()
	{
		CMD = "INFINITY_START_GAME_2ND";
	}
}

/// <summary>
/// 일반, 히든 게임결과 넘기는 패킷
/// </summary>
public class Packet_GAME_RESULT_BASE : PacketAuth
{
	/// <summary>
	/// These fields are shared by Packet_GAME_RESULT and Packet_INFINITY_RESULT_GAME, so a change
	/// here alters both requests.
	/// </summary>
	public int kill_count;
	public int dungeon_key;
	public int now_lord_gauge;
	/// <summary>
	/// Created at construction, so every derived result starts with its own non-null ClearStageInfo
	/// that callers can fill in place.
	/// </summary>
	public ClearStageInfo clear_stage = new ClearStageInfo();
}

public class Packet_INFINITY_RESULT_GAME : Packet_GAME_RESULT_BASE
{
	/// <summary>
	/// is_win is an int here but a bool in Packet_GAME_RESULT, so code that fills both results
	/// cannot assign them the same way.
	/// </summary>
	public int is_win;
	public int yymm;
	public string dg_code;
	public int score_bonus;

	/// <summary>
	/// Starts null like the other replay fields; score_bonus above is declared here, not on the
	/// shared base.
	/// </summary>
	public string replay_data = null;

	public Packet_INFINITY_RESULT_GAME() : base()
	{
		CMD = "INFINITY_RESULT_GAME";
	}
}

public class Packet_INFINITY_CLEAR_LIST : PacketAuth
{
	public Packet_INFINITY_CLEAR_LIST() : base()
	{
		CMD = "INFINITY_CLEAR_LIST";
	}
}

public class Packet_INFINITY_CHECK_DUNGEON_KEY : PacketAuth
{
	public string dg_code;
	/// <summary>
	/// Named dg_key, matching Packet_START_GAME_2ND, rather than the dungeon_key used by
	/// Packet_CHECK_DUNGEON_KEY.
	/// </summary>
	public int dg_key;

	public Packet_INFINITY_CHECK_DUNGEON_KEY() : base()
	{
		CMD = "INFINITY_CHECK_DUNGEON_KEY";
	}
}

public class Packet_INFINITY_RANK_LIST : PacketAuth	
{
	/// <summary>
	/// req_type is a short, and rank_start and rank_count set the start and size of the ranking
	/// window that is requested.
	/// </summary>
	public short req_type;
	public int rank_start;
	public int rank_count;

	public Packet_INFINITY_RANK_LIST() : base()
	{
		CMD = "INFINITY_RANK_LIST";
	}
}
