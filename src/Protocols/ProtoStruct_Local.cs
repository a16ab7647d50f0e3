using System;
using System.Collections.Generic;
using Protocols;
using ProtocolEnums;


namespace Protocols
{



	//요일별 출석 팝업 정보
	public class ShortTermAttendancePopupInfo //백오피스
	{
		public byte target;             //대상 영웅 무관신(신규유저)
		public int popup_code;          //팝업코드(연결코드)
		public string start_date;         //시작일
		public string end_date;           //종료일
		public string reward_end_date;    //보상일
		public short is_serial;         //연속 출석 체크 
		public byte due_days;           //만기일(서버 날짜 기준) 
		/// <summary>
		/// 1 ends at midnight the same day, 2 at a set time the next day.
		/// </summary>
		public short due_ends;          //1 : 당일자정,  2: 익일 지정 시각
		public int popup_title;         //팝업타이틀
		public int popup_desc;          //서브타이틀
		public int popup_warning;		// 팝업 상세 설명
	}

	//요일별 출석 보상 정보
	public class ShortTermAttendanceDataInfo //백오피스
	{
		public int popup_code;			//팝업코드(연결코드)
		public byte day_no;				//출석번호
		public int name;				//1개 선택 보상 텍스트 키
		public string desc;				//1개 선택 보상 텍스트
		public byte reward_type;        //보상 유형
		public List<int> reward_values;	//보상 값
		public string display;			//보상 표시 방식
	}

	//단기 출석 체크 정보
	public class AttendanceShort // local Protocol - 서버에서 주는 정보 아님.
	{
		public int popup_code; //팝업 코드
		public int now_count; //현재 출석횟수
		/// <summary>
		/// One entry per attendance day.
		/// </summary>
		public List<byte> check_list; //출석 체크
		public DateTime update_date; //업데이트날짜
		public DateTime reg_date; //계약날짜
		public bool is_update; //로드 받고 저장 체크
		public short target; //target에 따른 시간 추가
		public short due_days;  //due_days 추가저장
	}

	//인피니티 인덱스와 dg_code 그리고 몬스터 인덱스 정보를 가지고 있는 테이블 정보
	public class InfinityData
	{
		public int idx; //인덱스
		public string stage_id; //인피니티 스테이지 이름
		public string map_prefeb; //맵 프레팹 명 
		public int mi_no;
		public List<string> desc;
		public List<string> tip;
	}//public class InfinityData {

	//인피니티 스테이지 정보
	public class InfinityStage
	{
		public int idx; //인덱스

		public int stage_month; //해금 시점

		public string dg_code; //인피니티 dungeon_code String 시절의 별개 이름
		public string stage_id; //인피니티 테이블 스테이지 코드

		public int end_turn; //종료까지 턴
		/// <summary>
		/// The comments on these two fields look swapped against their names, so read the values by
		/// their names.
		/// </summary>
		public int extra_level; //스킬 레벨 상승량
		public int extra_skill_level; //패시브 레벨 상승량

		public short monster_first_turn; //몬스터 최초 등장턴
	}//public class InfinityStage {

	//인피니티 내 클리어한 스테이지 정보
	public class InfinityClear
	{
		public int yymm;
		public string dg_code;
	}//public class InfinityClear {

	//미공개 상태일 때 고용된 몬스터 정보
	public class HiredInfo : CreatureInfo
	{
		// CreatureInfo : crs_idx, crs_code, crs_level, grade, potentials
		public string costume_code; //코드
		public List<string> soulgear_codes; //영혼결정 코드들
	}

	//인피니티 랭킹 정보
	public class InfinityRankInfo : LordFriend
	{
		// LordFriend : list_idx, friend_idx, friend_nick, lord_level, line, last_play_date, hired_soldier
		public int rank; //렝킹
		public DateTime reg_date; //랭킹이 들어간 날짜
	}//public class InfinityRankInfo {
	
	//길드 리스트 정보
	public class GuildListInfo {
		public long guild_idx;              //길드 식별자
		public string guild_name;           //길드 명칭
		public int guild_count;             //현재 인원
		public int guild_max_count;         //최대 인원
		public string guild_intro;          //길드 소개문구

		public short guild_emblem_panel;    //길드 배경 이미지 번호
		public short guild_emblem_logo;     //길드 로고 이미지 번호
		
		//업적 활성화 조건
		public int guild_level;             //길드 레벨
		public int guild_exp;               //경험치
	}// public class GuildListInfo {

	//길드 정보
	public class GuildInfo : GuildListInfo {
		public string guild_notice;         //길드 공지 사항
		public int guild_state;             //길드 가입 상태
		public DateTime reg_date;           //길드 가입 날짜
		
		//길드 마스터 정보
		public string guild_master_name;    //길드 마스터 이름
		public long guild_master_lord_idx;  //길드 마스터 idx
	}// public class GuildInfo {

	//나의 길드 기여도 랭킹 정보
	public class GuildMyRank {
		public int guild_rank;              //내 기여도 순위
		public long guild_score;            //내 누적 기여도
		public int guild_all;               //길드원 수
	}//public class GuildMyRank {

	//길드 일일 클리어 관련 정보
	public class GuildDailyClear {
		public int day_count;               //소탕권 step
		/// <summary>
		/// 0 means not cleared today; any other value means cleared.
		/// </summary>
		public int is_clear;                //당일 클리어 여부(0 : 미클리어, 그 이외는 클리어)
	}// public class GuildDailyClear {

	//길드 일일 클리어 랭킹 정보
	public class GuildDailyRank {
		public int day_count;
		public string guild_name;              //길드 명칭
		public short  guild_logo;           //로고 이미지 번호
		public short  guild_panel;          //배경 이미지 번호
		/// <summary>
		/// Copies all four fields, leaving this instance identical to newInfo.
		/// </summary>
		public void UpdateInfo(GuildDailyRank newInfo) {
			this.day_count = newInfo.day_count;
			this.guild_name = newInfo.guild_name;
			this.guild_logo = newInfo.guild_logo;
			this.guild_panel = newInfo.guild_panel;
		}
	}

	//길드 주간 기록 랭킹 리스트 목록
	public class GuildRankInfo : GuildListInfo {
		public long rank_score;             //랭킹 기여도
		public int rank;                    //랭킹 순서
	}// public class GuildRankInfo {

	//길드 주간 기록 랭킹 나의 기여도 정보
	public class GuildRankMyInfo : LordFriend {
		public int rank;                    //랭킹 순서
		public int rank_score;              //랭킹 기여도
	}// public class GuildRankMyInfo : LordFriend {

	public class GuildRaidMemberRankingList : LordFriend {
		public int rank;                    //랭킹 순서
		public int rank_score;              //랭킹 기여도

		public GuildRaidMemberRankingList() { }
		/// <summary>
		/// Copies every LordFriend field and resets rank and score to 0, because the LordFriend
		/// fields carry no ranking data.
		/// </summary>
		public GuildRaidMemberRankingList(LordFriend lord) {
			this.list_idx = lord.list_idx;
			this.friend_idx = lord.friend_idx;
			this.friend_nick = lord.friend_nick;
			this.lord_level = lord.lord_level;
			this.line = lord.line;
			this.last_play_date = lord.last_play_date;
			// Shares the same hired-soldier object with the source.
			this.hired_soldier = lord.hired_soldier;

			this.rank = 0;
			this.rank_score = 0;
		}
	}
}// namespace Protocols {
