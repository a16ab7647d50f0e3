/*
 * Builds and sends client requests to the game and shop servers for gene culture, the
 * dimension-break stage mode, the infinity dungeon, defense waves, bingo, level-up rewards,
 * promotions and guild management. Most Send methods fill a Packet_ object, pass it to _Send with
 * a server URL and an On... response callback, and return whether _Send reported the send as made.
 * The methods that report a game result serialize the request to JSON and store it with ES2 under
 * Global.tagSave. The matching Fallback methods reload that stored request and resend it to the
 * same callback. Several methods reset PacketLockManager.instance.waitingServerTime to zero around
 * a send, and the promotion check skips _Send and goes out as a BestHTTP GET request.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public partial class NetworkManager : MonoBehaviour, NPA.INPListenerType, NPA.INPListener, NPA.INPRecvNotificationListener, NPA.INPBannerListener, NPA.INPOnCloseListener, NPA.INPPlateListener, NPA.INPRuntimePermissionListener
{
	#region 펫에완 드래곤 유전자 배양
	/// <summary>
	/// 유전자 배양
	/// </summary>
	/// <param name="itemCode">배양에 이용할 아이템(유전자)</param>
	/// <param name="creatureId">합성기에 추가된 애완용 크리쳐</param>
	public void SendGeneCulture(string itemCode, int creatureId)
    {
        Packet_REQ_TRANSFORM_GENE req = new Packet_REQ_TRANSFORM_GENE();
        req.item_code = itemCode;
        req.use_cash = false;
        // The creature id goes out as uppercase hexadecimal, for example 255 becomes "FF" and 4096
        // becomes "1000". This request goes to the shop server, while the charge variant below
        // goes to the game server.
        req.creature_id = creatureId.ToString("X");

        this._Send(NetworkDefine.urlShopServer, req, this.OnGeneCulture);
    }

	// 유전자 배양 1회 시도

	/// <summary>
    /// 서버 패킷 : Packet_REQ_TRANSFORM_GENE
    /// 유전자 배양 캐시 보너스 재화를 하나 소모합니다. ( 하나만....)배양 결과 ( new ) 도 같이 줌.
    /// </summary>
	public bool SendGeneCultureCharge(GeneCultureType geneCultureType, bool useCash)
    {
        Packet_REQ_TRANSFORM_GENE req = new Packet_REQ_TRANSFORM_GENE();
        req.use_cash  = useCash;
        // No item or creature is named in a charge request: item_code is null and creature_id is
        // the literal "-1", not a hex-formatted number. Only use_cash varies.
        req.item_code = null;
        req.creature_id = "-1";

        return this._Send(NetworkDefine.urlGameServer, req, this.OnGeneCultureCharge);
    }

    #endregion

    #region 차원타파
    
	public bool SendGetDimensionStatInfo()
	{
		Packet_GET_MY_HEROES req = new Packet_GET_MY_HEROES();
		
		// No fields are set, so the request carries only what the packet's constructor gives it.
		// The result reaches OnGetDimensionStatInfo.
		return _Send(NetworkDefine.urlGameServer, req, OnGetDimensionStatInfo);
	}
	
    /// <summary>
    /// 스테이지 Restart
    /// </summary>
    /// <returns></returns>
    public bool SendReqDimensionBreakRestart()
    {
        Packet_REQ_RESET_PENETRATION req = new Packet_REQ_RESET_PENETRATION();
        bool sent = _Send(NetworkDefine.urlGameServer, req, OnReqDimensionBreakRestart);

        if (sent)
        {
            // The InputBreaker window is opened only after _Send reports success, so a send that
            // was not made leaves no window open. The caller still receives the same bool.
            GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        } //~ if

        return sent;
    }

    /// <summary>
    /// 차원타파 스테이지 matching 요청
    /// </summary>
    /// <returns></returns>
    public bool SendReqDimensionStageMatching(int stageNo, int dungeonId, float teamCP, bool isMandatory)
    {
        Packet_REQ_STAGE_MATCHING req = new Packet_REQ_STAGE_MATCHING();
        req.stage         = stageNo;
        // {0:X} gives uppercase hex, the same as ToString("X"); dungeon 1000002 becomes "F4242".
        req.dg_code       = string.Format("{0:X}", dungeonId);
        // The float cast truncates toward zero, so a team CP of 1234.9 is sent as 1234. The same
        // cast is used in rematching and in the result report.
        req.combat_force  = (int)teamCP;
        req.is_mandatory  = isMandatory;
        
        bool sent = _Send(NetworkDefine.urlGameServer, req, OnReqDimensionStageMatching);
        
        if (sent)
        {
            GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        }
        
        return sent;
    }

	public bool SendReqDimensionStageRematching(int stageNo, int dungeonId, float teamCP)
	{
		// Same fields as matching except is_mandatory, and the same InputBreaker window is opened
		// on success.
		Packet_REQ_STAGE_REMATCHING req = new Packet_REQ_STAGE_REMATCHING();
		req.stage         = stageNo;
		req.dg_code       = string.Format("{0:X}", dungeonId);
		req.combat_force  = (int)teamCP;
		
		bool sent = _Send(NetworkDefine.urlGameServer, req, OnReqDimensionStageRematching);
		
		if (sent)
		{
			GUIManager.instance.OpenWindow(WindowType.InputBreaker);
		}
		
		return sent;
	}
	
	public bool SendBuyStageRematchingItem(int productId)
	{
		Packet_SHOP_BUY req = new Packet_SHOP_BUY();
		// The product id is hex-encoded as the shop code, and exactly one unit is bought per call.
		req.shop_code = productId.ToString("X");
		req.buy_count = 1;
		
		return _Send(NetworkDefine.urlShopServer, req, OnBuyStageRematchingItem);
	}

	public bool SendUpdateDimensionStaminaInfo()
	{
		// An empty request; the stamina and reset data come back through
		// OnUpdateDimensionStaminaInfo.
		Packet_UPDATE_RESET_COUNT	req = new Packet_UPDATE_RESET_COUNT();
		
		return _Send(NetworkDefine.urlGameServer, req, OnUpdateDimensionStaminaInfo);
	}	
	
	
	/// <summary>
	/// 게임 시작 요청
	/// </summary>
	/// <param name="oppLordId"></param>
	/// <returns></returns>
    public bool SendReqDimensionGameStart(long oppLordId, int stageNo, int dungeonId)
    {
        Packet_REQ_STAGE_START req = new Packet_REQ_STAGE_START();
        req.opp_lord_idx = oppLordId;
        req.stage        = stageNo;
        req.dg_code      = string.Format("{0:X}", dungeonId);
        // The attack team is read from DimensionBreakManager's own team, not from
        // AttackTeamManager as in the infinity and defense starts.
        req.attack_team = DimensionBreakManager.instance.myDimensionTeam.GetCurrentTeamInstanceIdList();

        return _Send(NetworkDefine.urlGameServer, req, OnReqDimensionGameStart);
    }
	
	/// <summary>
	/// 결과 보고 (승패 포함)
	/// </summary>
	/// <param name="isWin"></param>
	public bool SendReqDimensionGameResult(int dungeonId, int dungeonKey, int lordGauge, bool isWin, int stageNo, float oppTeamCP, List<HeroesInfo> myCreatureStats, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_STAGE_RESULT req   = new Packet_REQ_STAGE_RESULT();
		// Lowercase hex here ("x"), so 1000002 becomes "f4242", unlike the uppercase "X" used for
		// dg_code in matching and start.
		req.dg_code                   = dungeonId.ToString("x");
        req.dungeon_key               = dungeonKey;
		req.now_lord_gauge            = lordGauge;
		req.is_win                    = isWin;
		req.stage                     = stageNo;
		req.opp_combat_force          = (int)oppTeamCP;
		req.my_heroes                 = myCreatureStats;
        // score_bonus and replay_data are set only on a win; on a loss they keep the packet's
        // defaults.
        if (isWin)
        {
            req.score_bonus = abusingScore;
            // Replay data is attached when the score is positive or the lord user has replay set.
            // Otherwise the check below still attaches it if the dungeon is flagged to send
            // replays. So with score 0, replay false and IsDungeonToSendReplay true, the trace log
            // is still sent.
            if (abusingScore > 0 || LordUserManager.instance.lordUser.replay)
                req.replay_data = abusingTraceLog;
            else
                req.replay_data = null;

            if (req.replay_data == null && StatChangeTraceLogManager.instance.IsDungeonToSendReplay)
            {
                req.replay_data = abusingTraceLog;
            }
        }

        bool sent = _Send(NetworkDefine.urlGameServer, req, OnReqDimensionGameResult);
        // The request is saved after the send attempt, whether or not it was sent, so the fallback
        // can resend it. Every result sender in this file writes the same Global.tagSave slot, so
        // only the most recently saved request is kept.
        ES2.Save<string>(UtilFunc.JsonSerialize(req), Global.tagSave);

        return sent;
	}
	
    /// <summary>
    /// The MessageBoxResult argument is not read, and the outcome of the resend is discarded.
    /// </summary>
    public void FallbackSendReqDimensionGameResult(MessageBoxResult result)
    {
        // The stored JSON is read back as Packet_REQ_STAGE_RESULT, so this resend depends on the
        // last save under Global.tagSave having been a stage result.
        Packet_REQ_STAGE_RESULT req = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_RESULT>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, req, OnReqDimensionGameResult);
    }

	/// <summary>
	/// 대전 전 team combatForce 전송
	/// </summary>
	/// <param name="myPVPTeamCP"></param>
	public bool SendDimensionBreakMatchingPP(int myPVPTeamCP)
	{
		Packet_SET_SAVE_FORCE req = new Packet_SET_SAVE_FORCE();
		req.combat_force = myPVPTeamCP;
		
		return _Send(NetworkDefine.urlGameServer, req, OnDimensionBreakMatchingPP);
	}

    #endregion

    #region 무한의 신전

    public bool SendGetClearInfinityDungeon()
    {
        // An empty request; the list of cleared infinity dungeons arrives at
        // OnGetInfinityDungeonClear.
        Packet_INFINITY_CLEAR_LIST req = new Packet_INFINITY_CLEAR_LIST();
        return _Send(NetworkDefine.urlGameServer, req, OnGetInfinityDungeonClear);
    }

    public bool SendInfinityDungeonList(int yymm, int systemVersion)
    {
        Packet_GET_INFINITY_LIST req = new Packet_GET_INFINITY_LIST();
        req.yymm = yymm;
        // Both values are passed through unchanged; systemVersion fills
        // system_infinity_update_idx.
        req.system_infinity_update_idx = systemVersion;
        return _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonList);
    }

	/// <summary>
	/// Packet_REQ_INFINITY_START_GAME
    /// - 무한의 신전 게임의 시작을 요청합니다.
	/// </summary>
	public bool SendInfinityDungeonStartGame(int dungeonID, bool req_recommend_friend)
	{
		Packet_INFINITY_START_GAME req = new Packet_INFINITY_START_GAME();
        req.req_recommend_friend = req_recommend_friend;
		// This first start request takes an int and hex-formats it, while the second start below
		// takes dg_code already as a string.
		req.dg_code = string.Format("{0:X}", dungeonID);
		return _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonStartGame);
	}

	/// <summary>
	/// Packet_REQ_INFINITY_START_GAME_2ND
    /// - 무한의 신전 게임의 본격적인 시작을 요청합니다.
	/// </summary>
	public bool SendInfinityDungeonStartGame2nd(string dg_code, int dungeonKey, long friend_idx)
	{
		Packet_INFINITY_START_GAME_2ND reqInfinityDungeonStartGame2nd = new Packet_INFINITY_START_GAME_2ND ();
		reqInfinityDungeonStartGame2nd.dg_code = dg_code;
		reqInfinityDungeonStartGame2nd.friend_idx = friend_idx;
		// yymm comes from DungeonInfinityManager's current value, not from a parameter.
		reqInfinityDungeonStartGame2nd.yymm = DungeonInfinityManager.instance.yymm;
		reqInfinityDungeonStartGame2nd.dg_key = dungeonKey;
		reqInfinityDungeonStartGame2nd.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();
		return _Send(NetworkDefine.urlGameServer, reqInfinityDungeonStartGame2nd, OnInfinityDungeonStartGame2nd);
	}
	
	public bool SendInfinityDungeonGameResult(int dungeonID, int dungeonKey, int lordGauge, int monsterKillCount, bool isWin, int abusingScore, string abusingTraceLog)
	{
		Packet_INFINITY_RESULT_GAME req = new Packet_INFINITY_RESULT_GAME ();
		req.yymm = DungeonInfinityManager.instance.yymm;
		req.dg_code = string.Format("{0:X}", dungeonID);
		Well512 well512 = new Well512(dungeonKey);
		// The key sent is not dungeonKey itself but a value drawn from a Well512 generator seeded
		// with it. The bounds come from SecureDataManager's start and end strings, and int.Parse
		// throws if either is not an integer.
		req.dungeon_key = (int)well512.Next(int.Parse(SecureDataManager.GetIDKeyStart()), int.Parse(SecureDataManager.GetIDKeyEnd()));
        well512 = null;
        
		// The win flag is encoded as an int, 1 for a win and 0 otherwise, unlike the bool used in
		// the stage result.
		req.is_win = (isWin == true) ? 1 : 0;
		req.kill_count = monsterKillCount;
		req.now_lord_gauge = lordGauge;
        // Same replay rule as the stage result: a positive score, the lord's replay flag or the
        // dungeon replay flag attaches the trace log, and only on a win.
        if (isWin)
        {
            req.score_bonus = abusingScore;
            if (abusingScore > 0 || LordUserManager.instance.lordUser.replay)
                req.replay_data = abusingTraceLog;
            else
                req.replay_data = null;

            if (req.replay_data == null && StatChangeTraceLogManager.instance.IsDungeonToSendReplay)
            {
                req.replay_data = abusingTraceLog;
            }
        }
        // Here the request is saved before _Send, so it is stored even if the send throws.
        ES2.Save<string>(UtilFunc.JsonSerialize(req), Global.tagSave);
        return _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonGameReulst);
	}

    /// <summary>
    /// The MessageBoxResult argument is not read; the stored JSON is resent as
    /// Packet_REQ_INFINITY_RESULT_GAME to the same callback.
    /// </summary>
    public void FallbackSendReqInfinityDungeonResult(MessageBoxResult result)
    {
        Packet_INFINITY_RESULT_GAME req = UtilFunc.JsonDeserialize<Packet_INFINITY_RESULT_GAME>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonGameReulst);
    }

	public bool SendInfinityDungeonRankingRequest()
	{
		// The ranking type is the currently selected infinity level type, cast to short for
		// req_type.
		DungeonInfinityLevelType infinityType =  DungeonInfinityManager.instance.currentInfinityLevelType;
		Packet_INFINITY_RANK_LIST req = new Packet_INFINITY_RANK_LIST();
		req.req_type = (short)infinityType;

		// 재요청시 서버에서 카운트 받아옴.
		req.rank_start = DungeonInfinityRankingManager.instance.GetCount(infinityType);
		req.rank_count = 10;

		return _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonRanking);
	}

	public bool SendInfinityDungeonMyRankingRequest()
	{
		Packet_INFINITY_GET_MY_RANK req = new Packet_INFINITY_GET_MY_RANK();
	    
		DungeonInfinityLevelType infinityType =  DungeonInfinityManager.instance.currentInfinityLevelType;
		req.req_type = (short)infinityType;
	
		return _Send(NetworkDefine.urlGameServer, req, OnInfinityDungeonMyRanking);
	}
    #endregion

    /// <summary>
    /// 통신 Latency 
    /// </summary>
    /// <param name="latencyCMD"></param>
    /// <param name="latency"></param>
    public bool SendLatency(string latencyCMD, int latency)
    {
		Packet_LOG_LATENCY req = new Packet_LOG_LATENCY();

		// The region is the country value's ToString() text, and the time zone is the game time
		// zone offset formatted by UtilFunc.
		req.region = GetCountry().ToString();
        req.time_zone = UtilFunc.GetUtcOffsetString(UtilFunc.GetGameTimeZoneOffset());
        req.log_cmd =latencyCMD;
        req.latency = latency;

		return _Send(NetworkDefine.urlGameServer, req, OnLatency);
    }

	public bool SendGetMyPackageShopPopupInfoWhenLogin()
	{
		Packet_GET_MY_SHOP_POPUP_INFO req = new Packet_GET_MY_SHOP_POPUP_INFO();
		// The bool from _Send is returned unchanged; OnGetMyPackageShopPopupInfoWhenLogin handles
		// the reply.
		bool isSent = _Send(NetworkDefine.urlGameServer, req, OnGetMyPackageShopPopupInfoWhenLogin);
		return isSent;
	}
	
	public bool SendSetMyPackageShopPopupInfo(int popackagePopupId)
	{
		Packet_SET_MY_SHOP_POPUP_INFO req = new Packet_SET_MY_SHOP_POPUP_INFO();
		req.popup_code= popackagePopupId;
		// expired is always sent as false, so this call can only record the popup id, not mark it
		// expired.
		req.expired = false;
		return _Send(NetworkDefine.urlGameServer, req, OnSetMyPackageShopPopupInfo);
	}
		
	/// <summary>
	/// 도감(리젠도감) 하나의 필드에 각기 다른 값을 AppData에게 요청
	/// </summary>
	/// <param name="firstInstacneID"></param>
	/// <param name="lastInstanceID"></param>
	/// <returns></returns>
	public bool SendEquipmentDictionaryVerification(long firstInstacneID, long lastInstanceID)
	{
        // 게임시스템 재시작시 Lock이 걸리지 않도록 매번 Unlock 해줌.
        PacketLockManager.instance.waitingServerTime = 0f;

		// The lock wait time is cleared above before the packet is built, so it is reset even if
		// the send fails. The two ids bound the range of book entries being asked for.
		Packet_GET_EQUIP_BOOK req = new Packet_GET_EQUIP_BOOK();
		
		req.first_book_idx = firstInstacneID;
		req.last_book_idx = lastInstanceID;
		
		return _Send(NetworkDefine.urlGameServer, req, OnEquipmentDictionaryVerification);
	}
	
    public bool SendKidLogShopBirthDay(int birthYear, int birthMonth)
    {
        // 요청패킷
        Packet_LOG_SHOP_BIRTHDAY req = new Packet_LOG_SHOP_BIRTHDAY();
        // The month is not zero-padded, so 2005 and 3 produce "2005-3".
        req.birthday = string.Format("{0}-{1}", birthYear, birthMonth);

        // 패킷전송 로직
        bool sent = _Send(NetworkDefine.urlGameServer, req, OnKidLogShopBirthDay);
        // The request is registered for resend only if the first send succeeded, with the same
        // callback. The kid and adult variants differ only in that callback.
        if (sent) AddPacketResend(req.CMD, req, OnKidLogShopBirthDay);

        return sent;
    }

    public bool SendAdultLogShopBirthDay(int birthYear, int birthMonth)
    {
        // 요청패킷
        Packet_LOG_SHOP_BIRTHDAY req = new Packet_LOG_SHOP_BIRTHDAY();
        req.birthday = string.Format("{0}-{1}", birthYear, birthMonth);

        // 패킷전송 로직
        bool sent = _Send(NetworkDefine.urlGameServer, req, OnAdultLogShopBirthDay);
        if (sent) AddPacketResend(req.CMD, req, OnAdultLogShopBirthDay);

        return sent;
    }

    /// <summary>
    /// 서버 쿠폰 보내기용 ChannelCD 및 ChannelUID정보에 Yelshoi 동시 사용 
    /// Yelshoi함수에 인자값을 AccessToken 값을 넣으면 복호화 해서 보내고, 그 외 값을 넣으면 암호화 해서 보냅니다.
    /// 해서서버로 쿠폰 보내는 부분에는 Yelshoi 함수 InputStringEncrypt 으로 
    /// 내려주는 AccessToken 부분을 기존에 사용하던 Get 값으로 Yelshoi에게 Input 해주는 방법
    /// </summary>
    /// <returns></returns>
    public bool SendTermsConditions()
    {
        // 요청패킷
        Packet_TERMS_CONDITIONS req = new Packet_TERMS_CONDITIONS();

        // The device identifier from generateDeviceUniqueIdentifier(false) is passed through
        // NetworkYelshoi's YelshoiString with false before it becomes site_user_id.
        req.site_user_id = NetworkYelshoi.instance.YelshoiString(UtilFunc.generateDeviceUniqueIdentifier(false),false);


        req.tnc_num = 1;

        bool sent = _Send(NetworkDefine.urlGameServer, req, this.OnTermsConditions);

        return sent;
    }

	/// <summary>
    /// 서버 패킷 : Packet_GET_PROMOTION
    /// 서버에 프로모션 상태정보 요청 하는 함수입니다.
    /// 서버에 저장된 프로모션 상태정보 (활동중을 체크함)
    /// 서버에 저장된 프로모션 배너 정보
    /// 서버에 저장된 클릭 URL
    /// </summary>
    /// <returns></returns>
	public bool SendGetPromotionInfo()
	{
		// An empty request; the promotion state comes back in OnPromotionInfo.
		Packet_GET_PROMOTION req = new Packet_GET_PROMOTION();
		
		return _Send(NetworkDefine.urlGameServer, req, OnPromotionInfo);
	}


    public void SendRequestPromotion(PromotionType type, int param = -1)
    {
        // Nothing is sent unless the requested type matches PromotionManager's current promotion
        // type, so at most the active promotion is checked.
        if (type != PromotionManager.instance.promotionType)
            return;

        // The request is built and sent outside _Send, and any exception raised while doing so,
        // including from Uri parsing, is caught and dropped. The caller gets no result because the
        // method returns void.
        try
        {
            BestHTTP.HTTPRequest request = null;
            string url = string.Empty;            
            string npsn = instance.npaUserId;
            string server = GameConfig.instance.GetShortServerName();
            string os = GameConfig.instance.GetShortSystemType();

            //레벨업 프로모션
            if (type == PromotionType.LordLevel)
            {
                // The level-up check uses the NPAccount locale in lowercase and puts param in the
                // level query value. The dungeon-clear branch ignores param.
                string lang = NPA.NPAccount.Instance.getLocale().ToString().ToLower();
                string baseURL = "https://promo.example/fantasywar/promotionCheck";
                url = string.Format("{0}?server={1}&lang={2}&level={3}&npsn={4}&os={5}", baseURL, server, lang, param, npsn, os);
                request = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Get, this.OnResponseLordLevelPromotion);
            }
            //던전정복 프로모션
            else if (type == PromotionType.DungeonClear)
            {
                // The dungeon-clear check takes its language from GameConfig's short language
                // instead of the account locale.
                string lang = GameConfig.instance.GetShortLanguage();
                string baseURL = "https://promo.example/fwar/promotionCheck";
                url = string.Format("{0}?server={1}&lang={2}&npsn={3}&os={4}", baseURL, server, lang, npsn, os);
                request = new BestHTTP.HTTPRequest(new Uri(url), BestHTTP.HTTPMethods.Get, this.OnResponseDungeonClearPromotion);
            }
            
            // For any other promotion type, request stays null and nothing is sent. The reply
            // arrives later through the callback given to the HTTPRequest.
            if (request != null)
                request.Send();
        }
        catch (Exception )
        {
        }
    }

    /// <summary>
    /// 서버 패킷 : 무료 닉네임 변경권 요청
    /// </summary>
	public bool SendChangeNickName(string shopCode, string nickName)
	{
		Packet_SHOP_BUY req = new Packet_SHOP_BUY();
		
		// The shop code is used as given, not hex-converted as in the rematching purchase. The
		// nickname is carried in the same purchase packet.
		req.shop_code = shopCode;
		req.nick_name = nickName;
		
		return _Send(NetworkDefine.urlShopServer, req, OnChangeNickName);
	}
	
	/// <summary>
	/// 이벤트 코인 API
	/// 이벤트 코인 테이블 요청 및 가중치 값 수신
	/// </summary>
	public bool SendGetEventCoinEvent()
	{
		Packet_GET_EVENT_COIN_EVENT_TABLE	req = new Packet_GET_EVENT_COIN_EVENT_TABLE();
		// The table index comes from EventManager, so the reply reflects whatever index is stored
		// there at call time.
		req.event_coin_time_idx = EventManager.instance.eventCoinEventTableIdx;
		
		return _Send(NetworkDefine.urlGameServer, req, OnGetEventCoinEventTable);
	}
	
	public bool SendSetEquipmentDisassemblyLock(long instanceID, bool isLock)
	{
		Packet_EQUIPMENT_LOCK req = new Packet_EQUIPMENT_LOCK();
		req.equip_idx = instanceID;
		// The same packet both locks and unlocks: is_lock true locks, false unlocks.
		req.is_lock = isLock;
		
		return _Send (NetworkDefine.urlGameServer, req, OnSetEquipmentDisassemblyLock);	
	}

    public bool SendGetClearGuideQuest()
    {
        Packet_GET_CLEAR_LOBBY_QUEST req = new Packet_GET_CLEAR_LOBBY_QUEST();

        bool isSend = _Send(NetworkDefine.urlGameServer, req, OnGetClearGuideQuest);

        // The lock wait time is cleared only when the send succeeded, unlike the equipment book
        // request, which clears it first.
        if (isSend == true)
        {
            // 게임시스템 재시작시 Lock이 걸리지 않도록 매번 Unlock 해줌.
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// [Defense] 게임 시작 요청
    /// </summary>
    /// <returns></returns>
    public bool SendDefenseStartGame(int dungeonId, bool req_recommend_friend)
    {
        Packet_REQ_START_GAME_DEFENCE req = new Packet_REQ_START_GAME_DEFENCE();

        req.req_recommend_friend = req_recommend_friend;
        // Uppercase hex dungeon code, matching the infinity start request.
        req.dg_code = string.Format("{0:X}", dungeonId);

        return _Send(NetworkDefine.urlGameServer, req, OnDefenseStartGame);
    }
    
    /// <summary>
    /// [Defense] 게임 본격적으로 시작 요청
    /// </summary>
    /// <param name="dg_code"></param>
    /// <param name="friend_idx"></param>
    /// <returns></returns>
    public bool SendDefenseStartGame2nd(string dg_code, int dungeonKey, long friend_idx, int combatForce)
    {
        Packet_REQ_START_GAME_DEFENCE_2ND req = new Packet_REQ_START_GAME_DEFENCE_2ND();
        
        req.dg_code = dg_code;
        req.dg_key = dungeonKey;
        req.friend_idx = friend_idx;
        req.combat_force = combatForce;
        // friend_force is always sent as -1, whatever friend_idx holds.
        req.friend_force = -1;
        req.attack_team = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();

        return _Send(NetworkDefine.urlGameServer, req, OnDefenseStartGame2nd);
    }
    
    public bool SendDefenseWaveGame(int dungeonId, int waveCount, bool isAuto)
    {        
        Packet_REQ_WAVE_GAME_DEFENCE req = new Packet_REQ_WAVE_GAME_DEFENCE();
        
        req.dg_code    = string.Format("{0:X}", dungeonId);
        // The dungeon key comes from the lord user's stored dungeonKey, not from a parameter, and
        // is sent without the Well512 step used for infinity results.
        req.dg_key     = LordUserManager.instance.lordUser.dungeonKey;
        req.wave_count = waveCount;

        // Auto play is encoded as 2 and manual as 1, the same encoding as is_auto in the defense
        // result.
        req.is_auto = (isAuto) ? 2 : 1;

        // [abusing-score]
        try
        {
            // Everything inside this try is optional for the send. If anything throws, the
            // exception is swallowed and the request goes out with whatever fields were set before
            // the throw.
            int abusingScore = AbusingScoreManager.instance.abusingScore;            
            req.score_bonus = abusingScore;
            
            // 플레이어 1차 스냅샷
            foreach (Character creature in GameStage.instance.playerCamp)
            {
                // Null creatures, creatures without stats and dead creatures are skipped, so only
                // living units are snapshotted. The same filter is used for map objects and
                // opponents.
                if (creature == null || creature.stats == null || creature.stats.IsDead()) continue;

                // 모든 크리쳐 스냅샷, 이후에 로그를 기록하는 과정에서 abusing score에 의해 목표 횟수 달성 여부에 따라 기록여부가 결정됨.
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(creature, true);
            }
            
            // 맵 오브젝트 1차 스냅샷
            foreach (Character creature in GameStage.instance.mapobjCamp)
            {
                if (creature == null || creature.stats == null || creature.stats.IsDead()) continue;
                
                // 모든 크리쳐 스냅샷, 이후에 로그를 기록하는 과정에서 abusing score에 의해 목표 횟수 달성 여부에 따라 기록여부가 결정됨.
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(creature, true);
            }
            
            // 몬스터 1차 스냅샷
            foreach (Character creature in GameStage.instance.opponentCamp)
            {
                if (creature == null || creature.stats == null || creature.stats.IsDead()) continue;
                
                // 모든 크리쳐 스냅샷, 이후에 로그를 기록하는 과정에서 abusing score에 의해 목표 횟수 달성 여부에 따라 기록여부가 결정됨.
                StatChangeTraceLogManager.instance.AddCreatureTraceLog(creature, true);
            }

            // && binds tighter than ||, so a positive score attaches replay data on every wave.
            // Without a score, it is attached only when a replay flag is set and the wave is 1 or
            // a multiple of 5. Wave 7 with the replay flag gets none; wave 10 gets it.
            if (abusingScore > 0 || (LordUserManager.instance.lordUser.replay || StatChangeTraceLogManager.instance.IsDungeonToSendReplay )&& (waveCount == 1 || waveCount % 5 == 0))
            {
                // 현재 1차 스냅샷 이후의 로그 데이트를 압축하여 HTTP BODY에 넣어서 보냄.
                StatChangeTraceLogManager.instance.SetWaveCount(waveCount);
                // The wave count is set on the trace log manager before compressing, so the
                // compressed log is built after that wave is recorded.
                string traceLogCompressedString = StatChangeTraceLogManager.instance.CompressedTraceLog();
                req.replay_data = traceLogCompressedString;
            }
        }
        catch (System.Exception)
        {
        }

        bool sent = _Send(NetworkDefine.urlGameServer, req, OnDefenseWaveGame);
        // Saved after the send attempt for FallbackSendDefenseWaveGame, which overwrites any
        // result saved under the same tag.
        ES2.Save<string>(UtilFunc.JsonSerialize(req), Global.tagSave);
        return sent;
    }
    
	/// <summary>
	/// 결과 보고 (승패 포함)
	/// </summary>
	public bool SendDefenseGameResult(int dungeonKey, int lordGauge, int dungeonID, int scoreType, int score, int abusingScore, string abusingTraceLog)
	{
		Packet_REQ_RESULT_GAME_DEFENCE req      = new Packet_REQ_RESULT_GAME_DEFENCE();
        req.dungeon_key                         = dungeonKey;
        req.now_lord_gauge                      = lordGauge;

        // Fields of clear_stage are set directly, so this relies on the packet's constructor
        // creating clear_stage. The dungeon code is lowercase hex.
        req.clear_stage.dg_code                 = dungeonID.ToString("x");
        req.clear_stage.score_type              = scoreType;
        req.clear_stage.score                   = score;
        
        req.score_bonus                         = abusingScore;
        // Unlike the stage and infinity results, this does not depend on a win. Any of the three
        // conditions attaches the trace log; otherwise replay_data is null.
        req.replay_data                         = abusingScore > 0 || LordUserManager.instance.lordUser.replay || StatChangeTraceLogManager.instance.IsDungeonToSendReplay ? abusingTraceLog : null;
        req.is_auto                             = (GameConfig.instance.isAutoPlay)? 2 : 1;

        bool sent = _Send(NetworkDefine.urlGameServer, req, OnDefenseGameResult);
        ES2.Save<string>(UtilFunc.JsonSerialize(req), Global.tagSave);
        return sent;
	}

    public bool SendCheckDefenseDungeonKey(int dungeonID, int dungeonKey, int waveCount)
    {
        Packet_CHECK_DUNGEON_KEY_DEFENCE req    = new Packet_CHECK_DUNGEON_KEY_DEFENCE();
        // Lowercase hex dungeon code, as in the defense result, so key checks and results use the
        // same format.
        req.dg_code                             = dungeonID.ToString("x");
        req.dg_key                              = dungeonKey;
        req.wave_count                          = waveCount;

        return _Send(NetworkDefine.urlGameServer, req, OnCheckDefenseDungeonKey);
	}

    /// <summary>
    /// 종료 시도시, 강제종료로 미리 게임결과 보고를 보냈는데도 불구하고, 
    /// 패치사이트에서 용사 교대를 함해서 종료 시도시 발생하는 크래쉬로그 참고 재현용 function
    ///  {"lord_idx":1,"cmd":"REQ_RESULT_GAME_DEFENCE","packet_id":55,"dispatch_category":1,"page":1,"dungeon_key":1051615513,"now_lord_gauge":0,"clear_stage":{"dg_code":"1000002","score_type":2,"score":13},"replay_data":null,"score_bonus":0,"is_auto":0}	
    /// </summary>
    /// <returns></returns>
    public bool SendDefenseGameResultForCancellation()
    {
        Packet_REQ_RESULT_GAME_DEFENCE req      = new Packet_REQ_RESULT_GAME_DEFENCE();

        // Every value comes from GameSnapShotSystem's saved basis snapshot, not from live game
        // state.
        req.dungeon_key                         = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonKey;
        req.now_lord_gauge                      = GameSnapShotSystem.instance.basisSnapInfo.lordData_lordGauge;

        req.clear_stage.dg_code                 = GameSnapShotSystem.instance.basisSnapInfo.lordUser_dungeonID.ToString("x");
        // The score type is fixed at 1 here, whatever score type the running game used.
        req.clear_stage.score_type              = 1;

        // The score is set only when both the defense basis and its data exist; otherwise it keeps
        // the packet's default.
        if (GameSnapShotSystem.instance.basisSnapInfo.defenseBasis != null && GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData != null)
        {
            req.clear_stage.score = GameSnapShotSystem.instance.basisSnapInfo.defenseBasis.defenseData.lastClearedWaveCount;
        }

        if (GameSnapShotSystem.instance.inGameSnapInfo != null && GameSnapShotSystem.instance.inGameSnapInfo.stageMisc != null)
        {
            // The bonus comes from the in-game snapshot's stage data when present. Replay data is
            // always cleared below.
            req.score_bonus = GameSnapShotSystem.instance.inGameSnapInfo.stageMisc.abusingScore;
        }

        req.replay_data                         = null;
        
        bool sent = _Send(NetworkDefine.urlGameServer, req, OnDefenseGameResultForCancellation);
        // Saved under the same tag as the normal defense result, so the cancellation fallback
        // resends this request.
        ES2.Save<string>(UtilFunc.JsonSerialize(req), Global.tagSave);
        return sent;
    }

    /// <summary>
    /// The MessageBoxResult argument is not read; the stored JSON is read as a defense result and
    /// sent to OnDefenseGameResult.
    /// </summary>
    public void FallbackSendDefenseGameResult(MessageBoxResult result)
    {
        Packet_REQ_RESULT_GAME_DEFENCE req = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));        
        _Send(NetworkDefine.urlGameServer, req, OnDefenseGameResult);
    }
    
    public void FallbackSendDefenseGameResultForCancellation(MessageBoxResult result)
    {
        // Same stored packet type as above, but the reply goes to the cancellation callback.
        Packet_REQ_RESULT_GAME_DEFENCE req = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, req, OnDefenseGameResultForCancellation);
    }

    public void FallbackSendDefenseWaveGame(MessageBoxResult result)
    {
        // The stored JSON is read as a wave request, so this depends on the last save having come
        // from SendDefenseWaveGame.
        Packet_REQ_WAVE_GAME_DEFENCE req = UtilFunc.JsonDeserialize<Packet_REQ_WAVE_GAME_DEFENCE>(ES2.Load<string>(Global.tagSave));
        _Send(NetworkDefine.urlGameServer, req, OnDefenseWaveGame);
    }

    #region 빙고이벤트
	
	/// <summary>
	/// 빙고 이벤트 정보 요청
	/// </summary>
	/// <returns></returns>
	public bool SendBingoEvent()
	{
		Packet_REQ_BINGO_INFO req = new Packet_REQ_BINGO_INFO ();
		// The event code comes from BingoEventManager, so it must be set there before this is
		// called.
		req.event_code = BingoEventManager.instance.eventCode;
		return _Send(NetworkDefine.urlGameServer, req, OnGetBingoEventInfo);
	}
	
	public bool SendBingoCheck(int index)
	{
		Packet_REQ_BINGO_CHECK req = new Packet_REQ_BINGO_CHECK ();
		req.event_code = BingoEventManager.instance.eventCode;
        // The check sends the current bingo level along with the cell index, so the cell is
        // interpreted for that level.
        req.event_level = BingoEventManager.instance.level;
		req.check_index = index;
		return _Send(NetworkDefine.urlGameServer, req, OnGetBingoCheck);
	}


	#endregion

    #region 레벨업 보상 팩키지
	
	public bool SendLevelupPackageRewardRequest(int level)
	{
		Packet_REQ_LEVELUP_BONUS req = new Packet_REQ_LEVELUP_BONUS();
		// The level to claim is passed straight through; OnLevelupPackageRewardResult receives the
		// server's answer.
		req.lord_level = level;
		return _Send(NetworkDefine.urlGameServer, req, OnLevelupPackageRewardResult);
	}
	#endregion

    #region -----------------
    //왕국본부
    public bool SendGetGuildLoginInfo()
    {
        // Sent with is_check left at its default, unlike the two refresh requests further down,
        // which set it.
        Packet_GET_MY_GUILD_INFO p = new Packet_GET_MY_GUILD_INFO();
        return _Send(NetworkDefine.urlGameServer, p, OnGetGuildLoginInfo);

    }

    public bool SendNoMemberGetRecommnedGuildList(string guildname = "")
    {
        Packet_REQ_SEARCH_GUILD p = new Packet_REQ_SEARCH_GUILD();
        // With the default empty name this sends the same packet as the post-leave search below.
        // The two differ only in the callback that receives the list.
        p.look_for_guild = guildname;
        return _Send(NetworkDefine.urlGameServer, p, OnGetNoMemberGetRecommnedGuildList);

    }
    public bool SendGetRecommendGuildListAfterLeaveGuild()
    {
        Packet_REQ_SEARCH_GUILD p = new Packet_REQ_SEARCH_GUILD();
        p.look_for_guild = string.Empty;
        return _Send(NetworkDefine.urlGameServer, p, OnGetRecommendGuildListAfterLeaveGuild);

    }
    public bool SendInviteGuildList()
    {
        Packet_GET_INVITED_LIST p = new Packet_GET_INVITED_LIST();
        // The lock wait time is cleared before sending, so this request is not held by a pending
        // lock wait.
        PacketLockManager.instance.waitingServerTime = 0f;
        return _Send(NetworkDefine.urlGameServer, p, OnGetGuildGetInviteList);
    }

    public bool SendNoMemberBuildGuild(string guildname, short panel, short edge)
    {
        Packet_REQ_ESTABLISH_GUILD p = new Packet_REQ_ESTABLISH_GUILD();
        p.guild_name = guildname;
        p.guild_emblem_panel = panel;
        // The edge parameter is stored as guild_emblem_logo.
        p.guild_emblem_logo = edge;
        return _Send(NetworkDefine.urlGameServer, p, OnGetNoMemberBuildGuild);

    }

    public bool SendGuildMasterRequestManage(int manageType, long friendidx)
    {
        Packet_REQ_MANAGE_GUILD p = new Packet_REQ_MANAGE_GUILD();
        p.manage_idx = manageType;
        // The same manage packet is used for member actions; manageType selects the action and
        // friendidx the target.
        p.selected_lord_idx = friendidx;
        return _Send(NetworkDefine.urlGameServer, p, OnGetGuildMasterRequestManage);
    }

    public bool SendRecommedInvitedMemberList()
    {
        Packet_GET_REQ_LIST p = new Packet_GET_REQ_LIST();
        PacketLockManager.instance.waitingServerTime = 0f;
        // The same list packet as SendGetRequestJoinGuildList, with a different callback.
        return _Send(NetworkDefine.urlGameServer, p, OnGetRecommedInvitedMemberList);
    }

    /// <summary>
    /// lordidx : 초대하고 싶은 유저의 lord_idx
    /// </summary>
    /// <param name="lordidx"></param>
    /// <returns></returns>
    public bool SendInviteMember(long lordidx)
    {
        Packet_REQ_INVITE_GUILD p = new Packet_REQ_INVITE_GUILD();
        p.invited_lord_idx = lordidx;
        PacketLockManager.instance.waitingServerTime = 0f;
        // The lock wait time is cleared before sending, as in the other invite and search
        // requests.
        return _Send(NetworkDefine.urlGameServer, p, OnGetInviteMmeber);
    }

    public bool SendSearchInviteMember(string memebername)
    {
        Packet_REQ_SEARCH_FRIEND p = new Packet_REQ_SEARCH_FRIEND();
        // The nickname is sent as typed, with no trimming or length check here.
        p.look_for_nick = memebername;
        PacketLockManager.instance.waitingServerTime = 0f;
        return _Send(NetworkDefine.urlGameServer, p, OnGetSearchInviteMember);
    }

    public bool SendGetRequestJoinGuildList(byte type)
    {
        Packet_GET_REQ_LIST p = new Packet_GET_REQ_LIST();
        PacketLockManager.instance.waitingServerTime = 0f;
        // A type of 0 routes the reply to the full join-list handler; any other byte routes it to
        // the simple handler.
        if (type == 0)
        {
            return _Send(NetworkDefine.urlGameServer, p, OnGetRequestJoinGuildList);
        }
        else
        {
            return _Send(NetworkDefine.urlGameServer, p, OnGetRequestSimpleJoinGuildList);
        }
    }

    public bool SendDisbandGuild()
    {
        Packet_REQ_DESTROY_GUILD p = new Packet_REQ_DESTROY_GUILD();
        // An empty request; the server decides the outcome, which reaches OnGetDisbandGuild.
        return _Send(NetworkDefine.urlGameServer, p, OnGetDisbandGuild);
    }

    /// <summary>
    /// 편찮문구 수정하기
    /// lordidx : 대상
    /// manageidx : 0. 전체 변경, 1. lordidx 유저 변경
    /// message : 변경할 메시지
    /// </summary>
    /// <param name="lordidx"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool SendModifyMessageGuild(long lordidx, int manageidx, string message)
    {
        Packet_REQ_MANAGE_GUILD p = new Packet_REQ_MANAGE_GUILD();
        p.manage_idx = manageidx;
        p.selected_lord_idx = lordidx;
        // The message travels in the same manage packet as the member actions, with manageidx
        // choosing its scope.
        p.guild_message = message;
        return _Send(NetworkDefine.urlGameServer, p, OnGetModifyMessageGuild);
    }

    /// <summary>
    /// 길드편성창으로 들어가는 시점에 최신정보를 얻어온다.
    /// </summary>
    /// <returns></returns>
    public bool SendGetMyGuildInfomation()
    {
        Packet_GET_MY_GUILD_INFO p = new Packet_GET_MY_GUILD_INFO();
        PacketLockManager.instance.waitingServerTime = 0f;
        // is_check is always true here, while the refresh method below leaves it false unless a
        // reward is asked for.
        p.is_check = true;
        return _Send(NetworkDefine.urlGameServer, p, OnGetMyGuildInfomation);
    }

    /// <summary>
    /// 길드전 할시 정보 갱신해줌
    /// </summary>
    /// <param name="requestReward">KillPoint 보상을 요청하려면 True로</param>
    /// <returns></returns>
    public bool SendGetMyGuildReRequestInfomation(bool requestReward = false)
    {
        Packet_GET_MY_GUILD_INFO p = new Packet_GET_MY_GUILD_INFO();
        PacketLockManager.instance.waitingServerTime = 0f;
        // With the default false the refresh asks for info only; true also asks for the KillPoint
        // reward.
        p.is_check = requestReward;
        return _Send(NetworkDefine.urlGameServer, p, OnGetMyGuildReRequestInfomation);
    }

    public bool SendNoMemberGuildJoin(long guild_idx)
    {
        Packet_REQ_JOIN_GUILD p = new Packet_REQ_JOIN_GUILD();
        p.guild_idx = guild_idx;
        // The guild index is passed through as given; the join result reaches
        // OnGetNoMemberGuildJoin.
        return _Send(NetworkDefine.urlGameServer, p, OnGetNoMemberGuildJoin);

    }

    public bool SendGuildDoAction(short doflag, short subflag, long guildidx)
    {
        Packet_REQ_DO_GUILD p = new Packet_REQ_DO_GUILD();
        p.do_flag = doflag;
        p.sub_do_flag = subflag;
        p.guild_idx = guildidx;
        // The action and its sub-action are passed as two shorts, and the packet says nothing
        // about their meaning. The reply goes to OnGetGuildDoAction.
        return _Send(NetworkDefine.urlGameServer, p, OnGetGuildDoAction);
    }
    #endregion -----------------
}
