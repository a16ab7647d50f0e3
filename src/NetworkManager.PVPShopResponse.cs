using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;
using NPA;
using System;

#if UNITY_ANDROID
#endif

#if UNITY_ANDROID && FEATURE_ADBRIX
using Android.KR.Com.NextPlatform.Adbrix;
#elif UNITY_IPHONE && FEATURE_ADBRIX
using IosNativeCall;
#endif

public partial class NetworkManager : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
{
    private void OnGetPVPFriendRanking(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;
        Packet_GET_FRIEND_RANKING_INFO_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_RANKING_INFO_PVP>(postString);
        Result_GET_FRIEND_RANKING_INFO_PVP result = ParseRecievePacket<Result_GET_FRIEND_RANKING_INFO_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed, result.ERROR);
            return;
        }
        // 임시 방편으로 자신의 팀 구성이 완성 되어있는 경우 팀 조합 정보를 뽑는다.
        if (PVPManager.instance.myPVPTeam.isValidTeamComposition)
        {
            RankingList myRankItem = new RankingList();

            // 단일 랭킹 정보
            myRankItem.lord_idx = LordUserManager.instance.lordData.lordID;
            myRankItem.nick_name = LordUserManager.instance.lordUser.nickName;
            myRankItem.lord_level = LordUserManager.instance.lordData.lordLevel;
            myRankItem.ranking_num = PVPManager.instance.myRankInfo.rank - 1; // 이부분은 서버에서 받아오지 못해서 계산해서 넣는중입니다.
            myRankItem.pvp_point = PVPManager.instance.myRankInfo.honourPoint;

            // 단일로 가지고 있는 크리쳐 관련 정보
            myRankItem.honour_info = new HonourInfo();
            myRankItem.grade_code = DataFunc.ConvertDecToHex(PVPManager.instance.myRankInfo.grade).ToString();

            InventoryCreatureData data = PVPManager.instance.myPVPTeam.GetCreatureDataAt(0);
            myRankItem.honour_info.crs_idx = data.instanceId;
            myRankItem.honour_info.crs_code = data.dataId.ToString("X");
            myRankItem.honour_info.crs_level = (byte)data.level;
            myRankItem.honour_info.grade = data.grade;

            // 코스튬 정보가 있을 경우
            if (data.costume != null)
            {
                myRankItem.costume_info = new CostumeInfo();
                myRankItem.costume_info.costume_idx = data.costume.instanceId;
                myRankItem.costume_info.crs_idx = data.costume.creatureInstanceID;
                myRankItem.costume_info.costume_code = data.costume.dataId.ToString();
            }

            for (int i = 0; i < 2; ++i)
            {
                InventorySoulGearData activeSoulGear = data.GetActiveSoulGear((SoulGearParts)(i + 1));
                if( activeSoulGear == null) continue;

                if (myRankItem.soulgear_info == null)
                {
                    myRankItem.soulgear_info = new List<SoulGearInfo>();
                }

                SoulGearInfo soulGearInfo = new SoulGearInfo();
                soulGearInfo.sg_idx = activeSoulGear.instanceId;
                soulGearInfo.crs_idx = activeSoulGear.creatureInstanceID;
                soulGearInfo.enchant_cnt = activeSoulGear.enchantCount;
                soulGearInfo.sg_code = activeSoulGear.dataId.ToString("X");
                myRankItem.soulgear_info.Add(soulGearInfo);
            }

            if(result.friend_ranking_lists == null)
            {
                result.friend_ranking_lists = new List<RankingList>();
            }

            result.friend_ranking_lists.Add(myRankItem);
        }

        if (result.friend_ranking_lists != null)
        {
            foreach (var have in result.friend_ranking_lists)
            {
                have.ranking_num++;
                PVPUserRankInfo userData = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.FriendRanking, have.lord_idx);

                if (userData != null)
                    userData.Update(have);
                else
                    PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.FriendRanking, new PVPUserRankInfo(have));
            }

            PVPUserRankManager.instance.SortAndSCR(PVPRankType.FriendRanking);
        }
        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded , ErrorCodes.SUCCESS);
    }
    
    private void OnGetPVPPastRanking(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;
        Packet_GET_PREVIOUS_RANKING_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_GET_PREVIOUS_RANKING_PVP>(postString);
        Result_GET_PREVIOUS_RANKING_PVP result = ParseRecievePacket<Result_GET_PREVIOUS_RANKING_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingFailed , result.ERROR);
            return;
        }

        if (result.ranking_list != null)
        {
            foreach (var have in result.ranking_list)
            {
                have.ranking_num++;
                PVPUserRankInfo userData = PVPUserRankManager.instance.GetUserRankInfo(PVPRankType.PastRanking, have.lord_idx);

                if (userData != null)
                    userData.Update(have);
                else
                    PVPUserRankManager.instance.AddUserRankInfo(PVPRankType.PastRanking, new PVPUserRankInfo(have));
            }

            PVPUserRankManager.instance.SortAndSCR(PVPRankType.PastRanking);
        }
        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetRankingSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnShopChargePVPStamina(string postString, string responseString)
    {
        Packet_SHOP_BUY sendPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(sendPacket, responseString);

        if(result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.ChargePVPStaminaFailed, result.ERROR);
            return;
        }
        
        ProcessChargePVPStamina();

        int preCash = LordUserManager.instance.lordUser.cash;
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
        
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        GameStatistics.instance.CashConsume("상점", sendPacket.shop_code, preCash - LordUserManager.instance.lordUser.cash);

        //한정 구매 내역을 갱신
        DailyCountInfo countInfo = result.daily_limit_count;
        if (countInfo != null)
        {
            LimitCountInfo limitInfo = LimitCountManager.instance.GetLimitCountInfo(countInfo.daily_type, DataFunc.ConvertHexU64(countInfo.daily_code));
            if (limitInfo == null)
            {
                LimitCountManager.instance.AddLimitCount(countInfo);
            }
            else
            {
                limitInfo.UpdateLimitCount(countInfo);
            }
        }

        //첫구매 리스트에 없다면 first_purchase_list에 추가
        int targetShopCode = DataFunc.ConvertHexU32(sendPacket.shop_code);

        if (!ShopManager.instance.IsHaveFirstPurchase(targetShopCode))
        {
            ShopManager.instance.AddFirstPurchase(targetShopCode);
        }

        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.ChargePVPStaminaSucceeded , ErrorCodes.SUCCESS);
        GameStatistics.instance.PVPStaminaCharging("즉시 충전");
    }

    private void ProcessChargePVPStamina()
    {
        PVPManager.instance.myPVPStaminaInfo.ChargeToMax();
        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.UpdatePVPStaminaSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnGetPVPBattleHistory(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;
        Packet_GET_MATCHING_HISTORY_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_GET_MATCHING_HISTORY_PVP>(postString);
        Result_GET_MATCHING_HISTORY_PVP result = ParseRecievePacket<Result_GET_MATCHING_HISTORY_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetBattleHistoryFailed, result.ERROR);
            return;
        }
        
        // 처음 부르는 경우 Clear 후 받아오기
        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            PVPBattleHistoryManager.instance.Clear();
        }

        foreach (var history in result.history_list)
        {
            PVPBattleHistoryManager.instance.AddBattleHistoryInfo(new PVPBattleHistoryInfo(history));
        }

        PVPBattleHistoryManager.instance.Sort();
        
        PVPBattleHistoryManager.instance.CategorizeDataByType(PVPManager.instance.myRankInfo.season);
        
        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetBattleHistorySucceeded, ErrorCodes.SUCCESS);
    }

    private void OnReqMyPVPReward(string postString, string responseString)
    {
        Packet_REQ_MY_REWARD_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_MY_REWARD_PVP>(postString);
        Result_REQ_MY_REWARD_PVP result = ParseRecievePacket<Result_REQ_MY_REWARD_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            PVPManager.instance.myRankInfo.UpdateHasSeasonReward(false);
            EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRewardFailed, result.ERROR);
            return;
        }

        PVPManager.instance.myRankInfo.UpdateHasSeasonReward(false);

        // 보상 적용! 레드 루비, 재화 아이템, 크리쳐 등등
        PVPManager.instance.TakeAndApplyReward(result);

        EventGenerator.instance.UpdatePVPNetwork(PVPNetworkEventType.GetMyRewardSucceeded, ErrorCodes.SUCCESS);
        bool hasNewPermanentAchievement = false;
        if (result.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve achieveInfo in result.permanent_achieve_arr)
            {
                if (achieveInfo.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(
                                                                DataFunc.ConvertHexU32(achieveInfo.acv_permanent_code)));
                    hasNewPermanentAchievement = true;
                }
            }
        }

        if (hasNewPermanentAchievement)
        {
            SystemNotificationManager.instance.Notify();
        }
    }

    private void OnReqPVPStart(string postString, string responseString)
    {
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);
        
        Packet_REQ_START_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_START_PVP>(postString);
        Result_REQ_START_PVP result = ParseRecievePacket<Result_REQ_START_PVP>(sendPacket, responseString);
        
        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            PVPManager.instance.OnStartGameFailed(result.CMD, result.ERROR);
            return;
        }

        int dgId = DataFunc.ConvertHexU32(result.dg_code);
        List<DungeonData> dungeons = DungeonManager.instance.GetDungeonsInRegion(2304);
        if (Global.IsValidValue(result.dg_code) && Global.IsValidValue(dgId) && dungeons.Exists((x) => x.dgId == dgId))
        {
            DungeonManager.instance.SetCurrentDungeon(dgId);
        }
        else
        {
            DungeonManager.instance.SetCurrentDungeon(dungeons[UnityEngine.Random.Range(0, dungeons.Count)].dgId);
        }

        if (sendPacket.is_revenge)
        {
            PVPManager.instance.SetOppPVPTeam(result.revenge_lordinfo);
        }
        else
        {
            PVPManager.instance.SetOppPVPTeam(PVPManager.instance.myMatchingPVPTeams.Find(e => e.userId == sendPacket.opp_lord_idx));
        }

        // 스테미나 설정
        PVPManager.instance.myPVPStaminaInfo.SetCurValue(result.left_stamina);
        
        // 던전 키를 마이 로드에 설정하고 던전 시작
        LordUserManager.instance.lordUser.dungeonKey = result.dungeon_key;

        // 리플레이는 퓨어 서버 데이터를 기반으로 합니다.
        LordUserManager.instance.lordUser.replay = result.replay;

        // PVP 시작
        LordUserManager.instance.dungeonClientReward.DungeonStart();

		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();
        GameApp.instance.gameSceneType = GameSceneType.Dungeon;
        PVPManager.instance.OnStartGameCompleted();
    }

    private void OnReqPVPResult(string postString, string responseString)
    {
        Packet_REQ_RESULT_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(postString);
        Result_REQ_RESULT_PVP result = ParseRecievePacket<Result_REQ_RESULT_PVP>(sendPacket, responseString);
        
        dungeonPostString = postString;
        dungeonResponseString = responseString;

        if(result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        //결과보상 적용
        if(result.reward_stamina_pvp > 0)
        {
            //적용은 늦게 하지만 보상 아이콘은 결과창에서 바로 노출하기 위해서 아래에서 지우고
            //결과창이 뜨면서 적용된 스테미나로 한번 더 호출해서 보상을 뿌린다.
            LordUserManager.instance.dungeonServerReward.RewardFirstClear(true, 0, 0, 0, 0, result.reward_stamina_pvp, RecruitType.None, null, null, null, null, null, null, null);   
        }

        // 던전실패 - 던전종료 - 결과창돌입 실패같은 케이스때 결과창이 출력되어 있다면 여기서 바로 나머지 결과 처리를 하고,
        // 결과창이 출력되어 있지 않다면 결과창 출력시 호출되는 ExcuteDungeonResult에서 처리를 하기 위해 
        // 값을 넣어두고 끝낸다. 
        GameOverGUI window = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if(window.isExpectRefreshPacket == true)
        {
            ExcutePVPResult();
        }
    }

    private void OnReqFriendlyPVPResult(string postString, string responseString)
    {
        Packet_REQ_RESULT_FRIENDLYPVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_FRIENDLYPVP>(postString);
        Result_REQ_RESULT_FRIENDLYPVP result = ParseRecievePacket<Result_REQ_RESULT_FRIENDLYPVP>(sendPacket, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;

        if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        GameOverGUI window = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (window.isExpectRefreshPacket == true)
        {
            ExcuteFriendlyPVPResult();
        }
    }

    private void OnReqPVPResultForCancelledRestoration(string postString, string responseString)
    {
        Packet_REQ_RESULT_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(postString);
        Result_REQ_RESULT_PVP result = ParseRecievePacket<Result_REQ_RESULT_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        if (result.ERROR != ErrorCodes.SUCCESS && result.ERROR != ErrorCodes.ERROR_PVP_INVALID_CREATURES)
        {
            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result,
                        new MessageBoxData.DelegateResultHanlder(FallbackSendReqPVPResultForCancelledRestoration), false);
            }
            else
                AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);

            return;
        }

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        if (result.item_list != null)
        {
            foreach (var item in result.item_list)
            {
                if (item != null)
                    InventoryItemManager.instance.UpdateItem(item);
            }
        }

        bool hasNewPermanentAchievement = false;

        if (result.daily_achieve)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(
                                                        DataFunc.ConvertHexU32(result.daily_achieve_code)));
            hasNewPermanentAchievement = true;
        }

        if (result.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve achieveInfo in result.permanent_achieve_arr)
            {
                if (achieveInfo.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(
                                                                DataFunc.ConvertHexU32(achieveInfo.acv_permanent_code)));
                    hasNewPermanentAchievement = true;
                }
            }
        }

        if (hasNewPermanentAchievement)
        {
            SystemNotificationManager.instance.Notify();
        }

        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPHasBeenDefeated), null, false);
    }

    public bool ExcutePVPResult()
    {
        Packet_REQ_RESULT_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_PVP>(dungeonPostString);
        Result_REQ_RESULT_PVP result = ParseRecievePacket<Result_REQ_RESULT_PVP>(sendPacket, dungeonResponseString);

        if (result.ERROR != ErrorCodes.SUCCESS && result.ERROR != ErrorCodes.ERROR_PVP_INVALID_CREATURES)
        {
            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result,
                            new MessageBoxData.DelegateResultHanlder(FallbackSendReqPVPResult), false);
                return false;
            }

            AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);

            LordUserManager.instance.lordUser.dungeonKey = 0;
            GameConfig.instance.isUsedAuto = false;
            EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);
            
            dungeonPostString = string.Empty;
            dungeonResponseString = string.Empty;

            return true;
        }

        // 보상 아이템 지급 - 결과 플레이 이미 효과가 되어 있다!
        // 아이템이나 보물상자등을 통해 재화가 증가하는 경우 
        // 결과창의 값에 추가하기 위해 이루어진다.

        LordUserManager.instance.lordUser.dungeonKey = 0;
        ++(result.my_rank);
        
        PVPManager.instance.CalculateAndCacheResultRankInfo(sendPacket.is_win, result);

        // 리워드 정보
        DungeonServerReward reward = LordUserManager.instance.dungeonServerReward;

        bool isWinRewardValid = (result.view_join_reward != null);
        if (isWinRewardValid == true)
        {   
            PVPManager.instance.myRankInfo.UpdateOffenseBattleCount(result.my_attack_count);
            
            PvpReward winReward = new PvpReward();
            winReward.gold = result.view_join_reward.gold;
            winReward.cashNum = result.view_join_reward.jewelry;
            winReward.manastoneNum = result.view_join_reward.manastone;
            winReward.stamina = (byte)result.view_join_reward.stamina;
            winReward.itemCode = DataFunc.ConvertHexU32(result.view_join_reward.item_code);
            winReward.itemCount = result.view_join_reward.item_count;

            reward.SetPVPOffenseRewardData(winReward);
        }
        else
        {
            reward.SetPVPOffenseRewardData(null);
        }

        // 스테이지 보상
        if (result.reward_stamina > 0)
            reward.AddRewardInfo(RewardType.Stamina_PVP, 
                (isWinRewardValid == true) ? result.view_reward.stamina : result.reward_stamina);
        
        // 인벤토리 업데이트!
        // 1회 승리보상에 포함된 아이템을 정리
        if (result.item_list != null)
        {
            bool isWinItemRewardAdded = false;
            foreach (ItemInfo info in result.item_list)
            {
                int itemCount = 0;
                InventoryItemData derivativeItem = InventoryItemManager.instance.GetItem(info.item_idx);
                if(derivativeItem == null)
                {
                    itemCount = info.item_count;
                }
                else
                {
                    itemCount = info.item_count - derivativeItem.count;
                }

                InventoryItemManager.instance.UpdateItem(info);

                // 전투와 관련된 최초 보상의 출력
                if (isWinRewardValid == true)
                {
                    if (result.view_reward.item_count > 0 && isWinItemRewardAdded == false)
                    {
                        isWinItemRewardAdded = true;
                        int itemCode = DataFunc.ConvertHexU32(result.view_reward.item_code);
                        ScoreGradeReward sgReward = reward.AddRewardInfo( RewardType.Item,
                            result.view_reward.item_count, itemCode, -1, itemCode );
                        reward.SetRewardAddtionalData(sgReward);
                    }
                }
                else
                {
                    int itemCode = DataFunc.ConvertHexU32(info.item_code);
                    ScoreGradeReward sgreward = reward.AddRewardInfo
                                                (RewardType.Item, itemCount, itemCode, -1, info.item_idx);

                    //sgreward가 null인 경우는 예외처리되어 출력되지 않습니다
                    reward.SetRewardAddtionalData(sgreward);
                }

            }
        }

        // 유저 정보 업데이트하기
        LordUser lordUser = LordUserManager.instance.lordUser;

        // 레드 루비 업데이트
        if (result.lord_info.cash_jewelry - lordUser.cashJewelry > 0)
        {
            if (isWinRewardValid == true)
            {
                reward.AddRewardInfo(RewardType.RedRuby, result.view_reward.jewelry);
            }
            else
            {
                reward.AddRewardInfo(RewardType.RedRuby,
                    result.lord_info.cash_jewelry - lordUser.cashJewelry);
            }
            GameStatistics.instance.Cash("PVP", result.lord_info.cash_jewelry - lordUser.cashJewelry);
        }

        // 골드 업데이트
        if (result.lord_info.gold - lordUser.gold > 0)
        {
            if (isWinRewardValid == true)
            {
                reward.AddRewardInfo(RewardType.Gold, result.view_reward.gold);
            }
            else
            {
                reward.AddRewardInfo(RewardType.Gold,
                    result.lord_info.gold - lordUser.gold);
            }
            
            GameStatistics.instance.Gold("PVP", result.lord_info.gold - lordUser.gold);
        }

        // 마나석 업데이트
        if (result.lord_info.manastone - lordUser.manaStone > 0)
        {
            if (isWinRewardValid == true)
            {
                reward.AddRewardInfo(RewardType.ManaStone, result.view_reward.manastone);
            }
            else
            {
                reward.AddRewardInfo(RewardType.ManaStone,
                    result.lord_info.manastone - lordUser.manaStone);
            }
            
            GameStatistics.instance.Manastone("PVP", result.lord_info.manastone - lordUser.manaStone);
        }

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        bool hasNewPermanentAchievement = false;

        if (result.daily_achieve)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(
                                                        DataFunc.ConvertHexU32(result.daily_achieve_code)));
            hasNewPermanentAchievement = true;
        }

        if (result.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve achieveInfo in result.permanent_achieve_arr)
            {
                if (achieveInfo.permanent_achieve)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(
                                                    DataFunc.ConvertHexU32(achieveInfo.acv_permanent_code)));
                    hasNewPermanentAchievement = true;
                }
            }
        }

        if (hasNewPermanentAchievement)
        {
            SystemNotificationManager.instance.Notify();
        }

        GameStatistics.instance.PVPResult(PVPManager.instance.isRevengeBattle, sendPacket.is_win, PVPManager.instance.resultRankInfo.rank,
                PVPManager.instance.resultRankInfo.honourPoint - PVPManager.instance.myRankInfo.honourPoint,
                PVPManager.instance.myPVPTeam.GetAllCreatureDatas());

        GameConfig.instance.isUsedAuto = false;
        EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

        dungeonPostString = string.Empty;
        dungeonResponseString = string.Empty;

        return true;
    }

    public bool ExcuteFriendlyPVPResult()
    {
        Packet_REQ_RESULT_FRIENDLYPVP sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_FRIENDLYPVP>(dungeonPostString);
        Result_REQ_RESULT_FRIENDLYPVP friendlyResult = ParseRecievePacket<Result_REQ_RESULT_FRIENDLYPVP>(sendPacket, dungeonResponseString);

        if (friendlyResult.ERROR != ErrorCodes.SUCCESS && friendlyResult.ERROR != ErrorCodes.ERROR_PVP_INVALID_CREATURES)
        {
            if (friendlyResult.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(friendlyResult.CMD, friendlyResult,
                            new MessageBoxData.DelegateResultHanlder(FallbackSendReqPVPResult), false);
                return false;
            }

            AlarmManager.instance.AlarmServerMessage(friendlyResult.CMD, friendlyResult, null, false);

            LordUserManager.instance.lordUser.dungeonKey = 0;
            GameConfig.instance.isUsedAuto = false;
            EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

            dungeonPostString = string.Empty;
            dungeonResponseString = string.Empty;

            return true;
        }

        LordUserManager.instance.lordUser.dungeonKey = 0;
        
        GameConfig.instance.isUsedAuto = false;
        EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

        dungeonPostString = string.Empty;
        dungeonResponseString = string.Empty;

        return true;
    }

    private void OnVisitPVPUser(string postString, string responseString)
    {
        Packet_GET_VISIT_ATTACK_TEAM_PVP sendPacket = UtilFunc.JsonDeserialize<Packet_GET_VISIT_ATTACK_TEAM_PVP>(postString);
        Result_GET_VISIT_ATTACK_TEAM_PVP result = ParseRecievePacket<Result_GET_VISIT_ATTACK_TEAM_PVP>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            GUIManager.instance.visitReserveMode = VisitMode.None;
            GuildSystemManager.instance.PopWindowType();
            AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);
            return;
        }

        if(GUIManager.instance.visitReserveMode != VisitMode.VisitGuildMember)
        {
            GuildSystemManager.instance.SetGuildVisitInfo(null, result, sendPacket.req_lord_idx);
            instance.SendRequestUnknownUserGuildInfo(sendPacket.req_lord_idx, 1);
        }
        else
        {
            ProcessVisitUser(GUIManager.instance.visitReserveMode, sendPacket.req_lord_idx, result.f_lord_info,
            result.creatures, result.equipments, result.pvp_attack_teams, result.lord_mastery,
            result.costumes, result.all_costumes, result.soulgears, result.all_soulgears);
            GUIManager.instance.visitReserveMode = VisitMode.None;
        }        
    }

    private void OnShopListData(string postString, string responseString)
    {
        Packet_GET_SHOP_LIST sendPacket = UtilFunc.JsonDeserialize<Packet_GET_SHOP_LIST>(postString);

        try
        {
            ParseRecievePacket<Result_GET_SHOP_LIST>(sendPacket, responseString);
        }
        catch (Exception)
        {
        }

        Result_GET_SHOP_LIST result = ParseRecievePacket<Result_GET_SHOP_LIST>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            ShopManager.instance.SetOpenUITab(ShopUITabMenu.None);
            AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);
            if (GameApp.instance.gameSceneType == GameSceneType.Login)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }


        ShopManager.instance.RemoveAllPromotionData();

        //클라이언트 시간으로 오픈상점 일자를 바꾸고.
        if (result.local_time != DateTime.MinValue)
            ShopManager.instance.openShopLocalTime = result.local_time;

        if (result.is_update)
        {
            try
            {
                ShopManager.instance.shopOpenTimeIdx = result.shop_time_idx;

                ShopManager.instance.ClearEventInfo();
                ShopManager.instance.ClearEventSetEquip();
                ShopDataManager.instance.SetShopData(result.shop_list);

                //패키지 관련 데이터 처리.
                PackageDataManager.instance.SetPackageData(result.shop_package_list);
                PackageEventControlManager.instance.SetPackageEventControlData(result.shop_package_control);
                PackagePopUpTableManager.instance.SetPackagePopupData(result.shop_package_popup);

                ShopContentsDataManager.instance.SetShopContentsData(result.shop_contents_list);

                if (result.shop_sell_time != null)
                {
                    foreach (ShopSellTime sellTime in result.shop_sell_time)
                    {
                        ShopManager.instance.AddEventInfo(sellTime);
                    }
                }

                if (result.shop_setequip_event != null)
                {
                    foreach (ShopSetEquipEvent equipEvent in result.shop_setequip_event)
                    {
                        ShopManager.instance.AddEventSetEquip(equipEvent);
                    }
                }

                if (GameApp.instance.gameSceneType != GameSceneType.Login)
                {
                    InventoryCostumeManager.instance.UpdateGUIList();
                }


                ShopDataManager.instance.SaveDataCache();
                PackageDataManager.instance.SaveDataCache();
                PackageEventControlManager.instance.SaveDataCache();
                PackagePopUpTableManager.instance.SaveDataCache();
                ShopManager.instance.SaveEventCache();
                ShopManager.instance.SaveEventSetEquipCache();
                ShopContentsDataManager.instance.SaveDataCache();
            }
            catch (Exception )
            {
                ShopManager.instance.shopOpenTimeIdx = 0;
            }

            ShopManager.instance.isNeedLoadShopDataCache = false;
            EventGenerator.instance.UpdateGUI(GUIEventType.UpdateShopList);
        }
        else if (ShopManager.instance.isNeedLoadShopDataCache == true)
        {
            ShopDataManager.instance.LoadDataCacheFast();
            PackageDataManager.instance.LoadDataCacheFast();
            PackageEventControlManager.instance.LoadDataCacheFast();
            PackagePopUpTableManager.instance.LoadDataCacheFast();
            ShopManager.instance.LoadEventCache();
            ShopManager.instance.LoadEventSetEquipCache();
            ShopContentsDataManager.instance.LoadDataCacheFast();
            ShopManager.instance.isNeedLoadShopDataCache = false;
        }

        if (GameApp.instance.gameSceneType == GameSceneType.Login)
        {
            networkContentHelper.ProcessLogin();
        }

        if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
        {
            return;
        }

        //오픈할 상점을 통해 상점의 tab을 엶
        if (ShopManager.instance.openTabMenu != ShopUITabMenu.None)
        {
            GUIManager.instance.OpenWindow(WindowType.Shop);
        }
        else if (ContentsShopManager.instance.openTabMenu == ShopContentMenuType.Honor)
        {
            WindowGUI window = GUIManager.instance.GetWindow(WindowType.PVP);
            if (window != null)
                window.gameObject.SetActive(false);
              
            GUIManager.instance.OpenWindow(WindowType.ContentsShop);
        }
        else if (ContentsShopManager.instance.openTabMenu == ShopContentMenuType.CoinEvent)
        {
            //이벤트 코인 일때
            GUIManager.instance.CloseWindow(WindowType.MainLobby);
            GUIManager.instance.OpenWindow(WindowType.EventCoinShop);
        }
        else if (ContentsShopManager.instance.openTabMenu == ShopContentMenuType.Guild)
        {
			GUIManager.instance.CloseWindow(WindowType.GuildLobbyGUI);
            GUIManager.instance.CloseWindow(WindowType.SoulGearGUI);
            GUIManager.instance.OpenWindow(WindowType.GuildShop);
        }

    }

    private void OnShopBuy(string postString, string responseString)
    {
        Packet_SHOP_BUY sendPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
            {
                ShopManager.instance.ProcessAskExpandEquipmentInven();
            }
            else if(result.ERROR == ErrorCodes.ERROR_MONSTER_INVEN_FULL)
            {
                ShopManager.instance.ProcessAskExpandMonsterInven();
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);
            }
            
            ShopManager.instance.purchasingShopID = -1;
            return;
        }

        OnUpdateShopBuy(sendPacket.shop_code, result, false);
    }

    private void OnContentsShopBuy(string postString, string responseString)
    {
        Packet_SHOP_BUY_CONTENTS sendPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY_CONTENTS>(postString);
        Result_SHOP_BUY_CONTENTS result = ParseRecievePacket<Result_SHOP_BUY_CONTENTS>(sendPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_ECOIN_NOT_FOUND_EVENT)
            {
                EventGenerator.instance.UpdateEventCoinChangeState(CoinEventStateType.ServerError);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result, null, false);
            }
            return;
        }

        OnUpdateShopBuy(sendPacket.shop_code, result, true);        
    }
}
