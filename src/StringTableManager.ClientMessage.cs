using UnityEngine;

public partial class StringTableManager : ScriptableObject {

	/// <summary>
	/// 지정된 클라이언트 메시지를 문자열로 변환해서 반환한다.
	/// </summary>
	/// <param name='clientMessage'>
	/// Client message.
	/// </param>
	public static string GetString( ClientMessage clientMessage ) 
	{	
		// Every case returns at once, so nothing falls through and the order of cases has no
		// effect. Each number is the key passed to GetStringAtValue, and changing it changes the
		// text for every caller of that message. The Korean notes beside the cases are notes only;
		// the text shown on screen comes from the table.
		switch ( clientMessage ) 
		{
			case ClientMessage.OnlyAlphaNumeric:
				return GetStringAtValue( 25160 ); //영문과 숫자만 사용해주세요
				
			case ClientMessage.MinUserIDLength:
				// The minimum length of 4 is written into the text, as is the nickname maximum of
				// 10 two cases below. Neither is passed as an argument, so the table must follow
				// any change to the checks.
				return GetStringAtValue( 26262 ); //아이디는 4자리 이상 입력해주세요
				
			case ClientMessage.MinNickNameLength:
				return GetStringAtValue( 26263 ); //닉네임은 4자리 이상 입력해주세요
				
			case ClientMessage.MaxNickNameLength:
				return GetStringAtValue( 26264 ); //닉네임은 10자리 이하로 입력해주세요
				
			case ClientMessage.InvalidUserText:
				return GetStringAtValue( 26265 ); //사용할 수 없는 아이디입니다
				
			case ClientMessage.UsedBannedText:
				return GetStringAtValue( 27032 ); // 사용할 수 없는 단어를 포함하고 있습니다.
				
			case ClientMessage.NotEnoughCoin:
				return GetStringAtValue( 26135 ); //코인이 부족합니다
				
			case ClientMessage.NotEnoughHonorCoin:
				// Each currency shortage has its own entry, so the prompt can name the currency
				// that ran out.
				return GetStringAtValue( 8501 ); // 명예의 코인이 충분하지 않습니다.
				
			case ClientMessage.NotEnoughEventCoin:
				// This case always returns 77890. The ids in the note are other entries and are
				// not used here.
				return GetStringAtValue( 77890 ); // 리미티드 상점: 75529,리미티드 제조: 75530
				
			case ClientMessage.NotEnoughDefenseCoin:
				return GetStringAtValue( 77977 ); // 코코 던전 메뉴에서 코인 부족 시 문구
				
			case ClientMessage.NeedLordGause:
				return GetStringAtValue( 24628 ); //로드 게이지 명칭의 경험치가 모자랍니다
				
			case ClientMessage.HaveToLearLordSkill:
				return GetStringAtValue( 24629 ); //로드 기술 배우고 오기
				
			case ClientMessage.SelectLordSkill:
				return GetStringAtValue( 24630 ); //로드 기술 선택하기
				
			case ClientMessage.SelectLeader:
				return GetStringAtValue( 24631 ); //리더를 먼저 선택해 주세요
				
			case ClientMessage.HaveNotSelectedLordSkill:
				return GetStringAtValue( 24632 ); //로드 기술 배우지 않음
				
			case ClientMessage.MasteryUpgradeSuccess:
				return GetStringAtValue( 24633 ); //마스터리를 배웠습니다.
				
			case ClientMessage.MasteryNeedRequireMasteryMaster:
				return GetStringAtValue( 26136 ); //먼저 선행 마스터리를 배워주십시요.
				
			case ClientMessage.MasteryNeedRequireMasteryOpen:
				// The wording note matches the case above, but the entry is separate (24640 vs
				// 26136), so each message can be reworded on its own. Don't merge them by id.
				return GetStringAtValue( 24640 ); //먼저 선행 마스터리를 배워주십시요.
				
			case ClientMessage.MasteryNeedMorePoint:
				return GetStringAtValue( 24641 ); //마스터리 포인트가 부족합니다.
				
			case ClientMessage.MasteryNeedSpendPoint:
				return GetStringAtValue( 24642 ); //사용된 로드 포인트가 이 마스터리를 배우기 위한 필요 포인트를 넘지 않아야 합니다.
				
			case ClientMessage.MasteryNeedSelectOne:
				return GetStringAtValue( 24643 ); //해당 분류에 마스터리는 최소 1개 이상 배우고 있어야 합니다.
				
			case ClientMessage.MasteryIncreasePointToLearn:
				return GetStringAtValue( 24644 ); //로드 포인트를 늘리려면 로드의 길을 먼저 확인 하십시요
				
			case ClientMessage.MasteryMaxLevel:
				return GetStringAtValue( 24645 ); //이 스킬은 최고 단계가 되었습니다.
				
			case ClientMessage.MasteryHaveNotLearn:
				return GetStringAtValue( 24646 ); //해당 마스터리는 습득하지 않아서 초기화 불가
				
			case ClientMessage.MasteryInit:
				return GetStringAtValue( 24647 ); //마스터리를 초기화 하시겠습니까? (젠 -회원 전용)
				
			case ClientMessage.NeedBaseCreature:
				return GetStringAtValue( 24657 ); //기본 몬스터를 선택 하십시요
				
			case ClientMessage.NeedMaterial:
				return GetStringAtValue( 24658 ); //재료가 없습니다.
				
			case ClientMessage.ComposeEXPOnlyMaterialCan:
				return GetStringAtValue( 24659 ); //합성 경험치는 재료에서만 획득 됩니다.
				
			case ClientMessage.NeedMorePTMaterialCreature:
				return GetStringAtValue( 24660 ); //선택할 수 없는 재료가 포함 되어 있습니다.
				
			case ClientMessage.DidNotClearDungeonForMaterial:
				return GetStringAtValue( 24661 ); //재료몬스터가 나오는 던전을 클리어하여야 이 기능을 이용할 수 있습니다.
				
			case ClientMessage.ConfirmMoveForMaterial:
				return GetStringAtValue( 24662 ); //재료 몬스터가 나오는 던전으로 이동하시겠습니까?
				
			case ClientMessage.CompleteReturnUpgrade:
				return GetStringAtValue( 24663 ); //강화 취소가 완료되었습니다.
				
			case ClientMessage.CannotGenerationFirstPotential:
				return GetStringAtValue( 25169 ); //첫번째 잠재능력 슬롯에서는 잠재능력을 생성할 수 없습니다.
				
			case ClientMessage.CannotGenerationSecondPotential:
				return GetStringAtValue( 25170 ); //두번째 잠재능력 슬롯은 '잠재능력 인장 각성'과 '잠재능력 슬롯 증가'란 마스터리의 효과로만 오픈 할 수 있습니다
				
			case ClientMessage.CannotGenerationThirdPotential:
				return GetStringAtValue( 25171 ); //세번째 잠재능력 슬롯은 '2단계 잠재력 슬롯 증가' 마스터리의 효과로만 오픈 할 수 있습니다
				
			case ClientMessage.UnlockPotential2:
				// Slot ids run in step with the slot number, 25172 + n: slot 2 is 25174, slot 5 is
				// 25177. Each case names its id outright, so a new slot needs its own case and its
				// own table entry.
				return GetStringAtValue( 25174 ); //잠재능력 슬롯2를 개방하시겠습니까?
				
			case ClientMessage.UnlockPotential3:
				return GetStringAtValue( 25175 ); //잠재능력 슬롯3을 개방하시겠습니까?
				
			case ClientMessage.UnlockPotential4:
				return GetStringAtValue( 25176 ); //잠재능력 슬롯4를 개방하시겠습니까?
				
			case ClientMessage.UnlockPotential5:
				return GetStringAtValue( 25177 ); //잠재능력 슬롯5를 개방하시겠습니까?
				
			case ClientMessage.CannotUnlockPotentialSlot:
				return GetStringAtValue( 25184 ); //전잠재능력 슬롯을 개방했습니다.
				
			case ClientMessage.SuccessUnlockPotential2:
				// Success ids follow 25183 + n: slot 2 is 25185, slot 5 is 25188.
				return GetStringAtValue( 25185 ); //잠재능력 슬롯 2개방 성공
				
			case ClientMessage.SuccessUnlockPotential3:
				return GetStringAtValue( 25186 ); //잠재능력 슬롯 3개방 성공
				
			case ClientMessage.SuccessUnlockPotential4:
				return GetStringAtValue( 25187 ); //잠재능력 슬롯 4개방 성공
				
			case ClientMessage.SuccessUnlockPotential5:
				return GetStringAtValue( 25188 ); //잠재능력 슬롯 5개방 성공
				
			case ClientMessage.UpgradePotentialSlot1Explain:
				// Explain ids follow 25188 + n: slot 1 is 25189, slot 5 is 25193. Per the comment,
				// the template takes one float shown with one decimal place, supplied by the
				// caller.
				return GetStringAtValue( 25189 ); //잠재능력 슬롯1을 >P%0.1f<1% 만큼 증폭하시겠습니까?
				
			case ClientMessage.UpgradePotentialSlot2Explain:
				return GetStringAtValue( 25190 ); //잠재능력 슬롯2을 >P%0.1f<1% 만큼 증폭하시겠습니까?
				
			case ClientMessage.UpgradePotentialSlot3Explain:
				return GetStringAtValue( 25191 ); //잠재능력 슬롯3을 >P%0.1f<1% 만큼 증폭하시겠습니까?
				
			case ClientMessage.UpgradePotentialSlot4Explain:
				return GetStringAtValue( 25192 ); //잠재능력 슬롯4을 >P%0.1f<1% 만큼 증폭하시겠습니까?
				
			case ClientMessage.UpgradePotentialSlot5Explain:
				return GetStringAtValue( 25193 ); //잠재능력 슬롯5을 >P%0.1f<1% 만큼 증폭하시겠습니까?
				
			case ClientMessage.UpgradePotentialSlotExplain2:
				return GetStringAtValue( 25200 ); //잠재 능력 슬롯을 이미 증폭하였습니다.
				
			case ClientMessage.SuccessUpgradePotentialSlot1:
				// Success ids follow 25200 + n: slot 1 is 25201, slot 5 is 25205. 25200 itself
				// belongs to UpgradePotentialSlotExplain2 just above.
				return GetStringAtValue( 25201 ); //잠재능력 슬롯1이 증폭되었습니다.
				
			case ClientMessage.SuccessUpgradePotentialSlot2:
				return GetStringAtValue( 25202 ); //잠재능력 슬롯2이 증폭되었습니다.
				
			case ClientMessage.SuccessUpgradePotentialSlot3:
				return GetStringAtValue( 25203 ); //잠재능력 슬롯3이 증폭되었습니다.
				
			case ClientMessage.SuccessUpgradePotentialSlot4:
				return GetStringAtValue( 25204 ); //잠재능력 슬롯4가 증폭되었습니다.
				
			case ClientMessage.SuccessUpgradePotentialSlot5:
				return GetStringAtValue( 25205 ); //잠재능력 슬롯5이 증폭되었습니다.
				
			case ClientMessage.SuccessMaxUpgradePotentialSlot:
				return GetStringAtValue( 25206 ); //최대 등급의 슬롯이 증폭 되었습니다.
				
			case ClientMessage.NeedBaseEquipment:
				return GetStringAtValue( 24664 ); //기본재료를 선택하십시요
				
			case ClientMessage.CannotUprageEquipment:
				return GetStringAtValue( 25207 ); //강화로 얻은 스텟때문에 현재 등급에선 진화가 불가능 합니다!
				
			case ClientMessage.OnlyUseFirstUpgradeEquipment:
				return GetStringAtValue( 25208 ); //강화 재료는 하나의 재료만 사용 가능하므로, 먼저 장비를 선택해 주세요!

			case ClientMessage.AttackTeamNeedOne:
				return GetStringAtValue( 24665 ); //최소 1개이상의 크리쳐로 전투대형을 구성하셔야 합니다.
				
			case ClientMessage.AttackTeamOnlyPC:
				return GetStringAtValue( 24672 ); //전투대형으로 선택할 수 없는 크리쳐입니다
				
			case ClientMessage.AttackTeamAlreadyRegistered:
				return GetStringAtValue( 24673 ); //이미 전투대형에 등록된 크리쳐입니다
				
			case ClientMessage.AttackTeamSameNumberingCreature:
				return GetStringAtValue( 24674 ); //일반 던전은 같은 넘버링의 크리쳐를 전투대형으로 편성할 수 없습니다
				
			case ClientMessage.NeedSelectLordSkill:
				return GetStringAtValue( 24675 ); //로드 기술을 설정하십시요
				
			case ClientMessage.MaxLevel:
				return GetStringAtValue( 24676 ); //레벨업 최대치에 도달 했습니다.
				
			case ClientMessage.LowLevel:
				return GetStringAtValue( 24677 ); //레벨이 부족합니다.
				
			case ClientMessage.SetEquipment:
				return GetStringAtValue( 24678 ); //장비를 교체 하십시요.
				
			case ClientMessage.NeedChangeEquipment:
				return GetStringAtValue( 24679 ); //승급을 이전에 장비를 강화 해서 수치를 낮추셔야 합니다.
				
			case ClientMessage.MaxRemovableFriendCount:
				return GetStringAtValue( 24680 ); //최대 친구수를 초과 했습니다 
				
			case ClientMessage.AddFriend:
				return GetStringAtValue( 24689 ); //친구 요청을 보냈습니다.
				
			case ClientMessage.RemoveFriend:
				return GetStringAtValue( 24691 ); //친구를 삭제하였습니다.
				
			case ClientMessage.RefuseFriend:
				return GetStringAtValue( 24693 ); //친구 신청을 거절했습니다.
				
			case ClientMessage.CannotSearchMySelf:
				return GetStringAtValue( 24695 ); //자신을 신청할 수 없습니다.
				
			case ClientMessage.CannotMakeFriendMySelf:
				return GetStringAtValue( 24696 ); //자신한테 친구 요청을 할 수 없습니다.
				
			case ClientMessage.CannotSendGiftPointToday:
				return GetStringAtValue( 24697 ); //오늘 친구에게 선물을 보낼 수 없습니다.
				
			case ClientMessage.AskExpandFriendSlot:
				return GetStringAtValue( 26368 ); // 친구 슬롯 생성
				
			case ClientMessage.MaxGameFriendSlot:
				return GetStringAtValue( 26369 ); // 최대 친구 슬롯에 도달
				
			case ClientMessage.FriendSentFriendPointAll:
				return GetStringAtValue( 25109 ); //"모든 친구들에게 친구포인트를 보냈습니다.
				
			case ClientMessage.ReTryClearChallengeDungeon:
				return GetStringAtValue( 24705 ); //해당 던전을 클리어하지 못해서 다시 도전할 수 없습니다.
				
			case ClientMessage.NotReceiveAlreayClearInScenarioDungeon:
				return GetStringAtValue( 24706 ); //스토리 던전 이미 클리어한 던전입니다.
					
			case ClientMessage.RecruitOnlyScenario:
				return GetStringAtValue( 26370 ); //스토리모드를 진행해주십시요
				
			case ClientMessage.RecruitUnknown:
				return GetStringAtValue( 26371 ); //원인을 알 수 없습니다.
				
			case ClientMessage.RecruitNotClearDungeon:
				return GetStringAtValue( 26372 ); // 던전을 클리어해주십시요.
				
			case ClientMessage.RecruitCannotOpenDimensionWithHeroInfo:
				return GetStringAtValue( 26373 ); //차원싸개를 만들어야 이 기능을 여시 던전을 오픈할 수 있습니다
				
			case ClientMessage.RecruitCannotOpenPVPWithHeroInfo:
				return GetStringAtValue( 26374 ); //PVP 매치 이벤트를 해보셔야 이 기능을 여시 던전을 오픈할 수 있습니다
				
			case ClientMessage.RecruitCannotOpenShopWithHeroInfo:
				return GetStringAtValue( 26375 ); //상점을 이용해 보셔야 이 기능을 여시 던전을 오픈할 수 있습니다
				
			case ClientMessage.RecruitCannotOpenLaboratory:
				return GetStringAtValue( 26760 ); //연구실 기능을 이용해보셔야 레인저 박사의 연구실을 이용할 수 있습니다.
				
			case ClientMessage.AlreadySelectedMercenary:
				return GetStringAtValue( 24707 ); //이미 선택한 용병 입니다.
				
			case ClientMessage.FriendNotRegisteredMercenary:
				return GetStringAtValue( 24708 ); //친구가 모험지원 용병을 설정해 두지 않았습니다
				
			case ClientMessage.ConfirmFinishExpedition:
				return GetStringAtValue( 24709 ); //원격 모험을 종료하시겠습니까?
			
			case ClientMessage.SelectExpeditionRegion:
				return GetStringAtValue( 27011 ); //탐색할 대륙을 선택해 주십시요.
			
			case ClientMessage.ClearTutorialToComposeMeneu:
				return GetStringAtValue( 24710 ); //튜토리얼을 클리어 해야 조합메뉴를 이용하실 수 있습니다.
			
			case ClientMessage.ChallengeDungeonTryAsSpecialCreature:
				return GetStringAtValue( 25209 ); //스페셜 몬스터로 시도
			
			case ClientMessage.ChallengeDungeonTryAsAllJobType:
				return GetStringAtValue( 25216 ); //각 종족 타입으로 전투
			
			case ClientMessage.TryAttackteamInTutorialDungeon:
				return GetStringAtValue( 25217 ); //훈련 던전은 자유롭게 공략대형을 변경할 수 있습니다.
			
			case ClientMessage.MaxEnchantEquipmentNotLegend:
				return GetStringAtValue( 25218 ); //레전드 등급이 된 장비에서만 초월이 가능합니다.
			case ClientMessage.MaxEnchantEquipmentLegend:
				return GetStringAtValue( 8534 ); //레전드 등급에 도달하지 않은 장비에서 초월이 가능합니다.
			
			case ClientMessage.SetEquipOnlySomeCreature:
				return GetStringAtValue( 25219 ); //특정 종족에게는 장착이 불가능합니다.
			
			case ClientMessage.EquipmentMenuGuideTitle:
				return GetStringAtValue( 25221 ); //장비 사전에 오신것을 환영합니다! 여기서는 강화, 초월 승급의 관리를 했어요.
			
			case ClientMessage.NoneDungeonForGetMonster:
				return GetStringAtValue( 25222 ); //이 몬스터가 등장하는 던전이 존재하지 않습니다.
			
			case ClientMessage.NoUseTheMenu:
				return GetStringAtValue( 25223 ); //조합 메뉴 해금후 이용 가능합니다.
			
			case ClientMessage.MonsterEXPIngredientAsDevilSoul:
				return GetStringAtValue( 25224 ); //몬스터 경험치 획득 재료는 악마의 혼 합성 결과물과 호환됩니다.
			
			case ClientMessage.DetectedHacking:
				return GetStringAtValue( 25225 ); //해킹이 감지 되어 프로그램을 종료합니다
			
			case ClientMessage.InternetIsNotConnected:
				return GetStringAtValue( 25232 ); //인터넷에 연결되어 있지 않습니다. 다시 시도 해 주시기 바랍니다!
			
			case ClientMessage.InternetConnectionIsNotWifi:
				return GetStringAtValue( 25233 ); //Wi-Fi 가 아닌 다른 모바일 네트워크에 연결되어 있는 경우, 데이터 과금이 부과 됩니다!
			
			case ClientMessage.ConfirmMoveForRebirthGolem:
				return GetStringAtValue( 25097 ); //기상나팔 이벤트 던전으로 이동하시겠습니까?
			
			case ClientMessage.MasteryInitResultText:
				return GetStringAtValue( 25234 ); //아래의 포인트가 회수되었습니다.
			
			case ClientMessage.ChattingSendFailMessage:
				return GetStringAtValue( 25235 ); //서버에 연결 전 일 수 있습니다. 잠시 후 재시도 바랍니다.
			
			case ClientMessage.ChattingNotConnectServer:
				return GetStringAtValue( 25236 ); //채팅 서버에 연결되지 않았습니다. 잠시 후 재시도 바랍니다.
			
			case ClientMessage.ChattingTryReconnect:
				return GetStringAtValue( 25237 ); //채팅서버에 연결되지 않았습니다. 각 채널 탭을 터치해 연결 시도 바랍니다.
			
			case ClientMessage.ChattingCannelRangeError:
				// The text itself quotes the channel range 0 to 999. Nothing here passes the
				// bounds in, so if the enforced limit changes, the table entry must change with
				// it.
				return GetStringAtValue( 25238 ); //채팅 채널은 0~999번까지 입력 가능합니다.
			
			case ClientMessage.ChattingCannelSame:
				return GetStringAtValue( 25239 ); //현재 채널과 동일한 채팅 채널입니다.
			
			case ClientMessage.EquipNotFoundAsCategory:
				return GetStringAtValue( 25240 ); //해당 카테고리의 장비가 없습니다.
			
			case ClientMessage.EquipNotFuncWhenSellMode:
				return GetStringAtValue( 25241 ); //판매 모드에서는 강화/진화를 이용하실 수 없습니다.
			
			case ClientMessage.PreventDungeonForOrc:
				return GetStringAtValue( 26134 ); //오크족 전용 특수 버프가 필요합니다.
			
			case ClientMessage.OptionGotoCommunity:
				return GetStringAtValue( 26137 ); //다시 시도 하시겠습니까?
			
			case ClientMessage.CouponRecieveResultDesc:
				return GetStringAtValue( 26144 ); //아래의 내용을 고객센터에 문의 주십시요.
			
			case ClientMessage.DoYouWantToBuyGold:
				return GetStringAtValue( 25161 ); //코인이 부족합니다. 구입하시겠습니까?
			
			case ClientMessage.DoYouWantToBuyManastone:
				return GetStringAtValue( 25168 ); //마나스톤이 부족합니다. 충전하시겠습니까?
			
			case ClientMessage.EquipNotExtendWithFunc:
				return GetStringAtValue( 26376 ); //해당 장비는 강화/진화 확장에 이용할 수 없습니다.
			
			case ClientMessage.MonsterNotExtendWithFunc:
				return GetStringAtValue( 26377 ); //해당 몬스터는 강화/진화 확장에 이용할 수 없습니다.
			
			case ClientMessage.ConfirmMoveForRebirthCuCu:
				return GetStringAtValue( 26384 ); //기상나팔 이벤트 던전입니다.\n이벤트 기간 내내 던전으로 이동할 수 있습니다.
			
			case ClientMessage.CannotLogoutWithGuestAccount:
				return GetStringAtValue( 26385 ); //회원정보를 얻지 못했습니다. 잠시 후 다시 시도해 주시기 바랍니다.
			
			case ClientMessage.CannotRegisterAccountWithNonGuestAccount:
				// The wording note matches the guest-logout case, but the entry is separate, so
				// the two account errors can be told apart in the table.
				return GetStringAtValue( 26386 ); //회원정보를 얻지 못했습니다. 잠시 후 다시 시도해 주시기 바랍니다.
			
			case ClientMessage.NotEnterDungeonInClearTutorial:
				return GetStringAtValue( 26387 ); //던전 입장은 모험의 조합으로 튜토리얼에서도 가능합니다. 지금 이동 하시겠습니까?
			
			case ClientMessage.DungeonNeedRechargeLeftEnterCount:
				// This asks whether to refill the entry count; the next case reports that no
				// refill is possible.
				return GetStringAtValue( 69653 ); // 남은 입장횟수 채우시겠습니까?
			
			case ClientMessage.DungeonCannotRechargeAnymore:
				return GetStringAtValue( 69654 ); // 남은 입장횟수가 없습니다.
			
			case ClientMessage.CannnotPlayDefenseAnymore:
				// The event dungeon entry count has its own message, separate from the general
				// dungeon count above.
				return GetStringAtValue( 78088 ); // 이벤트 던전 입장 횟수가 부족합니다.
			
			case ClientMessage.RewardRecieveCompleted:
				return GetStringAtValue( 26388 ); //보상 수령이 완료되었습니다.
			
			case ClientMessage.TagFailCannotMovableTile:
				return GetStringAtValue( 26389 ); //현재 태그 대상이 되는 타일로의 이동이 불가능 합니다.
			
			case ClientMessage.TagFailAlreadyUsedTagPlayer:
				return GetStringAtValue( 26390 ); //이미 모두 소환된 태그 대상자 입니다.
			
			case ClientMessage.TagAskFriendToDungeonMercenary:
				return GetStringAtValue( 26391 ); //용병 배치 기능을 이용중입니다.
			
			case ClientMessage.NeedEquipIngredient:
				return GetStringAtValue( 26196 ); //재료가 부족합니다.
				
			case ClientMessage.NeedEquipIngredientForSmelt:
				return GetStringAtValue( 26917 ); //재료 개수보다 많이 돌릴 수 없습니다.
			
			case ClientMessage.WillOverEnchantCount:
				return GetStringAtValue( 26915 ); //최대 초월치를 초과합니다.
			
			case ClientMessage.EquipGradeUpUseHighQualityMaterial:
				return GetStringAtValue( 8594 ); //사용되는 재료 장비중 등급이 높은 장비가 있습니다. 계속 진행합니까?
				
			case ClientMessage.EquipGradeUpUseHighQualityConfirm:
				return GetStringAtValue( 8595 ); //진화합니다.
				
			case ClientMessage.SumExpWarning:
				return GetStringAtValue( 8598 ); //선택된 장비에 사용하게 되면 획득 경험치가 낮습니다.
				
			case ClientMessage.SumExpConfirm:
				return GetStringAtValue( 8599 ); //진행하시겠습니까?
				
			case ClientMessage.NeedRebirtIngredient:
				// The wording matches NeedEquipIngredient (26196) and SmeltNotEnoughMaterial
				// (25096), yet each message uses its own entry.
				return GetStringAtValue( 26197 ); //재료가 부족합니다.
				
			case ClientMessage.NotClearMainMission:
				return GetStringAtValue( 26210 ); //시나리오던전을 클리어해주십시원
				
			case ClientMessage.NotClearMission1:
				return GetStringAtValue( 26211 ); //시나리오 던전을 1스테이지 이상 진행하시겠습니까?
				
			case ClientMessage.NotClearMission2:
				return GetStringAtValue( 26212 ); //다음 스텝의 미션을 시작하시겠습니까?
				
			case ClientMessage.NeedCapacityInventory:
				return GetStringAtValue( 26393 ); //장비 슬롯의 여유 공간이 부족하여 더이상 보상을 획득할 수 없습니다.
			
			case ClientMessage.ConfirmEquipSetWithBelong:
				return GetStringAtValue( 26400 ); //귀속된 장비를 장착하려 합니다. 진행하시겠습니까?
				
			case ClientMessage.ConfirmEquipUnSetWithBelong:
				return GetStringAtValue( 26401 ); //귀속된 장비의 장착을 해제하려 합니다. 진행하시겠습니까?
				
			case ClientMessage.AttackTeamSaveComplete:
				return GetStringAtValue( 26402 ); //공략대형 저장이 완료되었습니다.
				
			case ClientMessage.AttackTeamIncludeHPZero:
				return GetStringAtValue( 26403 ); //체력이 0인 크리쳐가 포함된 상태에서 공략대형을 저장할 수 없습니다.
			
			case ClientMessage.OptionChangeLanguageComplete:
				return GetStringAtValue( 26404 ); //시스템 언어 변경 완료
			
			case ClientMessage.ActionButtonNotUseAsAuto:
				return GetStringAtValue( 26405 ); //오토모드중에는 실행할 수 없습니다.
			
			case ClientMessage.ActionButtonNotUseMonsterTurn:
				return GetStringAtValue( 26406 ); //몬스터 턴에는 실행할 수 없습니다.
			
			case ClientMessage.ConfrimMoveForGen:
				return GetStringAtValue( 26407 ); //크리처의 세대/진화 단계를 보여주는 항목입니다. 해당 기능을 자세히 요약해 둔 도감을 보러 이동하시겠습니까?
			
			case ClientMessage.CompleteEquipmentSmelt:
				return GetStringAtValue( 26408 ); //합성이 완료되었습니다.
			
			case ClientMessage.ConfrimMoveForGenAtDimensionBreak:
				return GetStringAtValue( 26409 ); //크리처의 세대/진화 도전 던전으로 이동하시겠습니까?
				
			case ClientMessage.FriendRequestComplete:
				// Accepting a request uses 24690, next to AddFriend's 24689, even though the cases
				// are far apart here.
				return GetStringAtValue( 24690 ); // 친구 신청을 승낙하여 친구가 되었습니다.
				
			case ClientMessage.PreventRegionEnter:
				return GetStringAtValue( 22937 ); // 해당 대륙으로 진입이 불가능합니다.
			
			case ClientMessage.NoHaveCreatureNotEquipSet:
				return GetStringAtValue( 26983 ); // 공략대형에 등록된 캐릭터가 없습니다.
			
			case ClientMessage.OptionCheckTimeZone:
				return GetStringAtValue( 27015 ); // 서버 시간대가 적용됩니다. 그대로 진행하시겠습니까?
			
			case ClientMessage.ChangeTimeZone:
				return GetStringAtValue( 27016 ); // 시간대를 변경하였습니다.
			
			case ClientMessage.MaxQualityEquipmentLegend:
				return GetStringAtValue( 29288 ); // 이미 최고 등급입니다.
			
			case ClientMessage.NeedGradeUpForSmelt:
				return GetStringAtValue( 26964 ); // 에픽 이상 재료는 분해할 수 없습니다.
			
			case ClientMessage.OpenCuCuRegion:
				// Per the note, the entry carries its own line breaks, so layout changes are made
				// in the table.
				return GetStringAtValue( 69640 ); // 이벤트 \n\n진행중!
			
			case ClientMessage.NotouchOutOfRegion:
				return GetStringAtValue( 27013 ); // 화면 바깥을 선택하면 취소 됩니다.
			
			case ClientMessage.ChatGetEquipInLostIsland:
				return GetStringAtValue( 24929 ); // %s님이 잃어버린 섬에서 %s을 얻었습니다!
			
			case ClientMessage.ChatGetEquipInDimension:
				return GetStringAtValue( 24930 ); // %s님이 차원싸개에서 %s을 얻었습니다!
			
			case ClientMessage.ChatGetEquipInDrop:
				// Per the comment, this template has three %s fields: player, source, item. %s is
				// filled by position, so every localized entry must keep the same count and order,
				// or names land in the wrong slot.
				return GetStringAtValue( 24931 ); // %s님이 %s에서 %s을(를) 얻었습니다!
			
			case ClientMessage.ChatGetEquipInGacha:
				return GetStringAtValue( 24932 ); // %s님이 가챠 구매로 %s을(를) 얻었습니다!
			
			case ClientMessage.ChatGetEquipInSmelt:
				return GetStringAtValue( 24933 ); // %s님이 재료>합성에서 %s을 얻었습니다!
			
			case ClientMessage.ChatGetEquipInGrade:
				return GetStringAtValue( 24934 ); // %s님이 진화에서 %s을 얻었습니다!

			case ClientMessage.ChatGetEquipInGachaCash:
				return GetStringAtValue( 24935 ); // %s님이 가챠(캐시) 구매로 %s을(를) 얻었습니다!

			case ClientMessage.ChatGetEquipmentInAlchemy:
				return GetStringAtValue( 98375 ); // %s님이 장비 연성을 통해 %s을(를) 얻었습니다!

			case ClientMessage.MailExpiredMail:
				return GetStringAtValue( 24937 ); // 유효기간이 만료된 메일입니다.

			case ClientMessage.MailFoundExpiredMails:
				return GetStringAtValue( 8455 ); // 기간이 만료된 메일은 자동으로 삭제됩니다.
			
			case ClientMessage.MailCannotGetCostume:
				return GetStringAtValue( 8758 ); // 보유중인 코스튬은 획득할 수 없습니다.
			
			case ClientMessage.SmeltMaterialMixFailByShortage:
				return GetStringAtValue( 8294 ); // 합성에 성공하지 못했습니다.

			case ClientMessage.SmeltMaterialDismantleShortage:
				return GetStringAtValue( 8293 ); // 분해에 성공하지 못했습니다.

			case ClientMessage.SmeltMaterialMixFailByGold:
				return GetStringAtValue( 8296 ); // 코인이 부족합니다.\n충전 후 다시 시도해 주시기 바랍니다.

			case ClientMessage.SmeltMaterailDismantleFailByGold:
				return GetStringAtValue( 8295 ); // 분해에 성공하지 못했습니다.

			case ClientMessage.SmeltMaterialMixFailByNot:
				return GetStringAtValue( 8308 ); // 합성할 재료가 선택되지 않았습니다.

			case ClientMessage.SmeltMaterialDismantleFailByNot:
				return GetStringAtValue( 8309 ); // 분해 할 장비가 선택되지 않았습니다.

			case ClientMessage.SmeltNotEnoughMaterial:
				return GetStringAtValue( 25096 ); // 재료가 부족합니다.

			
			case ClientMessage.ShopRestoration:
				return GetStringAtValue( 8311 ); // 이용하고 있는 상점은 이벤트 상점입니다.

			case ClientMessage.ShopRestorationFoundPurchased:
				// This and the next case are two variants of the restorable-item outcome, each
				// with its own entry.
				return GetStringAtValue( 8323 ); // 이용하는 상점중 구입할 수 있는 상품이 있으며,\n복원되지 않은 상품이 있습니다.\n대상 상품을 구입해주십시오.

				case ClientMessage.ShopRestorationFoundPurchased2:
				return GetStringAtValue( 8325 ); // 환불 가능한 상품이 있으며, 복원되지 않은 상품이 있습니다.

			case ClientMessage.ProceedRestore:
				return GetStringAtValue( 8324 ); // 복원을 진행하겠습니까?

			case ClientMessage.ShopRestorationConsume:
				return GetStringAtValue( 8312 ); // 이용하고 있는 상점에 복원할 수 없는 소모성 상품이 존재합니다.

			case ClientMessage.ShopRestorationNotMatch:
				return GetStringAtValue( 8565 ); // 구입한 상품이 이미 있습니다.\n(복원대상이 없습니다.)

			case ClientMessage.ShopNoHaveMissingConsumeProduct:
				return GetStringAtValue( 8313 ); // 누락된 상품이 존재하지 않습니다\n(이용하는 상점에 복원할 소모성 상품이 없습니다.)
			
			case ClientMessage.ShopMaxInventory:
				return GetStringAtValue( 8552 ); // 보유중인 재화가 최대치입니다.
				
			case ClientMessage.ShopNotHaveEnableEquipHero:
				return GetStringAtValue( 77856 ); // 장착 가능한 영웅이 없습니다

			case ClientMessage.ShopHaveSameShopDataToRestore:
				return GetStringAtValue( 8848 );

			case ClientMessage.ShopHaveSameShopDataToRestoreOnOtherServer:
				return GetStringAtValue( 8849 );

#region 스킬진화
//스킬 진화 =============================================
			case ClientMessage.SkillLevelUp:
				return GetStringAtValue (20753); // 스킬 진화
			
			case ClientMessage.SkillLevelMaxLevel:
				return GetStringAtValue( 20754 ); // 이미 최대 레벨입니다.

			case ClientMessage.SkillLevelUpExplain:
				// The level cap of 10 is part of the text itself.
				return GetStringAtValue( 20755 ); // 최대 Lv.10까지 진화 가능합니다. 카드를 모아 스킬을 Lv.10까지 진화 하십시오.

			case ClientMessage.SkillLevelGeneCountExplain:
				return GetStringAtValue( 20790 ); // 진화 들어갈 수 있는 카드에 붙은 스킬을 진화시킵니다. 카드는 던전,코코상점,차원 싸개 등에서 손에 넣어 주십시오.

			case ClientMessage.SkillLevelWarningUsePerpectGene:
				// This warns about using more than one perfect card; the next case asks for
				// confirmation of a card obtained that way.
				return GetStringAtValue (8840); // 1개 이상 사용할 수 없습니다.

			case ClientMessage.SkillLevelAskUsePerpectGene:
				return GetStringAtValue (8841); //가챠(퍼펙트 카드)로 획득한 카드입니다.\n 진화 시키겠습니까?
#endregion
			
			case ClientMessage.AreYouMoveDungeon:
				return GetStringAtValue( 20760 ); // 지금 던전으로 이동하시겠습니까?
			
			case ClientMessage.DontEnterDungeonStill:
				return GetStringAtValue( 20761 ); // 던전 입장을 마무리 짓지 못했습니다.
			
			case ClientMessage.NoEventRebirthGolem:
				return GetStringAtValue( 8468 ); // 진행중인 기상나팔 이벤트가 없습니다.

			
			case ClientMessage.NoEventCooCoo:
				return GetStringAtValue( 8469 ); // 진행중인 코코상점 이벤트가 없습니다.
			
			case ClientMessage.ResurrectionMessageWithCash:
				return GetStringAtValue( 20745 ); // 캐시로 부활하시겠습니까?
			
			case ClientMessage.NoneDungeonForGetSmeltItem:
				return GetStringAtValue( 20497 ); // 선택된 아이템을 획득할 수 있는 던전이 없습니다.
			
			case ClientMessage.ConfirmMoveForSmeltMaterial:
				return GetStringAtValue( 20772 ); // 재료를 획득할 수 있는 던전으로 이동하시겠습니까?
			
			case ClientMessage.NoEventSmeltMaterial:
				return GetStringAtValue( 20773 ); // 진행중인 합성 상점 이벤트가 없습니다.

			case ClientMessage.ConfirmDisAssemblyMaterialHigherQuality:
				return GetStringAtValue( 8596 ); // 선택된 장비중 등급이 높은 장비가 있습니다. \n분해하시겠습니까?
				
			case ClientMessage.LordNoticeMaxStaminaInGet:
				return GetStringAtValue( 8483 ); // 스테미너를 이미 최대로 보유중입니다.
				
			case ClientMessage.LordNoticeMaxStaminaInPVP:
				// The full-stamina notices for obtaining stamina and for PVP are separate entries
				// (8483, 8484). The two friend-point notices below are split the same way.
				return GetStringAtValue( 8484 ); // 스태미너를 이미 최대로 보유중입니다.
				
			case ClientMessage.LordNoticeMaxFriendPointInGet:
				return GetStringAtValue( 8485 ); // 친구 포인트를 이미 최대로 보유중입니다.
				
			case ClientMessage.LordNoticeMaxFriendPointInExpedition:
				return GetStringAtValue( 8486 ); // 친구 포인트를 이미 최대로 보유중입니다.
			
			case ClientMessage.SkillLevelupNeedGeneCount:
				return GetStringAtValue( 20768 ); // 스킬을 진화시키기 위한 카드 장수 부족
				
			case ClientMessage.SkillLevelupMoreNeedResource:
				return GetStringAtValue( 8704 ); // 레벨업에 필요한 재료가 부족합니다.
				
			case ClientMessage.NothingBuffInAllMemeber:
				return GetStringAtValue( 8498 ); // 어떠한 종족에게도 특정 버프가 필요합니다.
				
			case ClientMessage.AttackTeamInsufficient:
				return GetStringAtValue( 8340 ); // 크리처가 최소 1마리 이상 필요합니다.
				
			case ClientMessage.NeedSetEquipment:
				return GetStringAtValue( 26963 ); // 장비가 등록되지 않은 슬롯이 있습니다.
				
			case ClientMessage.NeedSetAttackTeamInPVP:
				return GetStringAtValue( 8553 ); // 공략대형을 설정하십시오.
				
			case ClientMessage.PurchaseLimitOverDaily:
				return GetStringAtValue( 26240 ); //하루 구매 제한을 초과했습니다.
				
			case ClientMessage.PurchaseLimitOverMonthly:
				return GetStringAtValue( 8464 ); // 해당 월에 구매 가능 횟수를 초과했습니다.
				
			case ClientMessage.PurchaseLimitOverLifely:
				return GetStringAtValue( 8500 ); // 보유 가능한 횟수를 초과 했습니다.
				
			case ClientMessage.PurchaseLimitPackageQuantity:
				return GetStringAtValue( 8837 ); // 상품의 수량이 없습니다.
				
			case ClientMessage.PurchaseLimitPackageSalesPeriod:
				return GetStringAtValue( 8838 ); // 상품 판매 기간이 종료되었습니다.
				
			case ClientMessage.CanLockFreeForPotential:
				return GetStringAtValue( 8561 ); // 잠재능력 슬롯은 모두 7레벨 마스터리의 화력 유지, 전투 증가 보유시 화력, 전투, 유지 타입에 한하여 무료로 변경 가능합니다.
				
			case ClientMessage.ConfirmLogout:
				return GetStringAtValue( 8562 ); // 게스트 데이터로 전환됩니다. 로그아웃 하시겠습니까?
				
			case ClientMessage.ConfirmEquipBelongBySmelt:
				return GetStringAtValue( 20769 ); // 획득한 장비는 귀속됩니다. 진행 하시겠습니까?
				
			case ClientMessage.MaxEnchantBeSmeltCondition:
				return GetStringAtValue( 24984 ); // 초월 상태인 장비는 분해할 수 없습니다.
				
			case ClientMessage.SkillLevelMaxLevelAlarm:
				// Same wording as MasteryMaxLevel, but a different entry (24648 vs 24645).
				return GetStringAtValue( 24648 ); // 이 스킬은 최고 단계가 되었습니다.
				
			case ClientMessage.AchiveConfirmMoveMenu:
				return GetStringAtValue( 8585 ); // 해당 도전 과제를 이용할 수 있는 메뉴로 이동하시겠습니까?
				
			case ClientMessage.AchiveConfirmNoneMove:
				return GetStringAtValue( 8592 ); // 보상을 수령할 수 있습니다.
				
			case ClientMessage.DevilSoulsOnlySameType:
				return GetStringAtValue( 29461 ); // 같은 종족의 몬스터만 합성할 수 있습니다.
				
			case ClientMessage.ConfirmOptionLockOn:
				return GetStringAtValue( 8724 ); // 옵션 잠금을 하여도 옵션 변경을 할 수 있는 잠재능력도 존재합니다.
				
			case ClientMessage.ConfirmOptionLockOff:
				return GetStringAtValue( 8725 ); // 잠금을 해제하시겠습니까?
				
			case ClientMessage.NeedOptionChangeStone:
				return GetStringAtValue( 8775 ); // 이용하는 옵션에 맞지 않는 재료 입니다.
				
			case ClientMessage.ConfirmOptionChange:
				return GetStringAtValue( 8723 ); // 옵션을 교체하시겠습니까?
				
			case ClientMessage.ConfirmDIsAssembly:
				return GetStringAtValue( 8597 ); // 분해 하시겠습니까?
			case ClientMessage.ConfirmAgeLimit:
				// The age of 19 is part of the text; the entry takes no arguments.
				return GetStringAtValue( 8753 );  // 본 게임 결제 물품은 만 19세 이상 사용자만 구매가 가능하며, 미성년자의 경우 게임머니 결제를 차단합니다.\n(청소년보호법에 따름)
			case ClientMessage.WrongAgeLimitAgreementFrom:
				return GetStringAtValue( 8754 );  // 만 19세 이상 청소년 보호법을 보장 받습니다.
			
			case ClientMessage.NeedDisAssemblyMaterial:
				return GetStringAtValue( 8785 );
			
			case ClientMessage.YouHaveToAgreePolicyTerms:
				return GetStringAtValue( 8736 );  // 본 게임을 이용하기 위해서는 약관 동의를 하셔야 합니다.。
			
			case ClientMessage.NonePossibleDungeonInLostIsland:
				return GetStringAtValue( 38178 ); // 포탈에 마나가 부족합니다.

			case ClientMessage.NeedEquipQualityRare:
				return GetStringAtValue( 8776 ); // 레어 이상의 장비는 재료 장비로 사용할 수 없습니다.

			case ClientMessage.NeedEquipQualityEpic:
				return GetStringAtValue( 8777 ); // 에픽 이상의 장비는 재료 장비로 사용할 수 없습니다.

			case ClientMessage.NeedEquipQualityUnique:
				return GetStringAtValue( 8784 ); // 유니크 이상의 장비는 재료 장비로 사용할 수 없습니다.
			
			case ClientMessage.ChatRebith:
				// Per the comment, three %s fields are filled in order, like the drop notice
				// above.
				return GetStringAtValue( 8821 ); // %s님이 %s에 %s을(를) 획득하였습니다.
			
			case ClientMessage.ChatClearInfinityDungeon:
				// Argument order per the comment: player, dungeon, floor number (%s, %s, %d).
				return GetStringAtValue( 38265 ); // %s님이 %s 차단된 던전을 %d층까지 돌파하였습니다.
			
			case ClientMessage.ChatCretureLevelup:
				// Argument order per the comment: player, creature, level (%s, %s, %d).
				return GetStringAtValue( 38419 ); // %s님의 %s가 %d 레벨로 상승하였습니다.

			case ClientMessage.ConfirmMoveForLaboratory:
				return GetStringAtValue( 26409 );

			case ClientMessage.EquipDontChangeBelong:
				return GetStringAtValue( 26257 );

			case ClientMessage.ChattingBlockAsMacro:
				return GetStringAtValue( 29488 );

			case ClientMessage.ChattingBlockUser:
				return GetStringAtValue( 8835 );

			case ClientMessage.ChattingUnBlockUser:
				return GetStringAtValue( 8836 );

			case ClientMessage.ChattingBlockSumit:
				return GetStringAtValue( 8839 );

			case ClientMessage.DungeonInfinityCannotUpdate:
				return GetStringAtValue( 38402 ); // 업데이트 되지 않았습니다. 재시도하여 주시기 바랍니다.

			case ClientMessage.DungeonInfinityResetCannotRestore:
				return GetStringAtValue( 38405 ); // 차단된 던전 정보 초기화에 실패하였습니다. 재시도 하여 주시기 바랍니다.
			
			case ClientMessage.DungeonInfinityDontPlayByUpdate:
				return GetStringAtValue( 38406 ); // 던전 정보 업데이트중이므로 플레이 하실 수 없습니다.
			
			case ClientMessage.DungeonInfinityReturnListByInit:
				return GetStringAtValue( 38404 ); // 초기화 되었습니다. 차단된 던전 목록으로 돌아갑니다.
			
			case ClientMessage.DungeonGetRewardAsMail:
				return GetStringAtValue( 38407 ); // 우편으로 보상을 수령해 주시기 바랍니다.
			
			case ClientMessage.DungeonInfinityNotReceiveReward:
				// The floor number goes in through the single %d.
				return GetStringAtValue( 38418 ); // %d층에 보상이 없습니다.
			
			case ClientMessage.DungeonInfinityReturnWorldMapByInit:
				return GetStringAtValue( 38433 ); // %s중인 차단된 던전이 존재합니다.\n해당 던전에 입장하여 알만툴 초기화를 하여 주시기 바랍니다.
			
			// 구글 Inapp 인증 오류 메세지 : fail type message. 
			case ClientMessage.IABErrorCheckingForBillingV3Support:
				// These three cases turn in-app billing failure types into user text. The quoted
				// English is the billing failure each case stands for, per the comment.
				return GetStringAtValue( 8855 ); // "Error checking for billing v3 support."

			case ClientMessage.IABHelperIsNotSetUp:
				return GetStringAtValue( 8856 ); //"IAB helper is not set up. Can't perform operation: IAB helper not set up. Sends to Lord!"

			case ClientMessage.IABNeedRestore:
				return GetStringAtValue( 8857 ); //"Error querying inventory. Another async operation in progress.
			

			case ClientMessage.ChatGuildGetEquipInLostIsland:
				// The ChatGuild* cases mirror the public Chat* cases above but use their own 904xx
				// entries. A change to a public template does not carry over to the clan one.
				return GetStringAtValue( 90401 ); // %s님이 잃어버린 섬에서 %s을 얻었습니다!
			
			case ClientMessage.ChatGuildGetEquipInDimension:
				return GetStringAtValue( 90402 ); // %s님이 차원싸개에서 %s을 얻었습니다!
			
			case ClientMessage.ChatGuildGetEquipInDrop:
				return GetStringAtValue( 90403 ); // %s님이 %s에서 %s을(를) 얻었습니다!
			
			case ClientMessage.ChatGuildGetEquipInGacha:
				return GetStringAtValue( 90404 ); // %s님이 가챠 구매로 %s을(를) 얻었습니다!

			case ClientMessage.ChatGuildGetEquipInGachaCash:
				return GetStringAtValue( 90407 ); // %s님이 가챠(캐시) 구매로 %s을(를) 얻었습니다!
			
			case ClientMessage.ChatGuildGetEquipInSmelt:
				return GetStringAtValue( 90405 ); // %s님이 재료>합성에서 %s을 얻었습니다!

			case ClientMessage.ChatGuildGetEquipInGrade:
				return GetStringAtValue( 90406 ); // %s님이 진화에서 %s을 얻었습니다!

			case ClientMessage.ChatGuildRebith:
				return GetStringAtValue( 90409 ); // %s님이 %s에 %s을(를) 획득하였습니다.
			
			case ClientMessage.ChatGuildClearInfinityDungeon:
				return GetStringAtValue( 90408 ); // %s님이 %s 차단된 던전을 %d층까지 돌파하였습니다.
			
			case ClientMessage.ChatGuildCretureLevelup:
				return GetStringAtValue( 90416 ); // %s님의 %s가 %d 레벨로 상승하였습니다.
				
			case ClientMessage.ChatGuildBuilt:
				// Per the comments, the inside-clan founding notice takes the founder and the clan
				// name. The outside notice just below takes only the clan name.
				return GetStringAtValue( 90385 ); // <클랜 내부> %s님이 %s 클랜을 설립하였습니다.
			
			case ClientMessage.ChatGuildBuiltOutnerUser:
				return GetStringAtValue( 90369 ); // %s 클랜을 설립하였습니다.
			
			case ClientMessage.ChatGuildTakeover:
				return GetStringAtValue( 90386 ); // <클랜 내부> %s 클랜의 클랜장이 %s님으로 변경되었습니다.
			
			case ClientMessage.ChatGuildJoining:
				return GetStringAtValue( 90388 ); // <클랜 내부> %s님이 %s 클랜에 가입신청하였습니다.
			
			case ClientMessage.ChatGuildJoinedByMaster:
				return GetStringAtValue( 90389 ); // <클랜 내부> %s님의 %s 클랜 가입신청을 승낙하였습니다.
			
			case ClientMessage.ChatGuildJoined:
				return GetStringAtValue( 90372 ); // <일방적 통보> %s 클랜에 가입하였습니다.
			
			case ClientMessage.ChatGuildEliminating:
				return GetStringAtValue( 90391 ); // <클랜 내부> %s 클랜에서 %s님을 추방하였습니다.
			
			case ClientMessage.ChatGuildOutted:
				return GetStringAtValue( 90393 ); // <클랜 내부> %s님이 %s 클랜에서 탈퇴하였습니다.
			
			case ClientMessage.ChatGuildEliminatted:
				return GetStringAtValue( 90261 ); // <일방적 통보> %s 클랜에서 추방되었습니다.

			//이벤트 상점
			case ClientMessage.NotSellEventShop:
				return GetStringAtValue( 77865 ); // 선택하신 상품은 구매하실 수 없습니다.
			
			case ClientMessage.PurchaseCostumeWithoutCreature:
				return GetStringAtValue( 77864 ); // 크리처가 필요합니다.
			
			case ClientMessage.ChangeCoinEventMoveMenuFromShop:
				return GetStringAtValue( 77865 ); // 이벤트 던전을 진행하여 이벤트 재화를 획득하십시오.
			
			case ClientMessage.ChangeCoinEventMoveMenuFromEquipment:
				return GetStringAtValue( 77892 ); // 이벤트 던전을 진행하여 이벤트 재화를 획득하여 주십시오.
			
			case ClientMessage.EventCoinShortageForEquipGradeUP:
				return GetStringAtValue( 77896 ); // 이벤트 재화가 부족합니다.
			
			case ClientMessage.WarningContainSepcificForOtherHero:
				return GetStringAtValue( 8996 ); // 차단 단어가 포함되어 있습니다.
			
			case ClientMessage.RepeatPlayEnableAfterClearDungeon:
				return GetStringAtValue( 8976 ); // 해당 던전을 한번이라도 클리어하면 사용 가능합니다.
			
			case ClientMessage.RepeatPlayAskAutoSelectMercenary:
				return GetStringAtValue( 8995 ); // 용병을 선택하지 않아 랜덤으로 용병을 선택합니다.
			
			case ClientMessage.RepeatPlayCannotUseInInfinityDungeon:
				return GetStringAtValue( 9014 ); // 차단된 던전에서는 사용하실 수 없습니다.
			
			case ClientMessage.AchiveConfirmGetAchive:
				return GetStringAtValue( 29270 ); // 도전 과제가 달성되었습니다.
			
			case ClientMessage.EquipDivertSelectDestEquip:
				return GetStringAtValue( 98323 ); // 이전한 경험치를 적용할 장비를 선택하여 주시기 바랍니다.
			
			case ClientMessage.EquipDivertNotEnoughCost:
				return GetStringAtValue( 98324 ); // 코인이 부족합니다.
			
			case ClientMessage.EquipDivertCannotWearingEquip:
				return GetStringAtValue( 98327 ); // 착용중인 장비는 이전할 수 없습니다.
			
			case ClientMessage.EquipDivertCannotLockedEquip:
				return GetStringAtValue( 98338 ); // 잠긴 장비는 이전대상으로 선택될 수 없습니다.
			
			case ClientMessage.EquipDivertConfirm:
				return GetStringAtValue( 98322 ); // 경험치를 이전하면 원래 장비는 복구할 수 없습니다.\n강화 이전을 진행하시겠습니까?
			
			case ClientMessage.EquipDivertConfirmTitle:
				return GetStringAtValue( 98341 ); // 확정하면 원본의 경험치는 복구할 수 없습니다. \n하시겠습니까?
			
			case ClientMessage.EquipDivertNotWeaponSelect:
				return GetStringAtValue( 589831 ); // 무기가 없습니다.
			
			case ClientMessage.ExpeditionAutoSelect:
				return GetStringAtValue( 9016 ); // 자동 선택한 용병은 일치율보다 호감도가 낮습니다\n그대로 진행합니까?
				
			case ClientMessage.ExpeditionMaxMercenary:
				// The limit of 5 mercenaries is part of the text.
				return GetStringAtValue( 9024 ); // 원격 모험에서는 5명까지 선택 가능합니다\n그대로 진행합니까?
				
			case ClientMessage.CannonClosePotentialSelectPopup:
				return GetStringAtValue( 9046 ); // 창 밖으로 벗어나면 선택한 잠재능력이 취소됩니다.\n그래도 진행하시겠습니까?
			
			case ClientMessage.EquipmentTranscendLockArlam:
				return GetStringAtValue( 98369 ); // 잠긴 장비는 초월 중앙에 장착할 수 없습니다.
			
			case ClientMessage.EquipmentTranscendLegendAndSame:
				return GetStringAtValue( 98368 ); // 동일하거나 레전드 등급 이상이라 보상을 획득할 수 없습니다.
			
			case ClientMessage.EquipmentTranscendMaxGrade:
				return GetStringAtValue( 98373 ); // 최고 등급입니다.
			
			case ClientMessage.EquipmentTrasncendNeedCondition:
				// Per the comment, the grade threshold arrives as a %d argument. The condition in
				// the next case is fixed text with no argument.
				return GetStringAtValue( 98360 ); // %d에서 초월할 수 있습니다.
			
			case ClientMessage.EquipmentTrasncendMax:
				return GetStringAtValue( 98361 ); // 레전드에 도달하지 않아야 초월할 수 있습니다.
			
			case ClientMessage.ChatGetEquipmentInTranscend:
				return GetStringAtValue( 98355 ); // %s님이 초월에서 %s을(를) 얻었습니다!
			
			case ClientMessage.GuildRaidRewardFail:
				return GetStringAtValue( 90517 ); // 보상 획득을 실패하였습니다.
			
			case ClientMessage.GuildRaidAllClearAndGoScenario:
				return GetStringAtValue( 90521 ); // 클랜 던전을 모두 클리어하여 보스 지정 던전으로 이동하였습니다.
			
			case ClientMessage.GuildRadAttackTeamMinMemeber:
				return GetStringAtValue( 90711 ); // 클랜 던전을 공략하려면 %s 필요합니다.
			
			case ClientMessage.GuildRaidNotEnterWrongDay:
				return GetStringAtValue( 90624 ); // 클랜전 던전 도전 요일이 아닙니다.
			
			case ClientMessage.GuildRaidDontUseExtrajoin:
				return GetStringAtValue( 90760 ); // 클랜 던전은 다른 혜택과 함께 이용하실 수 없습니다.
			
			case ClientMessage.GuildRaidNotClearBeforeDungeon:
				return GetStringAtValue( 90901 ); // 클랜전 던전 이전의 챕터를 완료하지 않았습니다.
			
			case ClientMessage.GuildRaidWrongDay:
				return GetStringAtValue( 90504 ); // 첫주에는 세계 던전을 다음주에는 클랜 던전을 도전해 주시기 바랍니다.
			
			case ClientMessage.SoulGearGetChangeItem:
				return GetStringAtValue( 90692 ); // 획득한 재화를 소울기어 아이템으로 교환하시겠습니까?
			
			case ClientMessage.SoulGearNotEnoughChangeItem:
				return GetStringAtValue( 90658 ); // 교환할 아이템이 부족합니다.
			
			case ClientMessage.SoulGearAskSummonTitle:
				return GetStringAtValue( 90659 ); // 소환 날짜
			
			case ClientMessage.SoulGearAskSummon:
				return GetStringAtValue( 90660 ); // 소환하니?
			
			case ClientMessage.SoulGearAskPuton:
				return GetStringAtValue( 90661 ); // 장착하니?
			
			case ClientMessage.SoulGearNotEnoughSoulStone:
				return GetStringAtValue( 90665 ); // 소울기어 강화석이 부족합니다.
			
			case ClientMessage.SoulGearSumnnonAfterGuild:
				return GetStringAtValue( 90695 ); // 클랜을 생성하면 정예 소울기어를 소환할 수 있습니다.
			
			case ClientMessage.SoulGearCompleteEnchant:
				return GetStringAtValue( 90664 ); // 소울기어의 강화를 완료하였습니다.
			
			case ClientMessage.SoulGearPurchaseInPackageShop:
				return GetStringAtValue( 90912 ); // \"정예 소울기어의 구매는 기사단 패키지 상품을 구매한 경우에만 구매 가능합니다. 구매하시겠습니까?
			
			case ClientMessage.AlchemyMaxCount:
				// The count of 20 is part of the text, not an argument.
				return GetStringAtValue( 98376 ); // 첫 연성의 경우 합성 성공 보장입니다. 합성시 최대 20장 까지 진행됩니다.
			
			case ClientMessage.ChatSoulGearGetCommon:
				return GetStringAtValue( 90722 ); // %s님이 %s을(를) %s으로부터 %s을(를) 획득하였습니다!
			
			case ClientMessage.ChatSoulGearGetGuild:
				// The clan version (90721) and the public version (90722) take the same four %s
				// fields per the comments. Clan notices have their own entries, so a wording
				// change has to be made in both.
				return GetStringAtValue( 90721 ); // <클랜 내부> %s님이 %s을(를) %s으로부터 %s을(를) 획득하였습니다!
			
			case ClientMessage.ChatSoulGearGetSummonItemCommon:
				return GetStringAtValue( 90724 ); // %s님이 %s으로부터 %s을(를) 획득하였습니다!
			
			case ClientMessage.ChatSoulGearGetSummonItemGuild:
				// Per the comments, this clan template has a %d count between its %s fields, while
				// the public one at 90724 has none. The two messages need different argument lists
				// and can't share one format call.
				return GetStringAtValue( 90723 ); // <클랜 내부> %s님이 %s으로부터 %d개의 %s을(를) 획득하였습니다!
			
			case ClientMessage.ChatSoulGearGetGradeCommon:
				return GetStringAtValue( 90726 ); // %s님이 %s으로부터 %s을(를) %s가(이) %d강화에 성공을 획득하였습니다!
			
			case ClientMessage.ChatSoulGearGetGradeGuild:
				// Per the comment, the clan template takes one %s and one %d, far fewer arguments
				// than the public one at 90726. Callers must build the arguments for each message,
				// not once per event.
				return GetStringAtValue( 90725 ); // <클랜 내부> %s가 %d강화에 성공하였습니다!
			
			case ClientMessage.ChatLordLevelOverHundred:
				// Level 100 is part of the text; the only argument is the player name.
				return GetStringAtValue( 9113 ); // %s님이 로드 레벨 레벨 100에 도달하였습니다!
			
			case ClientMessage.ChatGuildLordLevelOverHundred:
				return GetStringAtValue( 9216 ); // <클랜 내부> %s님이 로드 레벨 레벨 100에 도달하였습니다!

			case ClientMessage.ReConnectGame:
				return GetStringAtValue( 589846 ); // 잠시 후 재시도 바랍니다.
			
			case ClientMessage.NonePossibleDungeonDefense:
				return GetStringAtValue( 77973 ); // 크리처의 착용 가능한 장비가 재료로 쓰일 장비보다 적습니다.\n장비를 도감에서 미리 등록해 주시기 바랍니다.
				
			
			case ClientMessage.ChatHistoryGuildTakeover:
				// The ChatHistoryGuild* entries repeat the clan notices without the inside-clan
				// marker. Keep the argument order the same as the matching ChatGuild* case, since
				// both describe the same event.
				return GetStringAtValue( 90934 ); // %s 클랜의 클랜장이 %s님으로 변경되었습니다.
			
			case ClientMessage.ChatHistoryGuildJoinedByMaster:
				return GetStringAtValue( 90935 ); // %s님의 %s 클랜 가입신청을 승낙하였습니다.
			
			case ClientMessage.ChatHistoryGuildEliminating:
				return GetStringAtValue( 90936 ); // %s 클랜에서 %s님을 추방하였습니다.
			
			case ClientMessage.ChatHistoryGuildOutted:
				return GetStringAtValue( 90937 ); // %s님이 %s 클랜에서 탈퇴하였습니다.
			
			case ClientMessage.BannedText:
				// Same wording as UsedBannedText (27032), but a different entry.
				return GetStringAtValue( 29223 ); // 사용할 수 없는 단어를 포함하고 있습니다.
				
			// Any ClientMessage without a case here lands on this branch and gets string.Empty,
			// never null. A new enum value added without a case therefore shows blank text instead
			// of throwing, and callers can concatenate or format the result without a null check.
			default:
				return string.Empty;
		}
	}

}
