/*
 * Applies server responses to client state for the dimension break mode: restart, stage matching,
 * rematching, stamina, game start and game result. It also handles package shop popups, the
 * equipment book, birthday logs, terms, promotions, nickname changes, event coin tables, equipment
 * locks, guide quests and defense game starts. Most handlers deserialize the packet they sent from
 * postString, parse the reply against it with ParseRecievePacket, report a non-success ERROR and
 * stop, or else push the result into a singleton manager and raise an EventGenerator event. The
 * dimension game result is split in two: one handler stores the raw strings in dungeonPostString
 * and dungeonResponseString, and ExcuteDimensionGameResult parses them again when it runs. Several
 * login-time handlers call networkContentHelper.ProcessLogin on success and on failure, so the
 * login sequence keeps going either way.
 */
using System;
using UnityEngine;
using System.Text;
using BestHTTP;
using SimpleJSON;

using ES2InternalType = ES2Type;

public partial class NetworkManager : MonoBehaviour, NPA.INPListenerType
{
    /// <summary>
    /// Closes the input-blocking window before anything else, so the screen is released on failure
    /// as well as on success. On success it reinitializes the player's break info, then resets
    /// stamina from the reply, then starts the async restart, in that order.
    /// </summary>
    private void OnReqDimensionBreakRestart(string postString, string responseString)
    {
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        Packet_REQ_RESET_PENETRATION recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESET_PENETRATION>(postString);
        Result_REQ_RESET_PENETRATION result = ParseRecievePacket<Result_REQ_RESET_PENETRATION>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            // ERROR_PVP_CHECK_TIME is shown as a client-side message, without the result object.
            // Every other error code goes through the server message path.
            if (result.ERROR == ErrorCodes.ERROR_PVP_CHECK_TIME)
            {
                AlarmManager.instance.AlarmClientMessage(result.ERROR, null);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        DimensionBreakManager.instance.ReinitMyDimensionBreakInfo();
        DimensionBreakManager.instance.ResetMyDimensionStaminaInfo(result);

        DimensionBreakManager.instance.RestartDimensionBreakAsync();
    }

    /// <summary>
    /// Handles a stage matching reply. Unless it is the cleared final stage, it first checks the
    /// server's flags against the locally cached stage info. When they disagree and the request was
    /// not mandatory, it sends the matching request again and returns early, leaving state
    /// untouched and raising no event. Otherwise it records combo wins and the rematching count,
    /// stores the stage info when needed, and raises StartDimensionBreakSucceeded.
    /// </summary>
    private void OnReqDimensionStageMatching(string postString, string responseString)
    {
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        Packet_REQ_STAGE_MATCHING recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_MATCHING>(postString);
        Result_REQ_STAGE_MATCHING result = ParseRecievePacket<Result_REQ_STAGE_MATCHING>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_PVP_CHECK_TIME)
            {
                AlarmManager.instance.AlarmClientMessage(result.ERROR, null);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        // Stage 10 with is_clear == 1 sets isClear and skips the cache check entirely. Any other
        // stage goes through the comparison below. For example, stage 10 with is_clear 0 is still
        // checked.
        bool isClear = false;
        if (result.stage == 10 && result.is_clear == 1)
        {
            isClear = true;
        }
        else
        {
            // setStage starts true. It turns false only when the cache is missing and is_continue
            // is true, or when the cache exists but its continue or clear flags differ from the
            // reply.
            bool setStage = true;
            DimensionStageInfo dimensionStageInfo = DimensionBreakManager.instance.GetDimensionStageInfo(result.stage);
            if (dimensionStageInfo == null)
            {
                if (result.is_continue == true)
                {
                    // 데이타가 없을 경우에는, 진입했던 경험이 없었으며, 
                    // 이 상태에서 is_continue가 true면, 차단리스트 최대 스테이지까지 도전할 수 있으므로 한바퀴 레이스를 다시 돌아야 한다.
                    setStage = false;
                }
            }
            else
            {
                // The reply carries is_clear as an int while the cache holds a bool, so 1 maps to
                // true and any other value maps to false before the two are compared.
                bool isResultClear = (result.is_clear == 1) ? true : false;
                if (dimensionStageInfo.isContinue != result.is_continue || dimensionStageInfo.isClear != isResultClear)
                {
                    // 던전차단의 데이타 값을 불신할 경우에는 한바퀴 레이스를 돌면서 다시 진입해서 데이타를 갱신해야 한다.
                    setStage = false;
                }
            }

            // A mandatory request never triggers this resend. The resend converts dg_code from
            // hex, reuses the combat force from the sent packet, and passes true as its last
            // argument.
            if (recvPacket.is_mandatory == false && setStage == false)
            {
                SendReqDimensionStageMatching(result.stage, DataFunc.ConvertHexU32(result.dg_code), recvPacket.combat_force, true);
                return;
            }
        }

        DimensionBreakManager.instance.SetMyDimensionBreakInfo(result.combo_win, result.rematching_count);

        // Stage info is stored only for a clear, a mandatory request, or a reply with is_continue
        // false. For example, stage 3 with is_continue true, a matching cache and no mandatory
        // flag updates only combo_win and rematching_count here. The success event is still
        // raised.
        if (isClear || recvPacket.is_mandatory == true || result.is_continue == false)
        {
            // When the server returns an invalid dg_code, the code sent in the request is used, so
            // the stored stage info still has a dungeon code.
            if (Global.IsInvalidValue(result.dg_code))
            {
                result.dg_code = recvPacket.dg_code;
            }

            DimensionBreakManager.instance.SetDimensionStageInfo(result, result.is_continue);
            DimensionBreakManager.instance.SetCurrentDimensionStageInfo(result.stage);
        }

        EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.StartDimensionBreakSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Handles a paid rematch of the current stage. It updates break info and stage info, then sets
    /// the current stage, then applies lord_info. Cash spent is reported to statistics from a
    /// snapshot taken before lord_info is applied.
    /// </summary>
    private void OnReqDimensionStageRematching(string postString, string responseString)
    {
        GUIManager.instance.CloseWindow(WindowType.InputBreaker);

        Packet_REQ_STAGE_REMATCHING recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_REMATCHING>(postString);
        Result_REQ_STAGE_REMATCHING result = ParseRecievePacket<Result_REQ_STAGE_REMATCHING>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_PVP_CHECK_TIME)
            {
                AlarmManager.instance.AlarmClientMessage(result.ERROR, null);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        DimensionBreakManager.instance.SetMyDimensionBreakInfo(result.combo_win, result.rematching_count);
        DimensionBreakManager.instance.SetDimensionStageInfo(result);
        DimensionBreakManager.instance.SetCurrentDimensionStageInfo(result.stage);

        // The snapshot must be read before UpdateServerData replaces the lord's values. The logged
        // amount is new cash minus this snapshot. For example, 500 before and 400 after logs -100.
        long cashSnapshot = LordUserManager.instance.lordUser.cash;
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        // The product id is looked up with rematching_count - 1. A returned count of 1 reads index
        // 0, and a count of 3 reads index 2. The id is logged in hex with ToString("X").
        int productId = StagerematchingDataManager.instance.GetRematchingProductId(result.rematching_count - 1);
        GameStatistics.instance.CashConsume("상점", productId.ToString("X"), (int)(LordUserManager.instance.lordUser.cash - cashSnapshot));

        EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RematchingCurrentStageSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Handles the shop purchase tied to a stage rematch. It parses with an extra null argument. On
    /// failure it raises RematchingCurrentStageFailed before showing the alarm. On success it
    /// applies lord info, the daily purchase limit and the first-purchase record, then raises
    /// RematchingCurrentStageSucceeded.
    /// </summary>
    private void OnBuyStageRematchingItem(string postString, string responseString)
    {
        Packet_SHOP_BUY recvPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(recvPacket, responseString, null);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RematchingCurrentStageFailed, ErrorCodes.SUCCESS);

            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        // The limit entry is optional. When present, it updates the existing record found by
        // daily_type and the hex code, or adds a new one when no record exists, so no duplicate
        // entry is created.
        DailyCountInfo limitCount = result.daily_limit_count;
        if (limitCount != null)
        {
            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(limitCount.daily_type, DataFunc.ConvertHexU64(limitCount.daily_code));
            if (limitCountInfo == null)
                LimitCountManager.instance.AddLimitCount(limitCount);
            else
                limitCountInfo.UpdateLimitCount(limitCount);
        }

        // The first-purchase record is added only when it is not already there, so buying the same
        // shop code again leaves it unchanged.
        int shopCode = DataFunc.ConvertHexU32(recvPacket.shop_code);
        if (!ShopManager.instance.IsHaveFirstPurchase(shopCode))
        {
            ShopManager.instance.AddFirstPurchase(shopCode);
        }

        EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RematchingCurrentStageSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Replaces the player's dimension stamina with the server values. On error it shows the server
    /// message and raises no event.
    /// </summary>
    private void OnUpdateDimensionStaminaInfo(string postString, string responseString)
    {
        Packet_UPDATE_RESET_COUNT recvPacket = UtilFunc.JsonDeserialize<Packet_UPDATE_RESET_COUNT>(postString);
        Result_UPDATE_RESET_COUNT result = ParseRecievePacket<Result_UPDATE_RESET_COUNT>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        DimensionBreakManager.instance.SetMyDimensionStaminaInfo(result);

        EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.UpdateDimensionStaminaSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Failures go to DimensionBreakManager.OnStartGameFailed, not straight to an alarm. On success
    /// the dungeon key and replay are stored, reward tracking starts, and the scene type is set to
    /// Dungeon before OnStartGameCompleted is called.
    /// </summary>
    private void OnReqDimensionGameStart(string postString, string responseString)
    {
        Packet_REQ_STAGE_START recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_START>(postString);
        Result_REQ_STAGE_START result = ParseRecievePacket<Result_REQ_STAGE_START>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            DimensionBreakManager.instance.OnStartGameFailed(result.CMD, result.ERROR);
            return;
        }

        LordUserManager.instance.lordUser.dungeonKey = result.dungeon_key;
        LordUserManager.instance.lordUser.replay = result.replay;
        LordUserManager.instance.dungeonClientReward.DungeonStart(null, false);
        GameApp.instance.gameSceneType = GameSceneType.Dungeon;
        DimensionBreakManager.instance.OnStartGameCompleted();
    }

    /// <summary>
    /// Parses the reply only to decide on cleanup. The raw strings are kept in fields, so
    /// ExcuteDimensionGameResult can parse them again later without the caller's arguments.
    /// </summary>
    private void OnReqDimensionGameResult(string postString, string responseString)
    {
        Packet_REQ_STAGE_RESULT recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_RESULT>(postString);
        Result_REQ_STAGE_RESULT result = ParseRecievePacket<Result_REQ_STAGE_RESULT>(recvPacket, responseString);

        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // The local save under Global.tagSave and the game snapshot are deleted for every outcome
        // except ERROR_NOT_CONNECTED_NETWORK. A reply that never reached the server therefore
        // keeps the local state.
        if (result.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        // 대기 중 일 경우에는 바로 실행함.
        GameOverGUI gameOverGUI = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        // When the game over window is already waiting for this packet, the result is applied now.
        // Otherwise the stored strings stay in place until ExcuteDimensionGameResult is called.
        if (gameOverGUI.isExpectRefreshPacket == true)
        {
            ExcuteDimensionGameResult();
        }
    }

    /// <summary>
    /// Applies the stored dimension game result. It returns false only for
    /// ERROR_NOT_CONNECTED_NETWORK. In that case the alarm gets FallbackSendReqDimensionGameResult
    /// as its callback, and the stored strings and dungeon key are left as they are. Every other
    /// path clears the dungeon key, turns off auto play, raises ReadyDungeonResultData, empties
    /// both stored strings and returns true.
    /// </summary>
    public bool ExcuteDimensionGameResult()
    {
        Packet_REQ_STAGE_RESULT recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_STAGE_RESULT>(dungeonPostString);
        Result_REQ_STAGE_RESULT result = ParseRecievePacket<Result_REQ_STAGE_RESULT>(recvPacket, dungeonResponseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result, FallbackSendReqDimensionGameResult);
                return false;
            }

            AlarmManager.instance.AlarmServerMessage(result.CMD, result);

            LordUserManager.instance.lordUser.dungeonKey = 0;
            GameConfig.instance.isUsedAuto = false;
            EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

            dungeonPostString = string.Empty;
            dungeonResponseString = string.Empty;

            return true;
        }

        LordUserManager.instance.lordUser.dungeonKey = 0;
        // Win or loss is read from the sent packet, not from the reply. A win lets
        // DimensionBreakManager take and apply the reward. A loss only applies lord_info.
        if (recvPacket.is_win == true)
        {
            DimensionBreakManager.instance.TakeAndApplyReward(result);
        }
        else
        {
            LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
            EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);
        }

        // Set when at least one achievement is queued, so that Notify runs once after every entry
        // has been enqueued rather than once per achievement.
        bool takeSystemNotification = false;

        if (result.daily_achieve == true)
        {
            // The daily achievement code comes as a hex string and is converted before the
            // achievement is marked as subjected. The returned value is queued for notification.
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(result.daily_achieve_code)));
            takeSystemNotification = true;
        }

        // The permanent achievement array may be null. Only entries whose permanent_achieve flag
        // is true are queued, so an array with three entries and one flagged queues one
        // notification.
        if (result.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve achieve in result.permanent_achieve_arr)
            {
                if (achieve.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(achieve.acv_permanent_code)));
                    takeSystemNotification = true;
                }
            }
        }

        if (takeSystemNotification == true)
        {
            SystemNotificationManager.instance.Notify();
        }

        // Stage clear statistics are recorded after a win and after a loss alike, with the sent
        // stage cast to int.
        GameStatistics.instance.DimenstionBreakClear((int)recvPacket.stage);

        GameConfig.instance.isUsedAuto = false;
        EventGenerator.instance.DungeonEvent(DungeonEvent.ReadyDungeonResultData);

        dungeonPostString = string.Empty;
        dungeonResponseString = string.Empty;

        return true;
    }

    /// <summary>
    /// Only reports errors from the combat force save. ERROR_PVP_CHECK_TIME is ignored silently,
    /// and success has no further effect.
    /// </summary>
    private void OnDimensionBreakMatchingPP(string postString, string responseString)
    {
        Packet_SET_SAVE_FORCE recvPacket = UtilFunc.JsonDeserialize<Packet_SET_SAVE_FORCE>(postString);
        Result_SET_SAVE_FORCE result = ParseRecievePacket<Result_SET_SAVE_FORCE>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if(result.ERROR != ErrorCodes.ERROR_PVP_CHECK_TIME)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }
    }

    /// <summary>
    /// Ignores the latency reply: both strings are unused and the method returns at once.
    /// </summary>
    private void OnLatency(string postString, string responseString)
    {
        return;
    }

    /// <summary>
    /// Runs during login. The popup data saved in the file is loaded first and then overlaid with
    /// the server's popup_list. ProcessLogin is called on the error path as well, so login
    /// continues.
    /// </summary>
    private void OnGetMyPackageShopPopupInfoWhenLogin(string postString, string responseString)
    {
        Packet_GET_MY_SHOP_POPUP_INFO recvPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_SHOP_POPUP_INFO>(postString);
        Result_GET_MY_SHOP_POPUP_INFO result = ParseRecievePacket<Result_GET_MY_SHOP_POPUP_INFO>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            networkContentHelper.ProcessLogin();
            return;
        }

        PackageShopManager.instance.LoadPopupDataFromFile();
        PackageShopManager.instance.SetPopupShowServerData(result.popup_list);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Applies the server's state for one popup, then refreshes the display data for the popup code
    /// that was sent.
    /// </summary>
    private void OnSetMyPackageShopPopupInfo(string postString, string responseString)
    {
        Packet_SET_MY_SHOP_POPUP_INFO recvPacket = UtilFunc.JsonDeserialize<Packet_SET_MY_SHOP_POPUP_INFO>(postString);
        Result_SET_MY_SHOP_POPUP_INFO result = ParseRecievePacket<Result_SET_MY_SHOP_POPUP_INFO>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        PackageShopManager.instance.SetPopupShowServerData(result.popup);
        PackageShopManager.instance.RefreshPopupShowData(recvPacket.popup_code);
    }

    /// <summary>
    /// Sets the packet lock wait time to 3 before parsing. The reply's ERROR is not checked here:
    /// the dictionary is rebuilt from equip_books whenever the list is not null. The update event
    /// is raised in every case.
    /// </summary>
    private void OnEquipmentDictionaryVerification(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_EQUIP_BOOK recvPacket = UtilFunc.JsonDeserialize<Packet_GET_EQUIP_BOOK>(postString);
        Result_GET_EQUIP_BOOK result = ParseRecievePacket<Result_GET_EQUIP_BOOK>(recvPacket, responseString);

        if (result.equip_books != null)
        {
            // Clearing and saving happen only for a non-empty list. A null or empty list leaves
            // the existing dictionary and its saved copy unchanged. A list of two entries clears
            // the dictionary, adds both and saves once.
            if (result.equip_books.Count > 0)
            {
                EquipmentDictionaryManager.instance.ClearDictionary();
            }

            foreach (EquipBook data in result.equip_books)
            {
                EquipmentDictionaryManager.instance.AddEquipmentDataID(data.equip_code, data.book_idx);
            }

            if (result.equip_books.Count > 0)
            {
                EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
            }
        }

        EventGenerator.instance.UpdateEquipmentDictionraty();
    }

    /// <summary>
    /// Ignores the score reply and returns at once.
    /// </summary>
    public void OnScoreLoaded(string responseString)
    {
        return;
    }

    /// <summary>
    /// The pending resend entry for this command is removed only after success. On error the entry
    /// stays and the alarm is shown. Success raises ConfirmKidAge.
    /// </summary>
    private void OnKidLogShopBirthDay(string postString, string responseString)
    {
        Packet_LOG_SHOP_BIRTHDAY recvPacket = UtilFunc.JsonDeserialize<Packet_LOG_SHOP_BIRTHDAY>(postString);
        Result_LOG_SHOP_BIRTHDAY result = ParseRecievePacket<Result_LOG_SHOP_BIRTHDAY>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        instance.RemovePacketResend(recvPacket.CMD);
        EventGenerator.instance.UpdateGameAgreement(GameAgreementEvent.ConfirmKidAge);
    }

    /// <summary>
    /// Same flow as the kid birthday log, but success raises ConfirmAdultAge.
    /// </summary>
    private void OnAdultLogShopBirthDay(string postString, string responseString)
    {
        Packet_LOG_SHOP_BIRTHDAY recvPacket = UtilFunc.JsonDeserialize<Packet_LOG_SHOP_BIRTHDAY>(postString);
        Result_LOG_SHOP_BIRTHDAY result = ParseRecievePacket<Result_LOG_SHOP_BIRTHDAY>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        instance.RemovePacketResend(recvPacket.CMD);
        EventGenerator.instance.UpdateGameAgreement(GameAgreementEvent.ConfirmAdultAge);
    }

    /// <summary>
    /// Only reports errors for the terms reply. Success changes no state.
    /// </summary>
    private void OnTermsConditions(string postString, string responseString)
    {
        Packet_TERMS_CONDITIONS recvPacket = UtilFunc.JsonDeserialize<Packet_TERMS_CONDITIONS>(postString);
        Result_TERMS_CONDITIONS result = ParseRecievePacket<Result_TERMS_CONDITIONS>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }
    }

    /// <summary>
    /// Fills PromotionManager from the promotion reply. An error returns silently. An idx of zero
    /// or less resets both dates to DateTime.MinValue and returns, leaving title and type as they
    /// were.
    /// </summary>
    private void OnPromotionInfo(string postString, string responseString)
    {
        Packet_GET_PROMOTION recvPacket = UtilFunc.JsonDeserialize<Packet_GET_PROMOTION>(postString);
        Result_GET_PROMOTION result = ParseRecievePacket<Result_GET_PROMOTION>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            return;
        }

        if (result.idx <= 0)
        {
            PromotionManager.instance.startDate = DateTime.MinValue;
            PromotionManager.instance.endedDate = DateTime.MinValue;
            return;
        }
        
        // Each date is written only when its string is present and DateTime.TryParse succeeds. A
        // missing or unparsable date keeps the value PromotionManager already held.
        if (!string.IsNullOrEmpty(result.start_date))
        {
            DateTime resultStartDate = DateTime.MinValue;
            if (DateTime.TryParse(result.start_date, out resultStartDate))
            {
                PromotionManager.instance.startDate = resultStartDate;
            }
        }

        if (!string.IsNullOrEmpty(result.end_date))
        {
            DateTime resultEndedDate = DateTime.MinValue;
            if (DateTime.TryParse(result.end_date, out resultEndedDate))
            {
                PromotionManager.instance.endedDate = resultEndedDate;
            }
        }

        // The title is first treated as a hex id for the string table. If the converted id is not
        // valid, or the conversion throws, the raw event_title text is used as the title.
        if (result.event_title.IsValidValue())
        {
            try
            {
                int resultTitleUID = DataFunc.ConvertHexU32(result.event_title);
                if (resultTitleUID.IsValidValue())
                {
                    PromotionManager.instance.title = StringTableManager.GetStringAtValue(resultTitleUID);
                }
                else
                {
                    PromotionManager.instance.title = result.event_title;
                }
            }
            catch (Exception)
            {
                PromotionManager.instance.title = result.event_title;
            }
        }

        // The event type is cast to PromotionType. If the cast throws, the type falls back to
        // PromotionType.None.
        try
        {
            PromotionManager.instance.promotionType = (PromotionType)result.event_type;
        }
        catch (Exception)
        {
            PromotionManager.instance.promotionType = PromotionType.None;
        }
    }

    /// <summary>
    /// Builds a query URL from the server name, language, user id, token and OS for the promotion
    /// type given. LordLevel also adds the lord level and takes its language from the account
    /// locale in lower case. DungeonClear takes its language from GameConfig. Any other type leaves
    /// the URL empty, so no web view opens.
    /// </summary>
    public void ShowWebViewForPromotion(PromotionType type, bool fromPlate = false)
    {
        string url = string.Empty;
        string npsn = instance.npaUserId;
        string server = GameConfig.instance.GetShortServerName();
        string os = GameConfig.instance.GetShortSystemType();
        string token = instance.npaUserToken;

        if (type == PromotionType.LordLevel)
        {
            int level = LordUserManager.instance.lordData.lordLevel;
            string lang = NPA.NPAccount.Instance.getLocale().ToString().ToLower();
            string basePath = "https://promo.example/fantasywar";
            url = string.Format("{0}?server={1}&lang={2}&level={3}&npsn={4}&token={5}&os={6}", basePath, server, lang, level, npsn, token, os);
        }
        else if (type == PromotionType.DungeonClear)
        {
            string lang = GameConfig.instance.GetShortLanguage();
            string basePath = "https://promo.example/fwar";
            url = string.Format("{0}?server={1}&lang={2}&npsn={3}&token={4}&os={5}", basePath, server, lang, npsn, token, os);
        }

        if (url.IsValidValue())
        {
            NPA.NPAccount.Instance.ShowWeb(StringTableManager.GetString(UIText.SocialInviteFriendTitle), url);
        }
    }

    /// <summary>
    /// HTTP callback for the lord level promotion check. A null or failed response returns
    /// silently. A promotion_yn value other than y, compared case-insensitively, shows
    /// ERROR_OUT_OF_SERVICE. Any exception, such as a JSON parse failure, is caught and ignored, so
    /// nothing is shown.
    /// </summary>
    private void OnResponseLordLevelPromotion(HTTPRequest originalRequest, HTTPResponse response)
    {
        try
        {
            if (response == null)
            {
                return;
            }

            if (!response.IsSuccess)
            {
                return;
            }

            JSONNode json = JSONNode.Parse(response.DataAsText);

            if (!json["promotion_yn"].Value.ToLower().Equals("y"))
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_OUT_OF_SERVICE, null);
                return;
            }

            ShowWebViewForPromotion(PromotionType.LordLevel);
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Same check as the lord level callback, but a y value opens the DungeonClear promotion page.
    /// </summary>
    private void OnResponseDungeonClearPromotion(HTTPRequest originalRequest, HTTPResponse response)
    {
        try
        {
            if (response == null)
            {
                return;
            }

            if (!response.IsSuccess)
            {
                return;
            }

            JSONNode json = JSONNode.Parse(response.DataAsText);

            if (!json["promotion_yn"].Value.ToLower().Equals("y"))
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_OUT_OF_SERVICE, null);
                return;
            }

            ShowWebViewForPromotion(PromotionType.DungeonClear);
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Handles a nickname change made through the shop buy packet. ERROR_ALREADY_HAS_NICK and
    /// ERROR_RESERVE_ERROR get client messages, and other errors use the server message. On success
    /// lord_info is applied before the purchase-complete event is raised with the hex shop code
    /// converted.
    /// </summary>
    private void OnChangeNickName(string postString, string responseString)
    {
        Packet_SHOP_BUY recvPacket = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_ALREADY_HAS_NICK)
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_ALREADY_HAS_NICK, null);
            }
            else if (result.ERROR == ErrorCodes.ERROR_RESERVE_ERROR)
            {
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_RESERVE_ERROR, null);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        EventGenerator.instance.UpdateShopBuyComplete(DataFunc.ConvertHexU32(result.shop_code), result);
    }

    /// <summary>
    /// Loads the event coin tables. On success the current event coin data is always cleared first.
    /// Then, when is_update is true, all three tables are rebuilt from the reply and cached. When
    /// it is false, the cache is loaded instead. Either way SetCurrentEventCoin runs last.
    /// </summary>
    private void OnGetEventCoinEventTable(string postString, string responseString)
    {
        Packet_GET_EVENT_COIN_EVENT_TABLE recvPacket = UtilFunc.JsonDeserialize<Packet_GET_EVENT_COIN_EVENT_TABLE>(postString);
        Result_GET_EVENT_COIN_EVENT_TABLE result = ParseRecievePacket<Result_GET_EVENT_COIN_EVENT_TABLE>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);

            // In the Title scene this reply is part of login, so ProcessLogin is called on failure
            // as well as after success.
            if (GameApp.instance.gameSceneType == GameSceneType.Title)
            {
                networkContentHelper.ProcessLogin();
            }
            return;
        }

        EventManager.instance.EventCoinClear();

        if (result.is_update == true)
        {
            EventManager.instance.eventCoinEventTableIdx = result.event_coin_time_idx;
            // Each list may be null or empty and is then skipped. Every entry is wrapped in a new
            // info object and added one at a time. The cache is saved only after all three lists
            // are added.
            if (result.system_event_coin_event != null && result.system_event_coin_event.Count > 0)
            {
                foreach (SystemEventCoinEventTable eventCoinEvent in result.system_event_coin_event)
                {
                    EventCoinEventInfo eventCoinEventInfo = new EventCoinEventInfo();
                    eventCoinEventInfo.AddEventCoinEventInfo(eventCoinEvent);
                    EventManager.instance.AddEventInfo(eventCoinEventInfo);
                }
            }

            if (result.system_event_coin_reward != null && result.system_event_coin_reward.Count > 0)
            {
                foreach (SystemEventCoinRewardTable eventCoinReward in result.system_event_coin_reward)
                {
                    EventCoinRewardInfo eventCoinRewardInfo = new EventCoinRewardInfo();
                    eventCoinRewardInfo.AddEventCoinRewardInfo(eventCoinReward);
                    EventManager.instance.AddEventRewardInfo(eventCoinRewardInfo);
                }
            }

            if (result.system_event_coin_equip_success_prob != null && result.system_event_coin_equip_success_prob.Count > 0)
            {
                foreach (SystemEventCoinEquipSuccessProb eventCoinEquipSuccessProb in result.system_event_coin_equip_success_prob)
                {
                    EventCoinEquipSuccessInfo eventCoinEquipSuccessInfo = new EventCoinEquipSuccessInfo();
                    eventCoinEquipSuccessInfo.AddEventCoinEquipSuccessInfo(eventCoinEquipSuccessProb);
                    EventManager.instance.AddEventEquipSuccessInfo(eventCoinEquipSuccessInfo);
                }
            }

            EventManager.instance.SaveEventCoinDataCache();
        }
        else
        {
            EventManager.instance.LoadEventCoinDataCache();
        }

        EventManager.instance.SetCurrentEventCoin();

        if (GameApp.instance.gameSceneType == GameSceneType.Title)
        {
            networkContentHelper.ProcessLogin();
        }
    }

    /// <summary>
    /// Applies an equipment lock change. Failure shows the message and, in the Title scene,
    /// continues login. On success the item is updated and the DisAssemblyLock event is raised only
    /// when the reply carries an equipment entry.
    /// </summary>
    private void OnSetEquipmentDisassemblyLock(string postString, string responseString)
    {
        Packet_EQUIPMENT_LOCK recvPacket = UtilFunc.JsonDeserialize<Packet_EQUIPMENT_LOCK>(postString);
        Result_EQUIPMENT_LOCK result = ParseRecievePacket<Result_EQUIPMENT_LOCK>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);

            if (GameApp.instance.gameSceneType == GameSceneType.Title)
            {
                networkContentHelper.ProcessLogin();
            }

            return;
        }

        if (result.equipment != null)
        {
            InventoryEquipmentManager.instance.UpdateItem(result.equipment);

            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.DisAssemblyLock, result.equipment.equip_idx, true);
        }
    }

    /// <summary>
    /// Applies a guide quest sub clear. On failure the alarm gets ReClearGuideQuestSub as its
    /// callback. On success the resend entry is removed, lord_info is applied and the cleared quest
    /// is recorded before the quest state is checked.
    /// </summary>
    private void OnClearGuideQuestSub(string postString, string responseString)
    {
        Packet_CLEAR_LOBBY_QUEST recvPacket = UtilFunc.JsonDeserialize<Packet_CLEAR_LOBBY_QUEST>(postString);
        Result_CLEAR_LOBBY_QUST result = ParseRecievePacket<Result_CLEAR_LOBBY_QUST>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result, ReClearGuideQuestSub);
            return;
        }

        instance.RemovePacketResend(recvPacket.CMD);
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(result.lord_info, false);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);
        GuideQuestManager.instance.SetGuideQuestClear(result.lobby_quest);

        // For quest_state 2 the reward is shown and the current quest advances. The clear event
        // then carries the new current sub id, and is skipped when no current sub remains. Any
        // other state advances the quest, turns on automatic display, and reports the cleared sub
        // code from the reply.
        if (result.lobby_quest.quest_state == 2)
        {
            GuideQuestManager.instance.ShowQuestReward(result.lobby_quest);
            GuideQuestManager.instance.SetCurrentQuest();

            if (GuideQuestManager.instance.CurruntQuestSub != null)
            {
                EventGenerator.instance.UpdateGuideQuestSubClear(GuideQuestManager.instance.CurruntQuestSub.questSubId);
            }
        }
        else
        {
            GuideQuestManager.instance.SetCurrentQuest();
            GuideQuestManager.instance.SetShowClearedQuestAutomatically(true);

            // The guide quest popup opens at once unless defferedResult is set on
            // GuideQuestManager.
            if (GuideQuestManager.instance.defferedResult == false)
            {
                GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
            }

            EventGenerator.instance.UpdateGuideQuestSubClear(result.lobby_quest.quest_code_sub);
        }
    }

    /// <summary>
    /// Runs during login. It records all cleared quests, selects the current one and turns off
    /// automatic display of cleared quests. ProcessLogin is called on both the error and success
    /// paths.
    /// </summary>
    private void OnGetClearGuideQuest(string postString, string responseString)
    {
        Packet_GET_CLEAR_LOBBY_QUEST recvPacket = UtilFunc.JsonDeserialize<Packet_GET_CLEAR_LOBBY_QUEST>(postString);
        Result_GET_CLEAR_LOBBY_QUST result = ParseRecievePacket<Result_GET_CLEAR_LOBBY_QUST>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            networkContentHelper.ProcessLogin();
            return;
        }

        GuideQuestManager.instance.SetGuideQuestClear(result.lobby_quest_list);
        GuideQuestManager.instance.SetCurrentQuest();
        GuideQuestManager.instance.SetShowClearedQuestAutomatically(false);
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// On failure the dungeon key is reset to 0. While the tutorial dungeon list is active, the
    /// alarm gets OnMessageResultStartGameNotConnectServer as its callback. On success the resend
    /// entry is removed and the replay is stored before the friend game starts.
    /// </summary>
    private void OnDefenseStartGame(string postString, string responseString)
    {
        Packet_REQ_START_GAME_DEFENCE recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_DEFENCE>(postString);
        Result_REQ_START_GAME_DEFENCE result = ParseRecievePacket<Result_REQ_START_GAME_DEFENCE>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            LordUserManager.instance.lordUser.dungeonKey = 0;

            if (FriendManager.instance.isTutorialDungeonList)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result, OnMessageResultStartGameNotConnectServer);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }

            return;
        }

        instance.RemovePacketResend(recvPacket.CMD);
        LordUserManager.instance.lordUser.replay = result.replay;

        OnStartGameWithFriend(recvPacket, result);
    }

    /// <summary>
    /// On failure the dungeon key is reset only for scenario dungeon types, judged from
    /// DungeonManager's current dungeon. Repeat play is stopped with reason ServerResponse before
    /// the alarm is shown. On success the resend entry is removed before the second stage with a
    /// friend starts.
    /// </summary>
    private void OnDefenseStartGame2nd(string postString, string responseString)
    {
        Packet_REQ_START_GAME_DEFENCE_2ND recvPacket = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_DEFENCE_2ND>(postString);
        Result_REQ_START_GAME_DEFENCE_2ND result = ParseRecievePacket<Result_REQ_START_GAME_DEFENCE_2ND>(recvPacket, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if(GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType))
            {
                LordUserManager.instance.lordUser.dungeonKey = 0;
            }
            RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.ServerResponse);
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);           
            return;
        }

        instance.RemovePacketResend(recvPacket.CMD);
        OnStartGame2ndWithFriend(recvPacket, result);
    }
}
