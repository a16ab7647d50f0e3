using UnityEngine;
using Protocols;
using ProtocolEnums;

namespace Protocols {
	/// <summary>
	/// Requests the caller's guild; is_check also asks for contribution data.
	/// </summary>
	public class Packet_GET_MY_GUILD_INFO : PacketAuth {
		public Packet_GET_MY_GUILD_INFO(){
			CMD = "GET_MY_GUILD_INFO";
		}

		public bool is_check;               //기여도 확인 정보 가져오기
	}//class Packet_GET_MY_GUILD_INFO : PacketAuth {

	public class Packet_REQ_SEARCH_GUILD : PacketAuth {
		public Packet_REQ_SEARCH_GUILD(){
			CMD = "REQ_SEARCH_GUILD";
		}

		public string look_for_guild;           //검색 하려는 길드명
	}//class Packet_REQ_SEARCH_GUILD : PacketAuth {

	public class Packet_GET_INVITED_LIST : PacketAuth {
		public Packet_GET_INVITED_LIST(){
			CMD = "GET_INVITED_LIST";
		}
	}//class Packet_GET_INVITED_LIST : PacketAuth {

	public class Packet_REQ_ESTABLISH_GUILD : PacketAuth {
		public Packet_REQ_ESTABLISH_GUILD(){
			CMD = "REQ_ESTABLISH_GUILD";
		}

		public string guild_name;           //길드명
		public short guild_emblem_panel;    //길드 배경 이미지 번호
		public short guild_emblem_logo;     //길드 로고 이미지 번호
	}//class Packet_REQ_ESTABLISH_GUILD : PacketAuth {

	public class Packet_GET_LOG_GUILD : PacketAuth {
		public Packet_GET_LOG_GUILD(){
			CMD = "GET_LOG_GUILD";
		}
	}//class Packet_GET_LOG_GUILD : PacketAuth {

	/// <summary>
	/// One packet carries several guild actions; do_flag picks the action and sub_do_flag only
	/// refines a reject.
	/// </summary>
	public class Packet_REQ_DO_GUILD : PacketAuth {
		public Packet_REQ_DO_GUILD(){
			CMD = "REQ_DO_GUILD";
		}

		public short do_flag;               //1 요청 수락, 2 요청 거절, 3 탈퇴, 4 request취소
		public short sub_do_flag;           //reject 일때 1 요청 거절, 2 초대 요청됨, 3 신청 거부됨
		public long guild_idx;              //길드 식별자
	}//class Packet_REQ_DO_GUILD : PacketAuth {

	public class Packet_GET_VISIT_GUILD : PacketAuth {
		public Packet_GET_VISIT_GUILD(){
			CMD = "GET_VISIT_GUILD";
		}

		public long guild_idx;              //길드 식별자
	}//class Packet_GET_VISIT_GUILD : PacketAuth {

	public class Packet_GET_REQ_LIST : PacketAuth {
		public Packet_GET_REQ_LIST(){
			CMD = "GET_REQ_LIST";
		}
	}//class Packet_GET_REQ_LIST : PacketAuth {

	public class Packet_REQ_INVITE_GUILD : PacketAuth {
		public Packet_REQ_INVITE_GUILD(){
			CMD = "REQ_INVITE_GUILD";
		}

		/// <summary>
		/// Stays -1 unless a target is set before sending.
		/// </summary>
		public long invited_lord_idx = -1;   //초대하는 대상의 companion_idx
	}//class Packet_REQ_INVITE_GUILD : PacketAuth {

	public class Packet_REQ_MANAGE_GUILD : PacketAuth {
		public Packet_REQ_MANAGE_GUILD(){
			CMD = "REQ_MANAGE_GUILD";
		}

		/// <summary>
		/// manage_idx decides which of the following fields the server reads; the other fields may
		/// keep their defaults.
		/// </summary>
		public int manage_idx;              //요청 인덱스 //1. 대표 이임 , 2. 공지 등록 , 3. 가입 종류 설정(0하고 4만 필요한 정보)
		public long selected_lord_idx = -1; //대표 이임 요청시 지정한 대상의 lord_idx
		public string guild_message = string.Empty;       //길드 공지 내용
	}//class Packet_REQ_MANAGE_GUILD : PacketAuth {

	public class Packet_REQ_JOIN_GUILD : PacketAuth {
		public Packet_REQ_JOIN_GUILD(){
			CMD = "REQ_JOIN_GUILD";
		}

		public long guild_idx;              //길드 식별자
	}//class Packet_REQ_JOIN_GUILD : PacketAuth {

	public class Packet_GET_FRIEND_GUILD_INFO : PacketAuth {
		public Packet_GET_FRIEND_GUILD_INFO(){
			CMD = "GET_FRIEND_GUILD_INFO";
		}
		
		/// <summary>
		/// Left at -1 this asks for every member; any other value asks for that one lord.
		/// </summary>
		public long selected_lord_idx = -1;//-1.전체 길드원 정보 데이터 요청 ,그 외 한명 데이터 요청 lord_idx
	}//class Packet_GET_FRIEND_GUILD_INFO : PacketAuth {

	public class Packet_REQ_DESTROY_GUILD : PacketAuth {
		public Packet_REQ_DESTROY_GUILD(){
			CMD = "REQ_DESTROY_GUILD";
		}
	}//class Packet_REQ_DESTROY_GUILD : PacketAuth {

	public class Packet_GET_ATTENDANCE_GUILD_LIST : PacketAuth {
		public Packet_GET_ATTENDANCE_GUILD_LIST(){
			CMD = "GET_ATTENDANCE_GUILD_LIST";
		}
		
		public int attendance_guild_time_idx = 0;
	}//class Packet_GET_ATTENDANCE_GUILD_LIST : PacketAuth {

	public class Packet_GET_REWARD_GUILD : PacketAuth {
		public Packet_GET_REWARD_GUILD(){
			CMD = "GET_REWARD_GUILD";
		}
		//길드 보상을 가져온다.
	}//class Packet_GET_REWARD_GUILD : PacketAuth {

	/// <summary>
	/// The class name reads GUID but the command string reads GUILD_MARK; only CMD reaches the
	/// server.
	/// </summary>
	public class Packet_GUID_MARK : PacketAuth {
		public Packet_GUID_MARK(){
			CMD = "GUILD_MARK";
		}

		public short panel;
		public short logo;
        /// <summary>
        /// Left at -1 unless a specific guild is set.
        /// </summary>
        public long guild_idx = -1;
    }   //public class Packet_GUID_MARK : PacketAuth {
}//namespace Protocols {
