/*
 * Builds and dispatches client requests to the game server, the shop server and the exception-log
 * server: expeditions, mail, dungeon keys, tutorials, attendance, PVP, shop purchases, dungeon and
 * hero boards, achievements and the laboratory. Most methods create a fresh packet object, copy
 * their arguments into its fields, often as hex strings, and hand it to _Send together with a
 * server URL and a WWWOnPacket callback that names the matching response handler. Requests whose
 * loss matters are also registered with AddPacketResend once _Send returns true. Several methods
 * reset PacketLockManager's waitingServerTime to zero after a successful send. PVP results are
 * also saved with ES2 so the Fallback methods can rebuild and resend them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using NPA;

public partial class NetworkManager : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
{
	// 서버에 익스 시작을 요청한다
	public bool SendStartExpedition(byte index, int regionCode, long myMercenaryID, long[] friendIDs, string[] friendMercenaryCode)
	{
		Packet_START_EXPEDITION _packet = new Packet_START_EXPEDITION ();
		_packet.slot_pos = index;
		// Region codes go out as uppercase hexadecimal strings, for example regionCode 255 becomes
		// "FF".
		_packet.region_code = regionCode.ToString ("X");
		_packet.my_crs_idx = myMercenaryID;
		// The friend arrays are assigned as references rather than copied, so they should not be
		// changed before the request is serialized.
		_packet.friend_idx = friendIDs;
		_packet.friend_code = friendMercenaryCode;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnStartExpedition));
	}
	// 서버에 익스 완료를 요청한다, 여기서 단계별 보상이 나온다
	public bool SendRewardExpedition(long expeditionID, bool useCash)
	{
		// The caller's useCash flag is sent as given; this method does no cash check of its own.
		Packet_EXPEDITION_RESULT _packet = new Packet_EXPEDITION_RESULT ();
		_packet.ex_idx = expeditionID;
		_packet.use_cash = useCash;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnRewardExpedition));
	}

	// 서버에 용병라인 조정 결과를 저장함
	public bool SendSetLine(string line)
	{
		Packet_SET_LINE _packetSetLine = new Packet_SET_LINE ();
		// The line string is sent exactly as the caller built it; this method does no parsing or
		// validation.
		_packetSetLine.line = line;
		
		return _Send (NetworkDefine.urlGameServer, _packetSetLine, new WWWOnPacket (OnSetLine));
	}

	// 메일은 받으면 바로 서버에 저장함
	public bool SendReadMail(long mailIdx)
	{
		Packet_READ_MAIL packet = new Packet_READ_MAIL ();
		packet.read_idx = mailIdx;

		return _Send (NetworkDefine.urlGameServer, packet, new WWWOnPacket (OnReadMail));
	}
	// 모든 메일 저장
	public bool SendReadMailAll(List<long> mailIDList)
	{
		Packet_READ_MAIL_ALL packet = new Packet_READ_MAIL_ALL ();
		// The list reference is stored directly, so the caller should not modify mailIDList while
		// the request is pending.
		packet.read_list = mailIDList;

		return _Send (NetworkDefine.urlGameServer, packet, new WWWOnPacket (OnReadMailAll));
	}

	// 서버에 던전 단계 클리어를 확인 요청
	public bool SendCheckDungeonKey(int dungeonID, int dungeonKey)
	{
		Packet_CHECK_DUNGEON_KEY _packet = new Packet_CHECK_DUNGEON_KEY ();
		// The dungeon code uses lowercase hex ("x"), unlike the uppercase region and shop codes;
		// for example 4660 becomes "1234" and 255 becomes "ff".
		_packet.dg_code = dungeonID.ToString ("x");
		_packet.dungeon_key = dungeonKey;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnCheckDungeonKey));
	}

	// 무한던전 예외처리 체크 
	public bool SendCheckInfinityDungeonKey(int dungeonID, int dungeonKey)
	{
		Packet_INFINITY_CHECK_DUNGEON_KEY _packet = new Packet_INFINITY_CHECK_DUNGEON_KEY();
		_packet.dg_code = dungeonID.ToString ("x");
		// The infinity variant carries the key in dg_key, while SendCheckDungeonKey uses
		// dungeon_key.
		_packet.dg_key = dungeonKey;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnCheckInfinityDungeonKey));
	}

	// 튜토리얼 진행 정보 요청, 계정에 로그인하면 단 한번
	public bool SendTutorialGetClear()
	{
		// The packet carries no fields; the request alone asks for the tutorial progress, and
		// OnGetClearTutorial receives the reply.
		Packet_GET_CLEAR_TUTORIAL _packet = new Packet_GET_CLEAR_TUTORIAL();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetClearTutorial));
	}
	
	// 튜토리얼 진행 정보 저장, 저장하면서 보상까지 그냥 해달라고 한다
	public bool SendTutorialStep(TutorialNumbering tutorialNumbering, long instanceID = 0, long potentialID = 0)
	{
		Packet_CLEAR_TUTORIAL _packet = new Packet_CLEAR_TUTORIAL ();
		// The enum's integer is sent in decimal, not hex, so a tutorial numbered 7 is sent as "7".
		_packet.tutorial_code = ((int)tutorialNumbering).ToString ();

		// Only four tutorial steps add extra fields, and instanceID means something different in
		// each. Any other step sends only tutorial_code, and instanceID and potentialID are not
		// used.
		switch (tutorialNumbering) {
		case TutorialNumbering.ComposeExp:
			{
				_packet.crs_idx = instanceID;
			}
			break;
		case TutorialNumbering.Potential:
			{
				_packet.pt_crs_idx = instanceID;
				_packet.potential_idx = potentialID;
			}
			break;
		case TutorialNumbering.Expedition:
			{
				_packet.ex_idx = instanceID;
			}
			break;
		case TutorialNumbering.LordMateryUpgrade:
			{
				// For the mastery step, instanceID is sent as an uppercase hex code with a fixed
				// value of 1; for example 26 becomes "1A".
				ReqOpenMastery openMasteryPacket = new ReqOpenMastery(instanceID.ToString("X"), 1);

				// The packet was just created, so open_codes may still be null here and is created
				// before the first Add.
				if(_packet.open_codes == null)
				{
					_packet.open_codes = new List<ReqOpenMastery>();
				}
				_packet.open_codes.Add(openMasteryPacket);
			}
			break;
		}
		    
		// _Send runs first; the resend entry is registered only when it returns true, so a
		// rejected send is neither queued nor retried.
		bool isSend = _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnClearTutorial));
		if (isSend) {
			// 튜토리얼 진행도 저장은 실패하면 계속 재전송해야함
			AddPacketResend (_packet.CMD, _packet, new WWWOnPacket (OnClearTutorial));
		}
		return isSend;
	}

	/// <summary>
	/// Reports the state of a guide quest sub-step; the three values are copied as they are into
	/// the packet.
	/// </summary>
	public bool SendGuideQuestSubClear(int quest_code, int quest_code_sub, short quest_state)
	{
		Packet_CLEAR_LOBBY_QUEST _packet = new Packet_CLEAR_LOBBY_QUEST ();
		_packet.quest_code = quest_code;
		_packet.quest_code_sub = quest_code_sub;
		_packet.quest_state = quest_state;

		bool isSend = _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnClearGuideQuestSub));

		if (isSend)
		{
			// On a successful send the waiting timer is reset and the packet is queued for resend,
			// as for tutorial steps, so this progress is retried if its response does not arrive.
			PacketLockManager.instance.waitingServerTime = 0.0f;
			AddPacketResend (_packet.CMD, _packet, new WWWOnPacket (OnClearGuideQuestSub));
		}

		return isSend;
	}

	// 일일 접속 정보를 갱신한다.....
	public bool SendDailyDataUpdate()
	{
		// The packet has no fields; this call only triggers the daily update, and
		// OnDailyDataUpdate handles the reply.
		Packet_UPDATE_DAILY_DATA _packet = new Packet_UPDATE_DAILY_DATA();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnDailyDataUpdate));
	}

	// 월정액 상품정보 갱신
	public bool SendRequestMonthlyDelivery()
	{
		Packet_REQ_MONTHLY_DELIVERY _packet = new Packet_REQ_MONTHLY_DELIVERY();

		return _Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket(OnResponseMonthlyDelivery));
	}

	// 지속 출석 이벤트 데이터 요청
	public bool SendRequestAttendanceList(int version)
	{
		Packet_GET_ATTENDANCE_LIST _packet = new Packet_GET_ATTENDANCE_LIST();
		// The version value is sent as attendance_time_idx, which the server can compare with its
		// current event data.
		_packet.attendance_time_idx = version;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnResponseAttendanceList));
	}

	// 단기 출석 이벤트 데이터 요청
	public bool SendRequestShortTermAttendanceEvent(int version)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST _packet = new Packet_GET_ATTENDANCE_SHORT_LIST();
		_packet.system_attendance_short_update_idx = version;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnResponseShortTermAttendanceList));
	}

	// 휴면 출석 이벤트 데이터 요청
	public bool SendRequestShortTermDormantAttendanceEvent(int version)
	{
		// Builds the same short-list packet as SendRequestShortTermAttendanceEvent; the two differ
		// only in the callback, so the caller's choice of method decides how the reply is handled.
		Packet_GET_ATTENDANCE_SHORT_LIST _packet = new Packet_GET_ATTENDANCE_SHORT_LIST();
		_packet.system_attendance_short_update_idx = version;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnResponseShortTermDormantAttendanceList));
	}

	//GettingStarted 이벤트 데이터 요청
	public bool SendRequstNewUserAttendance(int version, bool IsResponne = true)
	{
		Packet_GET_ATTENDANCE_SHORT_LIST _packet = new Packet_GET_ATTENDANCE_SHORT_LIST ();
		_packet.system_attendance_short_update_idx = version;

		// The flag picks between two handlers for the same short-list request; it defaults to
		// true, which uses OnResponseNewUserAttendanceList.
		if (IsResponne) {
			return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnResponseNewUserAttendanceList));
				
		} else {
			return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnResponseReleaseNewUserAttendanceList));
		}
	}

	// 서버에 모바일의 발생한 exception을 알린다
	public bool SendLogExceptionErrors(string logString)
	{
		Packet_LOG_EXCEPTION_ERRORS _packet = new Packet_LOG_EXCEPTION_ERRORS ();
		
		// The device identifier is generated at send time with false as its argument, so every
		// exception report carries it.
		_packet.uuid = UtilFunc.generateDeviceUniqueIdentifier(false);
		// Keeps at most the first 4096 characters: a 5000-character log is cut to 4096 and a
		// 4096-character log stays the same. Because logString.Length is read, logString must not
		// be null.
		_packet.error_comment = ((logString.Length < 4096) ? logString : logString.Remove (4096));// DB 제약이 4000자라 잘라줌
		// The timestamp is UTC, formatted by DateTime's default ToString, which follows the
		// current culture.
		_packet.occur_date = System.DateTime.UtcNow.ToString();
		
		// Exception reports go to the separate exception server URL, not the game server.
		return _Send (NetworkDefine.urlExceptionServer, _packet, new WWWOnPacket (OnLogExceptionErrors));
	}

	// PVP 팀정보 얻기.
	public bool SendGetPVPTeam()
	{
		Packet_GET_ATTACK_TEAM_PVP _packet = new Packet_GET_ATTACK_TEAM_PVP ();
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetPVPTeam));
	}

	// PVP 랭킹 정보 요청
	public bool SendGetMyPVPRankingInfo()
	{
		Packet_GET_MY_RANKING_INFO_PVP _packet = new Packet_GET_MY_RANKING_INFO_PVP ();
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetMyPVPRankingInfo));
	}

	// PVP 스테미너 정보 갱신	
	public bool SendUpdatePVPStaminaInfo ()
	{
		Packet_UPDATE_STAMINA_TIME_PVP _packet = new Packet_UPDATE_STAMINA_TIME_PVP ();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnUpdatePVPStaminaInfo));
	}


	// 친선 PVP 매치 요청
	public bool SendReqFriendlyPVPStart(long userId)
	{
		Packet_REQ_START_FRIENDLYPVP _packet = new Packet_REQ_START_FRIENDLYPVP ();
		
		_packet.opp_lord_idx = userId;
		// The attack team is read from PVPManager at send time, so the current team must already
		// be loaded or this line throws before anything is sent.
		_packet.attack_team = PVPManager.instance.myPVPTeam.GetCurrentTeamInstanceIdList();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqFriendlyMatch));
	}

	// pvp 자동 매칭 요청
	public bool SendReqRegisterPVP(long[] attackTeams, float teamCP)
	{
		Packet_REQ_REGISTER_PVP _packet = new Packet_REQ_REGISTER_PVP();

		_packet.pvp_attack_teams = attackTeams;
		// The float combat power is cast to int, which truncates toward zero; for example 1234.9
		// is sent as 1234.
		_packet.combat_force = (int)teamCP;

		return _Send( NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqRegisterPVP) );
	}

	// PVP 매칭 요청
	// Without an argument the request resets the matching (the reset matching button).
	public bool SendReqPVPMatching(bool isResetMacthing = true)
	{
		Packet_REQ_MATCHING_PVP _packet = new Packet_REQ_MATCHING_PVP ();
		// The default of true sends is_matching as true, so calling this without an argument
		// requests a reset of the matching.
		_packet.is_matching = isResetMacthing;

		// 서버 1122 처럼 클라이언트가 PVP 팀을 얻어온게 없는 상태에서 매칭요청하면
		// NULLREFF가 발생하기 떄문에 예외처리.
		try
		{
			// If the PVP team was never loaded, an exception anywhere in this chain is caught and
			// combat_force becomes -1, so the request is still sent.
			_packet.combat_force = PVPManager.instance.myPVPTeam.GetTeamCP();
		}
		catch 
		{
			_packet.combat_force = -1;
		}
		
		// The waiting timer is reset only when _Send accepts the request; false is passed back so
		// the caller can react.
		if(_Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPMatching)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}
		
		return false;
	}

	// PVP 전체 랭킹 요청
	public bool SendGetPVPWholeRanking(int rankingPageNum)
	{
		Packet_GET_WHOLE_RANKING_PVP _packet = new Packet_GET_WHOLE_RANKING_PVP ();

		// The page number is passed through without a range check; the server decides which page
		// numbers are valid.
		_packet.rank_page = rankingPageNum;

		if(_Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetPVPWholeRanking)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}

		return false;
	}
	
	// PVP 친구 랭킹 요청
	public bool SendGetPVPFriendRanking()
	{
		Packet_GET_FRIEND_RANKING_INFO_PVP _packet = new Packet_GET_FRIEND_RANKING_INFO_PVP ();

		if(_Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetPVPFriendRanking)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}

		return false;
	}

	// 지난 랭킹 보기 요청 
	public bool SendGetPVPPastRanking(int rankingPageNum)
	{
		Packet_GET_PREVIOUS_RANKING_PVP _packet = new Packet_GET_PREVIOUS_RANKING_PVP ();

		_packet.rank_page = rankingPageNum;

		if (_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetPVPPastRanking))) {
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}

		return false;
	}

	// PVP 스테미너 충전
	public bool SendShopChargePVPStamina()
	{
		Packet_SHOP_BUY _packet = new Packet_SHOP_BUY ();

		// The shop code is the integer value of a LocalPushType entry in uppercase hex, shared
		// with the push type for the same recharge.
		_packet.shop_code = ((int) LocalPushType.RECHARGE_PVPSTAMINA).ToString ("X");
		_packet.buy_count = 1;

		// Shop purchases go to the shop server URL, not the game server.
		return _Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopChargePVPStamina));
	}

	// PVP 전적 조회 요청
	public bool SendGetPVPBattleHistory()
	{
		Packet_GET_MATCHING_HISTORY_PVP _packet = new Packet_GET_MATCHING_HISTORY_PVP ();

		if(_Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnGetPVPBattleHistory)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}

		return false;
	}

	// 자신의 PVP 순위에 따른 보상 요청
	public bool SendReqMyPVPReward()
	{
		Packet_REQ_MY_REWARD_PVP _packet = new Packet_REQ_MY_REWARD_PVP();
		// The packet carries no fields; the server works out the reward from the player's own PVP
		// rank.
		return _Send(NetworkDefine.urlGameServer, _packet, new WWWOnPacket(OnReqMyPVPReward));
	}

	// PVP 대전 시작
	public bool SendReqPVPStart(long oppLordId, bool isRevenge)
	{
		Packet_REQ_START_PVP _packet = new Packet_REQ_START_PVP ();
		
		_packet.opp_lord_idx = oppLordId;
		_packet.is_revenge = isRevenge;
		// As in the friendly match request, the current team's instance IDs are read from
		// PVPManager at send time.
		_packet.attack_team = PVPManager.instance.myPVPTeam.GetCurrentTeamInstanceIdList();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPStart));
	}

	// 친선 pvp 대전 결과 보고 
	public bool SendReqFriendlyPVPResult(int dungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_RESULT_FRIENDLYPVP _packet = new Packet_REQ_RESULT_FRIENDLYPVP ();
		
		// Only the dungeon code and the win flag are set for friendly results; dungeonKey,
		// abusingScore and abusingTraceLog are not put into this packet.
		_packet.dg_code = dungeonId.ToString ("x");
		_packet.is_win = isWin;

		bool isSuccessSend = _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqFriendlyPVPResult));

		return isSuccessSend;
	}
	
	// PVP 대전 결과 보고
	public bool SendReqPVPResult(int dungeonId, int dungeonKey, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_RESULT_PVP _packet = new Packet_REQ_RESULT_PVP ();
		
		_packet.dg_code = dungeonId.ToString ("x");
		_packet.dungeon_key = dungeonKey;
		_packet.is_win = isWin;

		// Score bonus and replay data are filled only for wins; a loss sends just the dungeon
		// code, key and is_win false.
		if (isWin) {

			_packet.score_bonus = abusingScore;

			// 어뷰징 의심이되는 스코어를 획득했거나, 부가효과 카드가 존재할 때에만 리플레이 데이터 전송.
			_packet.replay_data = ( (abusingScore > 0) || (LordUserManager.instance.lordUser.replay) ? abusingTraceLog : null );

			// A second check also attaches the log for dungeons marked for replay. For example,
			// with abusingScore 0, replay false and IsDungeonToSendReplay true, the log is still
			// sent.
			if ((_packet.replay_data == null) && (StatChangeTraceLogManager.instance.IsDungeonToSendReplay)) {
				_packet.replay_data = abusingTraceLog;
			}

		}

		bool isSuccessSend = _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPResult));

		// The packet is saved after _Send whether or not the send succeeded, so the Fallback
		// method can rebuild the exact same request later.
		ES2.Save (UtilFunc.JsonSerialize(_packet), Global.tagSave);

		return isSuccessSend;
	}

	// 전송 실패 시 재전송
	public void FallbackSendReqPVPResult(MessageBoxResult result)
	{
		// Reloads the last PVP result saved under Global.tagSave, so it depends on an earlier
		// result or cancelled-restoration send having stored one. The MessageBoxResult is not
		// checked, so any invocation resends.
		Packet_REQ_RESULT_PVP _packet = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(ES2.Load<string>(Global.tagSave));
		// The return value of _Send is not checked and no new save is made here; the stored packet
		// stays the same for later fallbacks.
		_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPResult));
	}

	//중도 포기 보상 돌려받지 않기 - 중도 포기 보상을 사용하지 않기로 한 경우
	public bool SendReqPVPResultForCancelledRestoration(int dungeonId, int dungeonKey)
	{
		Packet_REQ_RESULT_PVP _packet = new Packet_REQ_RESULT_PVP ();
		
		_packet.dg_code = dungeonId.ToString ("x");
		_packet.dungeon_key = dungeonKey;
		// This path always reports a loss and never fills score or replay fields; only its
		// response handler differs from a normal lost result.
		_packet.is_win = false;	

		bool isSuccessSend = _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPResultForCancelledRestoration));

		// It writes the same Global.tagSave key as SendReqPVPResult, so whichever of the two ran
		// last decides what a fallback will resend.
		ES2.Save (UtilFunc.JsonSerialize(_packet), Global.tagSave);

		return isSuccessSend;
	}

	// 전송 실패 시 재전송
	public void FallbackSendReqPVPResultForCancelledRestoration(MessageBoxResult result)
	{
		// Rebuilds the saved packet like FallbackSendReqPVPResult, but routes the reply to the
		// cancelled-restoration handler.
		Packet_REQ_RESULT_PVP _packet = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(ES2.Load<string>(Global.tagSave));
		_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReqPVPResultForCancelledRestoration));
	}

	// PVP 유저 정보 요청
	public bool SendVisitPVPUser(long userId)
	{
		Packet_GET_VISIT_ATTACK_TEAM_PVP _packet = new Packet_GET_VISIT_ATTACK_TEAM_PVP ();
		
		_packet.req_lord_idx = userId;
	
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnVisitPVPUser));
	}

	// 서버 정보요청 실패시 재전송시
	public void ResendGetServerInfo(MessageBoxResult result)
	{
		// Resends only when the user picked YES; any other button leaves the server info request
		// unsent.
		if (result.resultType == MessageBoxResultType.YES) {
			SendGetServerInfo ();
		}
	}

	// 상점 목록을 위한 서버 요청
	public bool SendShopDataList()
	{
		Packet_GET_SHOP_LIST _packet = new Packet_GET_SHOP_LIST ();
		// The shop's current open-time index is sent with the request, so the server can compare
		// it with its own shop version.
		_packet.shop_time_idx = ShopManager.instance.shopOpenTimeIdx;

		return _Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopListData));
	}

	// 스테미너 충전
	public bool SendShopRechargeStamina()
	{
		Packet_SHOP_BUY _packet = new Packet_SHOP_BUY ();

		_packet.shop_code = ((int)LocalPushType.RECHARGE_STAMINA).ToString("X");
		_packet.buy_count = 1;

		return _Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopRechargeStamina));
	}

	// 상점 구매...
	public void SendShopBuy(string shop_code, int buy_count, int eventNumber = -1)
	{
		Packet_SHOP_BUY _packet = new Packet_SHOP_BUY ();
		_packet.shop_code = shop_code;
		_packet.buy_count = buy_count;

		// The event number defaults to -1 when the purchase is not tied to an event.
		_packet.event_no = eventNumber;
		
		// The method returns void, so callers cannot learn whether _Send accepted the purchase.
		_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopBuy));
	}

	// 컨텐츠 샵 구매...
	public void SendContentsShopBuy(string shop_code, int buyCount)
	{
		Packet_SHOP_BUY_CONTENTS _packet = new Packet_SHOP_BUY_CONTENTS ();
		_packet.shop_code = shop_code;
		_packet.buy_count = buyCount;
	
		_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnContentsShopBuy));
	}

	// 던전 시작 레이트를 캐시를 이용해 부활
	public void SendShopBuyDungeonResurrectionWithCash(string shop_code, int buy_count)
	{
		Packet_SHOP_BUY _packet = new Packet_SHOP_BUY ();
		_packet.shop_code = shop_code;
		_packet.buy_count = buy_count;

		// Cash resurrection is queued for resend once sent, unlike ordinary SendShopBuy purchases.
		if(_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopBuyDungeonResurrectionWithCash)))
		{
			AddPacketResend (_packet.CMD, _packet, new WWWOnPacket (OnShopBuyDungeonResurrectionWithCash));
		}
	}

	// 지정된 지역을 리셋~!!! 해버림
	public void SendShopBuyRechageRegionClearCount(string shop_code, int regionID)
	{
		Packet_SHOP_BUY	_packetShopRecharge = new Packet_SHOP_BUY ();
		_packetShopRecharge.shop_code = shop_code;
		_packetShopRecharge.buy_count = 1;
		// The region is sent as uppercase hex with a quantity of 1, so each call resets one
		// region.
		_packetShopRecharge.region_code = regionID.ToString("X");
		
		_Send (NetworkDefine.urlShopServer, _packetShopRecharge, new WWWOnPacket (OnShopBuyRechageRegionCount));
	}

	// 지정된 던전을 리셋~!!! 해버림
	public void SendShopBuyRechageDungeonClearCount(string shop_code, int dungeonID)
	{
		Packet_SHOP_BUY	_packetShopRecharge = new Packet_SHOP_BUY ();
		_packetShopRecharge.shop_code = shop_code;
		_packetShopRecharge.buy_count = 1;
		// Same as the region reset but fills dungeon_code instead; only one of the two codes is
		// set per request.
		_packetShopRecharge.dungeon_code = dungeonID.ToString("X");
		
		_Send (NetworkDefine.urlShopServer, _packetShopRecharge, new WWWOnPacket (OnShopBuyRechageDungeonCount));
	}

	// 아이템을 판다~!!!
	public void SendShopSell(SellItemType sellType, List<long> shop_codes)
	{
		// 판매 요청한 문자열이 없으면 에러...
		if (shop_codes == null || shop_codes.Count <= 0)
		{
			// A null or empty list is logged as an error and nothing is sent.
			Debug.LogError (" No Shop Sell Item Code Data ");
			return;
		}
		
		Packet_SHOP_SELL _packet = new Packet_SHOP_SELL();

		switch(sellType)
		{
		// SellItemType.none returns without sending or logging anything.
		case SellItemType.none:
			{
				return;
			}
		case SellItemType.mon:
			{
				_packet.sell_sutff_type = "mon";
			}
			break;
		// Any sell type other than none or mon is sent as "equip".
		default:
			{
				_packet.sell_sutff_type = "equip";
			}
			break;
		}
		
		_packet.stuff_array = shop_codes;
		_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopSellItem));
	}

	/// <summary>
	/// 인 앱 바로가기 버튼을 누르면 서버에게 알려준다...
	/// </summary>
	/// <param name="shopCode">Shop code.</param>
	public void SendShopEnableBuy(string shopCode)
	{
		Packet_SHOP_ENABLE_BUY _packet = new Packet_SHOP_ENABLE_BUY ();
		_packet.shop_code = shopCode;

		// The packet is logged through InAppPurchaseManager before sending, so the log shows the
		// attempt even if _Send refuses it.
		InAppPurchaseManager.instance.AddLog (String.Format ("SendShopEnableBuy : {0}", _packet.ToString ()));

		if (_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopEnableBuy)))
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
		}
	}

	/// <summary>
	/// Coroutine that must be started with StartCoroutine. It holds the packet lock under the key
	/// "DeferredSendShopCashBuy" for 10 seconds of scaled game time, unlocks with the same key and
	/// then calls SendShopCashBuy with the same arguments.
	/// </summary>
	IEnumerator DeferredSendShopCashBuy(string shopCode, VALRITOCountry countryCode, string price, string currencyCode, string signData, string productId = "")
	{
		PacketLockManager.instance.Lock("DeferredSendShopCashBuy");

		yield return new WaitForSeconds(10.0f);

		// Unlocking before the send lets SendShopCashBuy go through PacketLockManager's usual
		// flow; the key string must match the one passed to Lock.
		PacketLockManager.instance.Unlock("DeferredSendShopCashBuy", ErrorCodes.SUCCESS);

		SendShopCashBuy(shopCode, countryCode, price, currencyCode, signData, productId);
	}

	// 상점 캐쉬 구매...
	public void SendShopCashBuy(string shopCode, VALRITOCountry countryCode, string price, string currencyCode, string signData, string productId = "")
	{
		Packet_SHOP_BUY_CASH_GOOGLE _packet = new Packet_SHOP_BUY_CASH_GOOGLE ();
		// The country enum is sent as its integer value, and price and currency code go out as the
		// strings the store gave the caller.
		_packet.country = (int)countryCode;
		_packet.shop_code = shopCode;
		_packet.code = currencyCode;
		_packet.price = price;
		_packet.sign_data = signData;
	
		InAppPurchaseManager.instance.AddLog ("GoogleInAppPurchase.SendShopCashBuy : " + _packet.ToString ());

		// A cash purchase is added to the resend queue after a successful send, so payment
		// confirmations are retried until they get a response.
		if (_Send (NetworkDefine.urlShopServer, _packet, new WWWOnPacket (OnShopBuyCash)))
		{
			AddPacketResend (_packet.CMD, _packet, new WWWOnPacket (OnShopBuyCash));
			PacketLockManager.instance.waitingServerTime = 0.0f;
		}
	}

	/// <summary>
	/// 아이템을 사용
	/// </summary>
	/// <param name="itemId">Item identifier.</param>
	public void SendUseInvenItem(string itemId)
	{
		Packet_USE_ITEM _packet = new Packet_USE_ITEM();

		// The item code is sent as the given string, with no conversion.
		_packet.item_code = itemId;

		_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnUseInvenItem));
	}
	
	/// <summary>
	/// 채팅
	/// </summary>
	/// <param name="content">Content.</param>
	public void SendChatting(string content)
	{

	}
	
	/// <summary>
	/// 라이브 패킷.
	/// </summary>
	public void SendLive()
	{
		// Live packets are sent only while isEnableLivePacket is true; otherwise the call returns
		// without sending.
		if (isEnableLivePacket == false)
		{
			return;
		}

		Packet_LIVE _packet = new Packet_LIVE();
		
		_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnLive));
	}

	/// <summary>
	/// Sends an empty test packet to the game server and routes the reply to OnTest.
	/// </summary>
	public void SendTest()
	{
		Packet_TEST _packet = new Packet_TEST();
		
		_Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnTest));
	}

	// 던전 보드 읽기
	public bool SendReadDungeonBoardContents(string boardCode, long nextBoardContentId)
	{
		Packet_READ_DUNGEON_BOARD _packet = new Packet_READ_DUNGEON_BOARD();
		// The language is sent as the integer value of Unity's SystemLanguage enum.
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		// nextBoardContentId marks where the next page of posts starts.
		_packet.board_idx = nextBoardContentId;
		
		if( _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReadDungeonBoardContents)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}
		
		return false;
	}

	// 던전 보드 글 좋아요
	public bool SendLikeDungeonBoardContent(string boardCode, long boardContentId)
	{
		Packet_LIKEIT_DUNGEON_BOARD _packet = new Packet_LIKEIT_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		// Likes and reports share the LIKEIT packet; a like always sends BoardLike.Like, while the
		// report methods pass the caller's BoardLike value.
		_packet.like = BoardLike.Like;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnLikeDungeonBoardContent));
	}

	// 던전 보드 글 신고
	public bool SendReportDungeonBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
		Packet_LIKEIT_DUNGEON_BOARD _packet = new Packet_LIKEIT_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		_packet.like = reportType;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReportDungeonBoardContent));
	}

	// 던전 보드 글 등록
	public bool SendRegisterDungeonBoardContent(string boardCode, string boardContent)
	{
		Packet_REGISTER_DUNGEON_BOARD _packet = new Packet_REGISTER_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.content = boardContent;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnRegisterDungeonBoardContent));
	}

	// 던전 보드 글 삭제
	public bool SendDeleteDungeonBoardContent(string boardCode, long boardContentId)
	{
		Packet_DEL_DUNGEON_BOARD _packet = new Packet_DEL_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnDeleteDungeonBoardContent));
	}

	// 마이 용병 보드 읽기
	public bool SendReadHeroBoardContents(string boardCode, long nextBoardContentId)
	{
		// Hero boards reuse the dungeon board packet types, filling dg_code with the hero board
		// code; only the response handlers tell the two board kinds apart.
		Packet_READ_DUNGEON_BOARD _packet = new Packet_READ_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = nextBoardContentId;
		
		if( _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReadHeroBoardContents)) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}
		
		return false;
	}
	
	// 마이 용병 보드 글 좋아요
	public bool SendLikeHeroBoardContent(string boardCode, long boardContentId)
	{
		Packet_LIKEIT_DUNGEON_BOARD _packet = new Packet_LIKEIT_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		_packet.like = BoardLike.Like;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnLikeHeroBoardContent));
	}
	
	// 마이 용병 보드 글 신고
	public bool SendReportHeroBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
		Packet_LIKEIT_DUNGEON_BOARD _packet = new Packet_LIKEIT_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		_packet.like = reportType;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnReportHeroBoardContent));
	}
	
	// 마이 용병 보드 글 등록
	public bool SendRegisterHeroBoardContent(string boardCode, string boardContent)
	{
		Packet_REGISTER_DUNGEON_BOARD _packet = new Packet_REGISTER_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.content = boardContent;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnRegisterHeroBoardContent));
	}
	
	// 마이 용병 보드 글 삭제
	public bool SendDeleteHeroBoardContent(string boardCode, long boardContentId)
	{
		Packet_DEL_DUNGEON_BOARD _packet = new Packet_DEL_DUNGEON_BOARD();
		_packet.lang = (int)Application.systemLanguage;
		_packet.dg_code = boardCode;
		_packet.board_idx = boardContentId;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket (OnDeleteHeroBoardContent));
	}

	// 쿠폰 사용
	public bool SendUseCoupon( CouponType type, string code )
	{
		Packet_COUPON _packet = new Packet_COUPON ();
		// The coupon type is sent as its enum integer, and the request goes to the shop server.
		_packet.coupon_type = (int)type;
		_packet.coupon_code = code;

		return _Send( NetworkDefine.urlShopServer, _packet, new WWWOnPacket( OnUseCoupon ) );
	}

	// 업적 - 로그인시 일일 업적 갱신
	private bool SendUpdateDailyAchievementsWhenLogin()
	{
		Packet_UPDATE_ACHIEVE_DAILY_LIST _packet = new Packet_UPDATE_ACHIEVE_DAILY_LIST ();
	
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnUpdateDailyAchievementsWhenLogin ));
	}

	// 업적 - 로그인시 영구 업적 갱신
	private bool SendUpdatePermanentAchievementsWhenLogin()
	{
		Packet_GET_ACHIEVE_PERMANENT_LIST _packet = new Packet_GET_ACHIEVE_PERMANENT_LIST();
		
		// Tab 0 is sent to request the permanent list at login; SendGetPermanentAchievements sends
		// the tab the caller asks for.
		_packet.acv_tap = 0;

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnUpdatePermanentAchievementsWhenLogin ));
	}

	// 업적 - 일일 업적 요청
	private bool SendGetDailyAchievements()
	{
		Packet_GET_ACHIEVE_DAILY_LIST _packet = new Packet_GET_ACHIEVE_DAILY_LIST ();

		if( _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGetDailyAchievements )) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
		
			return true;
		}
		
		return false;
	}

	// 업적 - 영구 업적 요청
	private bool SendGetPermanentAchievements(int achieveType)
	{
		Packet_GET_ACHIEVE_PERMANENT_LIST _packet = new Packet_GET_ACHIEVE_PERMANENT_LIST();

		_packet.acv_tap = achieveType;

		if( _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGetPermanentAchievements )) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}
		
		return false;
	}

	// 업적 - 전체 업적 요청
	public bool SendGetAllAchievements()
	{
		// Uses the daily-list packet but sends the reply to OnGetAllAchievements, so the callback
		// decides how the result is used.
		Packet_GET_ACHIEVE_DAILY_LIST _packet = new Packet_GET_ACHIEVE_DAILY_LIST ();


		if( _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGetAllAchievements )) )
		{
			PacketLockManager.instance.waitingServerTime = 0.0f;
			return true;
		}
		
		return false;
	}

	// 업적 - 업적 타입에 맞는 업적 정보 요청
	public bool SendGetAchievements(AchievementType achievementType)
	{
		// Daily achievements take the daily-list request; any other type's integer value is sent
		// as the permanent tab index.
		if( achievementType == AchievementType.daily )
		{
			return SendGetDailyAchievements();
		}

		return SendGetPermanentAchievements((int)achievementType);
	}

	// 업적 - 업적 보상 요청
	public bool SendReqAchievementReward(int managedAchievementId)
	{
		Packet_REQ_REWARD_ACHIEVE _packet = new Packet_REQ_REWARD_ACHIEVE ();

		// The achievement code is padded to six uppercase hex digits; for example 4660 becomes
		// "001234".
		_packet.acv_code = managedAchievementId.ToString ("X6");

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnReqAchievementReward ));
	}

	// 업적 - 어뷰징 제재를 받은 유저의 메달 카운트를 영구업적으로 전환
	public bool SendReqAchievePermanentAccount()
	{
		Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT _packet = new Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT ();
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnReqAchievePermanentAccount ));
	}

	// 연구소 - 정보 요청
	private bool SendGetLaboratoryInfo()
	{
		Packet_GET_LABORATORY_INFO _packet = new Packet_GET_LABORATORY_INFO ();

		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGetLaboratoryInfo ));
	}

	// 연구소 - 리프레쉬할 때 데이터 요청
	private bool SendGetLaboratoryInfoForRefresh()
	{
		Packet_GET_LABORATORY_INFO _packet = new Packet_GET_LABORATORY_INFO ();
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGetLaboratoryInfoForRefresh ));
	}

	// 연구소 - 수집물
	public bool SendGoodsCollection(GoodsCollectionType collectionType,bool useCash)
	{
		Packet_USE_LABORATORY _packet = new Packet_USE_LABORATORY ();
		// The three laboratory requests share one packet and differ only in tool_type and
		// callback; the collection, draw-cuts and receipt type arguments are not written into the
		// packet.
		_packet.tool_type = (int)LabType.collection;
		_packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGoodsCollection ));
	}

	// 연구소 - 압축기
	public bool SendGoodsDrawCuts(GoodsDrawCutsType drawCutsType, bool useCash)
	{
		Packet_USE_LABORATORY _packet = new Packet_USE_LABORATORY ();
		_packet.tool_type = (int)LabType.drawcuts;
		_packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGoodsDrawCuts ));
	}

	// 연구소 - 압인기
	public bool SendGoodsReceipt(GoodsReceiptType receiptType, bool useCash)
	{
		Packet_USE_LABORATORY _packet = new Packet_USE_LABORATORY ();
		_packet.tool_type = (int)LabType.receipt;
		_packet.use_cash = useCash;
		
		return _Send (NetworkDefine.urlGameServer, _packet, new WWWOnPacket( OnGoodsReceipt ));
	}
}
