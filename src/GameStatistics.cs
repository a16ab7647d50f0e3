/*
 * Reports gameplay, economy, social and funnel events to Tapjoy through one shared singleton,
 * reached through GameStatistics.instance. Each public method reads the needed state from the
 * game's managers (lord data, dungeon reward, expedition level, shop data), turns ids into hex
 * strings and picks a result label, then calls one of the TapjoyTrackEventSafe overloads. Those
 * overloads are the only way events leave the class apart from RewardExpedition, and they discard
 * any exception so a tracking failure never reaches the caller. Funnel steps go through
 * SendFunnel, which uses ES2 marker files so that each step is reported at most once per device
 * for as long as its file exists. ReadyToLobby should run once lobby data is loaded so that the
 * user id, level and friend count are set on Tapjoy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TapjoyUnity;

/// <summary>
/// The string constants are the labels that callers pass in as route, category or event names, and
/// the same text ends up in the analytics data. Changing a value splits that event's history under
/// a new name. Several constants share text; for example ContentsLogo and FunnelLogo hold the same
/// label.
/// </summary>
public class GameStatistics
{
	/// <summary>
	/// 컨텐츠별 플레이
	/// </summary>

	//던전 
	public const string ContentsDungeon = "던전";


	//던전 보상
	public const string ContentsDungeonReward = "던전 보상";

	//원정대 (취소 없으면 참가벤 사라질예정)
	public const string ContentsExpedition = "원정대";

	//원정대 즉시완료 
	public const string ContentsExpeditionFinishNow = "원정대 즉시완료";

	//상점
	public const string ContentsShop = "상점";

    //상점구입
    public const string ContentsShopBuy = "상점 구입";

    /// <summary>
    /// Gacha route labels, separated by the currency that is spent.
    /// </summary>
    public const string ContentsShopCash = "캐시 가챠";

    public const string ContentsShopFriendPoint = "우정포인트 가챠";

    //판매
    public const string ContentsSell = "판매";

    //업적 
    public const string ContentsAchievement = "업적";

	//PVP
	public const string ContentsPVP = "PVP";

    //서브스토리
    public const string ContentsSubStory = "스토리";

    //환생
    public const string ContentsRebirth = "환생";

    //환생재료
    public const string ContentsRebirthMaterial = "환생 재료";

    //인큐베이팅
    public const string ContentsUpgradeCreature = "개조";

    //인큐베이팅 슬롯 강화
    public const string ContentsUpgradePotentialSlot = "잠재력 슬롯 강화";

    //인큐베이팅 슬롯 강화 -> 개방부터 완료 
    public const string ContentsPotentialUnlock = "잠재력 슬롯 해금";

    //경험치 합성 
    public const string ContentsEXPCompose = "경험치 합성";

    //경험치 합성 재료 
    public const string ContentsEXPComposeMaterial = "합성 재료";

    //장비 강화
    public const string ContentsUpgradeEquipment = "장비 강화";

    //장비 강화 재료
    public const string ContentsUpgradeEquipmentMaterial = "강화 재료";

    //장비 제랭
    public const string ContentsSmelt = "제련";

    //장비 제랭
    public const string ContentsSmeltEquipment = "장비 제련";

    //장비 교환 -> 합성주괴 정책 변경으로 통계 사라짐
    public const string ContentsChangeEquipment = "장비 교환";

    //메일
    public const string ContentsMail = "메일";

    //이벤트 지급(메일)
    public const string ContentsMailEvent = "이벤트 지급(메일)";

    //친구 메일
    public const string ContentsMailFriend = "친구 메일";

    //로고 스플래쉬
    public const string ContentsLogo = "로고 스플래시";

   
    #region 에너지===========================================
    /// <summary>
    /// Labels for the ways energy can be refilled. ContentsStaminaFlask is also sent as parameter1
    /// by LaboratoryRewardStamina.
    /// </summary>
    public const string ContentsStaminaChargeByUseItem = "포션사용충전";

    //즉시 충전
    public const string ContentsStaminaImmediatelyCharge = "즉시 충전";

    //에너지 플라스크
    public const string ContentsStaminaFlask = "에너지 플라스크";
    #endregion


    #region 로드===========================================
    //로드 마스터리
    public const string ContentsLordMastery = "로드 마스터리";
    #endregion



    //차원 돌파
    public const string ContentsDimensionBreak = "차원돌파";

    //연구소
    public const string ContentsLaboratory = "연구소";
    #region 퍼널 정의
    //로고 스플래쉬
    public const string FunnelLogo = "로고 스플래시";

    //퍼즈나 타이틀이 나오고 있기 전단계
    public const string FunnelPatch = "패치";
    /// <summary>
    /// Progress variants of the patch funnel step. Each one is a separate funnel name, so each gets
    /// its own once-only marker file in SendFunnel.
    /// </summary>
    public const string FunnelPatch2 = "패치30%";
    public const string FunnelPatch3 = "패치70%";

    /// <summary>
    /// The voice patch funnel has its own confirm-dialog step and progress variants, kept apart
    /// from the main patch labels.
    /// </summary>
    public const string FunnelVoicePatchConfirm = "음성패치 확인창";

    /// <summary>
    /// Because SendFunnel keys its marker file on the funnel name, these three voice patch steps
    /// are tracked independently of each other.
    /// </summary>
    public const string FunnelVoicePatch = "음성패치";
    public const string FunnelVoicePatch2 = "음성패치30%";
    public const string FunnelVoicePatch3 = "음성패치70%";


    //GoogleAccount에 저장된게 없으면
    public const string FunnelConnectGoogle = "구글아이디 연결";

    //어떤 계정으로 구글 계정을 연동했는지 기준으로
    public const string FunnelConnectGoogle2 = "구글아이디 연결2";

    //NPA에 ID가 있는지 체크
    public const string FunnelConnectNPA = "NPA 연결";

    /// <summary>
    /// The "2" variants are separate funnel names, so one player can report both the first and the
    /// second step once each.
    /// </summary>
    public const string FunnelConnectNPA2 = "NPA 연결2";

    //타이틀 화면
    public const string FunnelTitle = "타이틀";

    //인트로 진입
    public const string FunnelIntro = "인트로";

    //닉네임 생성까지 완료(이후 중지율 25%)
    public const string FunnelNickName = "닉네임생성";
    /// <summary>
    /// Second-pass variants of the nickname and intro steps. They use their own names so they do
    /// not collide with the marker files of FunnelNickName and FunnelIntro.
    /// </summary>
    public const string FunnelNickName2 = "닉네임생성2";
    public const string FunnelIntro2 = "인트로2";

    //로비 진입
    public const string FunnelLobby = "로비";

    //월드맵 진입
    public const string FunnelWorldMap = "월드맵";

    //콧수염섬 진입
    public const string FunnelDungeonList = "콧수염섬";

    //콧수염섬1 던전 세부정보
    public const string FunnelDungeonDetail100010 = "콧수염섬1 던전 세부정보";

    //콧수염섬1 던전 결과창
    public const string FunnelDungeonResult100010 = "콧수염섬1 던전 결과창";

    //콧수염섬2 던전 세부정보
    public const string FunnelDungeonDetail100020 = "콧수염섬2 던전 세부정보";

    //콧수염섬2 던전 결과창
    public const string FunnelDungeonResult100020 = "콧수염섬2 던전 결과창";

    //스토리 진입(종료율 38%)
    public const string FunnelStory = "이야기";

    //콧수염섬3 던전 세부정보
    public const string FunnelDungeonDetail100030 = "콧수염섬3 던전 세부정보";

    //콧수염섬3 던전 결과창
    public const string FunnelDungeonResult100030 = "콧수염섬3 던전 결과창";

    //콧수염섬 스토리 던전 세부정보
    public const string FunnelDungeonDetail100040 = "콧수염섬 스토리 던전 세부정보";

    //콧수염섬 스토리 던전 결과창
    public const string FunnelDungeonResult100040 = "콧수염섬 스토리 결과";

    //베르나 오픈 연출(패배율이 39%로)
    public const string FunnelDungeonOpen101010 = "베르나 오픈 연출";


    //베르나1 던전 세부정보
    public const string FunnelDungeonDetail101010 = "베르나1 던전 세부정보";

	/// <summary>
	/// Written as hex literals so that ToString("X") gives back the digits in their names; for
	/// example 0x100010 formats as "100010", matching the suffix of the Detail and Result labels.
	/// </summary>
	public const int FunnelDungeon100010 = 0x100010;
	public const int FunnelDungeon100020 = 0x100020;
    public const int FunnelDungeon100030 = 0x100030;
    public const int FunnelDungeon100040 = 0x100040;

    /// <summary>
    /// Follows the same hex literal pattern as the constants above it.
    /// </summary>
    public const int FunnelDungeon101010 = 0x101010;

    /// <summary>
    /// Category for the package shop purchase funnel. It and the step-1 label are private, so only
    /// PackageShopOpen sends step 1. Steps 2 to 4 are public so that callers can pass them to
    /// PackageShop.
    /// </summary>
    private const string FunnelCategoryShop = "구매 퍼널";
    //1. 팝업창 호출
    private const string FunnelPackageShopOpenGUI = "퍼널_01_팝업창 호출";
    //구매1.팝업창 뜸 
    //2. 상품 선택
    public const string FunnelPackageShopSelect = "퍼널_02_상품선택";
    //구매2.인앱에서 가격확인 
    //3. 인앱구매 창
    public const string FunnelPackageShopIAPPopup = "퍼널_03_인앱구매창";
    //구매3.구매버튼 클릭 
    //4. 구매 완료
    public const string FunnelPackageShopCompletePurchase = "퍼널_04_구매 완료";
    //구매4.구매 성공


	public const string FunnelNameShopID = "상품 ID";


	#endregion
	#region 게임 계측용 콜백
	/// <summary>
	/// Private Tapjoy categories and value names. Categories group the events and the Value*
	/// strings label the numeric slot of TrackEvent.
	/// </summary>
	private const string CategoryGame = "게임";

	//육성
	private const string CategoryNurther = "육성";

	//아이템
	private const string CategoryItem = "아이템";

	//골드
	private const string CategoryGold = "골드";

	//캐시
	private const string CategoryCash = "수정";

	//FriendPoint
	private const string CategoryFriendship = "우정포인트";

	//소셜
	private const string CategorySocial = "소셜";

	//로드 레벨
	private const string ValueLordLevel = "유저 레벨";

	//획득
	private const string ValueOptainCost = "획득 비용";

	//소모
	private const string ValueConsumeCost = "소모 비용";

	//갯수
	private const string ValueAddCount = "획득 갯수";
	#endregion
	/// <summary>
	/// Holds the last elapsed time passed to LoginRatency. It is written there and nowhere else.
	/// </summary>
	public float loginLatency;

	#region 싱글톤
	/// <summary>
	/// With a private constructor and a static readonly field, exactly one instance exists. It is
	/// created when the type is first used, and every caller shares it through the instance
	/// property.
	/// </summary>
	private GameStatistics() { }
	private static readonly GameStatistics _instance = new GameStatistics();
	public static GameStatistics instance {
		get { return _instance; }
	}
	#endregion

	/// <summary>
	/// Sets the user id first, then the level, then the friend count, so that events tracked
	/// afterwards carry the user's current identity and cohort data.
	/// </summary>
	public void ReadyToLobby()
	{
		Tapjoy.SetUserID(NetworkManager.instance.npaUserCode);
		LordLevel();
		FriendCount();
	}

	public void LordLevel()
	{
		// Pushes the current lord level; it has to be called again after a level change for Tapjoy
		// to see the new value.
		Tapjoy.SetUserLevel(LordUserManager.instance.lordData.lordLevel);
	}

	public void FriendCount()
	{
		// Only friends of FriendType.Game are counted.
		Tapjoy.SetUserFriendCount( FriendManager.instance.GetCount(FriendType.Game));
	}

	/// <summary>
	/// PVP 랭킹
	/// </summary>
	public void PVPRanking()
    {
		// Sets cohort slot 1 to a fixed label; no ranking value is passed.
		Tapjoy.SetUserCohortVariable (1, "PVP랭킹");
    }
	/// <summary>
	/// 던전 클리어
	/// </summary>
	public void DungeonClear()
	{
		// lordData is read here so that the second event can carry the lord level.
		LordData lordData = LordUserManager.instance.lordData;
		string dungeonID = DungeonManager.instance.curDungeonId.ToString("X");

		string result;

		// Winner is checked before giveUp, so a reward flagged both ways counts as a clear. Only
		// when both flags are false is the run counted as a failure.
		if (LordUserManager.instance.dungeonClientReward.winner) {
			result = "미션클리어";
		} else if (LordUserManager.instance.dungeonClientReward.giveUp) {
			result = "던전나가기";
		} else {
			result = "미션실패";
		}

		// Two events share the same dungeon id: the first carries the outcome label and the second
		// the lord level. The id is hex formatted, so a curDungeonId of 255 is sent as "FF".
		TapjoyTrackEventSafe(CategoryGame, "던전 클리어", dungeonID,result );
		TapjoyTrackEventSafe(CategoryGame, "던전 클리어2", dungeonID, lordData.lordLevel.ToString());
	}



	/// <summary>
	/// 캐시 획득과 소모
	/// </summary>
    public void Cash(string route, int optainCash)
    {
        // A zero amount sends nothing; the sign of optainCash decides between gain and spend.
        if (optainCash == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;

        // 획득.
        if (optainCash > 0) {
            // A gain sends two events: a general one with the route as parameter1, and one whose
            // name has the route appended. For example, Cash("상점", 100) sends "수정 획득" with
            // parameter1 "상점" and also "수정 획득_상점", each with value 100.
            TapjoyTrackEventSafe(CategoryCash, "수정 획득", route, null, ValueOptainCost, optainCash);
			
            string eventName = string.Format("수정 획득_{0}", route);
            TapjoyTrackEventSafe(CategoryCash, eventName, null, null, ValueOptainCost, optainCash);
        }
        // 소모.
        else {
            // A spend sends one event, and the negative amount goes through unchanged; Cash(route,
            // -50) reports value -50.
            TapjoyTrackEventSafe(CategoryCash, "수정 소모", route, null, ValueConsumeCost, optainCash);
        }
    }

	public void CashConsume(string route,string shop_code, int consumeCash)
    {
        if (consumeCash == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;



        // The shop code, not the route, is sent as parameter1, and consumeCash is sent with
        // whatever sign the caller gives it.
        TapjoyTrackEventSafe(CategoryCash, "소모", shop_code, null, ValueConsumeCost, consumeCash);
    }

    /// <summary>
    /// 골드 획득과 소모
    /// </summary>
    public void Gold(string route, int optainGold)
    {
        if (optainGold == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;

        // 획득
        if (optainGold > 0) {
            // Unlike Cash, gold sends two events on both the gain and the spend side. The spend
            // event puts the route-suffixed name in a different order ("소모 골드_route").
            TapjoyTrackEventSafe(CategoryGold, "골드 획득", route, null, ValueOptainCost,optainGold);

            string eventName = string.Format("골드 획득_{0}", route);
            TapjoyTrackEventSafe(CategoryGold, eventName, null, null, ValueOptainCost, optainGold);
        }
        // 소모
        else {
            TapjoyTrackEventSafe(CategoryGold, "골드 소모", route, null, ValueConsumeCost, optainGold);

            string eventName = string.Format("소모 골드_{0}", route);
            TapjoyTrackEventSafe(CategoryGold, eventName, null, null, ValueConsumeCost, optainGold);
        }
    }

    /// <summary>
    /// 마나스톤 획득과 소모
    /// </summary>
    public void Manastone(string route, int optainManastone)
    {
        if (optainManastone == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;

        // 획득
        if (optainManastone > 0) {
            // The general gain event labels its value ValueAddCount, while the route-suffixed
            // event labels it ValueOptainCost.
            TapjoyTrackEventSafe(CategoryItem, "마나스톤 획득", route, null, ValueAddCount, optainManastone);
			
            string eventName = string.Format("마나스톤 획득_{0}", route);
            TapjoyTrackEventSafe(CategoryItem, eventName, null, null, ValueOptainCost, optainManastone);
        }
        // 소모
        else {
            TapjoyTrackEventSafe(CategoryItem, "마나스톤 소모", route, null, ValueConsumeCost, optainManastone);

            string eventName = string.Format("마나스톤 소모_{0}", route);
            TapjoyTrackEventSafe(CategoryItem, eventName, null, null, ValueConsumeCost, optainManastone);
        }
    }

    /// <summary>
    /// 코인 획득과 소모
    /// </summary>
    public void Coin(string route, int optainCoin, string shopName = null)
    {
        if (optainCoin == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;

        // 획득
        if (optainCoin > 0) {
            // The gain side sends a general event plus a route-suffixed event, both labelled
            // ValueOptainCost.
            TapjoyTrackEventSafe(CategoryItem, "고대주화 획득", route, null, ValueOptainCost, optainCoin);

            string eventName = string.Format("고대주화 획득_{0}", route);
            TapjoyTrackEventSafe(CategoryItem, eventName, null, null, ValueOptainCost, optainCoin);
        }
        // 소모
        else {
            // The spend side uses shopName rather than route as parameter1. When the caller leaves
            // out shopName, parameter1 is null.
            TapjoyTrackEventSafe(CategoryItem, "고대주화 소모", shopName, null, ValueAddCount, optainCoin);
        }
    }

    /// <summary>
    /// 우정 포인트 획득과 소모
    /// </summary>
    public void Friendship( MailSendType mailSendType, int optainFriendship)
    {
        if (optainFriendship == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;

        string route = string.Empty;

        // Turns the mail type into a readable route label. EventReward and TimeEventReward share
        // one label, and a type with no case here leaves route as an empty string, which is still
        // sent.
        switch( mailSendType ) {
        case MailSendType.DailyReward:      route = "일일 보상";     break;
        case MailSendType.AttendanceReward: route = "출석 보상";     break;
        case MailSendType.Coupon:           route = "쿠폰";          break;
        case MailSendType.EventReward:
        case MailSendType.TimeEventReward:  route = "이벤트 보상";   break;
        case MailSendType.Friendship:       route = "친구에게 받기"; break;
        case MailSendType.ExceptionReward:  route = "용병 보상";     break;
        case MailSendType.DungeonMercenaryReward: route = "던전 용병 보상";     break;
        case MailSendType.Cheat:            route = "치트";          break;
        case MailSendType.Shop:             route = GameStatistics.ContentsShop;          break;
        case MailSendType.Present:          route = "선물";          break;
        default: break;
        }

        // The category constant is also used as the event name, and the value slot is named
        // separately from the Value* constants.
        TapjoyTrackEventSafe(CategoryFriendship, CategoryFriendship, route, null, "획득 포인트", optainFriendship);
    }

    /// <summary>
    /// 우정 포인트 획득과 소모
    /// </summary>
    public void Friendship(string route, int optainFriendship)
    {
        if (optainFriendship == 0) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;
        // Sends the same event as the MailSendType overload, but takes the route label directly
        // from the caller.
        TapjoyTrackEventSafe(CategoryFriendship, CategoryFriendship, route, null, "획득 포인트", optainFriendship);

    }

    /// <summary>
    /// 영웅 영입
    /// </summary>
    public void OptainCreature(string route, InventoryCreatureData invenCreature)
    {
        // A null creature sends nothing. Otherwise the creature's hex data id and a "로드 N레벨" label
        // built from the current lord level are sent.
        if (invenCreature == null) {
            return;
        }

        LordData lordData = LordUserManager.instance.lordData;
        TapjoyTrackEventSafe(CategoryNurther, "영웅 영입", invenCreature.dataId.ToString("X"), string.Format("로드 {0}레벨", lordData.lordLevel));
    }

    /// <summary>
    /// 몬스터 획득
    /// </summary>
    public void OptainMonster(string route, MonsterInfo monsterInfo)
    {
        // The monster code goes in parameter1 and the route in parameter2, which is the reverse of
        // RemoveMonster's order.
        TapjoyTrackEventSafe(CategoryItem, "몬스터 획득", monsterInfo.mon_code, route);
    }

    /// <summary>
    /// 몬스터 소모
    /// </summary>
    public void RemoveMonster(string route, List<InventoryMonsterData> monsters)
    {
        // A null or empty list sends nothing. Otherwise one event is sent per monster, so a list
        // of three produces three events with the same route and each monster's hex id.
        if (monsters == null) {
            return;
        }
        if (monsters.Count <= 0) {
            return;
        }

        for (int i = 0; i < monsters.Count; ++i) {
            TapjoyTrackEventSafe(CategoryItem, "몬스터 사용", route, monsters[i].dataId.ToString("X"));
        }
    }

    /// <summary>
    /// 장비 획득
    /// </summary>
    public void OptainEquipment(string route, EquipmentInfo equipment)
    {
        // The equipment code goes in parameter1 and the route in parameter2, the reverse of
        // RemoveEquipment.
        TapjoyTrackEventSafe(CategoryItem, "장비 획득", equipment.equip_code, route);
    }

    /// <summary>
    /// 장비 소모
    /// </summary>
    public void RemoveEquipment(string route, List<InventoryEquipmentData> equipments)
    {
        // A null or empty list returns early; otherwise one "장비 소모" event is sent per item.
        if (equipments == null) {
            return;
        }
        if (equipments.Count <= 0) {
            return;
        }

        for (int i = 0; i < equipments.Count; ++i) {
            TapjoyTrackEventSafe(CategoryItem, "장비 소모", route, equipments[i].dataId.ToString("X"));
        }
    }

    /// <summary>
    /// 환생
    /// </summary>
    public void Rebirth(InventoryCreatureData invenCreature)
    {
        // Sends the creature's hex id and its rebirth count as a "N회" label, read from
        // invenCreature when this is called.
        TapjoyTrackEventSafe(CategoryNurther, ContentsRebirth, invenCreature.dataId.ToString("X"),
            string.Format("{0}회", invenCreature.rebirthCount));
    }

    /// <summary>
    /// 개조
    /// </summary>
    public void CreatureUpgrade(InventoryCreatureData invenCreature, PotentialData beborePotential, List<PotentialData> afterPotential)
    {
        // Only the creature's hex data id is sent.
        TapjoyTrackEventSafe(CategoryNurther, ContentsUpgradeCreature, invenCreature.dataId.ToString("X"));
    }

    /// <summary>
    /// 슬롯 해금
    /// </summary>
    public void PotentialUnlockSlot(int creatureGrade, int slotNumber)
    {
        // Both numbers are sent in decimal as string parameters.
        TapjoyTrackEventSafe(CategoryNurther, "슬롯해금", creatureGrade.ToString(), slotNumber.ToString());
    }

    /// <summary>
    /// 슬롯 강화
    /// </summary>
    public void PotentialLevelUpSlot(int potentialPhase, int slotNumber)
    {
        // The slot number is sent as a "N번" label and the phase as a plain decimal.
        TapjoyTrackEventSafe(CategoryNurther, "개조슬롯", potentialPhase.ToString(), string.Format("{0}번", slotNumber));
    }

    
    /// <summary>
    /// 경험치 합성
    /// </summary>
    public void EXPCompose(InventoryCreatureData invenCreature)
    {
        // A null creature sends nothing.
        if (invenCreature == null) {
            return;
        }
        TapjoyTrackEventSafe(CategoryNurther, ContentsEXPCompose, invenCreature.dataId.ToString("X"));
    }

    /// <summary>
    /// 장비 강화
    /// </summary>
    public void UpgradeEquipment(InventoryEquipmentData equipmentData, bool isSuccess, bool isUseSpecialMaterial)
    {
		string result = string.Empty;
		// The success flag becomes a text label in parameter2, and the special-material flag
		// becomes the numeric value 1 or 0.
		if(isSuccess) {
			result = "강화성공";
		}
		else {
			result = "강화실패";
        }
        
		TapjoyTrackEventSafe(CategoryNurther, ContentsUpgradeEquipment, equipmentData.dataId.ToString("X"), result,"강화 특수 아이템 사용 여부",isUseSpecialMaterial? 1:0);
    }

    /// <summary>
    /// 장비 제련
    /// </summary>
    public void SmeltEquipment(InventoryEquipmentData equipmentData)
    {
        // Only the equipment's hex data id is sent.
        TapjoyTrackEventSafe(CategoryNurther, ContentsSmeltEquipment, equipmentData.dataId.ToString("X"));
    }



	/// <summary>
	/// 장비 개조
	/// </summary>
	public void EquipmentOptionChange(InventoryEquipmentData equipmentData)
	{
		// Sends an event named "장비 개조" with the equipment's hex data id.
		TapjoyTrackEventSafe (CategoryNurther, "장비 개조", equipmentData.dataId.ToString("X"));
	}


    /// <summary>
    /// 원정대 출발
    /// </summary>
    public void StartExpedition(int mercenaryCount, string regionCode)
    {
        // regionCode is parsed as hex and used to look up RegionData. The region id is then sent
        // again in hex, together with the current expedition level.
        int regionId = regionCode.ConvertHexU32();
        RegionData regionData = RegionDataManager.GetDataWithValue(RegionValueName.RegionID, regionId);
    
        TapjoyTrackEventSafe(CategoryGame, "원정대 출발", regionData.regionId.ToString("X"),
            ExpeditionManager.instance.expeditionLevel.ToString());
    }

    /// <summary>
    /// 원정대 클리어
    /// </summary>
    public void RewardExpedition(int regionID, bool useCash)
    {
        RegionData regionData;
        // Calls Tapjoy directly instead of going through a helper. Parameter2 is "일반완료" when
        // useCash is false and "즉시완료" when it is true, and the value is always 0.
        regionData =  RegionDataManager.GetDataWithValue(RegionValueName.RegionID,regionID );
    
        try {

            TapjoyUnity.Tapjoy.TrackEvent(CategoryGame, "원정대 클리어", regionData.regionId.ToString("X"),
             (useCash == false) ? "일반완료" : "즉시완료", 0);
        }
        catch (Exception e) {

        }
	}
	/// <summary>
	/// 원정대 레벨업
	/// </summary>
	public void ExpeditionLevelUp()
    {
        // The lord level goes in parameter1 and the expedition level in parameter2, both read when
        // this is called.
        TapjoyTrackEventSafe(CategoryGame, "원정대 레벨업", 
            LordUserManager.instance.lordData.lordLevel.ToString(),
            ExpeditionManager.instance.expeditionLevel.ToString());
    }
    







    /// <summary>
    /// 로드 마스터리 습득
    /// </summary>
    public void OpenMastery(int lordMasteryID, int lordMasterLevel)
    {
        // The mastery id is sent in hex and the level in decimal.
        string parameter1 = lordMasteryID.ToString("X");
        TapjoyTrackEventSafe(CategoryGame, ContentsLordMastery, parameter1, lordMasterLevel.ToString());
    }

    /// <summary>
    /// 친구 삭제
    /// </summary>
    public void RemoveFriend(int friendLordLevel)
    {
        // The player's own lord level goes in parameter1 and the removed friend's level in
        // parameter2.
        TapjoyTrackEventSafe(CategorySocial, "친구 삭제",
            LordUserManager.instance.lordData.lordLevel.ToString(), friendLordLevel.ToString());
    }

    /// <summary>
    /// PVP 결과
    /// </summary>
    public void PVPResult(bool isRevenge, bool isWin, int pvpRanking, int honorPoint, List<InventoryCreatureData> creatures)
    {
        LordData lordData = LordUserManager.instance.lordData;
        // The match type and the outcome become the text parameters. The lord level, the ranking
        // and the honour points fill all three named numeric slots of the ten-argument overload.
        string parameter1 = (isRevenge) ? "보복하기" : "자동 매칭";
        string parameter2 = (isWin) ? "승리" : "패배";

        TapjoyTrackEventSafe(CategoryGame, ContentsPVP, parameter1, parameter2,
            ValueLordLevel, lordData.lordLevel, "PVP 랭킹", pvpRanking, "획득 명예 점수", honorPoint);
    }

    /// <summary>
    /// 업적 완료
    /// </summary>
    public void AchievementComplete(int acievementID)
    {
        LordData lordData = LordUserManager.instance.lordData;
        // "X6" pads the id to six hex digits, so 26 is sent as "00001A".
        string parameter1 = acievementID.ToString("X6");
        TapjoyTrackEventSafe(CategoryGame, ContentsAchievement, parameter1, null, ValueLordLevel, lordData.lordLevel);
    }

    

    public void StaminaRecharge(string route)
    {
        LordData lordData = LordUserManager.instance.lordData;
        // The route goes in parameter1 and a "로드 N레벨" label in parameter2.
        TapjoyTrackEventSafe(CategoryItem, "에너지 충전", route, string.Format("로드 {0}레벨", lordData.lordLevel));
    }



    /// <summary>
    /// 명예의 검 정보
    /// </summary>
    public void PVPStaminaCharging(string route)
    {
        // The lord level is sent as a bare decimal rather than the "로드 N레벨" label used elsewhere.
        TapjoyTrackEventSafe(CategoryGame, "명예의 검", route, LordUserManager.instance.lordData.lordLevel.ToString());
    }

    /// <summary>
    /// 쿠쿠 던전 보상
    /// </summary>
    public void CoocooDungeon()
    {
        LordData lordData = LordUserManager.instance.lordData;
        string dungeonID = DungeonManager.instance.curDungeonId.ToString("X");

        string result;

        // Uses the same winner-then-giveUp order as DungeonClear, but sends a single event without
        // the lord level.
        if (LordUserManager.instance.dungeonClientReward.winner) {
            result = "미션클리어";
        } else if (LordUserManager.instance.dungeonClientReward.giveUp) {
            result = "던전나가기";
        } else {
            result = "미션실패";
        }

        TapjoyTrackEventSafe(CategoryGame, "쿠쿠던전", dungeonID, result);
    }




    /// <summary>
    /// 연구소 - 마나 스톤 보상
    /// </summary>
    public void LaboratoryRewardManastone(int flaskLevel)
    {
        // The level is formatted with {0:X}, so it appears in hex: flaskLevel 10 is sent as "A레벨".
        TapjoyTrackEventSafe(CategoryGame, ContentsLaboratory, "마나 플라스크", string.Format("{0:X}레벨", flaskLevel));
    }

    /// <summary>
    /// 연구소 - 골드 보상
    /// </summary>
    public void LaboratoryRewardGold(int flaskLevel)
    {
        // Hex level formatting, the same as the mana flask; level 16 is sent as "10레벨".
        TapjoyTrackEventSafe(CategoryGame, ContentsLaboratory, "골드 플라스크", string.Format("{0:X}레벨", flaskLevel));
    }

    /// <summary>
    /// 연구소 - 에너지 보상
    /// </summary>
    public void LaboratoryRewardStamina(int flaskLevel)
    {
        // Reuses ContentsStaminaFlask as the flask label and formats the level in hex.
        TapjoyTrackEventSafe(CategoryGame, ContentsLaboratory, ContentsStaminaFlask, string.Format("{0:X}레벨", flaskLevel));
    }

    /// <summary>
    /// 차원돌파 - 완료
    /// </summary>
    public void DimenstionBreakClear(int stageNumber)
    {
        // dungeonID is computed here but not sent; the stage number is sent instead. The outcome
        // order is winner, then giveUp, then defeat, with its own shorter labels.
        string dungeonID = DungeonManager.instance.curDungeonId.ToString("X");

        string result;

        if (LordUserManager.instance.dungeonClientReward.winner) {
            result = "클리어";
        } else if (LordUserManager.instance.dungeonClientReward.giveUp) {
            result = "나가기";
        } else {
            result = "패배";
        }

        TapjoyTrackEventSafe(CategoryGame, ContentsDimensionBreak, stageNumber.ToString(), result);
    }

    /// <summary>
    /// 유전자 조각 획득
    /// </summary>
    public void OptainGene(string geneCode)
    {
        LordData lordData = LordUserManager.instance.lordData;
        // Sends the gene code and a "로드 N레벨" label built from the current lord level.
        TapjoyTrackEventSafe(CategoryNurther, "유전자 조각 획득", geneCode, string.Format("로드 {0}레벨", lordData.lordLevel));
    }

    #region 패키지 상점
    public void PackageShopOpen(string popupID, bool isAutoOpen)
    {
        // The auto-open flag is sent as the string "1" or "0" in parameter2.
        string value2 = isAutoOpen? "1" : "0";
        TapjoyTrackEventSafe(FunnelCategoryShop, FunnelPackageShopOpenGUI, popupID, value2);
    }

    public void PackageShop(string eventName, string shopCode)
    {
        // The caller chooses the step name, which is normally one of the public FunnelPackageShop*
        // constants. The shop code goes in parameter1.
        TapjoyTrackEventSafe(FunnelCategoryShop, eventName, shopCode);
    }
    #endregion

    public void LoginRatency(float elapsedTime)
    {
        // The value is stored before sending, so loginLatency keeps the latest time even if
        // tracking fails.
        loginLatency = elapsedTime;

        // Builds a single "country_utcOffset_elapsed" string; the elapsed time uses the float's
        // default ToString form.
        string parameter1 = string.Format("{0}_{1}_{2}",GameConfig.instance.country.ToString(),UtilFunc.GetUtcOffsetString(UtilFunc.GetUtcOffset()),elapsedTime.ToString());
        TapjoyTrackEventSafe(CategoryGame, "로그인 응답시간", parameter1);
    }
 
    /// <summary>
    /// The V1 and V3 paths can each be turned off on their own, and each keeps its own once-only
    /// marker.
    /// </summary>
    public void SendFunnel(string funnelName , bool isSendV1 = true, bool isSendV3 = true)
    {
        if (isSendV1) {
            SendFunnelV1(funnelName);
        }
        if (isSendV3) {
            SendFunnelV3(funnelName);
        }
    }

   void SendFunnelV1(string funnelName) 
    {
        // The lobby, world map and island steps are reported on this path only while the lord
        // level is 1. At any other level they return before a marker file is written, so a later
        // level-1 call could still send them.
        if (funnelName.CompareTo(FunnelLobby) == 0 ||
            funnelName.CompareTo(FunnelWorldMap) == 0 ||
            funnelName.CompareTo(FunnelDungeonList) == 0) {
            if (LordUserManager.instance.lordData.lordLevel != 1) {
                return;
            }
        }

        // 저장하려는 퍼널 데이터 파일 경로를 만들어 줌
        string valritoFilePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, funnelName);

        // 이미 로컬에 저장된 퍼널 데이터가 있으면 바로 리턴
        if (ES2.Exists(valritoFilePath))
            return;

        // The marker is saved before the event is sent, so the step counts as done even if the
        // Tapjoy call fails afterwards.
        ES2.Save(funnelName, valritoFilePath);
        TapjoyTrackEventSafe(funnelName);
    }

    void SendFunnelV3(string funnelName)
    {
        // V3 names are the funnel name with "V3" in front, and their markers live under
        // VALRITOSystemData rather than VALRITOUserData, so the V3 and V1 markers never collide.
        string v3Funnel = string.Format("V3{0}", funnelName);

        bool bFirstLogin = false;
        if (funnelName.CompareTo(FunnelLobby) == 0 ||
            funnelName.CompareTo(FunnelWorldMap) == 0 ||
            funnelName.CompareTo(FunnelDungeonList) == 0) {
            // Unlike V1, these three steps are not skipped at higher levels. Level 1 only sets the
            // underscore flag.
            if (LordUserManager.instance.lordData.lordLevel == 1) {
                //_로 시작하는 퍼널  V3_Lobby Lobby_
                bFirstLogin = true;
            }
        }

        // 저장하려는 퍼널 데이터 파일 경로를 만들어 줌
        string valritoFilePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOSystemData, v3Funnel);

        // 이미 로컬에 저장된 퍼널 데이터가 있으면 바로 리턴
        if (ES2.Exists(valritoFilePath))
            return;

        // The marker is keyed on the name without the underscore, so a step is reported once
        // whether or not it was first seen at level 1.
        ES2.Save(v3Funnel, valritoFilePath);

        if (bFirstLogin) {
            // Only the reported name gets the underscore: "로비" at lord level 1 is saved as "V3로비"
            // but sent as "_V3로비".
            v3Funnel = "_" + v3Funnel;
        }

        TapjoyTrackEventSafe(v3Funnel);
    }

    public void SendPurchaseResult(string shopCode, double price, string orderId)
    {
        // The currency code comes from ShopManager, and campaignId is left null.
        string currencyCode = ShopManager.instance.GetCurrencyCode();
        TapjoyTrackPurchaseSafe(shopCode, currencyCode, price);
    }

    public bool IsPackageShopFunnel(int shopId)
    {
        // Returns true only when the shop entry exists, its packageGroupid is valid and that group
        // has a popup table entry; if any step fails it returns false.
        ShopData d = ShopDataManager.GetData(shopId);
        if (d == null || d.packageGroupid.IsInvalidValue()) {
            return false;
        }
        return PackagePopUpTableManager.GetData(d.packageGroupid) != null;
    }

    #region tapjoy

    /// <summary>
    /// Sends an event by name only, which is the form SendFunnelV1 and SendFunnelV3 use. Any
    /// exception is discarded, so the caller carries on as if the event had been sent.
    /// </summary>
    void TapjoyTrackEventSafe(string name, long value = 0)
    {
        try {
            TapjoyUnity.Tapjoy.TrackEvent(name, value);
        }
        catch (System.Exception e) {
        }
    }

    /// <summary>
    /// The category, name and up to two string parameters overload, with a single unnamed numeric
    /// value that defaults to 0.
    /// </summary>
    void TapjoyTrackEventSafe(string category, string name, string parameter1, string parameter2 = null, long value = 0)
    {
        try {
            TapjoyUnity.Tapjoy.TrackEvent(category, name, parameter1, parameter2, value);
        }
        catch (System.Exception e) {
        }
    }

    /// <summary>
    /// Carries up to three named numeric values. Cash, Gold and the other amount methods use the
    /// first slot, and PVPResult fills all three.
    /// </summary>
    void TapjoyTrackEventSafe(string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name = null, long value2 = 0, string value3Name = null, long value3 = 0)
    {
        try {
            TapjoyUnity.Tapjoy.TrackEvent(category, name, parameter1, parameter2, value1Name, value1, value2Name, value2, value3Name, value3);
        }
        catch (System.Exception e) {
        }
    }

    /// <summary>
    /// Used for purchase reports. The campaign id defaults to null, and any exception is discarded
    /// like in the event overloads.
    /// </summary>
    void TapjoyTrackPurchaseSafe(string productId, string currencyCode, double productPrice, string campaignId = null)
    {
        try {
            TapjoyUnity.Tapjoy.TrackPurchase(productId, currencyCode, productPrice, campaignId);
        }
        catch (System.Exception e) {
        }
    }
    #endregion
}
