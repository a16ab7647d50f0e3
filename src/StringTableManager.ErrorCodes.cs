using UnityEngine;
using System.Collections.Generic;		// dictionary 사용

public partial class StringTableManager : ScriptableObject
{
	/// <summary>
	/// Maps a server error code to display text. Most cases pass a fixed entry key to
	/// GetStringAtValue. Network and service-state cases use StringTableDefineManager, and a few
	/// return literal text. The method keeps no state of its own, so the result depends only on
	/// errorCode and on what those lookups return.
	/// </summary>
	public static string GetString( ErrorCodes errorCode )
	{
		// Every section ends in return, because C# allows no fall-through between cases. A new
		// case that ended in break instead would leave the switch and reach the end of the method
		// without a return value, which does not compile.
		switch ( errorCode )
		{
			// Both network codes and the default case return the same client message. A lost
			// connection, no connection at all and an unrecognised code therefore look alike to
			// the player.
			case ErrorCodes.ERROR_NOT_CONNECTED_NETWORK:			// 네트워크가 연결되지 않았다
				return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
	
			case ErrorCodes.ERROR_LOST_NETWORK_CONNECT:				// 네트워크 연결을 유실했다
				return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
				
			case ErrorCodes.ERROR_OUT_OF_SERVICE:					// 캐릭터 만들기 불가(카운트 초과)
				return GetStringAtValue( 29252 );
				
			case ErrorCodes.ERROR_INVALID_PACKET:					// 유효하지 않은 패킷: 패킷 제외/중복처리 실패 등
				return GetStringAtValue( 29273 );
				
			case ErrorCodes.ERROR_MISSING_ERROR_CODE:				// 에러코드 미입력
				return GetStringAtValue( 29457 );
				
			case ErrorCodes.ERROR_ALREADY_ACCOUNT:					// 계정이 존재한다
				return GetStringAtValue( 28674 );
				
			case ErrorCodes.ERROR_ALREADY_HAS_NICK:					// 닉네임이 이미 존재한다
				return GetStringAtValue( 28675 );
				
			case ErrorCodes.ERROR_EMAIL_CHECK:						// 이메일 정보가 일치하지 않는다
				return GetStringAtValue( 28676 );
				
			case ErrorCodes.ERROR_NOT_FOUND_ACCOUNT:				// 일치하는 계정이 없다
				return GetStringAtValue( 28677 );
				
			case ErrorCodes.ERROR_WRONG_PASSWORD:					// 비밀번호가 일치하지 않는다
				return GetStringAtValue( 28678 );
				
			case ErrorCodes.ERROR_WRONG_ACCOUNT_TYPE:				// 일치하는 계정비밀번호가 경우. 전용계정임.
				return GetStringAtValue( 28679 );
				
			case ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE:			// 크리처 code에 해당하는 크리처가 없다
				return GetStringAtValue( 28680 );
				
			case ErrorCodes.ERROR_NOT_FOUND_MONSTER_CODE:			// 몬스터 code에 해당하는 몬스터 정보(json)이 없다
				return GetStringAtValue( 28681 );
				
			case ErrorCodes.ERROR_CREATURE_SAME_IDX:				// 더미와 메터리얼이 같이다
				return GetStringAtValue( 28688 );
				
			case ErrorCodes.ERROR_MAX_GRADE_UP:						// 최대로 강화할수 없다
				return GetStringAtValue( 28689 );
				
			case ErrorCodes.ERROR_NOT_FOUND_CREATURE_IDX:			// 크리처 Idx 해당 되는 크리처가 없다(침해공격당할 유저가 만든팀이 없다)
				return GetStringAtValue( 28690 );
				
			case ErrorCodes.ERROR_NOT_MONSTER:						// 몬스터가 아니라서 그로우업등을 할수 없다
				return GetStringAtValue( 28692 );
				
			case ErrorCodes.ERROR_CREATURE_LEVEL_LOW:				// 크리처렙이 낮아서 강화할수 없다
				return GetStringAtValue( 28693 );
				
			case ErrorCodes.ERROR_NOT_FOUND_MONSTER_IDX:			// 몬스터 Idx에 해당 되는 몬스터가 없다
				return GetStringAtValue( 28694 );
				
			case ErrorCodes.ERROR_NOT_FOUND_MASTERY:				// 마스테리에 해당 되는 튜플이 없다
				return GetStringAtValue( 28695 );
				
			case ErrorCodes.ERROR_LORD_LEVEL_LOW:					// 로드렙이 낮아서 할수 없다
				return GetStringAtValue( 28696 );
					
			case ErrorCodes.ERROR_NOT_OPEN_COLUMN:					// 해당 칼럼이 열려있지 않아서 할수 없다
				return GetStringAtValue( 28697 );
				
			case ErrorCodes.ERROR_MASTERY_COUNT_OVER:				// 마스테리 습득 가능한 크리쳐수 초과함.
				return GetStringAtValue( 28704 );
				
			case ErrorCodes.ERROR_CRS_UPDATE_EXP:					// 아직 스킬레벨 업그레이드 가능한 경험치가 아니다
				return GetStringAtValue( 28705 );
				
			case ErrorCodes.ERROR_CRS_SKILL_LEVEL_OVER:				// 스킬레벨이 최대치다 더이상 업그레이드 불가
				return GetStringAtValue( 28706 );
				
			case ErrorCodes.ERROR_FAIL_AUTH:						// 계정에 대한 접근권한이 없다
				return GetStringAtValue( 28707 );
				
			case ErrorCodes.ERROR_NOT_FOUND_MAIL_SENDER:			// 메일을 발송한 계정정보가 없다
				return GetStringAtValue( 28708 );
				
			case ErrorCodes.ERROR_NOT_FOUND_MAIL_RECEIVER:			// 메일을 수신할 계정정보가 없다
				return GetStringAtValue( 28709 );
				
			case ErrorCodes.ERROR_FRIEND_ALREADY_ADD_REQ:			// 이미 친추요청 한 상태다
				return GetStringAtValue( 28710 );
				
			case ErrorCodes.ERROR_NOT_FOUND_NICK_NAME:				// 일치하는 닉네임이 없다
				return GetStringAtValue( 28711 );
				
			case ErrorCodes.ERROR_SAME_LORD:						// 자기 자신의 계정에 요청을 했다.
				return GetStringAtValue( 28712 );
				
			case ErrorCodes.ERROR_NOT_FOUND_GASHA_TABLE:			// 뽑기 타입에 해당하는 뽑기정보가 없다
				return GetStringAtValue( 28713 );
				
			case ErrorCodes.ERROR_NOT_ATTACK_MAIL:					// 공격팀 받은 메일이 아니다.
				return GetStringAtValue( 28720 );
				
			case ErrorCodes.ERROR_HAS_NOT_POTENTIAL:				// 감응력 키가 없다. 해당 튜플이 없어서 fail.
				return GetStringAtValue( 28721 );
				
			case ErrorCodes.ERROR_ENOUGH_GRADE:						// 더이상 강화 할수 없다. 내장 등급 강화 완료.
				return GetStringAtValue( 28722 );
				
			case ErrorCodes.ERROR_NOT_FOUND_EQUIP:					// 장비에 해당 되는 json 정보가 없다.
				return GetStringAtValue( 28723 );
				
			case ErrorCodes.ERROR_NOT_FOUND_BASE_EQUIP:				// 해당하는 기본 장비가 없다. 지금 강화하려는 장비가 없다.
				return GetStringAtValue( 28724 );
				
			case ErrorCodes.ERROR_NOT_FOUND_STUFF_EQUIP:			// 해당하는 강화 재료 장비가 없다.
				return GetStringAtValue( 28725 );
				
			case ErrorCodes.ERROR_GRADE_UP_OVER:					// 장비의 해당 내장능력이 전부 강화 되었다.
				return GetStringAtValue( 28726 );
				
			case ErrorCodes.ERROR_NOT_FOUND_DUNGEON:				// 해당 던전정보가 없음.
				return GetStringAtValue( 29333 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_GOLD:					// 골드가 부족해서 할수없다.
				// ERROR_GUILD_NEED_GOLD uses 90150 and ERROR_SHOP_NOT_ENOUGH_JEWELRY uses 29233.
				// These are not the general gold and jewelry entries here and below.
				return GetStringAtValue( 28727 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_JEWELRY:				// 보석이 부족해서 할 수 없다.
				return GetStringAtValue( 28728 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_LORD_POINT:			// 로드포인트가 부족해서 할 수 없다
				return GetStringAtValue( 28729 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_STAMINA:				// 스테미너가 부족하여 할 수 없다
				// ERROR_PVP_NO_MORE_STAMINA uses its own entry, 29209, not this one. Similarly
				// named codes in different groups keep separate entries, so editing one leaves the
				// other unchanged.
				return GetStringAtValue( 29190 );
				
			case ErrorCodes.ERROR_CRS_NOT_SAME_TYPE:				// 크리처의 속성타입이 동일하지 않다
				return GetStringAtValue( 28736 );
				
			case ErrorCodes.ERROR_NOT_CREATURE:						// 크리처가 아니다. 소집해제하려는 게좌가 크리처가 아니다.
				return GetStringAtValue( 28737 );
				
			case ErrorCodes.ERROR_NOT_FOUND_ITEM:					// 해당 아이템이 없다.
				return GetStringAtValue( 29191 );
				
			case ErrorCodes.ERROR_NEED_MORE_TOTAL_POINT:			// 종합전력이 낮다.
				return GetStringAtValue( 28738 );
				
			case ErrorCodes.ERROR_PREV_STAGE_CLEAR_FIRST:			// 이전 스테이지를 클리어 해야 한다.
				return GetStringAtValue( 28791 );
				
			case ErrorCodes.ERROR_NO_MAX_USE_GRADE_EQUIP_BASE:		// 기본 장비의 내장능력의 모든 등급이 3성이 되어야 한다.
				return GetStringAtValue( 28792 );
				
			case ErrorCodes.ERROR_NO_MAX_USE_GRADE_EQUIP_STUFF:		// 재료 장비의 내장능력의 모든 등급이 3성이 되어야 한다.
				return GetStringAtValue( 28793 );	
				
			case ErrorCodes.ERROR_ALREADY_MAX_GRADE:				// 크리처가 이미 최고 단계이다.
				return GetStringAtValue( 28800 );
				
			case ErrorCodes.ERROR_NOT_SAME_GRADE:					// 크리처의 단계가 재료로 할 수 있는 단계가 아니다.
				return GetStringAtValue( 28801 );
			
			case ErrorCodes.ERROR_GRADEUP_ATTACK_CREATURE:			// 크리처 승급 대상이 공격팀의 크리처이다
				return GetStringAtValue( 28802 );
				
			case ErrorCodes.ERROR_ATTACK_TEAM_SAME_CODE:			// 공격팀 구성이 동일 크리처가 들어가 있다
				return GetStringAtValue( 28803 );
				
			case ErrorCodes.ERROR_SHORT_TIME:						// 시도 가능한 시간이 충분하지 않습니다
				return GetStringAtValue( 28804 );
					
			case ErrorCodes.ERROR_NOT_FOUND_SYSTEM_TABLE:			// 시스템 테이블이 존재하지 않습니다.
				return GetStringAtValue( 29334 );
				
			case ErrorCodes.ERROR_NOT_FOUND_CRS_PERMISSION:			// 크리처_권한 테이블이 존재하지 않습니다.
				return GetStringAtValue( 28806 );
				
			case ErrorCodes.ERROR_ALREADY_HAS_CREATURE:				// 이미 크리처가 존재합니다.
				return GetStringAtValue( 28807 );
				
			case ErrorCodes.ERROR_JOB_LEVEL_LOW:					// 전직 레벨 조건을 만족하지 못했습니다.
				return GetStringAtValue( 28808 );
				
			case ErrorCodes.ERROR_NOT_FOUND_STUFF_MONSTER:			// 제물 몬스터가 없습니다
				return GetStringAtValue( 28809 );
				
			case ErrorCodes.ERROR_ALREADY_CLEAR_SUB_MISSION:		// 서브 미션 완료 상태를 확인했습니다
				return GetStringAtValue( 28816 );
				
			case ErrorCodes.ERROR_NOT_FOUND_POTENTIAL:				// 감응력 열쇠 테이블 정보를 찾지 못했습니다
				return GetStringAtValue( 28817 );
				
			case ErrorCodes.ERROR_MONSTER_INVEN_FULL:				// 몬스터 보관함이 꽉찼습니다.
				return GetStringAtValue( 28818 );
				
			case ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL:				// 장비 보관함이 꽉찼습니다
				return GetStringAtValue( 28819 );
				
			case ErrorCodes.ERROR_ITEM_INVEN_FULL:					// 아이탬 보관함이 꽉찼습니다
				return GetStringAtValue( 28820 );
				
			case ErrorCodes.ERROR_ALREADY_MAX_ENCHANT:				// 이미 장비 강화가 최고치입니다
				return GetStringAtValue( 28821 );
				
			case ErrorCodes.ERROR_NOT_FOUND_STUFF_CREATURE:			// 환생 제물 크리처가 없다
				return GetStringAtValue( 28822 );
				
			case ErrorCodes.ERROR_ALREADY_RECV_SUB_STORY_REWARD:	// 이미 서브 스토리 보상을 받았습니다
				return GetStringAtValue( 28823 );
				
			case ErrorCodes.ERROR_DID_NOT_READ_SUB_STORY:			// 서브 스토리를 보지 않았습니다
				return GetStringAtValue( 28824 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_MANASTONE:				// 매너스톤이 부족합니다
				return GetStringAtValue( 28825 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_GIFT_FRIENDSHIP_POINT:	// 우정선물 포인트가 부족합니다
				return GetStringAtValue( 28928 );
				
			case ErrorCodes.ERROR_NOT_ENOUGH_ITEM_COUNT:				// 아이템이 부족합니다
				return GetStringAtValue( 29280 );
				
			case ErrorCodes.ERROR_MAX_REBIRTH_COUNT:				// 크리쳐의 환생 횟수가 최대입니다
				return GetStringAtValue( 28930 );
				
			case ErrorCodes.ERROR_FRIEND_CANT_ADD_ME:				// 상대방이 나를 친구목록에 추가할 수 없는 상태입니다
				return GetStringAtValue( 28931 );
				
			case ErrorCodes.ERROR_FRIEND_ALREADY_HAS:				// 이미 친구목록에 있습니다
				return GetStringAtValue( 28932 );
				
			case ErrorCodes.ERROR_FRIEND_OVER_REQ_COUNT:			// 친구를 추가할 수 있는 인원수를 초과했습니다
				return GetStringAtValue( 28933 );
				
			case ErrorCodes.ERROR_FRIEND_OVER_COUNT:				// 친구 추가할 수 없습니다. 최대 친구 수를 초과함.
				return GetStringAtValue( 28934 );
				
			case ErrorCodes.ERROR_FRIEND_OVER_COUNT_FRIEND:			// 상대방이 친구를 추가 할 수 없습니다. 상대 계정의 최대 친구 수 초과함
				return GetStringAtValue( 29335 );
				
			case ErrorCodes.ERROR_REGION_COUNT_OVER:				// 해당 지역에 들어갈 수 없습니다.
				return GetStringAtValue( 20758 );
				
			case ErrorCodes.ERROR_DUNGEON_COUNT_OVER:				// 해당 던전에 더이상 입장할 수 없습니다.
				return GetStringAtValue( 20759 );
				
			case ErrorCodes.ERROR_REGION_PERMISSION_ERROR:			// 지정된 지역 이외에서 던전 클리어 요청
				return GetStringAtValue( 8536 );
				
			case ErrorCodes.ERROR_MAX_ENERGY_OVER:					// 최대 에너지 초과
				return GetStringAtValue( 8537 );
				
			case ErrorCodes.ERROR_MAX_FP_OVER:						// 최대 감응력 수치 초과
				return GetStringAtValue( 8544 );
				
			case ErrorCodes.ERROR_NOT_FOUND_SOULGEAR:	 			// 소울기어 테이블 없음
				return GetStringAtValue( 90913 );
				
			case ErrorCodes.ERROR_SAME_SOULGEAR:					// 소울기어가 같다
				return GetStringAtValue( 90914 );
				
			case ErrorCodes.ERROR_ALREADY_HAS_SOULGEAR:				// 이미 소울기어가 존재한다
				return GetStringAtValue( 90915 );
				
			case ErrorCodes.ERROR_FRIEND_NOT_FOUND:					// 친구목록에서 찾을 수 없습니다
				return GetStringAtValue( 28935 );
				
			case ErrorCodes.ERROR_FRIEND_DELETE_MAX:				// 친구 삭제를 할 수 있는 인원수를 초과했습니다.
				return GetStringAtValue( 28936 );
				
			case ErrorCodes.ERROR_MAIL_MAX_COUNT_OVER:				// 메일 보관함 초과
				return GetStringAtValue( 28937 );
				
			case ErrorCodes.ERROR_MAIL_CANT_SEND_TO_ME:				// 본인에게 보낼 수 없음
				return GetStringAtValue( 28944 );
				
			case ErrorCodes.ERROR_EXPEDITION_NOT_FOUND_MY_MERCENARY:// 파견시키려는 용병을 소유한 계정을 찾지 못함
				return GetStringAtValue( 28945 );
				
			case ErrorCodes.ERROR_MAIL_ALREADY_SEND:				// 이미 보낸 메일
				return GetStringAtValue( 28946 );
				
			case ErrorCodes.ERROR_MAIL_NOT_FOUND_MAIL:				// 메일이 존재하지 않음
				return GetStringAtValue( 29192 );
				
			case ErrorCodes.ERROR_MAIL_EXPIRED:						// 메일 보낸지 48시간 경과
				return GetStringAtValue( 24937 );
				
			case ErrorCodes.ERROR_EXPEDITION_SAME_FRIEND:			// 나 또는 내 계정을 용병으로 파견하려 함 (Client는 자기 캐릭터 출력 막음)
				return GetStringAtValue( 28947 );
				
			case ErrorCodes.ERROR_EXPEDITION_ALREADY_START:			// 파견 시작 명령어를 1회 이상 했음
				return GetStringAtValue( 28948 );
				
			case ErrorCodes.ERROR_EXPEDITION_ALREADY_USE:			// 이미 사람이 사용함 (레이드는 중첩해서 사용할 수 없음)
				return GetStringAtValue( 28949 );
				
			case ErrorCodes.ERROR_EXPEDITION_ALREADY_MY:			// 내 계정의 용병을 내가 임의로 사용함 (Client는 자기 캐릭터 출력 막음)
				return GetStringAtValue( 28950 );
				
			case ErrorCodes.ERROR_EX_RESULT_NOT_FOUND:				// 파견 결과를 해당 계정에서 찾지 못했습니다.
				return GetStringAtValue( 28951 );
				
			case ErrorCodes.ERROR_EX_RESULT_NOT_TIME:				// 해당 파견 기간동안 파견을 종료 할 수 없습니다.
				return GetStringAtValue( 28952 );
				
			case ErrorCodes.ERROR_FRIEND_ALREADY_REMOVED:			// 이미 상대방 친구목록에서 삭제됨
				return GetStringAtValue( 29281 );
				
			case ErrorCodes.ERROR_CANT_JOIN_EVENT_DUNGEON:			// 이벤트 던전에 입장할 수 없습니다.
				return GetStringAtValue( 28953 );
				
			case ErrorCodes.ERROR_DUNGEON_KEY_FAIL:					// 해당 던전에 입장하기 위해 넘어온 키가 서버에서 생성 된 키와 다르다
				// Entry 28960 is also returned for ERROR_PVP_DIFF_KEY,
				// ERROR_PVP_ALREADY_REV_RESULT and ERROR_PVP_MATCHING_CREATURES. Rewording it
				// changes all four messages. To change the text for only one of these codes, that
				// code needs its own entry first.
				return GetStringAtValue( 28960 );
				
			case ErrorCodes.ERROR_ALREADY_RECV_REWARD:				// 이미 보상을 받았습니다.
				return GetStringAtValue( 28961 );
				
			case ErrorCodes.ERROR_ALREADY_CLEAR_TUTORIAL:			// 이미 튜토리얼 클리어 완료
				return GetStringAtValue( 29193 );
				
			case ErrorCodes.ERROR_EQUIPMENT_NOT_MATCH_CRS_CODE:		// 장비의 착용 크리쳐와 일치하지 않습니다
				return GetStringAtValue( 29200 );
				
			case ErrorCodes.ERROR_EQUIPMENT_DISABLE_EQUIP:	 		// 장착 금지된 장비입니다
				return GetStringAtValue( 29201 );
				
			case ErrorCodes.ERROR_CANNOT_ONLY_USE_DEVIL_SOUL:		// 목룡의 영혼은 단독으로 사용 불가함
				return GetStringAtValue( 29202 );
				
			case ErrorCodes.ERROR_ALREADY_UNLOCK_POTENTIAL:			// 감응력이 이전에 획득 되어 있음
				return GetStringAtValue( 29253 );
				
			case ErrorCodes.ERROR_CANT_USE_BASE_EQUIP:				// 기본 장비 사용 불가
				return GetStringAtValue( 29254 );
				
			case ErrorCodes.ERROR_ALREADY_USE_FRIEND:				// 이미 다른 기능에 사용된 친구목록
				return GetStringAtValue( 29282 );
				
			case ErrorCodes.ERROR_EQUIPMENT_ALREADY_EQUIP:	 		// 해당 크리쳐가 동일 장비를 착용중
				return GetStringAtValue( 28805 );
				
			case ErrorCodes.ERROR_NOT_FOUND_COSTUME:				// 해당 무기 코스튬 테이블이 존재하지 않습니다.
				return GetStringAtValue( 29284 );
				
			case ErrorCodes.ERROR_ALREADY_USE_REBORN_TICKET:		// 이미 사용한 환생 부활권 입니다.
				return GetStringAtValue( 29285 );
				
			case ErrorCodes.ERROR_NOT_SAME_QUALITY:					// 장비의 등급이 일치하지 않습니다.
				return GetStringAtValue( 29286 );
				
			case ErrorCodes.ERROR_NOT_MAX_ENCHANT:					// 항목에 대한 장비 강화가 만단계가 아닙니다.
				return GetStringAtValue( 29287 );
				
			case ErrorCodes.ERROR_ALREADY_MAX_QUALITY:				// 장비가 이미 최대 승급 상태 입니다.
				return GetStringAtValue( 29288 );
				
			case ErrorCodes.ERROR_SAME_EQUIPMENT:	 				// 같은 장비를 선택하였습니다.
				return GetStringAtValue( 26960 );
				
			case ErrorCodes.ERROR_HAS_NOT_OPTION:					// 장비에 보조 잠재 능력이 없는 항목을 선택하였습니다.
				return GetStringAtValue( 29336 );
				
			case ErrorCodes.ERROR_EQUIPMENT_HAS_LOCK:				// 잠금 설정되어 있는 항목이 있습니다.
				return GetStringAtValue( 16438 );
				
			case ErrorCodes.ERROR_EQUIPMENT_TRANSCEND_OVER_MAX:		// 초월 한계치를 넘었습니다.
				return GetStringAtValue( 98361 );
				
			///    액션 관련
			case ErrorCodes.ERROR_CREATURE_STAT_ABNORMAL:			// 장비 착용 갯수 이상
				// Fixed English text returned as written. It does not go through the string table,
				// so no table edit or language setting changes it.
				return "Error Creature Stat - Plase Turn off and Turn on App";									
				
			///    퀘스트 관련

			case ErrorCodes.ERROR_ALREADY_CLEAR_QUEST:				// 이미 클리어한 퀘스트 입니다.
				// This case and the next return fixed Korean text rather than a table entry. They
				// read the same whatever language the table is set to.
				return "이미 클리어한 퀘스트 입니다.";
				
			case ErrorCodes.ERROR_CLEAR_CONDITION:					// 클리어 조건이 만족하지 않습니다.
				return "클리어 조건이 맞지 않습니다.";



			///   pvp 관련

			case ErrorCodes.ERROR_PVP_HAS_UNDER_FIVE:				// 5회 미만이면 보상을 받을 수 없음
				// Two table entries are joined by a newline: this code's own entry first, then
				// entry 29460, which both PVP reward cases append. Changing 29460 changes the
				// second line of both messages. Swapping the two calls puts the shared line on
				// top.
				return GetStringAtValue( 29203 ) + "\n" + GetStringAtValue( 29460 );
				
			case ErrorCodes.ERROR_PVP_NO_REWARDS:					// 보상이 없음
				// Same layout as the case above: own entry, a newline, then the shared entry
				// 29460.
				return GetStringAtValue( 29204 ) + "\n" + GetStringAtValue( 29460 );
				
			case ErrorCodes.ERROR_PVP_CHECK_TIME:					// 시간 체크 안함
				return GetStringAtValue( 29205 );
				
			case ErrorCodes.ERROR_PVP_CANNOT_START:					// 공방 시즌 종료 또는 카운트 초과로 시작 불가
				return GetStringAtValue( 29206 );
				
			case ErrorCodes.ERROR_PVP_DIFF_KEY:						// 공방 키가 다름
				// Shares entry 28960 with the dungeon key case and two other PVP cases. The player
				// cannot tell these four codes apart by their text.
				return GetStringAtValue( 28960 );
				
			case ErrorCodes.ERROR_PVP_ALREADY_REV_RESULT:			// 이미 공방 결과 보상을 수령함
				// Same entry 28960 as ERROR_PVP_DIFF_KEY just above.
				return GetStringAtValue( 28960 );
				
			case ErrorCodes.ERROR_PVP_EMPTY_MY_POINT:				// 내 공방 기록이 없음
				return GetStringAtValue( 29208 );
				
			case ErrorCodes.ERROR_PVP_NO_MORE_STAMINA:				// 스태미나가 부족함
				return GetStringAtValue( 29209 );
				
			case ErrorCodes.ERROR_PVP_INVALID_CREATURES:			// 크리처 정보(최대 6개) 오류
				return GetStringAtValue( 29216 );
				
			case ErrorCodes.ERROR_PVP_NO_HISTORY:					// 출력할 공방 결과가 없음
				return GetStringAtValue( 29217 );
				
			case ErrorCodes.ERROR_PVP_NO_DATA_STAMINA:				// 스태미너 정보 없음
				return GetStringAtValue( 29219 );
				
			case ErrorCodes.ERROR_PVP_MATCHING_CREATURES:			// 매칭된 상대의 팀 구성 크리처 정보(6개) 오류
				// Same entry 28960 again, so a bad matched team reads like a key mismatch.
				return GetStringAtValue( 28960 );
				
			case ErrorCodes.ERROR_PVP_NO_ONE_MATCHING:				// 매칭할 상대가 아무도 없음
				return GetStringAtValue( 65552 );
				
			case ErrorCodes.ERROR_PVP_NOT_FOUND_USERS:				// 공방 점수판에서 검색된 유저가 없음. (유저가 없는 것이 아님. 펙킷 오용)
				return GetStringAtValue( 29266 );
				
			case ErrorCodes.ERROR_PVP_NOT_FOUND_MY_TEAM:			// 자신의 팀을 찾을 수 없음
				return GetStringAtValue( 29267 );	
				
			case ErrorCodes.ERROR_PVP_ALREADY_REV_REWARD:			// 이미 보상을 받았다.
				return GetStringAtValue( 29337 );	
				
				
				
				
					///    게시판 관련
			case ErrorCodes.ERROR_BOARD_REPETITION:					// 게시판 도배금지 단어
				return GetStringAtValue( 29222 );
				
			case ErrorCodes.ERROR_BOARD_SLANG:						// 게시판 금칙어 은어
				return GetStringAtValue( 29223 );
				
			case ErrorCodes.ERROR_BOARD_EMPTY_CONTENTS:				// 게시판 글자수 미만
				return GetStringAtValue( 29224 );
				
			case ErrorCodes.ERROR_BOARD_ALREADY_LIKEIT:				// 기능확장
				return GetStringAtValue( 29225 );
				
			case ErrorCodes.ERROR_BOARD_CANNOT_LIKEIT:				// 좋아요 불가 (마지막글)
				return GetStringAtValue( 29289 );
				
			case ErrorCodes.ERROR_BOARD_CANNOT_UNLIKEIT:			// 싫어요 불가하다.
				return GetStringAtValue( 29296 );
				
			case ErrorCodes.ERROR_BOARD_ALREADY_UNLIKEIT:			// 이미 싫어요 표시를 했습니다.
				return GetStringAtValue( 29297 );
				
								///    업적
			case ErrorCodes.ERROR_ACHIEVE_NOT_ENOUGH:				// 업적이 부족하여 보상을 받을 수 없습니다.
				return GetStringAtValue( 29298 );
				
			case ErrorCodes.ERROR_ACHIEVE_ALREADY_RECEIVE:			// 이미 보상을 받았습니다.
				return GetStringAtValue( 29299 );
				
			case ErrorCodes.ERROR_ACHIEVE_NOT_EFFECTIVE:			// 보상을 받을 수 없는 업적입니다.
				return GetStringAtValue( 29300 );

				///    침해
			case ErrorCodes.ERROR_PENETRATION_CANOT_START:			// 침해 시작 불가
				return GetStringAtValue( 29314 );
				
			case ErrorCodes.ERROR_PENETRATION_ALREADY_RECV:			// 침해 이미 보상 받음	
				return GetStringAtValue( 29315 );
				
			case ErrorCodes.ERROR_PENETRATION_DIFF_KEY:				// 침해 던전키가 다름
				return GetStringAtValue( 29316 );
				
			case ErrorCodes.ERROR_PENETRATION_RESULT:				// 침해 보상 요쳥시 결과값이 이상함
				return GetStringAtValue( 29317 );
				
			case ErrorCodes.ERROR_PENETRATION_WIN:					// 침해 이미 승리함
				return GetStringAtValue( 29318 );
				
			case ErrorCodes.ERROR_PENETRATION_LOSE:					// 침해 이미 실패함
				return GetStringAtValue( 29319 );
				
			case ErrorCodes.ERROR_PENETRATION_RESET_COUNT:			// 침해갱신 횟수 소진
				return GetStringAtValue( 29320 );
				
			case ErrorCodes.ERROR_PENETRATION_CANOT_RESET:			// 침해갱신 불가능 상태
				return GetStringAtValue( 29321 );
			// Placed right after the previous return with no blank line. It is still a separate
			// case with its own entry.
			case ErrorCodes.ERROR_PENETRATION_RESET_ERROR:			// 침해 요청 오류
				return GetStringAtValue( 29328 );
	
			case ErrorCodes.ERROR_PENETRATION_NO_ONE_MATCH:			// 침해 매칭 대상이 없음
				return GetStringAtValue( 29329 );
	
			case ErrorCodes.ERROR_PENETRATION_REMATCHING_STAGE:		// 침해 갱신 스테이지 부족
				return GetStringAtValue( 29330 );
	
			case ErrorCodes.ERROR_PENETRATION_REMATCHING_CLEAR:		// 침해 갱신 클리어 부족
				return GetStringAtValue( 29331 );
			
				//상점 관련

			case ErrorCodes.ERROR_SHOP_NOT_FOUND_CODE:				// 상점 판매 아이템 정보가 없다
				// ERROR_COUPON_SHOP_CODE_NOT_FOUND near the end of the switch reuses 29232. This
				// entry's wording also serves coupon purchases.
				return GetStringAtValue( 29232 );
				
			case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_JEWELRY:			// 보석이 부족하다
				return GetStringAtValue( 29233 );
				
			case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_FP:				// 감응력이 부족하다.
				return GetStringAtValue( 29234 );
				
			case ErrorCodes.ERROR_SHOP_ALREADY_MAX_STAMINA:			// 이미 스태미나가 최대
				return GetStringAtValue( 29235 );
				
			case ErrorCodes.ERROR_SHOP_NOT_SALE:					// 지금은 판매하고 있지 않아서 판매가 불가하다
				return GetStringAtValue( 29236 );
				
			case ErrorCodes.ERROR_SHOP_EX_LEVEL:					// LV이 낮아서 물건을 샀다.
				return GetStringAtValue( 29237 );
				
			case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_COIN:				// 코인이 부족하다
				return GetStringAtValue( 29301 );
				
			case ErrorCodes.ERROR_SHOP_ALREADY_MAX:					// 이미 최대입니다
				return GetStringAtValue( 29302 );
				
			case ErrorCodes.ERROR_SHOP_DAILY_LIMIT:					// 하루 판매 제한에 걸렸다
				return GetStringAtValue( 29303 );

			case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_LP:				// 로드 포인트 부족
				return GetStringAtValue( 29440 );
				
			case ErrorCodes.ERROR_SHOP_ALREADY_HAS_COSTUME:			// 이미 보유한 코스튬
				return GetStringAtValue( 29304 );

			case ErrorCodes.ERROR_SHOP_NOT_ENOUGH_GENE:
				return GetStringAtValue( 20756 );
			case ErrorCodes.ERROR_SHOP_ALREADY_MAX_SKILL_LEVEL:		// 스킬레벨이 최대치다.
				return GetStringAtValue( 20757 );
			
			case ErrorCodes.ERROR_SHOP_NOT_EFFECTIVE_DAY:			// 구매가능일이 아님
				// Entry 8579 is also returned for ERROR_SHOP_NO_POPUP, so both shop codes show one
				// message.
				return GetStringAtValue( 8579 );				
			
			case ErrorCodes.ERROR_SHOP_MONTH_LIMIT:					// 월차 판매제한
				return GetStringAtValue( 24979 );
				
			case ErrorCodes.ERROR_SHOP_LIMIT:						// 총판매제한
				return GetStringAtValue( 24980 );
			
			case ErrorCodes.ERROR_SHOP_HONOR_LIMIT:					// 명예구매가 가능할 때 할 수 있음
				return GetStringAtValue( 9057 );
				
			case ErrorCodes.ERROR_SHOP_NO_POPUP:					// 판매 조건이 되지 않아 판매가 불가능
				// Same entry 8579 as ERROR_SHOP_NOT_EFFECTIVE_DAY.
				return GetStringAtValue( 8579 );
			
			case ErrorCodes.ERROR_ECOIN_NOT_FOUND_EVENT:					// e-coin 이벤트가 존재하지 않음
				return GetStringAtValue( 77881 );
			
			case ErrorCodes.ERROR_NOT_ENOUGH_ECOIN_COUNT:					// 구매 가능횟수 부족
				return GetStringAtValue( 77888 );
				
			case ErrorCodes.ERROR_SHOP_ALREADY_HAS_SOULGEAR:				// 이미 보유한 소울기어
				// Fixed text as with the quest cases; the string table does not supply it.
				return "이미 가지고 있는 소울기어 입니다.";
				
			case ErrorCodes.ERROR_SHOP_BUY_LEVELUP_BONUS_FIRST:				// 레벨업보너스 아이템을 먼저 구입해야 함
				// Fixed text, not a table entry.
				return "레벨업 보너스 패키지 먼저 구매 해야 함";

			///    엘릭서
			
			case ErrorCodes.ERROR_FLASK_TOO_LOW:					// "조건에 미달"
				return GetStringAtValue( 29441 );
				
			case ErrorCodes.ERROR_FLASK_ALL_USED:                	// "조건에 미달"
				return GetStringAtValue( 29442 );
				
			case ErrorCodes.ERROR_FLASK_NOT_ABLE:                	// "조건에 미달"
				return GetStringAtValue( 29443 );


						// 선물함
			case ErrorCodes.ERROR_NOT_YET_CHANGE_ZONE_OFFSET:				// 전날 시간이 갱신 되는 잠시동안 선물함(메일) 사용불가
				return GetStringAtValue( 29456 );
				
				///    SYSTEM
			case ErrorCodes.ERROR_SYSTEM:							// 시스템 에러
				return GetStringAtValue( 28739 );
				
			case ErrorCodes.ERROR_RESERVE_ERROR:					// 없는 결제상품 사용 (2015-11-13)
				return GetStringAtValue( 29238 );
			
			case ErrorCodes.ERROR_EMPTY_PARAM:						// 패킷 파라메터 오류
				return GetStringAtValue( 28740 );
				
			case ErrorCodes.ERROR_EMPTY_ACCOUNT:					// 계정을 찾을 수 없습니다.
				return GetStringAtValue( 28741 );
				
			case ErrorCodes.ERROR_CREATURE_CODE:					// 크리처 코드가 맞지 않다. 잘못된 패킷임.
				return GetStringAtValue( 28742 );
				
			case ErrorCodes.ERROR_REQUEST_COUNT:					// 요청 횟수가 상이하다. 지금 상태에서 할수 없다
				return GetStringAtValue( 28743 );
				
			case ErrorCodes.ERROR_CRS_SKILL_EXP:					// 크리처 스킬 경험치
				return GetStringAtValue( 28744 );
				
			case ErrorCodes.ERROR_NOT_FOUND_CMD:					// 해당 하는 명령행위가 없다
				return GetStringAtValue( 28745 );
				
			///// GM
			case ErrorCodes.ERROR_NOT_FOUND_LORD:					// GM 대상을 서버에서 찾을 수 없습니다.
				return GetStringAtValue( 28752 );
				
			case ErrorCodes.ERROR_NOT_GAME_MASTER:					// GM 명령을 보낼 수 있는 계정이 아닙니다.
				return GetStringAtValue( 28753 );
				
			///// Login
			
			case ErrorCodes.ERROR_VERSION_CHECK_FAIL:				// 버전정보 불일치: 문서 상단 버전 정보 표기 참고
				return GetStringAtValue( 28962 );
				
			case ErrorCodes.ERROR_NPA_TOKEN_FAIL:					// NPA 토큰 불일치: NPA SDK 문서 참고
				return GetStringAtValue( 28964 );

			case ErrorCodes.ERROR_PACKET_NO_WRONG:					// 패킷 일련번호 오류
				return GetStringAtValue( 29239 );
				
			case ErrorCodes.ERROR_XIGN_CODE_FAIL:					// NPA 토큰 불일치를 감지: NPA SDK 문서 참고
				return GetStringAtValue( 29240 );

			case ErrorCodes.ERROR_SYSTEM_WAIT:						// 잠시 대기시간이 존재 간헐적 발생
				return GetStringAtValue( 29444 );

			case ErrorCodes.ERROR_COUPON_SERVER_UNABLE:				// 쿠폰서버가 불안정하거나 일시정지 상태
				return GetStringAtValue( 29458 );

			case ErrorCodes.ERROR_DB:								// DB 받아온 쿼리 에러
				return GetStringAtValue( 28754 );
				
			case ErrorCodes.ERROR_COMMIT:							// 서버에서 DB 업데이트 실패. Client는 Error를 처리함
				return GetStringAtValue( 28755 );
				
			case ErrorCodes.ERROR_TOO_MANY_ACCOUNT:					// 이미 결과를 받은 계정정보 보상
				return GetStringAtValue( 28756 );
				
			case ErrorCodes.ERROR_FILED_ERROR:						// 일반적인 에러
				return GetStringAtValue( 28757 );
				
			case ErrorCodes.ERROR_NOT_PLAYER_CREATURE:				// 일반 유저 크리처가 아니다
				return GetStringAtValue( 28758 );
				
			case ErrorCodes.ERROR_NOT_FOUND_SYSTEM:					// 해당 시스템이 없습니다.
				return GetStringAtValue( 28759 );

			
			case ErrorCodes.ERROR_MAX_MONSTER_OVER:					// 몬스터 보관함이 꽉차서 획득 실패
				return GetStringAtValue( 29241 );
				
			case ErrorCodes.ERROR_DG_MONSTER_OVER:					// 몬스터 보관함이 꽉찬 상태에서 던전을 실패하여 실패처리 실패함
				return GetStringAtValue( 29248 );
				
			case ErrorCodes.ERROR_COUPON_NOT_FOUND:					// 쿠폰번호가 없음
				return GetStringAtValue( 29255 );
				
			case ErrorCodes.ERROR_COUPON_ALREAD_USED:				// 이미 사용된 쿠폰번호
				return GetStringAtValue( 29256 );
				
			case ErrorCodes.ERROR_COUPON_EXPIRED:					// 사용가능 일자가 지난 쿠폰번호
				return GetStringAtValue( 29257 );
				
			case ErrorCodes.ERROR_COUPON_COUNT_OVER:				// 해당 쿠폰번호 사용이 가능한 횟수를 초과
				return GetStringAtValue( 29264 );
				
			case ErrorCodes.ERROR_NPA_LOGIN_FAIL:					// NPA 로그인 실패
				return GetStringAtValue( 29305 );
				
			case ErrorCodes.ERROR_NPA_NICKNAME_EXIST_ALREADY:		// NPA 닉네임 이미 존재
				return GetStringAtValue( 29312 );
				
			case ErrorCodes.ERROR_NPA_SPACE_IN_NICKNAME:			// NPA 닉네임 공백
				return GetStringAtValue( 29313 );

			case ErrorCodes.ERROR_BILLING_USED:						// 구매 진행 중
				return GetStringAtValue( 29445 );
				
			case ErrorCodes.ERROR_RESTRICTION:						// 이용 제한
				return GetStringAtValue( 29446 );
				
			case ErrorCodes.ERROR_UNREGISTER:						// 탈퇴 계정
				return GetStringAtValue( 29447 );

				
				///   19-RE 인앱 빌링 관련 에러
			case ErrorCodes.ERROR_BILLING_IAP_SERVER_ERROR:			// 인앱결제 과정에서 에러가 발생하여 결제가 실패
				// ERROR_BILLING_VERIFY_FAIL below returns the same entry 24977. A purchase error
				// on the server side and a failed receipt check read the same to the player.
				return GetStringAtValue( 24977 );
				
			case ErrorCodes.ERROR_BILLING_VERIFY_FAIL:				// IAP 영수증 검증 실패
				return GetStringAtValue( 24977 );
				
			case ErrorCodes.ERROR_BILLING_CANCELED:					// 결제 취소
				return GetStringAtValue( 24978 );
				
			case ErrorCodes.ERROR_BILLING_REFUNDED:					// 환불
				return GetStringAtValue( 8832 );
				
			case ErrorCodes.ERROR_BILLING_ALTERED:					// 항목변경
				return GetStringAtValue( 8854 );
				
			case ErrorCodes.ERROR_BAN_BOARD:						// 게시판에 글쓰기 금지 기간
				return GetStringAtValue( 24976 );
				
			case ErrorCodes.ERROR_BAN_CHAT:							// 채팅 금지 기간
				return GetStringAtValue( 24969 );
				
			case ErrorCodes.ERROR_RESTRICTION_USER:					// 등급이 허용되지 않는 (정회원 등급이 아닌) 계정 (혹은 탈퇴한) 접근
				return GetStringAtValue( 24968 );
					
			case ErrorCodes.ERROR_MANAGER_USER:						// GM계정은 이벤트
				// Fixed text, not a table entry.
				return "GM 계정은 못하는 컨텐츠";
				
			case ErrorCodes.ERROR_INFINITY_NOT_MATCH_MONTH:			// 무한의 탑 검은방 월 불일치
				return GetStringAtValue( 38406 );
				
			///   콘텐츠 미오픈
			case ErrorCodes.ERROR_UNDER_CONSTRUCTION:				// 현재 서비스중이 아님
				// These two come from ClientMessageDefine through StringTableDefineManager, not
				// from the numbered entries. Their text is edited where the client messages are
				// defined.
				return StringTableDefineManager.GetString( ClientMessageDefine.ERROR_UNDER_CONSTRUCTION );
				
			case ErrorCodes.ERROR_CLOSE_CBT:						// 현재 서비스중이 아님
				return StringTableDefineManager.GetString( ClientMessageDefine.ERROR_CLOSE_CBT );
				
			case ErrorCodes.ERROR_GUILD_ALREADY_JOINED:				// 이미 다른 길드에 속해 있습니다.
				return GetStringAtValue( 90243 );
				
			case ErrorCodes.ERROR_GUILD_CHEKED_SLANG:				// 비속어가 포함되어 있습니다.
				return GetStringAtValue( 90210 );
				
			case ErrorCodes.ERROR_GUILD_EXIST_NAME:					// 이미 존재하는 길드 이름입니다.
				return GetStringAtValue( 90147 );
				
			case ErrorCodes.ERROR_GUILD_NEED_GOLD:					// 골드가 부족합니다.
				return GetStringAtValue( 90150 );
				
			case ErrorCodes.ERROR_GUILD_NOT_AUTH:					// 해당하는 권한이 없습니다.
				return GetStringAtValue( 90244 );
				
			case ErrorCodes.ERROR_GUILD_NOT_ALLOWED:				// 해당하는 권한으로는 이 작업을 할 수 없습니다.
				return GetStringAtValue( 90245 );
				
			case ErrorCodes.ERROR_GUILD_CANNOT_JOIN:				// 현재 가입 대기중입니다.
				return GetStringAtValue( 90212 );
				
			case ErrorCodes.ERROR_GUILD_OVER_MAX:					// 인원이 모두 찼습니다.
				return GetStringAtValue( 90246 );
				
			case ErrorCodes.ERROR_GUILD_FUNCTION_ERROR:				// 작업중 에러가 발생했습니다.
				return GetStringAtValue( 90247 );
				
			case ErrorCodes.ERROR_GUILD_CANNOT_EXIT:       			// 마스터이므로 탈퇴할 수 없습니다.
				// Entry 90229 is also used by ERROR_GUILD_CANNOT_UNREGISTER, so these two codes
				// show the same text.
				return GetStringAtValue( 90229 );
			
			case ErrorCodes.ERROR_GUILD_NEED_TIME:                 	// 10분 후 다시 시도해 주세요.
				return GetStringAtValue( 90213 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_FIND_GUILD:         	// 해당 길드를 찾을 수 없습니다.
				return GetStringAtValue( 90248 );
			
			case ErrorCodes.ERROR_GUILD_NOT_MEMBER:                	// 길드 멤버가 아닙니다.
				return GetStringAtValue( 90249 );
			
			case ErrorCodes.ERROR_GUILD_NOT_EXPEL_ME:              	// 해당 사용자를 추바할 수 없습니다.
				return GetStringAtValue( 90256 );
			
			case ErrorCodes.ERROR_GUILD_NOT_CLEAR_STAGE:           	// 해당 단계를 완료하지 못했습니다.
				return GetStringAtValue( 90182 );
			
			case ErrorCodes.ERROR_GUILD_NOT_OUR_GUILD:             	// 다른 길드 입니다.
				return GetStringAtValue( 90257 );
			
			case ErrorCodes.ERROR_GUILD_NOT_NORMAL:                	// 이미 길드가 해체 요청 중입니다.
				return GetStringAtValue( 90258 );
			
			case ErrorCodes.ERROR_GUILD_NOT_EXIST:                 	// 가입할 수 없습니다.
				return GetStringAtValue( 90224 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_DESTROY:            	// 이미 수퍼마스터가 요청 중입니다.
				return GetStringAtValue( 90164 );
			
			case ErrorCodes.ERROR_GUILD_CLOSE_GUILD:               	// 이미 길드가 해체 요청 중입니다.
				return GetStringAtValue( 90177 );
			
			case ErrorCodes.ERROR_GUILD_CLOSE_GUILD_BY_NK:         	// 운영 정책 위반으로 길드 가입이 제한되었습니다.
				return GetStringAtValue( 90225 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_RECEIVE:            	// 이미 해당 길드 퀘스트 보상을 받았습니다.
				return GetStringAtValue( 90481 );
			
			case ErrorCodes.ERROR_GUILD_OVERTIME_RECEIVE:          	// 길드 퀘스트 보상을 받을 수 없습니다.
				return GetStringAtValue( 90471 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_UNREGISTER:         	// 길드 가입신청을 취소할 수 없습니다.
				// Same entry 90229 as ERROR_GUILD_CANNOT_EXIT above.
				return GetStringAtValue( 90229 );
			
			case ErrorCodes.ERROR_GUILD_UNREGISTER_USER:           	// 신청하셨던 길드 가입 신청이 거부 되었습니다.
				return GetStringAtValue( 90176 );
			
			case ErrorCodes.ERROR_GUILD_NO_KEY:                    	// 길드에 가입되지 않은 사용자 입니다.
				// Entry 90903 is also returned for ERROR_GUILD_NO_DAILY_RANK and
				// ERROR_GUILD_NO_WEEKLY_RANK. All three codes show one message, and a change to
				// that entry reaches all three.
				return GetStringAtValue( 90903 );
			
			case ErrorCodes.ERROR_GUILD_ALREAY_USE_MEMBER:          // 이미 다른 형제자매 지원을 요청한 멤버.
				return GetStringAtValue( 90626 );
			
			case ErrorCodes.ERROR_GUILD_DIFF_DUNGEON_CODE:	        // 전투 키가 같지 않습니다.
				return GetStringAtValue( 90627 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_HIRE_ME:             // 자신을 고용 할 수 없습니다.
				return GetStringAtValue( 90648 );
			
			case ErrorCodes.ERROR_GUILD_NOT_ALL_CLEAR:              // 아직 모두 클리어 하지 않아 시작할 수 없습니다
				return GetStringAtValue( 90520 );
			
			case ErrorCodes.ERROR_GUILD_CANNOT_ENTER_RAID:          // 신청한 시간에 따라 시간이 맞지 않아 진행 할 수 없습니다.
				return GetStringAtValue( 90901 );
			
			case ErrorCodes.ERROR_GUILD_ALREADY_RECEIVED:           // 이미 지급된 보상입니다.
				return GetStringAtValue( 90472 );
			
			case ErrorCodes.ERROR_GUILD_REWARD_MORE_TIME:           // 아직 이번주 보상을 받을 수 없습니다.
				return GetStringAtValue( 90770 );
			
			case ErrorCodes.ERROR_GUILD_CHECK_TIME:                 // 해당 시간에는 요청할 수 없습니다.
				return GetStringAtValue( 90897 );
			
			case ErrorCodes.ERROR_GUILD_NO_ONE_RECEIVE:             // 지급할 길드가 하나도 없습니다.
				return GetStringAtValue( 90517 );
			
			case ErrorCodes.ERROR_GUILD_NO_DAILY_RANK:              // 일일 랭커가 없습니다.
				// Shares 90903 with ERROR_GUILD_NO_KEY and with the weekly rank case below.
				return GetStringAtValue( 90903 );
			
			case ErrorCodes.ERROR_GUILD_NO_WEEKLY_RANK:             // 주간 랭커가 없습니다.
				return GetStringAtValue( 90903 );

			// The key number alone ties this code to the shop case. If entry 29232 is reworded for
			// shop items, coupon purchases get the new wording too.
			case ErrorCodes.ERROR_COUPON_SHOP_CODE_NOT_FOUND:		// 쿠폰 상품이 없음
				return GetStringAtValue( 29232 );					// 상점 판매 아이템 정보 없음과 동일

			// Any code without its own case lands here, including codes added to ErrorCodes later.
			// The player then sees the same "not connected" text as for a real network loss. A new
			// server code needs its own case to get its own message.
			default:
				return StringTableDefineManager.GetString( ClientMessageDefine.InternetIsNotConnected );
		}
	}
}
