using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Every request carries CMD, and the server routes on this name; packet_no numbers the packet.
/// </summary>
public class PacketCmd {    
//!< 명령어
	public string CMD;		
//!< 패킷 번호
	public int packet_no;		
}

/// <summary>
/// Base for requests that need a signed-in lord; -1 and an empty code mean no login yet.
/// </summary>
public class PacketAuth : PacketCmd {	
//!< 유저 키값
	public long lord_idx = -1;
//!< 인증코드
  public string access_code = string.Empty;
}

public class Packet_CREATE_ACCOUNT : PacketCmd {
	public string nick_name;
	public string site_user_id;
	public string kakao_id;
	public string line;

  /// <summary>
  /// These defaults are sent whenever the caller does not set the fields itself.
  /// </summary>
  public int    platform_type = 9;
  public int    os_type = 1;
  public byte   lord_gender = 1;

  /// <summary>
  /// Account creation uses three-letter lowercase codes, while login uses "KR", so the two formats
  /// differ.
  /// </summary>
  public string country = "kor";
  public string language = "kor";

  /// <summary>
  /// -1 is sent when no time zone offset has been set.
  /// </summary>
  public int zone_offset = -1;

	public Packet_CREATE_ACCOUNT() {
		CMD = "CREATE_ACCOUNT";
	}
}

public class Packet_LOGIN : PacketCmd {
    public string site_user_id;
    public string npa_token;
    public int platform_type;

    /// <summary>
    /// Defaults to 1, which is the Google market.
    /// </summary>
    public short market = 1; //!< 1 : 구글마켓

    public string country = "KR";
    public string language = "KR";

    public string os_version = string.Empty;
    /// <summary>
    /// Filled from NetworkDefine.ClientVersion when the object is created, so each login reports
    /// the build's version.
    /// </summary>
    public string version = NetworkDefine.ClientVersion;
    public string login_code = string.Empty;

    public Packet_LOGIN() {
        CMD = "LOGIN";
    }
}

public class Packet_LOGIN_ANDROID : Packet_LOGIN
{
    public string xign_cookie;

    /// <summary>
    /// Overrides the CMD set in the base constructor, because the base constructor runs first.
    /// </summary>
    public Packet_LOGIN_ANDROID() { this.CMD = "LOGIN_ANDROID"; }
}

public class Packet_LOGOUT : PacketAuth {
    public Packet_LOGOUT() {
        CMD = "LOGOUT";
    }
}

public class Packet_GET_MY_INFO : PacketAuth {	
	public Packet_GET_MY_INFO() {
		CMD = "GET_MY_INFO";
	}
}

// 소지한 전직 정보를 획득한다.
public class Packet_GET_MY_MASTERY_INFO : PacketAuth {	
    /* Mastery Idx
	 * [1~200] 이전 전투력 공식에서 반영되던 전직
	 */
    public long mastery_idx = -1;
    public Packet_GET_MY_MASTERY_INFO() {
        CMD = "GET_MY_MASTERY_INFO";
	}
}

public class Packet_GET_MY_CREATURE_INFO : PacketAuth {
    //특정 생명체만 요청
    public List<long> crs_idx_list;
    
    public Packet_GET_MY_CREATURE_INFO()
    {
        CMD = "GET_MY_CREATURE_INFO";
    }
}

// 전직 해금 요청
public class Packet_OPEN_MASTERY : PacketAuth {
    /*
     * 다발성 클래스 체인지 요청을 처리할 수 있게 설계되었습니다.
     */
    public List<ReqOpenMastery> open_codes;
    public Packet_OPEN_MASTERY() {
        CMD = "OPEN_MASTERY";
    }
}

// 초기화
public class Packet_RESET_MASTERY : PacketAuth {
    /// <summary>
    /// -1 is sent when no reset index is set.
    /// </summary>
    public long reset_idx = -1;
    public Packet_RESET_MASTERY() {
        CMD = "RESET_MASTERY";
    }
}

// 진화시도
public class Packet_GRADEUP_CREATURE : PacketAuth {
    public long origin_idx;
    public long potential_idx;
    public Packet_GRADEUP_CREATURE() {
        CMD = "GRADEUP_CREATURE";
    }
}

// 멀티진화시도
public class Packet_GRADEUP_MULTI_CREATURE : PacketAuth
{
    public long origin_idx;
    public long potential_idx;
    public Packet_GRADEUP_MULTI_CREATURE()
    {
        CMD = "GRADEUP_MULTI_CREATURE";
    }
}

// 잠재력 해금
public class Packet_UNLOCK_POTENTIAL : PacketAuth {
    public long origin_idx;
    public long potential_idx;
    public Packet_UNLOCK_POTENTIAL() {
        CMD = "UNLOCK_POTENTIAL";
    }
}

// 잠재력 슬롯 업그레이드
public class Packet_UPGRADE_POTENTIAL_SLOT : PacketAuth {
    public long origin_idx;
    public long potential_idx;
    public Packet_UPGRADE_POTENTIAL_SLOT() {
        CMD = "UPGRADE_POTENTIAL_SLOT";
    }
}

// 경험치 합성요청
public class Packet_SUMEXP_CREATURE : PacketAuth {
    public long origin_idx;
    /// <summary>
    /// Indexes of the creatures consumed as material for origin_idx.
    /// </summary>
    public List<long> stuff_idx_list;   //재료로 쓰일 인류들
    public Packet_SUMEXP_CREATURE() {
        CMD = "SUMEXP_CREATURE";
    }
}

// 생명체 부대구성 설정
public class Packet_SET_ATTACK_TEAM : PacketAuth
{
    public short active_slot;
    /*
    * 10개의 부대 슬롯을 보유하고 있다.
    * 패킷에서는 매 요청 마다 10개의 배열을 송신하게 된다.
    * 10개의 배열의 내용은
    * 1. 현재 활성화 된 슬롯 & 2. 그렇지 않은 슬롯으로 나뉜다.
    * - 현재 활성화된 슬롯에 대한 정보 갱신이 생명체 상태 변경에 대한 적용 명령이나,
    * - DB가 갱신되는 것은 10개의 슬롯에 대해 모두 갱신이 이루어진다.
    */
    public long[] attack_teams;
    public Packet_SET_ATTACK_TEAM() {
        CMD = "SET_ATTACK_TEAM";
    }
}

// 생명체 부대구성 읽기
public class Packet_GET_ATTACK_TEAM : PacketAuth {
    public Packet_GET_ATTACK_TEAM() {
        CMD = "GET_ATTACK_TEAM";
    }
}

// 부대구성 이름 지정
public class Packet_SET_ATTACK_TEAM_NAME : PacketAuth
{
    public short team_pos;
    public string team_name;
    public Packet_SET_ATTACK_TEAM_NAME() {
        CMD = "SET_ATTACK_TEAM_NAME";
    }
}

// 서브 시나리오 클리어 처리
public class Packet_SUBSENARIO_RESULT : PacketAuth
{
    public bool is_win;
    public int ss_key;          //!< 확인키
    public int active_slot;     //!< 팀 슬롯
    /*
    * 서브 시나리오는 Elem Sub1, Elem Sub2와 Active Slot조합으로 처리되지만        
    * 클라이언트에서는 진행한 서브 시나리오가 어떤 키인지 알 수 있는 확인키를
    * 보관하고 있다가 결과 값에 전달 되므로 문제는 없다.
    * 적용하지 않아도 될 것 같긴 한데 혹시 모를 일이라 적용
    */    
    public int ss_code;         //!< 서브 시나리오 클리어 코드
    public Packet_SUBSENARIO_RESULT() {
        CMD = "SUBSENARIO_RESULT";
    }
}
