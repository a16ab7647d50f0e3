using UnityEngine;
using ProtocolEnums;

namespace Protocols {
	//랭킹 내 정보 요청
	public class Packet_GET_MY_RANK_LIST_GUILD : PacketAuth {
		public Packet_GET_MY_RANK_LIST_GUILD(){
			CMD = "GET_MY_RANK_LIST_GUILD";
		}
	}// public class Packet_GET_MY_RANK_LIST_GUILD : PacketAuth {

	//랭킹 리스트 요청
	public class Packet_GET_RANK_LIST_GUILD : PacketAuth {
		public Packet_GET_RANK_LIST_GUILD(){
			CMD = "GET_RANK_LIST_GUILD";
		}

		public int rank_page;       //요청 페이지 번호
        public int req_type;        //1(이전 주 리스트 요청) or 2(이번 주 리스트 요청)
    }// public class Packet_GET_RANK_LIST_GUILD : PacketAuth {

	/// <summary>
	/// Inherits its start-game fields from Packet_START_GAME_2ND and only replaces the command
	/// string.
	/// </summary>
	public class Packet_GET_MAIN_RAID_GUILD : Packet_START_GAME_2ND {
		public Packet_GET_MAIN_RAID_GUILD() {
			CMD = "GET_MAIN_RAID_GUILD";
		}
	}// public class Packet_GET_MAIN_RAID_GUILD : Packet_START_GAME_2ND {

	//소탕이 아닌 던전 시작하기
	public class Packet_REQ_START_GAME_GUILD : Packet_START_GAME_2ND {
		public Packet_REQ_START_GAME_GUILD(){
			CMD = "REQ_START_GAME_GUILD";
		}

		public int res_type;                //0. 플레이 시작시만, 1. 인벤토 입장, 2. 초기화
		public long friend_crs_idx;         //resetcnt가 0일 때 처음 계약한 친구의 몬스터 idx
	}

	//메인 던전(치료의 신전) 전투 결과
	public class Packet_REQ_RESULT_GAME_GUILD : Packet_GAME_RESULT_BASE {
		public Packet_REQ_RESULT_GAME_GUILD(){
			CMD = "REQ_RESULT_GAME_GUILD";
		}

		public int score_bonus;             //턴 종료 후 추가 점수
		public string replay_data;          //리플레이 정보
	}

	/// <summary>
	/// The class name differs from its command string CHECK_DUNGEON_KEY_GUILD; renaming the class
	/// does not change what is sent.
	/// </summary>
	public class Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY : PacketAuth {
		public Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY() {
			CMD = "CHECK_DUNGEON_KEY_GUILD";
		}

		public string dg_code;      //소탕 던전 코드
		public int dg_key;          //소탕, 초기화 횟수(해당 토큰이 받은 횟수)
        public int week_count;      // 이번주 횟수
    }


	public class Packet_SET_HIRED_GUILD : PacketAuth {
		public Packet_SET_HIRED_GUILD() {
			CMD = "SET_HIRED_GUILD";
		}
		public GuildRaidHiredSoldierInfo guild_hired_soldier_info;
	}

	//소탕이 아닌 던전 시작하기
	public class Packet_REQ_START_GAME_DEFENCE : Packet_START_GAME {
		public Packet_REQ_START_GAME_DEFENCE() {
			CMD = "REQ_START_GAME_DEFENCE";
		}
	}


	public class Packet_REQ_START_GAME_DEFENCE_2ND : Packet_START_GAME_2ND {
		public Packet_REQ_START_GAME_DEFENCE_2ND() {
			CMD = "REQ_START_GAME_DEFENCE_2ND";
		}

		public int friend_force;
	}//class public class Packet_REQ_START_GAME_DEFENCE_2ND : Packet_START_GAME_2ND {

	//소탕이 아닌 일반 스테이지에서 웨이브가 변경될 때
	public class Packet_REQ_WAVE_GAME_DEFENCE : PacketAuth {
		public Packet_REQ_WAVE_GAME_DEFENCE() {
			CMD = "REQ_WAVE_GAME_DEFENCE";
		}

		public string dg_code;              //던전 코드
		/// <summary>
		/// Token handed out by the server and counted when scores are summed, so it must be sent
		/// back unchanged.
		/// </summary>
		public int dg_key;                  //던전 토큰값 (랜덤한 값 / 점수 합산시 적용됨)
		public int wave_count;              //전투 관련 파라미터
		public int is_auto;
		public int score_bonus;             //추가 점수
		public string replay_data;          //리플레이 정보
	}// public class Packet_REQ_WAVE_GAME_DEFENCE : PacketAuth {

	//소탕이 아닌 각 스테이지에서 하나의 웨이브가 종료되었을 때
	public class Packet_REQ_RESULT_GAME_DEFENCE : Packet_GAME_RESULT_BASE {
		public Packet_REQ_RESULT_GAME_DEFENCE() {
			CMD = "REQ_RESULT_GAME_DEFENCE";
		}

		public int is_auto;                 //오토 진행 했는지 안했는지
		public int score_bonus;             //턴 종료 후 추가 점수
		public string replay_data;          //리플레이 정보
	}//class public class Packet_REQ_RESULT_GAME_DEFENCE : Packet_GAME_RESULT_BASE {

	//소탕 던전 입장 체크
	public class Packet_CHECK_DUNGEON_KEY_DEFENCE : PacketAuth {
		public Packet_CHECK_DUNGEON_KEY_DEFENCE() {
			CMD = "CHECK_DUNGEON_KEY_DEFENCE";
		}

		public string dg_code;              //소탕 던전 코드
		public int dg_key;                  //소탕 횟수(해당 토큰이 받은 횟수)
		public int wave_count;              //해당 던전 종료시점 웨이브
	}//class public class Packet_CHECK_DUNGEON_KEY_DEFENCE : PacketAuth {

	//그 외 빙고 패킷 추가 시작
	public class Packet_REQ_BINGO_INFO : PacketAuth {
		/// <summary>
		/// Class name and command string differ; GET_MY_BINGO_INFO is what is sent.
		/// </summary>
		public Packet_REQ_BINGO_INFO() {
			CMD = "GET_MY_BINGO_INFO";
		}

		public int event_code;
	}
	

	public class Packet_REQ_BINGO_CHECK : PacketAuth {
		public Packet_REQ_BINGO_CHECK() {
			CMD = "BINGO_CHECK";
		}

		public int event_code;
		public int event_level;
		public int check_index;
	}
	//그 외 빙고 패킷 추가 끝


	public class Packet_REQ_LEVELUP_BONUS : PacketAuth {
		public Packet_REQ_LEVELUP_BONUS() {
			CMD = "REQ_LEVELUP_BONUS";
		}

		public int lord_level;
	}// public class Packet_REQ_LEVELUP_BONUS : PacketAuth {

}//namespace Protocols {
