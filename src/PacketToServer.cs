using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class Result_GET_VISIT_ATTACK_TEAM_PVP : ResultPacket {
    public LordInfo f_lord_info;
    public List<CreatureInfo> creatures;
    public List<EquipmentInfo_forFriend> equipments; 
    public string[] pvp_attack_teams;
    public List<MasteryInfo> lord_mastery;
    public List<CostumeInfo_forFriend> costumes;
    public List<CostumeInfo_forFriend> all_costumes;
    public List<SoulGearInfo> soulgears;
    public List<SoulGearInfo> all_soulgears;
}

public class Result_GET_SERVER_INFO : ResultPacket
{
    /// <summary>
    /// Handed back again by Result_LOGOUT, so a later session can carry on with the value issued in
    /// this reply.
    /// </summary>
    public string seed;
    public ServerState s_state;
    public List<ServerInfo> server_info;
    public List<VersionInfo> version_info;
}

public class Result_SHOP_ENABLE_BUY :ResultPacket
{
}

/// <summary>
/// Shop replies derive from Result_GET_EQUIP_BOOK, so a purchase can also carry equipment book
/// changes along with the bought goods.
/// </summary>
public class Result_SHOP_BUY : Result_GET_EQUIP_BOOK
{
    public string shop_code;
    public LordInfo lord_info;
    public List<CreatureInfo> creatures;
    public List<EquipmentInfo> equipments;
    public List<MonsterInfo> monsters;
    public List<CostumeInfo> costumes;
    public List<GeneInfo> genes;
    public List<ItemInfo> items;
    public List<EventCoin> event_coins;
    public List<SoulGearInfo> soulgears;
    public List<PermanentAchieve> permanent_achieve_arr;
    public DailyCountInfo daily_limit_count;
    /// <summary>
    /// Unlike event_coins, this holds generic reward objects and not a typed inventory list.
    /// </summary>
    public List<RewardObject> redcoocoo;
    public EventCoin event_coin;
}

/// <summary>
/// Adds no fields, so content purchases deserialize into exactly the same shape as a normal shop
/// purchase.
/// </summary>
public class Result_SHOP_BUY_CONTENTS : Result_SHOP_BUY
{

}

/// <summary>
/// Only the store receipt path differs; remain_count sits next to the inherited purchase result.
/// </summary>
public class Result_SHOP_BUY_CASH_GOOGLE : Result_SHOP_BUY
{
    public int remain_count;
}

/// <summary>
/// Kept as a separate type from the Google reply even though both add only remain_count, so each
/// store command maps to its own result class.
/// </summary>
public class Result_SHOP_BUY_CASH_APPLE : Result_SHOP_BUY
{
    public int remain_count;
}

public class Result_GET_SHOP_LIST : ResultPacket
{
    /// <summary>
    /// When false, the client keeps its cached shop tables and shop_time_idx marks which cached
    /// version is current.
    /// </summary>
    public bool is_update;
    public int shop_time_idx;
    /// <summary>
    /// Deserialized as DateTime and not as a string like the date fields elsewhere in this file.
    /// </summary>
    public System.DateTime local_time;
    public List<ShopInfo> shop_list;
    public List<ShopContentsInfo> shop_contents_list;
    public List<ShopPackageInfo> shop_package_list;
    public List<ShopPackageControl> shop_package_control;
    public List<ShopPackagePopup> shop_package_popup;
    public List<ShopSellTime> shop_sell_time;
    public List<ShopSetEquipEvent> shop_setequip_event;
}

public class Result_SHOP_SELL: ResultPacket
{
    public LordInfo lord_info;
    public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_REGISTER_DUNGEON_BOARD : ResultPacket
{
    public List<BoardContents> board_list;
}

/// <summary>
/// Reading the board returns the same board_list as registering does, plus a separate list of top
/// posts.
/// </summary>
public class Result_READ_DUNGEON_BOARD : Result_REGISTER_DUNGEON_BOARD
{
    public List<BoardContents> top_list;
}

/// <summary>
/// Liking and deleting a post both reply with the refreshed board_list only.
/// </summary>
public class Result_LIKEIT_DUNGEON_BOARD : Result_REGISTER_DUNGEON_BOARD
{
}

public class Result_DelDungeonBoard : Result_REGISTER_DUNGEON_BOARD
{
}

public class Result_GET_ACHIEVE_DAILY_LIST : ResultPacket
{
    public int achieve_point;
    public List<AchieveList> achieve_list;
}

public class Result_UPDATE_ACHIEVE_DAILY_LIST : ResultPacket
{
    public int achieve_point;
    public List<AchieveLoginList> achieve_list;
}

/// <summary>
/// Every reward slot is a separate field, so a reward that does not apply arrives as zero or null
/// and not as an absent entry.
/// </summary>
public class Result_REQ_REWARD_ACHIEVE : Result_GET_EQUIP_BOOK
{
    public LordInfo reward_lordexp;                     // 로드 경험치
    public int reward_gold;                             // 돈
    public int reward_jewelry;                          // 쥬얼리
    public int reward_manastone;                        // 마나스톤
    public int reward_friendship_point;                 // 우정포인트
    public int reward_stamina;                          // 스테미너
    public GeneInfo reward_genes;                       // 진화의 유전자
    public CreatureInfo reward_creature;                // 생명체(인간)
    public MonsterInfo reward_monster;                  // 몬스터
    public EquipmentInfo reward_equipment;              // 장비
    public ItemInfo reward_item;                        // 아이템 (유물열쇠, 우편보상열쇠 2건)
    public int reward_permanent_count;                  // 상시 진행을 완료한 카운트
    /// <summary>
    /// Names the next permanent mission to follow once the current one completes.
    /// </summary>
    public string reward_permanent_after_code;          // 상시 미션을 완료후 다음 진행할 코드
    public int reward_point;                            // 일일 미션 완료시 추가 보너스
    public List<PermanentAchieve> permanent_achieve_arr;// 업적 목록
}

public class Result_GET_ACHIEVE_PERMANENT_LIST : ResultPacket
{
    public int achieve_point;
    public List<AchievePermanentList> permanent_ing_list;
    /// <summary>
    /// Completed permanent missions arrive only as codes, while missions in progress carry full
    /// entries.
    /// </summary>
    public List<string> permanent_completion_list;
}

public class Result_REQ_ACHIEVE_PERMANENT_ACCOUNT : ResultPacket
{
    public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_GET_EVENT_REWARD : ResultPacket
{
    public bool received_reward;                         // 이벤트 보상 받았는지 여부
    /// <summary>
    /// Counted in seconds.
    /// </summary>
    public int left_time;                                // 남은 초
}


public class Result_GET_PROMOTION : ResultPacket
{
    public int idx;                         // 프로모션 인덱스
    public int event_code;                  // 이벤트 코드
    public int event_type;                  // 이벤트 타입(일반, 파티션, 이벤트상점)
    public string start_date;               // 시작일
    public string end_date;                 // 종료일
    public string event_title;              // 이벤트 제목
}

public class Result_USE_STAMINA_POTION_PVP : ResultPacket
{
    public LordInfo lord_info;              // 주인 정보
    public int pvp_potion_count;            // pvp 포션 사용 카운트
}

public class Result_GET_LABORATORY_INFO : ResultPacket
{
    public List<Laboratory_tool_info> info;
}

public class Result_USE_LABORATORY : ResultPacket
{
    public LordInfo lord_info;
    public Laboratory_tool_info info;
    /// <summary>
    /// Sent as a float so that fractional multipliers can be carried.
    /// </summary>
    public float multiple;
    public bool daily_achieve;
    public string daily_achieve_code;
    public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_REQ_TRANSFORM_GENE : ResultPacket
{
    public LordInfo lord_info;
    public Laboratory_tool_info lab_info;
    public ItemInfo item;
    public GeneInfo reward_genes;
    public CreatureInfo reward_creature;
    public List<PermanentAchieve> permanent_achieve_arr;
}

public class Result_SET_COSTUME : ResultPacket
{
    /// <summary>
    /// Both sides of the swap are returned so the client can update the newly worn and the removed
    /// costume in one step.
    /// </summary>
    public CostumeInfo set_costume;
    public CostumeInfo unset_costume;
}

// 쿠쿠 장착&해제
public class Result_SET_SOULGEAR : ResultPacket
{
    public List<SoulGearInfo> soulgears;
}
// 쿠쿠주문서 업그레이드
public class Result_SOULGEAR_ENCHANT : ResultPacket
{
    public LordInfo lord_info; // 주인 정보
    public List<ItemInfo> item_list; // 소모될 아이템 리스트
    /// <summary>
    /// When false, the consumed items in item_list still come back, so the client updates the
    /// inventory either way.
    /// </summary>
    public bool is_win; // 업그레이드 성공여부
    public SoulGearInfo soulgear;
}
// 실패한 쿠쿠주문서 재생
public class Result_SOULGEAR_MAKE : ResultPacket
{
    public SoulGearInfo soulgear;
    public List<ItemInfo> item_list;
}
// 아이템 사용
public class Result_USE_ITEM : ResultPacket
{
    public ItemInfo item;   // (반환용) 사용된 아이템
    public LordInfo lord_info;  // (반환용) 경험치 같은 실시간 처리용
}
// 던전포기 저장금지 플래그 세터
public class Result_SET_SAVE_FORCE:ResultPacket
{
    /// <summary>
    /// A single boolean the server echoes back for the save block flag.
    /// </summary>
    public bool isFlag;
}

// 신계 빠른 진행
public class Result_REQ_STAGE_MATCHING : ResultPacket
{
    /// <summary>
    /// Apart from this continuation flag, the matching fields here match
    /// Result_REQ_STAGE_REMATCHING field for field, so any change should be made to both classes.
    /// </summary>
    public bool is_continue;                            // 이어가기 여부
    public long matched_lord_idx;                       // 매칭된 로드 idx
    public int stage;                                   // 스테이지
    /// <summary>
    /// Declared as int and not bool even though it is a yes or no state.
    /// </summary>
    public int is_clear;                                // 마지막 스테이지 클리어 여부
    public int rematching_count;                        // 나머지 리매칭 카운트
    public string dg_code;                              // 던전 달성코드
    public int combo_win;                               // 연승 정보

    /// <summary>
    /// Sent as text in the stated format and not as DateTime, so the client has to parse it before
    /// any time arithmetic.
    /// </summary>
    public string update_date;                          // 매칭된 유저 업데이트 시간(yyyy-mm-dd hh:mi:ss)
    public string nick_name;                            // 매칭된 유저 닉네임
    public int level;                                   // 매칭된 유저 레벨
    public List<CreatureInfo> creatures;                // 매칭된 유저 생명체 리스트
    public List<EquipmentInfo_forFriend> equipments;    // 매칭된 유저 장비 리스트
    public List<CostumeInfo_forFriend> costumes;        // 매칭된 유저 코스튬 리스트
    public List<MasteryInfo> lord_mastery;
    public List<CostumeInfo_forFriend> all_costumes;
    public List<SoulGearInfo> soulgears; 
    public List<SoulGearInfo> all_soulgears;
}
public class Result_REQ_STAGE_START : ResultPacket
{
    /// <summary>
    /// Key for the dungeon session that later key checks and results refer to.
    /// </summary>
    public int dungeon_key;                            // 던전 키
    public bool replay;                                 // 리플레이 여부
}
public class Result_REQ_STAGE_RESULT : ResultPacket
{
    public LordInfo lord_info;                          // 로드 추가 정보

    public int reward_gold;                             // 돈
    public int reward_jewelry;                          // 쥬얼리
    public int reward_manastone;                        // 마나스톤
    public int reward_coin;                             // 매달 지급되는 코인
    public int reward_stamina;                          // 스테미너
    public MonsterInfo reward_monster;                  // 몬스터
    public GeneInfo reward_genes;                       // 진화의 유전자
    public CreatureInfo reward_creature;                // 생명체(인간)
    public bool daily_achieve;                          // 일일 미션 완료여부
    public string daily_achieve_code;                   // 수행해야할 일일 미션     
    public List<PermanentAchieve> permanent_achieve_arr;// 업적 목록

}

public class Result_GET_MY_HEROES : ResultPacket
{
    public List<HeroesInfo> my_heroes;                          // 소유자의 영웅 목록

}

// 초 & 포션 카운트 갱신
public class Result_UPDATE_RESET_COUNT : ResultPacket
{
    public int left_seconds;                            // 리셋까지 남은 초
    public int potion_count;                            // 포션 사용 카운트
}

// 포션으로 관문리셋
public class Result_REQ_RESET_PENETRATION : ResultPacket
{
    public int potion_count;                            // 포션 사용 카운트
        
}

// 만년관에서 다시 만나기
public class Result_REQ_STAGE_REMATCHING : ResultPacket
{
    public long matched_lord_idx;                       // 매칭된 로드 idx
    public int stage;                                   // 스테이지
    public int is_clear;                                // 마지막 스테이지 클리어 여부
    public int rematching_count;                        // 나머지 리매칭 카운트
    public string dg_code;                              // 던전 달성코드
    public int combo_win;                               // 연승 정보

    public string update_date;                          // 매칭된 유저 업데이트 시간(yyyy-mm-dd hh:mi:ss)
    public string nick_name;                            // 매칭된 유저 닉네임
    public int level;                                   // 매칭된 유저 레벨
    /// <summary>
    /// Unlike the first matching reply, rematching also sends the matched user's LordInfo.
    /// </summary>
    public LordInfo lord_info;                          // 매칭된 유저 정보
    public List<CreatureInfo> creatures;                // 매칭된 유저 생명체 리스트
    public List<EquipmentInfo_forFriend> equipments;    // 매칭된 유저 장비 리스트
    public List<CostumeInfo_forFriend> costumes;        // 매칭된 유저 코스튬 리스트
    public List<MasteryInfo> lord_mastery;
    public List<CostumeInfo_forFriend> all_costumes;
    public List<SoulGearInfo> soulgears;
    public List<SoulGearInfo> all_soulgears;       
}

// F2F 신계 언매칭 서비스
public class Result_UNREGISTER : ResultPacket
{

}

// F2F 신계 언매칭 취소 서비스
public class Result_UNREGISTER_CANCEL : ResultPacket
{

}

public class Result_CHANGE_COUNTRY : ResultPacket
{
	/// <summary>
	/// Private, so the JSON mapper may leave it unset and callers cannot read it; 0 means the
	/// change is complete.
	/// </summary>
	private int left_day;		// 국가 변경 완료까지 남은 날수 (0: 완료)
}

public class Result_LOG_LATENCY :ResultPacket {

}


public class Result_COUPON :ResultPacket {
    public string shop_code;
    public string coupon_id;
}

// 금속의 신전 가공 반환값
public class Result_METAL_PROCCESS : ResultPacket
{
    public LordInfo lord_info;
    public List<ItemInfo> metal_info;
    public List<PermanentAchieve> permanent_achieve_arr;// 업적 목록    
}

public class Result_SKILL_LEVELUP_CREATURE : ResultPacket{
    public CreatureInfo creature;
    public GeneInfo gene_info;
    public ItemInfo item_info;
}

public class Result_REQ_MONTHLY_DELIVERY : ResultPacket{
    public int remain_count;
    public string monthly_start_date;
    public bool rev_mail;
}

public class Result_GET_ATTENDANCE_LIST : ResultPacket {
    public bool is_update;		//!< 수정되었으면 true
	public int attendance_time_idx;		//!< 수정 여부를 알 수 있는 스탬프
	/// <summary>
	/// Keyed twice by string, an outer key and then an inner key, each mapping to one
	/// AttendanceInfo.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, AttendanceInfo>> attendance_list;
}

// 단기출석 목록 요청 결과
public class Result_GET_ATTENDANCE_SHORT_LIST : ResultPacket {
    public bool is_update; // 수정되었으면 true
    public int system_attendance_short_update_idx; // 수정 여부를 알 수 있는 스탬프
    /// <summary>
    /// Each popup entry is reset on its own schedule, so the entries do not share one reset time.
    /// </summary>
    public List<ShortTermAttendancePopupInfo> system_attendance_short_popup; // 보상리스트에 각각에 대한 Reset이 다름.
    public List<ShortTermAttendanceDataInfo> system_attendance_short_reward;
}

// 유저 단기 출석 정보 갱신?? 수령?? 요청
public class Result_CHECK_ATTENDANCE_SHORT : ResultPacket {

}

// 내 설정 정보
public class Result_REQ_MY_SETTINGS : ResultPacket{
    /// <summary>
    /// Settings arrive as one raw string, and decoding it is left to the caller.
    /// </summary>
    public string data_info;
}

public class Result_GET_MY_SHOP_POPUP_INFO : ResultPacket {
    public List<ShopPopupInfo> popup_list;		
}

public class Result_SET_MY_SHOP_POPUP_INFO : ResultPacket {
    public ShopPopupInfo popup;			
}

public class DisassembleReward {
    public long equip_idx;
    public int reward_gold;
    public ItemInfo reward_smelt_item;
    public ItemInfo reward_convert_item;
    public ItemInfo reward_alchemy_point;
    public bool is_jackpot;
}

public class Alchemy {
    /// <summary>
    /// -1 means no set equipment was chosen, because valid indexes are not negative.
    /// </summary>
    public long set_equipment_index = -1;

    public ItemInfo item;

    public AlchemySetEquipmentsCount set_equipments_count;
    public List<EquipmentInfo> equipments;
}

public class AlchemySetEquipmentsCount {
    public int grade;
    public int current_count;
    public int max_count;	
}

public class Result_EQUIPMENT_DISASSEMBLE : ResultPacket {
    public LordInfo lord_info;
    public List<DisassembleReward> disassembles;
    /// <summary>
    /// Keyed by string, unlike the list-based item fields elsewhere.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, ItemInfo> items;
    public Alchemy alchemy;
    public List<EquipBook> equip_books;
    public List<PermanentAchieve> permanent_achieve_arr;
}


public class Result_LOG_SHOP_BIRTHDAY : ResultPacket {
    
}

public class Result_TERMS_CONDITIONS:ResultPacket {

}

// 무한의 탑 테이블 값 요청
public class Result_GET_INFINITY_LIST : ResultPacket {
    /// <summary>
    /// Month encoded as an int, such as 2405 for the fifth month of 24.
    /// </summary>
    public int yymm;										// 월회정보
	public bool is_update;				//!< 수정되었으면 true
    public int system_infinity_update_idx;					//!< 수정 여부를 알 수 있는 스탬프
    public List<InfinityData> system_infinity_data;
    public List<InfinityStage> system_infinity_stage;
}

// FTF 무한의 탑 던전 시작
public class Result_INFINITY_START_GAME :Result_START_GAME {
    
}

// FTF 무한의 탑 던전 시작 2ND
public class Result_INFINITY_START_GAME_2ND :Result_START_GAME_2ND {

}

// 던전 클리어 처리
public class Result_GAME_RESULT : Result_GET_EQUIP_BOOK {
    public LordInfo lord_info;
    public FirstClearReward_forResult first_clear_reward;
    public List<GetCreatureExp> crs_exp_result;
    public List<MonsterInfo> mon_reward_result;
    public List<EquipmentInfo> equip_reward_result;
    public List<ItemInfo> item_reward_result;
    public List<GeneInfo> gene_reward_result;
    public List<CreatureInfo> gene_reward_creature;
    public EventCoin event_coin_result;
    public int return_stamina;
    public bool daily_achieve;                          // 일일 미션 완료여부
    public string daily_achieve_code;                   // 수행해야할 일일 미션     
    public List<PermanentAchieve> permanent_achieve_arr;// 업적 목록
    public List<DailyCountInfo> daily_count;
    /// <summary>
    /// Compared with server_yymm, this shows whether the cleared dungeon belongs to an earlier
    /// month, for example 2404 against 2405.
    /// </summary>
    public int dungeon_yymm;                            //!< 클리어한 던전의 연월
    public int server_yymm;                             //!< 서버의 현재 연월
    public RewardObject coocoobox_reward;

    /// <summary>
    /// Initialized so that reading clear_stage does not hit null when the reply leaves this field
    /// out.
    /// </summary>
    public ClearStageInfo clear_stage = new ClearStageInfo();
}

// 랭킹 정보 획득
public class Result_INFINITY_RANK_LIST : ResultPacket {
    /// <summary>
    /// short, where the guild ranking reply uses int for the same 1 and 2 meaning.
    /// </summary>
    public short req_type;              // 1:월간랭킹, 2:지난달 랭킹
    public List<InfinityRankInfo> rank_user_list;
}

//!< 내 월간 랭킹 정보
public class Result_INFINITY_GET_MY_RANK : ResultPacket {
    /// <summary>
    /// -1 means no rank, and it stays -1 when the reply carries no rank.
    /// </summary>
    public int rank = -1;
}

// 클리어 정보 정보 획득 
public class Result_INFINITY_CLEAR_LIST : ResultPacket {
    public int yymm;
    public int system_infinity_update_idx;    
    public List<InfinityClear> clear_list;
}

// 해당 던전정보가 탑인지 체크
public class Result_INFINITY_CHECK_DUNGEON_KEY:ResultPacket 
{
    public int yymm;
}


// ------------------------------ 길드 ------------------------------------------- //


// 요청 길드 정보 다 가져오기 
public class Result_GET_MY_GUILD_INFO : ResultPacket {
	public GuildInfo guild_info;
    public List<GuildMember> guild_member;
    public List<PermanentAchieve> permanent_achieve_arr;
    public int attend_count;
    /// <summary>
    /// Default false, so a reply without this field reads as no attendance reward pending.
    /// </summary>
    public bool is_attand_reward = false;                  
}

// 길드 이름 검색
public class Result_REQ_SEARCH_GUILD : ResultPacket {
    public List<GuildInfo> guild_lists;
}

// 내가 초대된 길드 가져오기
public class Result_GET_INVITED_LIST:ResultPacket {
    public List<GuildInfo> guild_list;
}

// 길드 생성하기
public class Result_REQ_ESTABLISH_GUILD : ResultPacket {
    public List<PermanentAchieve> permanent_achieve_arr;
}

// 길드 이벤트 로그 가져오기
public class Result_GET_LOG_GUILD : ResultPacket{
    public List<GuildHistory> guild_logs;
}

// 길드 정보 수정
public class Result_REQ_DO_GUILD : ResultPacket {

}

// 길드 정보보기
public class Result_GET_VISIT_GUILD : ResultPacket {
    public GuildInfo guild_info;
    public List<GuildMember> guild_member;
}

// 가입 대기한 리스트 
public class Result_GET_REQ_LIST : ResultPacket {
    public List<GuildMember> req_list;
}

// 길드원 초대하기
public class Result_REQ_INVITE_GUILD : ResultPacket {
    
}

// 길드원 관리하기
public class Result_REQ_MANAGE_GUILD : ResultPacket {
    
}

// 길드 가입, 해당 길드 가입가능한지도 체크 & 내가 이미 가입했는지 신청중인지 등
public class Result_REQ_JOIN_GUILD : ResultPacket {
    
}

// 만년관에 나타날 선물용
public class Result_GET_FRIEND_GUILD_INFO : ResultPacket {
    public GuildInfo guild_info;
}

// 단기 출석
public class Result_GET_ATTENDANCE_GUILD_LIST : ResultPacket {
    public bool is_update;		//!< 수정되었으면 true
	public int attendance_guild_time_idx;		//!< 수정 여부를 알 수 있는 스탬프
	public List<AttendanceGuildInfo> attendance_guild_list;
}

// 길드 폐쇄하기
public class Result_REQ_DESTROY_GUILD : ResultPacket {

}

// 길드 출석체크하기
public class Result_REQ_ATTEND_GUILD : ResultPacket {
    public int attend_count;
}

// 길드 출석체크 보상받기
public class Result_REQ_REWARD_GUILD : ResultPacket {

}

// 길드 정보 가져오기(몇회차 참여했나)
public class Result_GET_REWARD_GUILD : ResultPacket {
    public int attend_count;
    public int reward_count;
}

// 길드 - 마을 이펙트 
public class Result_GUILD_MARK : ResultPacket {
    public GuildInfo guild_info;
    public LordInfo lord_info;
}

// 거인
// 길드 - 길드레이드 나의 길드 랭킹 리스트 요청
public class Result_GET_MY_RANK_LIST_GUILD : ResultPacket {   
    public List<GuildRaidMemberRankingList> rank_list;
}

// 길드 - 길드레이드 길드 순위 리스트
public class Result_GET_RANK_LIST_GUILD : ResultPacket{
    /// <summary>
    /// The last week's ranking also arrives in last_rank_list, regardless of which direction was
    /// asked for.
    /// </summary>
    public int req_type;                        // 요청 방향 : 1-> 현재랭킹, 2-> 지난주 랭킹
    public List<GuildRaidGuildRankInfo> rank_list;
    public List<GuildRaidGuildRankInfo> last_rank_list;
}

// 길드 - 메인 요청(메인에 들어가실 때, 항상 호출 되는 명령어)
public class Result_GET_MAIN_RAID_GUILD : ResultPacket{
    /// <summary>
    /// A day index within the current guild raid week.
    /// </summary>
    public int week_count;                      // 오늘이 길드레이드 이번주의 몇번째 요일인가 
    public string pre_week_top;                 // 지난주 길드 1위명
    public GuildMyRank my_guild_rank;           // 나의 길드 순위 및 점수
    public List<GuildDailyRank> daily_first;    // 일별 길드레이드 1위
    public int my_score;                        // 길드레이드 나의 점수
    public GuildRaidRewardInfoAll reward_info;  // 길드레이드 보상 정보(롭,길드전용)

}

// 길드레이드 게임 시작
public class Result_REQ_START_GAME_GUILD : Result_START_GAME_2ND {
    /// <summary>
    /// The same key is later checked for duplicates by Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY.
    /// </summary>
    public int dungeon_key;
    public List<GuildRaidMemberRankingList> rank_list;
    public List<ItemInfo> item_list;
    public LordInfo lord_info; // 로드 정보
    public DailyCountInfo daily_count; // 일반 던전 플레이 카운트
    public int bonus_limit;
    public bool replay; // 리플레이 여부
    public List<PermanentAchieve> permanent_achieve_arr;
}

// 길드레이드  게임 결과
public class Result_REQ_GAME_RESULT_GUILD : Result_GAME_RESULT {
}

// 길드 보상 받기
public class Result_REQ_RECEVE_REWARD_GUILDRAID : ResultPacket {
    public int day_count;
    public GuildRaidRewardInfo reward_lord;
    public GuildRaidRewardInfo reward_daily;
    public GuildRaidRewardInfo reward_guild;
}

// 길드 레이드 dungeon_key 중복검증
public class Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY : ResultPacket {
    public List<GuildRaidMemberRankingList> rank_list;
}

// 고용된 로드 게임 결과
public class Result_SET_HIRED_GUILD : Result_GAME_RESULT {

}

// 이벤트 코인 데이터 가져오기
public class Result_GET_EVENT_COIN_EVENT_TABLE:ResultPacket {
    /// <summary>
    /// Default false, so a reply that leaves out the flag is treated as no table change.
    /// </summary>
    public bool is_update = false;
    public int event_coin_time_idx;								//!< 수정 여부를 알 수 있는 스탬프
    public List<SystemEventCoinEventTable> system_event_coin_event;
    public List<SystemEventCoinRewardTable> system_event_coin_reward;
    public List<SystemEventCoinEquipSuccessProb> system_event_coin_equip_success_prob;
}

// 이벤트 코인 정보 가져오기(이벤트 이름 등)
public class Result_GET_EVENT_COIN_INFO:ResultPacket {
    public EventCoin event_coin;
}

// 장비 잠금 / 해제
public class Result_EQUIPMENT_LOCK:ResultPacket {
    public EquipmentInfo equipment;
}

// 커넥션테이블 읽기
public class Result_CONNECTION_INFO_READ : ResultPacket
{
    public LordConnectionInfo lord_con_info;
}

// 커넥션테이블 쓰기
public class Result_CONNECTION_INFO_WRITE : ResultPacket
{

}

// 로그아웃 하기
public class Result_LOGOUT : ResultPacket
{
    /// <summary>
    /// A fresh seed is returned on logout, just as in Result_GET_SERVER_INFO.
    /// </summary>
    public string seed;
}

// 수호의 탑 던전 시작
public class Result_REQ_START_GAME_DEFENCE :Result_START_GAME {

}

// 수호의 탑 던전 시작2ND
public class Result_REQ_START_GAME_DEFENCE_2ND : Result_START_GAME_2ND {

}

// 수호의 탑 웨이브 시작
public class Result_REQ_WAVE_GAME_DEFENCE : ResultPacket
{

}

// 수호의 탑 던전 결과
public class Result_REQ_RESULT_GAME_DEFENCE : Result_GAME_RESULT
{
   
}

// 수호의 탑 dungeon key중복검사
public class Result_CHECK_DUNGEON_KEY_DEFENCE : ResultPacket
{
    public int wave_count;               // 최대 웨이브
}

// 레밸업 보너스 스탯
public class Result_REQ_LEVELUP_BONUS : ResultPacket {
    public List<int> levelup_bonus;
}

// 빙고 정보
public class Result_BINGO_INFO : ResultPacket {
    public int event_code;
    public int event_level;
    /// <summary>
    /// The board state travels as one string and is decoded elsewhere.
    /// </summary>
    public string board;
    public int line_count;
}

// 빙고 체크
public class Result_BINGO_CHECK : ResultPacket {
    public int event_code;
    public int event_level;
    public string board;                            // 빙고판 정보
    /// <summary>
    /// A plain amount here, where other replies send a full EventCoin object.
    /// </summary>
    public int event_coin;                          // 보상 이벤트 코인
    public int line_count;
    public bool is_level_complete;
    public LordInfo lord_info;
    public List<BingoReward> reward_info;
    public List<EquipBook> equip_books;
    public List<PermanentAchieve> permanent_achieve_arr;
}
