using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;
using UnityEngine;
using ENUM;

public partial class NetworkManager : MonoBehaviour,
    NPA.INPListenerType,
    NPA.INPListener,
    NPA.INPRecvNotificationListener,
    NPA.INPBannerListener,
    NPA.INPOnCloseListener,
    NPA.INPPlateListener,
    NPA.INPRuntimePermissionListener
{
    #region Public Packet Send Method
    public bool SendLogin(string accountType, string accountID, string password)
    {
        var packet = new Packet_LOGIN_ANDROID();
        packet.xign_cookie = SecureDataManager.xigncodeCookie;
        packet.country = GetCountry().ToString();
        packet.language = GetLanguage().ToString();

        NetworkYelshoi.instance.SetDefaultYelshoi();
        packet.site_user_id = NetworkYelshoi.instance.YelshoiString(accountID, false);
        packet.platform_type = 9;

        Well512 rand = new Well512((int)System.DateTime.Now.Ticks);
        packet.login_code = NetworkYelshoi.instance.GetMD5Hash(rand.Next().ToString());

        TitleGUI title = GUIManager.instance.GetWindow(WindowType.Title) as TitleGUI;
        if (title != null)
            title.OpenWaitGoLobby();

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnLogin);
    }

    public bool SendLoginWithNPA(string npaUserId, string npaToken)
    {
        var packet = new Packet_LOGIN_ANDROID();
        packet.xign_cookie = SecureDataManager.xigncodeCookie;
        packet.country = GetCountry().ToString();
        packet.language = GetLanguage().ToString();

        NetworkYelshoi.instance.SetDefaultYelshoi();
        packet.site_user_id = NetworkYelshoi.instance.YelshoiString(npaUserId, false);
        packet.platform_type = (int)ConvertValue(GameConfig.npaLoginType);
        packet.npa_token = npaToken;

        Well512 rand = new Well512((int)System.DateTime.Now.Ticks);
        packet.login_code = NetworkYelshoi.instance.GetMD5Hash(rand.Next().ToString());

        StartCoroutine(CourutineSendLoginWithNPA(packet));

        return true;
    }

    IEnumerator CourutineSendLoginWithNPA(Packet_LOGIN packet)
    {
        TitleGUI title = GUIManager.instance.GetWindow(WindowType.Title) as TitleGUI;
        if(title != null)
            title.OpenWaitGoLobby();

        yield return new WaitForSeconds(0.1f);

        _Send.Invoke(NetworkDefine.urlGameServer, packet, OnLogin);
    }

    public bool SendChangeTimeZone(int zone_offset)
    {
        Packet_CHANGE_COUNTRY packet = new Packet_CHANGE_COUNTRY();

        packet.zone_offset = zone_offset;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnChangeTimeZone);
    }

    public bool SendLogout()
    {
        if (_lordIdx == -1)
            return false;
        if (string.Empty == _accessCode)
            return false;

        instance.isEnableLivePacket = false;
        var packet = new Packet_LOGOUT();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnLogOut);
    }

    public bool SendGetMyInfo()
    {
        var packet = new Packet_GET_MY_INFO();

        bool result = _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyInfo);
        PacketLockManager.instance.isAllPacketLock = true;

        return result;
    }

    public bool SendCreateAccount(string nickName, string accountID, string unknown, bool isMaleLord)
    {
        var packet = new Packet_CREATE_ACCOUNT();

        NetworkYelshoi.instance.SetDefaultYelshoi();
        packet.nick_name = nickName;
        packet.site_user_id = NetworkYelshoi.instance.YelshoiString(accountID, false);
        packet.kakao_id = string.Empty;
        packet.lord_gender = (byte)(isMaleLord ? 1 : 2);
        packet.country = GetCountry().ToString();
        packet.language = GetLanguage().ToString();
        packet.zone_offset = UtilFunc.GetUtcOffset();
        packet.line = StringTableManager.GetString(UIText.DefaultMyWord);

        packet.platform_type = (int)ConvertValue(GameConfig.npaLoginType);

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnCreateAccount);
    }

    public bool SendUnregister()
    {
        Packet_UNREGISTER packet = new Packet_UNREGISTER();
        packet.site_user_id = siteID;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUnregister);
    }

    public bool SendUnregisterCancel(string accountID)
    {
        Packet_UNREGISTER_CANCEL packet = new Packet_UNREGISTER_CANCEL();

        instance.Clear();
        NetworkYelshoi.instance.SetDefaultYelshoi();
        packet.site_user_id = NetworkYelshoi.instance.YelshoiString(accountID, false);

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUnregisterCancel);
    }
    
    public bool SendOpenMastery(List<ReqOpenMastery> openCodes)
    {
        var packet = new Packet_OPEN_MASTERY();

        packet.open_codes = openCodes;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnOpenMastery);
    }

    public bool SendResetMastery(long resetIdx)
    {
        var packet = new Packet_RESET_MASTERY();

        packet.reset_idx = resetIdx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnResetMastery);
    }

    public bool SendGetMyCreatureInfo(List<long> crsIdxList)
    {
        var packet = new Packet_GET_MY_CREATURE_INFO();
        packet.crs_idx_list = crsIdxList;
        
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyCreatureInfo);
    }

    public bool SendGetMyMonsterInfo()
    {
        var packet = new Packet_GET_MY_MONSTER_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyMonsterInfo);
    }

    public bool SendGetMyItemInfo()
    {
        var packet = new Packet_GET_MY_ITEM_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyItemInfo);
    }

    public bool SendGetMyCostumeInfo()
    {
        var packet = new Packet_GET_MY_COSTUME_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyCostumeInfo);
    }

    public bool SendGetMySoulGearInfo()
    {
        var packet = new Packet_GET_MY_SOULGEAR_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMySoulGearInfo);
    }

    public bool SendGetMyMasteryInfo(long masteryIdx)
    {
        var packet = new Packet_GET_MY_MASTERY_INFO();
        packet.mastery_idx = masteryIdx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyMasteryInfo);
    }

    public bool SendPotentialRenovate(long originIdx, long ptInstanceID)
    {
        var packet = new Packet_GRADEUP_CREATURE();
        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnPotentialRenovate);
    }

    public bool SendPotential10Renovate(long originIdx, long ptInstanceID)
    {
        var packet = new Packet_GRADEUP_MULTI_CREATURE();
        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnPotential10Renovate);
    }

    public bool SendUnlockPotential(long originIdx, long ptInstanceID)
    {
        var packet = new Packet_UNLOCK_POTENTIAL();
        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUnlockPotential);
    }

    public bool SendUpgradePotentialSlot(long originIdx, long ptInstanceID)
    {
        var packet = new Packet_UPGRADE_POTENTIAL_SLOT();
        packet.origin_idx = originIdx;
        packet.potential_idx = ptInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUpgradePotentialSlot);
    }

    // 포텐셜 롤백
    public bool Send_RollbackGradeUpCreature(long crs_idx, long petential_idx)
    {
        var packet = new Packet_ROLLBACK_GRADEUP_CREATURE();

        packet.crs_idx = crs_idx;
        packet.rollback_idx = petential_idx;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnRollbackGradeUpCreature);
    }

    public bool SendSelectPotentialGradeUPCreature(long crs_idx, long potential_idx)
    {
        var packet = new Packet_SELECT_GRADEUP_CREATURE();

        packet.crs_idx = crs_idx;
        packet.potential_idx = potential_idx;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSelectPotentailGradeUpCreature);
    }
    public bool SendSelectPotentialGradeUP10Creature(long crs_idx, long before_potential_idx, long potential_multi_idx, int selectIndex)
    {
        var packet = new Packet_SELECT_GRADEUP_MULTI_CREATURE();

        packet.crs_idx = crs_idx;
        packet.potential_idx = before_potential_idx;
        packet.potential_multi_idx = potential_multi_idx;
        /// note : selectIndex가 유효하지 않으면 restore로 판단, 서버는 selected_num + 클라의 저장 포텐셜 슬롯 정보로 동작함.
        packet.selected_num = Global.IsValidValue(selectIndex) ? selectIndex + 1 : -1;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSelectPotentailGradeUp10Creature);
    }

    public bool SendGetPotentialMultiListForRestore()
    {
        var packet = new Packet_GET_GRADEUP_MULTI_CREATURE();

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetPotentialMultiListForRestore);
    }


    public bool SendSumExpCreature(long creatureInstanceID, List<long> materialCreatureList)
    {
        var packet = new Packet_SUMEXP_CREATURE();
        
        packet.origin_idx = creatureInstanceID;
        packet.stuff_idx_list = materialCreatureList;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSumExpCreature);
    }

    // 공격팀 등록
    public bool SendSaveAttackTeam(int activeTeamIndex, long[] attackTeams)
    {
        var packet = new Packet_SET_ATTACK_TEAM();

        packet.active_slot = (short)activeTeamIndex;
        packet.attack_teams = attackTeams;
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnSaveAttackTeam))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    // 재접속 시, 공격팀 리스트는 "오직 여기서만" 요청한다.
    public bool SendGetAttackTeam()
    {
        var packet = new Packet_GET_ATTACK_TEAM();

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetAttackTeam);
    }

    public bool SendSetAttackTeamName(int index, string name)
    {
        var packet = new Packet_SET_ATTACK_TEAM_NAME();
        packet.team_pos = (short)index;
        packet.team_name = name;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSetAttackTeamName);
    }

    public bool SendGameResult(int dungeonKey, bool isWin, int lordGauge, int dungeonID, int scoreType, int score, int killCount, int abusingScore, string abusingTraceLog)
    {
        var reqGameResult = new Packet_GAME_RESULT();
        reqGameResult.dungeon_key = dungeonKey;
        reqGameResult.is_win = isWin;
        reqGameResult.now_lord_gauge = lordGauge;
        reqGameResult.clear_stage.dg_code = dungeonID.ToString("x");
        reqGameResult.clear_stage.score_type = scoreType;
        reqGameResult.kill_count = killCount;

        if(isWin)
        {
            reqGameResult.clear_stage.score = score;

            reqGameResult.score_bonus = abusingScore;
#if UNITY_IOS || UNITY_ANDROID
            reqGameResult.replay_data = abusingScore > 0 || LordUserManager.instance.lordUser.replay ? abusingTraceLog : null;
#else
            reqGameResult.replay_data = null;
#endif
            // 자원 획득 이력 조건이 되면 리플레이 데이터를 보낸다.
            if (reqGameResult.replay_data == null && StatChangeTraceLogManager.instance.IsDungeonToSendReplay)
            {
                reqGameResult.replay_data = abusingTraceLog;
            }
        }

        bool isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, reqGameResult, OnGameResult);
        ES2.Save(UtilFunc.JsonSerialize(reqGameResult), Global.tagSave);

        return isSuccess;
    }

    public void FallbackSendGameResult(MessageBoxResult result)
    {
        var reqGameResult = UtilFunc.JsonDeserialize<Packet_GAME_RESULT>(ES2.Load<string>(Global.tagSave));
        _Send.Invoke(NetworkDefine.urlGameServer, reqGameResult, OnGameResult);
    }
    public bool SendUpdateStaminaTime()
    {
        var packet = new Packet_UPDATE_STAMINA_TIME();

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUpdateStamina);
    }

    public bool SendStartGame(int dungeonID, bool req_recommend_friend)
    {
        var packet = new Packet_START_GAME();
        packet.req_recommend_friend = req_recommend_friend;
        packet.dg_code = string.Format("{0:X}", dungeonID);
        bool isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, packet, OnStartGame);

        if (isSuccess && RepeatPlayManager.instance.isRepeating)
            AddPacketResend(packet.CMD, packet, OnStartGame);

        return isSuccess;
    }

    public bool SendStartGame2nd(string dg_code, int dungeon_key, long friend_idx, int teamCombatPower)
    {
        var packet = new Packet_START_GAME_2ND();
        packet.dg_code = dg_code;
        packet.dg_key = dungeon_key;

        packet.friend_idx = friend_idx;
        packet.combat_force = teamCombatPower;

        List<long> attackTeamList = AttackTeamManager.instance.GetCurrentTeamInstanceIdList();
        packet.attack_team = attackTeamList;
        
        bool isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, packet, OnStartGame2nd);
        
        if (isSuccess && RepeatPlayManager.instance.isRepeating)
            AddPacketResend(packet.CMD, packet, OnStartGame2nd);
        
        return isSuccess;
    }

    public bool SendGetClearStage()
    {
        var packet = new Packet_GET_CLEAR_STAGE();
        bool isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetDungeonClear);

        return isSuccess;
    }

    public bool SendGetMyEquipmentInfo(List<long> optainEquipments)
    {
        var packet = new Packet_GET_MY_EQUIPMENT_INFO();
        packet.equip_idx_list = optainEquipments;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyEquipmentInfo);
    }

    public bool SendGradeUpEquipment(long base_idx, bool useEventCoin)
    {
        var packet = new Packet_GRADEUP_EQUIPMENT();
        packet.base_idx = base_idx;
        packet.stuff_idx = -1L;
        packet.use_event_coin = useEventCoin;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGradeUpEquipment);
    }

    public bool SendSmeltEquipment(long base_idx)
    {
        var packet = new Packet_SMELT_EQUIPMENT();
        packet.base_idx = base_idx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSmeltEquipment);
    }

    public bool SendSmeltMaterialCompose(int baseItemID, SmeltMaterialComposeType type, int excuteCount)
    {
        var packet = new Packet_METAL_PROCCESS();
        packet.is_decomposition = (type == SmeltMaterialComposeType.SmeltMaterialMix ? false : true);
        packet.metal_code = baseItemID.ToString("X");
        packet.count = excuteCount;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSmeltMaterialCompose);
    }

    public bool SendOptionChangeEquipment(long base_idx, int[] option_lock)
    {
        var packet = new Packet_EQUIPMENT_OPTION_CHANGE();
        packet.base_idx = base_idx;
        packet.lock_list = new List<short>();
        for (short lock_index = 0; lock_index < option_lock.Length; ++lock_index)
        {
            if(Global.IsValidValue(option_lock[lock_index]))
            {
                packet.lock_list.Add(lock_index);
            }
        }

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnOptionChangeEquipment);
    }

    public bool SendDisAssemblyEquipment(List<long> equips)
    {
        var packet = new Packet_EQUIPMENT_DISASSEMBLE();
        packet.equip_list = equips;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnDisAssemblyEquipment);
    }


    // 장비 조각으로 회수 (감)
    public bool SendEquipmentDivert(long instanceID, int destEquipTableID, string divertItemCode = "-1")
    {
        var packet = new Packet_EQUIPMENT_DIVERT();

        packet.base_idx = instanceID;
        packet.divert_equip_code = destEquipTableID.ToString("X");
        packet.use_item_code = divertItemCode;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnEquipmentDivert);
    }

    // 장비 조각으로 회수
    public bool SendEquipmentJPDivert(List<long> baseEquipID, int destEquipTableID)
    {
        var packet = new Packet_EQUIPMENT_DIVERT_JP();

        packet.base_idxs = baseEquipID;
        packet.divert_equip_code = destEquipTableID.ToString("X");

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnEquipmentJPDivert);
    }

    public bool SendSetEquipment(long crs_idx, long equip_idx, bool useJewelry, string shopCode = "")
    {
        var packet = new Packet_SET_EQUIPMENT();
        packet.crs_idx = crs_idx;
        packet.equip_idx = equip_idx;
        packet.use_jewelry = useJewelry;
        packet.shop_code = shopCode;

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSetEquipment);
    }

    // 초월 by 장비
    public bool SendTranscendEquipmentByEquipment(long equip_base_idx, long equip_material_idx)
    {
        var packet = new Packet_TRANSCEND_EQUIPMENT();
        packet.base_idx = equip_base_idx;
        packet.stuff_idx = equip_material_idx;
        packet.material_type = (int)TRANSCEND_TYPE.TRANSCEND_EQUIPMENT;
        packet.item_code = "-1";
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnTranscendEquipmentByEquipment);
    }

    // 초월 by 아이템
    public bool SendTranscendEquipmentByItem(long equip_base_idx, int item_id)
    {
        var packet = new Packet_TRANSCEND_EQUIPMENT();
        packet.base_idx = equip_base_idx;
        packet.stuff_idx = -1L;
        packet.material_type = (int)TRANSCEND_TYPE.TRANSCEND_ITEM;
        packet.item_code = item_id.ToString("X");
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnTranscendEquipmentByEquipment);
    }

    public bool SendSetCostume(long creatureInstanceID, long costumeInstanceID)
    {
        var packet = new Packet_SET_COSTUME();
        packet.costume_idx = costumeInstanceID;
        packet.crs_idx = creatureInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSetCostume);
    }

    public bool SendSoulGearMake(int soulGearTableID, long itemInstanceID)
    {
        var packet = new Packet_SOULGEAR_MAKE();
        packet.sg_code = soulGearTableID.ToString("X");
        packet.item_idx = itemInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSoulGearMake);
    }

    public bool SendSetSoulGear(long creatureInstanceID, long soulGearInstanceID)
    {
        var packet = new Packet_SOULGEAR_SET();
        packet.sg_idx = soulGearInstanceID;
        packet.crs_idx = creatureInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSetSoulGear);
    }

    public bool SendSoulGearEnchant(long base_idx, long itemInstanceID)
    {
        var packet = new Packet_SOULGEAR_ENCHANT();
        packet.sg_idx = base_idx;
        packet.item_idx = itemInstanceID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSoulGearEnchant);
    }

    public bool SendCheckNickName(string nick_name)
    {
        var packet = new Packet_CHECK_NICK_NAME();
        packet.nick_name = nick_name;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnCheckNickName);
    }

    public bool SendSkillLevelupCreature(int geneID, int skillTableID)
    {
        var packet = new Packet_SKILL_LEVELUP_CREATURE();
        packet.gene_code = geneID.ToString("X");
        packet.skill_code = skillTableID.ToString("X");

        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSkillLevelupCreature);
    }

    public bool SendRebirthCreature(long crs_idx)
    {
        var packet = new Packet_REBIRTH_CREATURE();
        packet.crs_idx = crs_idx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnRebirthCreature);
    }

    public bool SendInstantlyRebirthCreature(long crs_idx, long item_idx)
    {
        var packet = new Packet_REBIRTH_CREATURE_USE_ITEM();
        packet.crs_idx = crs_idx;
        packet.item_idx = item_idx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnInstantlyRebirthCreature);
    }

    public bool SendTakeCreature(string crs_code)
    {
        var packet = new Packet_TAKE_CREATURE();
        packet.crs_code = crs_code;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnTakeCreature);
    }

    public bool SendReadSubStory(int ss_code)
    {
        var packet = new Packet_READ_SUB_STORY();
        packet.ss_code = ss_code;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnReadSubStory);
    }

    public bool SendRecvRewardSubStory(int ss_code)
    {
        var packet = new Packet_RECV_REWARD_SUB_STORY();
        packet.ss_code = ss_code;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnRecvRewardSubStory);
    }

    public bool SendGetMyReadSubStoryInfo()
    {
        var packet = new Packet_GET_MY_READ_SUB_STORY_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyReadSubStory);
    }

    public bool SendGetOnTimeEventTable()
    {
        var packet = new Packet_GET_EVENT_TABLE();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetOnTimeEventTable);
    }
    
    public bool SendGetEventReward()
    {
        var packet = new Packet_GET_EVENT_REWARD();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetEventReward);
    }

    public bool SendGetFriendList()
    {
        var packet = new Packet_GET_FRIEND_LIST();
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetFriendList))
        {
            if (GameApp.instance.gameSceneType != GameSceneType.GAME_SCENE_TITLE)
                PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendGetFriendReqList()
    {
        var packet = new Packet_GET_FRIEND_REQ_LIST();
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetFriendReqList))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendGetMailInfoOnLogin()
    {
        var packet = new Packet_GET_MAIL_INFO();

        bool isSuccess = _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMailInfoOnLogin);
        if (isSuccess)
            AddPacketResend(packet.CMD, packet, OnGetMailInfoOnLogin);

        return isSuccess;
    }

    public bool SendGetMailInfo()
    {
        var packet = new Packet_GET_MAIL_INFO();
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMailInfo))
        {
            if (GameApp.instance.gameSceneType != GameSceneType.GAME_SCENE_TITLE)
                PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendGetMailList(MailKind mailKind, long mailID, int count_of_list)
    {
        var packet = new Packet_GET_MAIL_LIST();
        packet.m_kind = mailKind;
        packet.mail_idx = mailID;
        packet.count_of_list = count_of_list;
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMailList))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendSearchFriend(string nickName = "")
    {
        var packet = new Packet_REQ_SEARCH_FRIEND();
        packet.look_for_nick = nickName;
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnSearchFriend))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendSearchOtherLord(string nickName = "")
    {
        var packet = new Packet_REQ_SEARCH_FRIEND();
        packet.look_for_nick = nickName;
        if(_Send.Invoke(NetworkDefine.urlGameServer, packet, OnSearchOtherLord))
        {
            PacketLockManager.instance.waitingServerTime = 0f;
            return true;
        }
        return false;
    }

    public bool SendReqAddFriend(long userID)
    {
        var packet = new Packet_REQ_ADD_FRIEND();
        packet.req_lord_idx = userID;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnReqAddFriend);
    }

    public bool SendAcceptFriend(long listIdx, long reqIndx, bool accept)
    {
        var packet = new Packet_ACCEPT_FRIEND();
        packet.list_idx = listIdx;
        packet.friend_idx = reqIndx;
        packet.accept = accept;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnAcceptFriend);
    }

    public bool SendRemoveFriend(long listIdx, long reqIndx)
    {
        var packet = new Packet_REQ_REMOVE_FRIEND();
        packet.req_list_idx = listIdx;
        packet.req_lord_idx = reqIndx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnRemoveFriend);
    }

    public bool SendPointToFriend(List<long> userIDList)
    {
        var packet = new Packet_SEND_MAIL();
        packet.recv_friend_list = userIDList;
        packet.item_type = (int)MAIL_ITEM_TYPE.FRIEND_POINT;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSendMail);
    }

    public bool SendPointToAllFriend(List<long> userIDList)
    {
        var packet = new Packet_SEND_MAIL();
        packet.recv_friend_list = userIDList;
        packet.item_type = (int)MAIL_ITEM_TYPE.FRIEND_POINT;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSendMailAll);
    }

    public bool SendVisitFriend(long reqIndx)
    {
        var packet = new Packet_VISIT_FRIEND();
        packet.req_lord_idx = reqIndx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnVisitFriend);
    }

    public bool SendUpdateFriendMercenary()
    {
        var packet = new Packet_SET_HIRED_SOLDIER();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnUpdateFriendMercenary);
    }

    public bool SendSetHiredSoldier(long crs_idx)
    {
        var packet = new Packet_SET_HIRED_SOLDIER();
        packet.crs_idx = crs_idx;
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnSetHiredSoldier);
    }

    public bool Send_GetMyExpeditionInfo()
    {
        var packet = new Packet_GET_MY_EXPEDITION_INFO();
        return _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetMyExpeditionInfo);
    }
    #endregion
}
