using System;
using System.Collections.Generic;
using UnityEngine;
using ProtocolEnums;

namespace Protocols
{
	public class LoginResult
	{
		public long lord_idx { get; set; }
		public string access_code { get; set; }
	}

	public class LordInfo
	{
		/// <summary>
		/// -1 in every numeric field marks a value not yet received from the server.
		/// </summary>
		public long lord_idx = -1; //로드 식별자
		public string nick_name = string.Empty; //로드 닉네임
		public byte gender;
		public byte lord_level;

		public int gold = -1;        //로드의 보유재화 정보
		public int cash_gold = -1;        //현금 골드
		public int jewelry = -1;
		public int cash_jewelry = -1;    //현금 보석
		public int friendship_point = -1; //우정포인트
		public int manastone = -1;    //마나석
		public int coin = -1;    //국가별 별도 이벤트 코인
		public short ex_level = -1;	//특수레벨

		public int experience = -1; //로드 경험치
		public int friend_max = -1; //최대길드원 수
		public int monster_max = -1; //보유 가능한 몬스터 칸수
		public int equipment_max = -1; //보유 가능한 장비 칸수

		public int max_stamina = -1; //최대 스테미나
		public int stamina = -1; //보유스테미나
		public int stamina_time = -1; //스테미나 충전 남은 시간 - 초 단위)

		public int bt_lord_point = -1; // 실시간 대전 로드 점수
		public int ut_lord_point = -1; // 점령전 로드 점수

		public int bt_buy_left_count = -1; // 점수 리셋권 사용 가능 남은 횟수 - 실시간 대전
		public int ut_buy_left_count = -1; // 점수 리셋권 사용 가능 남은 횟수 - 점령전

		public int mastery_reset_count = -1; // 마스터리 초기화 가능 횟수

		public int lord_gauge = -1; // 로드 게이지
	}// public class LordInfo {

	//로드 업데이트 정보
	public class UpdateLordInfo
	{
		/// <summary>
		/// No default, unlike the other fields, so an unset level reads 0 rather than -1.
		/// </summary>
		public byte lord_level;

		public int gold = -1; //로드의 보유재화 정보
		public int jewelry = -1;

		public int experience = -1; //로드 경험치

		public int max_stamina = -1; //최대 스테미나

		public int stamina = -1; //보유스테미나

		public int bt_lord_point = -1; // 실시간 대전 로드 점수
		public int ut_lord_point = -1; // 점령전 로드 점수
	}// public class UpdateLordInfo {

	public class PotentialInfo
	{
		public long idx = 0; //인덱스
		/// <summary>
		/// Valid kinds are 1 to 16; kinds 7 and 8 are never rolled for jewels.
		/// </summary>
		public int pt_no; //포텐셜 종류 //포텐셜 종류( 1~16 종류 중 1종류, 7, 8은 보석용으로 발생 안함)
		public int pt_code; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_phase; //포텐셜 단계 //강화비용에 따라 최소 최고 단계 제한(1~5단계)
		/// <summary>
		/// Range 0 to 5; raising one phase adds 5 levels.
		/// </summary>
		public int pt_level; //포텐셜 강화 레벨//하나의 phase 상승시키면 5레벨씩 강화(0~5)
	}// class PotentialInfo {	

	public class PotentialMultiInfo
	{
		public long idx = 0; //인덱스
		public long crs_idx;
		public int pt_no; //포텐셜 종류 //포텐셜 종류( 1~16 종류 중 1종류, 7, 8은 보석용으로 발생 안함)
		public int pt_phase; //포텐셜 단계 //강화비용에 따라 최소 최고 단계 제한(1~5단계)
		public int pt_level; //포텐셜 강화 레벨//하나의 phase 상승시키면 5레벨씩 강화(0~5)

		public int pt_code1; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code2; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code3; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code4; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code5; //포텐셜 코드 //포텐셜 효과별 코드

		public int pt_code6; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code7; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code8; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code9; //포텐셜 코드 //포텐셜 효과별 코드
		public int pt_code10; //포텐셜 코드 //포텐셜 효과별 코드

		public bool is_update;
	}// class PotentialMultiInfo {	

	public class EquipOptionInfo
	{
		public long ropt_idx = 0; //옵션에 대한 인덱스
		public string ropt_code; //옵션에 대한 코드
	}// class EquipOptionInfo {

	public class CreatureInfo
	{
		public long crs_idx = -1; //몬스터 식별자
		public string crs_code = string.Empty; //몬스터 종족에 대한 코드(ex. T00C0001 기본은 종족 코드 + 성별 코드)
		public byte crs_level; //몬스터 레벨
		public int experience = -1; //경험치
		public byte grade; //진화정보
		public byte passive_level; //펫 스킬레벨
		public float mastery; //몬스터 친밀도
		public int skill_level_01 = 1; //스킬 레벨
		public int skill_level_02 = 1; //스킬 레벨
		public int skill_level_03 = 1; //스킬 레벨
		public int skill_level_04 = 1; //스킬 레벨

		/// <summary>
		/// Null until the server sends potentials; callers must check before iterating.
		/// </summary>
		public List<PotentialInfo> potentials = null; //포텐셜 리스트

		public CreatureInfo ()
		{
		}
	}// public class CreatureInfo {

	public class MonsterInfo
	{
		public long mon_idx = 0; //보유몬스터 식별자
		public string mon_code; //몬스터 코드
		public int mon_level; //레벨
	}// class MonsterInfo {	

	public class MasteryInfo
	{
		public long mastery_idx = 0; //마스터리 데이터 식별자
		public string mastery_code; //마스터리 코드
		public int now_grade_cnt; //현재 마스터리에 투자된 cnt
	}// class MasteryInfo {

	public class GetCreatureIdx
	{
		public ErrorCodes ERROR;
		public long crs_idx;
	}// public class GetCreatureIdx {

	public class GetEquipmentIdx
	{
		public ErrorCodes ERROR;
		public long equip_idx;
	}// public class GetEquipmentIdx {

	public class GetCreatureExp
	{
		public ErrorCodes ERROR;
		public int now_level;
		public int now_exp;
		public long crs_idx;
	}// public class GetCreatureExp {

	public class LordInfo_forResult
	{
		public int now_gold; //현재 가진 돈(보석, 우정포인트, 마나도 포함시키려면 포함)
		public int now_manastone; //현재 가진 돈(보석, 우정포인트, 마나도 포함시키려면 포함)

		public int now_exp; //로드 경험치
		public int now_level;

		public int bt_lord_point; // 로드 점수
		public int ut_lord_point; // 성 점령전 로드 점수

		public int max_stamina; //최대 스테미나
		public int now_stamina; //현재 스테미나
		public int left_stamina_time; //스테미나 충전 남은 시간

	}// public class LordInfo_forResult {

	public class FirstClearReward_forResult
	{
		public bool is_first_clear;

		public CreatureInfo reward_creature;
		public EquipmentInfo reward_equipment;
		public MonsterInfo reward_monster;
		public ItemInfo reward_item;
		public GachaInfo reward_gacha;
		public GachaSetInfo reward_gacha_set;
		public GeneInfo reward_gene;

		public int reward_gold = -1;              //첫 클리어 보상 골드
		public int reward_jewelry = -1;           //첫 클리어 보상 보석
		public int reward_manastone = -1;         //첫 클리어 보상 마나석
		public int reward_lord_exp = -1;          //첫 클리어 보상 로드경험치
		public int recruit_type = -1;             //계약의 서 or 마나의 서
	}//public class FirstClearReward_forResult {

	public class LordFriend
	{
		public long list_idx;                   //lord_friend_list 인덱스
		public long friend_idx;                 //친구의 lord_idx

		public string friend_nick;              //친구의 닉네임
		public int lord_level;                  //친구의 로드 레벨
		public string line;                    //환경서버 명칭
		public DateTime last_play_date;          //마지막 접속 날짜

		public HiredInfo hired_soldier;         //용병 정보 - 없으면 null
	}//public class LordFriend {

	public class ClearStageInfo
	{
		public string dg_code;              //던전 코드
		public int score_type;               //점수 구분
		public int score;                   //점수
		public int clear_cnt;               //클리어 한 횟수

		public ClearStageInfo ()
		{
		}

		/// <summary>
		/// Stores the code as uppercase hex text, so 4095 becomes "FFF".
		/// </summary>
		public ClearStageInfo (int dg_code)
		{
			this.dg_code = dg_code.ToString ("X");
			// Both constructors start with score type 4, score 0 and no clears.
			score_type = 4;
			score = 0;
			clear_cnt = 0;
		}
		public ClearStageInfo (string dg_code)
		{
			this.dg_code = dg_code;
			score_type = 4;
			score = 0;
			clear_cnt = 0;
		}
	}

	public class EquipmentInfo
	{
		public long equip_idx = -1; //장비 식별자
		/// <summary>
		/// -1 when the equipment is not worn by a monster.
		/// </summary>
		public long crs_idx = -1; //장착몬스터 식별자
		public string equip_code = string.Empty; //장비 코드/ 몬스터가 아니면 아무것도 없음
		public int max_enchant_cnt; //최대 강화 복구 값
		public int enchant_cnt; //강화 횟수/ 강화가 아니면 아무것도 없음
		public short belong_count; //해당 장비가 세트 효과로 소지 정보만 의미가 있음
		public List<string> options;  //옵션 리스트
		public byte is_lock;
	}//public class EquipmentInfo {

	public class EquipmentInfo_forFriend : EquipmentInfo
	{
		public string crs_code = string.Empty; //장착몬스터 식별자
	}

	public class CostumeInfo_forFriend : CostumeInfo 
	{
		public string crs_code = string.Empty;
	}

	public class SoulGearInfo_forFriend : SoulGearInfo
	{
		public string crs_code = string.Empty;
	}

	//마스터리 개방 요청시
	public class ReqOpenMastery
	{
		public string open_code = string.Empty;
		public int count;

		public ReqOpenMastery ()
		{
		}

		public ReqOpenMastery (string code, int cnt)
		{
			open_code = code;
			count = cnt;
		}
	} //class ReqOpenMastery {

	public class ErrorInfo
	{
		public ErrorCodes ERROR;
	} //public class ErrorInfo {

	public class ReadSubStoryInfo
	{
		public int ss_code;
		public bool recv_reward;
	} //public class ReadSubStoryInfo {

	public class EventTable
	{
		public int idx; //고유번호
		public string region_code; //국가 코드 *
		public string dungeon_code; //보상이 상승하는 던전 코드, 00000000은 모든 던전*
		public int control_type; //1: 날짜기준, 2: 요일 기준*
		public DateTime start_date; //이벤트 시작일
		public DateTime start_time; //이벤트 시작일짜
		public DateTime end_date; //이벤트 종료날짜
		public DateTime end_time; //이벤트 종료날짜

		public bool monday; //월
		public bool tuesday; //화
		public bool wednesday; //수
		public bool thursday; //목
		public bool friday; //금
		public bool saturday; //토
		public bool sunday; //일

		public float main_crs_exp_rate; //(mcrs_exp) 몬스터 경험치, 일반 전투 5
		public float main_gold_rate; //(gold) 골드 보상, 일반 전투 5
		public float main_lord_exp_rate; //(lord_exp) 로드경험치,1 
		public float main_gene_rate; //(gene) 오브 보상 증가율, 일반 전투 5
		public float main_manastone_rate; //(manastone) 마나석 보상 증가율, 일반 전투 5 
		public float cost_stamina_rate; //(cost_stamina_rate) 스테미나 감소 정도 – 1이 원본 2면 2배가 되도록

		public string tooltip; //튤팁
	} //public class EventTable {

	public class CoinEventTable
	{
		public int idx;
		public string region_code;
		public int control_type;
		public DateTime start_date;
		public DateTime start_time;
		public DateTime end_date;
		public DateTime end_time;
		/// <summary>
		/// Indexed by language: 0 is KR, 1 is JP, 2 is EN.
		/// </summary>
		public string[] coin_name;         //[0] = KR / [1] = JP / [2] = EN
		public string coin_sprite;
		public string tooltip;
    } //public class CoinEventTable {

    public class Mail
	{
		public long mail_idx; //식별자
		public long from_idx; //보낸 사람
		public string from_nick; //보낸 사람 닉네임 
		/// <summary>
		/// -1 marks a filtered mail and 0 a mail with no operator.
		/// </summary>
		public MailKind m_kind; //메일 종류//-1:필터링 됨 ,  0: 오퍼레이터 없음
		public MailSendType m_type; //보상 타입으로 사용/종류 1: 텍스트로만 발송, 2: 아이템 정보 포함하여 발송
		public string m_value; //발송 데이터
		public int item_type; //아이템 종류 (계약의 서, 캡슐, 자유선택 등등)
		/// <summary>
		/// A forced expiry (deletion) is sent as -1.
		/// </summary>
		public DateTime expire_date; //유효기간 (2016-05-11-13:15:32) 강제 만료(삭제)는 -1로 넣어서 보낸다.

		public string item_value_01 = string.Empty; //아이템 상세 정보
		public string item_value_02 = string.Empty;
		public string item_value_03 = string.Empty;
		public string item_value_04 = string.Empty;
		public string item_value_05 = string.Empty;
		public string item_value_06 = string.Empty;
		public string item_value_07 = string.Empty;
		public string item_value_08 = string.Empty;
		public string item_value_09 = string.Empty;
	} //public class Mail {

	public class ExpeditionFriendMercenary
	{
		public CreatureInfo creatureInfo;
		public int index;
	} //public class ExpeditionFriendMercenary {

	public class ExpeditionGroupInfo
	{
		public long ex_idx;
		public int artifact_type;
		public byte ex_slot; //파견대 슬롯 번호
		public string region_code; //기지 국가 코드 'KR' 'JP' 등등
		public int ex_time; //파견 대기 시간

		public long my_crs_idx; //멤버 식별자

		public string my_crs_code;
		public int my_crs_level; //멤버 레벨
		public int my_crs_grade; //멤버 진화 단계

		public long friend_idx_1; //멤버 식별자

		public string crs_code_1;
		public int crs_level_1; //멤버 레벨
		public int crs_grade_1; //멤버 진화 단계

		public long friend_idx_2; //멤버 식별자

		public string crs_code_2;
		public int crs_level_2; //멤버 레벨
		public int crs_grade_2; //멤버 진화 단계

		public int left_seconds; //남은 초

	} //public class ExpeditionGroupInfo {

	public class RankingList
	{
		public int ranking_num; //순서 번호
		public long lord_idx; //로드 식별자
		public int pvp_point;
		public string nick_name; //닉네임
		public int lord_level; //로드 레벨
		/// <summary>
		/// Null when the player has no entry.
		/// </summary>
		public HonourInfo honour_info; //명예의 전당 정보 - 없으면 null
		public CostumeInfo costume_info; //코스튬 정보 - 없으면 null
		public List<SoulGearInfo> soulgear_info;
		public string grade_code;
	} //public class RankingList {

	public class HonourInfo
	{
		public long crs_idx;

		public string crs_code;
		public byte crs_level;
		public byte grade;

		public HonourInfo ()
		{
			crs_idx = -1;
			crs_code = string.Empty;
			crs_level = 0;
			grade = 0;
		}
	} //public class HonourInfo {

	public class HistoryCreatureInfo
	{
		public long crs_idx;

		public string crs_code;
		public byte crs_level;
		public byte grade;

		public HistoryCreatureInfo ()
		{
			crs_idx = -1;
			crs_code = string.Empty;
			crs_level = 0;
			grade = 0;
		}
	}//public class HistoryCreatureInfo {

	public class HistoryInfo
	{
		public long my_lord_idx; //내 로드idx

		public bool is_attack;
		public bool is_revenge;
		public bool is_win;
		public int score_gap;

		public long opp_lord_idx; //상대 로드idx
		public string opp_nick_name; //닉네임
		public int opp_score;

		public DateTime matching_date; //배틀 날짜
		public int week_count;

		public List<HistoryCreatureInfoSimple> my_crs;
		public List<CostumeInfo_forFriend> my_cos;

		public List<HistoryCreatureInfoSimple> opp_crs;
		public List<CostumeInfo_forFriend> opp_cos;

		public List<SoulGearInfo_forFriend> my_soulgear;
		public List<SoulGearInfo_forFriend> opp_soulgear;

	} //public class HistoryInfo {

	public class HistoryCreatureInfoSimple
	{
		/// <summary>
		/// Single-letter names keep the payload short; each one matches the field named in its
		/// comment.
		/// </summary>
		public long i; //idx

		public string c; //code

		public byte l; //level

		public byte g; //grade

		/// <summary>
		/// Same defaults as HistoryCreatureInfo: -1 idx, empty code, zero level and grade.
		/// </summary>
		public HistoryCreatureInfoSimple ()
		{
			i = -1;
			c = string.Empty;
			l = 0;
			g = 0;
		}
	}//public class HistoryCreatureInfoSimple {

	public class MatchingLordInfo
	{
		public long opp_lord_idx; //매칭된 아이디

		public string nick_name; //닉네임
		public int level;
		public int honour_point;
		public bool is_clear;

		public List<CreatureInfo> creatures; //몬스터 정보
		public List<EquipmentInfo_forFriend> equipments;

		public List<CostumeInfo_forFriend> costumes;
		public List<MasteryInfo> lord_mastery; //로드 마스터리 정보

		public List<CostumeInfo_forFriend> all_costumes; //코스튬 정보
		public List<SoulGearInfo> soulgears; //영혼결정 정보
		public List<SoulGearInfo> all_soulgears; //영혼결정 정보

		public string grade_code;
	} //public class MatchingLordInfo {

	public class PvPResultRewardInfo
	{
		public int gold;
		public int jewelry;
		public int manastone;
		public int stamina;
		public string item_code;
		public int item_count;
	}//public class PvPResultRewardInfo {

	public class ServerInfo
	{
		public string server_type = string.Empty;
		public string server_ip = string.Empty; //서버 아이피
		public int server_port; //서버 포트
		
	} //public class ServerInfo {

	public class ShopInfo
	{
		public int idx;
		public string shop_code;
		public short shop_kind;					// 상품에 맞는 종류 - 3종
		public string numbering;				// 상품 넘버링 컬럼
		public int item_count;					// inner_popup_item_count 컬럼
		public int item_count_bonus;			// inner_popup_bonus 컬럼
		public string package_code;
		public string package_group_code;
		public short item_category;				// 상품 콘텐츠 타입 
		public string item_code;
		public short first_bonus;               // 첫구매 보너스(상품구매이력 있으면 없데이트되므로.)
		public short gacha_weight_no;
		public short gacha_weight_10;
		public int price_cash;                  // 가격 캐쉬 원화(원 - 단위 - 부가세 포함)
		public int price_cash_sale;             // 가격 캐쉬 원화(원 - 단위 - 부가세 포함)
		/// <summary>
		/// When no price is set at all, the item is free.
		/// </summary>
		public int price_jewelry;               // 가격 보석  / 가격 정보 아무것도 없으면 무료상품
		public int price_friendship_point;      // 가격 우정
		public int price_coin;                  // 가격 이벤트코인
		public int price_gold;                  // 가격 금화
		public string tab_pos;					// 상점 상품 행 - 해당 정보대로 인벤 TAB 넣어 준다.
		public string display_image;			// 축약서-파랑문서-상단 생략문구 / 캡슐-그려진형태 파일명 / 보석-패키지 띠지 이미지 파일명
		public string display_order;
		public string shop_open;
		public float discount_rate;
		public int frame;
		public int icon_tag;
		public short sell_country;
		public short limit_type;
		public short limit_max;
		public short limit_hide;
		/// <summary>
		/// Indexed by language: 0 KR, 1 JP, 2 EN, 3 FA.
		/// </summary>
		public string[] shop_name;				//shop_name[0]=KR, shop_name[1]=JP, shop_name[2]=EN, shop_name[3]= FA, 
		public string[] shop_desc;				//short_desc[0]=KR, shop_desc[1]=JP, shop_desc[2]=EN, shop_desc[3]= FA, 
		public DateTime reg_date;				//상품등록일.
	} //class ShopInfo {

	public class ShopContentsInfo
	{
		public int idx;
		public string shop_code;
		public byte shop_content;
		public int event_code;
		public short item_category;
		public string item_code;
		public int item_count;
		public int item_value;
		public short gacha_weight_no;
		public short gacha_weight_10;
		public string price_code;
		public int price_count;
		public byte tab_pos;
		public string display_image;
		public byte display_order;
		public short frame;
		public short limit_type;
		public short limit_max;
        public string[] shop_name;              //상품 이름 SHOP_NAME[0]=KR, SHOP_NAME[1]=JP, SHOP_NAME[2]=EN, SHOP_NAME[3]= FA, 
        public string[] shop_desc;              //상품 상세 내용 SHOP_DESC[0]=KR, SHOP_DESC[1]=JP, SHOP_DESC[2]=EN, SHOP_DESC[3]= FA, 
    } //public class ShopContentsInfo {

    public class ShopPackageInfo
	{
		public int idx;
		public string package_code;
		/// <summary>
		/// Holds three shop codes.
		/// </summary>
		public string[] shop_code;		//상품코드 3개 
		public DateTime reg_date;
		public string package_img;
		public short main_num;
		public short sub_num;
	} //public class ShopPackageInfo {

	public class ShopPackagePopup
	{
		public int idx;
		public short popup_id;		//ID
		public short package_group_id;
		public short popup_type;
		public short purchaselimit_check;
		public short group_purchase_limit;
		public short package_purchase_limit;
		public short event_button;
		public string event_button_icon;
		public string banner;
		public string[] popup_title;	
		public string[][] popup_desc;	
		public string[] button_title;	
		public string group_color;
		public string group_img;
		public short name_on;
		public short desc_on;
		public string package_order;
	} //public class ShopPackagePopup {

	public class ShopPackageControl
	{
		public int idx;
		public short target_popup_id;
		public short show_type;
		public short show_num;
		public short show_days;
		public short show_reshowrate;
		public short condition_area;
		public short codition_dungeon_check_type;
		public string condition_dungeion_id;
		public short condition_totalcash;
		public short condition_totalcash_month;
		public int condition_lord_level_over;
		public int condition_lord_level_below;
		public string condition_creature_id;
		public int condition_creature_lv;
		public int condition_creature_rank;
		public short condition_equip_type;
		public short condition_equip_quality;
		public short condition_country;
		public short condition_purchasecheck_type;
		public short condition_purchasecheck_id;
		public short condition_monthly_delivery;
	} //public class ShopPackageControl {

	public class ShopSetEquipEvent
	{
		public int idx;
		public int event_no;
		public string shop_code;
		public string shop_icon;
		public string set_group_code_01;
		public string set_group_code_02;
		public string set_group_code_03;
		public string title_label;
		public short event_on;
		public string event_title;
		public string event_desc;
		public string popup_image;
		public string banner_image;
	} //public class ShopSetEquipEvent {

	public class ShopSellTime
	{
		public int idx;
		public int event_no;
		public int shop_type;
		public string shop_code;
		public DateTime start_date;
		public DateTime end_date;
	} //public class ShopSellTime {

	//금액랭킹이벤트 개인 정보
	public class TotalTierInfo
	{
		public int total_tier;
		public int month_tier;
	}//public class TotalTierInfo {

	public class ShopBuyCount
	{
		public string shop_code;
		public int buy_count;
	}//public class ShopBuyCount {

	/*
	 *  커뮤니티 타입
	 * COMMUNITY_BOARD_TYPE_NOTICE = 1,		공지사항
	 * COMMUNITY_BOARD_TYPE_EVENT = 2,		이벤트
	 * COMMUNITY_BOARD_TYPE_UPDATE = 3,		업데이트
	 * COMMUNITY_BOARD_TYPE_FAQ = 4,		FAQ
	 * COMMUNITY_BOARD_TYPE_GUIDE = 5		가이드
	 */
	public class BoardContents
	{
		public long idx = 0;      // 인덱스
		/// <summary>
		/// Only meaningful on FAQ boards.
		/// </summary>
		public int like = 0;      // 좋아요 개수, COMMUNITY_BOARD_TYPE_FAQ일 때 해당
		public long lord_idx = 0; // 작성자 idx
		public string nick_name;  // 작성자 닉네임
		public string content;    // 작성내용

		public BoardState state = BoardState.Normal;

		/*
		 * BOARD_STATE_0 = 0		활성화
		 * BOARD_STATE_1 = 1		대기
		 * BOARD_STATE_2 = 2		노출중
		 * BOARD_STATE_3 = 3		비공개
		 * BOARD_STATE_4 = 4		삭제예정
		 */
	}	

	public class GeneInfo
	{
		public long gene_idx;              //식별자
		public string gene_code;            //유전자 정보/종류
		public int gene_count;              //보유 갯수
		public bool gene_received;          //게임 보상을 통해 제공한 수량만큼 받았다는 의미
	}// public class GeneInfo {

	public class DailyCountInfo
	{
		public LimitCountType daily_type;
		public string daily_code;
		public int daily_count;
		public LimitCountPeriodType limit_type;
		public int limit_type_value;
		public int limit_max;
		public int buy_count;
	}// public class DailyCountInfo {

	public class ShopPopupInfo
	{
		public int popup_code;
		public DateTime reg_date;
		public int limit_day;
	}

	public class AchieveList
	{
		public string count_type;
		public int count;
	}	//public class AchieveList {

	public class AchieveLoginList
	{
		public string count_type;
		public int count;
		public bool is_rev;
	}//public class AchieveLoginList {

	public class AchievePermanentList
	{
		public int tap_idx;
		public string p_type;
		public string p_order;
		public int p_count;
	}//public class AchievePermanentList {

	public class EquipEquipmentInfo
	{
		public long equip_idx;
		public long crs_idx;
		public string equip_state;
		public short belong_count;
	}//public class EquipEquipmentInfo {

	public class ItemInfo
	{
		public string item_code; //아이템 코드
		public int item_count; //아이템 수량
		public long item_idx = -1;
	}// public class ItemInfo

	//가챠 정보
	public class GachaInfo
	{
		public string gacha_code; //가챠 코드
		public int gacha_count; //가챠 수량
	}// public class GachaInfo

	//가챠 세트 정보
	public class GachaSetInfo
	{
		public string gacha_set_code; //가챠 세트 코드
		public int gacha_set_count; //가챠 세트 수량
	}// public class GachaSetInfo

	//코스튬 정보
	public class CostumeInfo
	{
		public long costume_idx = -1;
		public string costume_code;
		public long crs_idx = -1;

	}// public class CostumeInfo

	//영혼결정 정보
	public class SoulGearInfo : ICloneable
	{
		public long sg_idx = -1;
		public string sg_code;
		public long crs_idx = -1;
		public int enchant_cnt = 1;


		/// <summary>
		/// Copies every field by value, so changing the clone leaves the source unchanged.
		/// </summary>
		public object Clone ()
		{
			SoulGearInfo new_equip = new SoulGearInfo ();
			new_equip.sg_idx = sg_idx;
			new_equip.crs_idx = crs_idx;
			new_equip.enchant_cnt = enchant_cnt;
			new_equip.sg_code = sg_code;

			return new_equip;
		}

	}// public class SoulGearInfo

	public class HeroesInfo
	{
		public long crs_idx;	//크리쳐 Idx
		public int hp;	//Hp
		public int mp;	//MP
		public HeroesInfo ()
		{
			crs_idx = -1;
			hp = -1;
			mp = -1;
		}
	}//public class HeroesInfo

	public class Laboratory_tool_info
	{
		public byte tool_type;
		public short level;
		public int exp;
		public int left_time;
		public byte use_count;
		public byte cash_count;
	}//public class Laboratory_tool_info


	public class VersionInfo
	{
		public short storetype;
		public string version;
		public string inspect_verion;

		/// <summary>
		/// Casts the raw short straight to StoreType, so an undefined number comes back as an
		/// unnamed enum value.
		/// </summary>
		public StoreType StoreType {
			get { return (StoreType)storetype; }
		}
	} //class VersionInfo {

	public class PermanentAchieve
	{
		public bool permanent_achieve = false;
		public string acv_permanent_code = string.Empty;
		public int permanent_count = -1;
	}

	public class RewardObject
	{
		public int count;                      //보상 수량
		public int level = 0;
		public ServerResourceType reward_type = ServerResourceType.None;    //보상 종류
		public string code = string.Empty;                   //보상 코드
	}// public class RewardObject {

	public class GameReward
	{
		public int crs_exp = 0;
		public int gold = 0;
		public int lord_exp = 0;
		/// <summary>
		/// Null when no coin was rewarded, and rewards stays null until it is filled.
		/// </summary>
		public EventCoin event_coin = null;
		public List<RewardObject> rewards = null;

		public GameReward()
		{
		}
	}// public class GameReward {

}// namespace Protocols {
