/*
 * Handles server responses for hero and dungeon boards, achievements and the laboratory, as part
 * of NetworkManager. Most handlers rebuild the request they sent from postString, read the reply
 * with ParseRecievePacket, and return early if ERROR is not SUCCESS. Otherwise they update
 * singleton managers and then raise an EventGenerator event, queue notifications, or call
 * networkContentHelper.ProcessLogin. The login-time handlers call ProcessLogin on both success and
 * failure, so the login sequence keeps moving. Achievement ids are strings turned into ints by
 * DataFunc.ConvertHexU32; the first character alone is converted to get the achievement type.
 */
using System;
using System.Collections.Generic;
using NPA;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
{
    /// <summary>
    /// 게시물 갱신, 추가 통신 처리. 게시물은 전체본이 가끔 올 수 있으며 부분적으로 올 수도 있어 처리가 좀 다름.
    /// </summary>
    /// <param name="boardContentManager"></param>
    /// <param name="boardCode"></param>
    /// <param name="rawBoardContents"></param>
    private void OnRegisterBoardContent(BoardContentBaseManager boardContentManager, string boardCode, List<BoardContents> rawBoardContents)
    {
        // A null manager, empty code or null list returns before the loop, so SortAndDistinct is
        // not called in those cases either.
        if (boardContentManager == null || string.IsNullOrEmpty(boardCode))
            return;

        if (rawBoardContents == null)
            return;

        BoardBaseContent boardContent = null;
        // Each usable entry is matched by boardCode plus its idx. A match is updated in place;
        // otherwise a new BoardBaseContent built from the raw entry is added. This lets both full
        // and partial lists merge into the same store.
        for (int iBoardContent = 0; iBoardContent < rawBoardContents.Count; ++iBoardContent)
        {
            if (rawBoardContents[iBoardContent] == null)
                continue;

            // Entries deleted by their author or by an admin are skipped, so they are neither
            // updated nor added. A copy already held under the same idx is not removed here.
            if (rawBoardContents[iBoardContent].state == BoardState.DeleteSelf
                || rawBoardContents[iBoardContent].state == BoardState.DeleteAdmin)
                continue;

            boardContent = boardContentManager.GetBoardContent(boardCode, rawBoardContents[iBoardContent].idx);
            if (boardContent != null)
                boardContent.Update(rawBoardContents[iBoardContent]);
            else
                boardContentManager.AddBoardContent(boardCode, new BoardBaseContent(rawBoardContents[iBoardContent]));
        }

        // Runs once after all entries are merged rather than after each one.
        boardContentManager.SortAndDistinct(boardCode);
    }

    /// <summary>
    /// The dungeon code and board index used for removal come from the request that was sent
    /// (postString), not from the response.
    /// </summary>
    private void OnDeleteDungeonBoardContent(string postString, string responseString)
    {
        Packet_DEL_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_DEL_DUNGEON_BOARD>(postString);
        Result_DelDungeonBoard responsePacket = ParseRecievePacket<Result_DelDungeonBoard>(rawPacket, responseString);
        // On failure only the failure event carries the error code; local board state is left as
        // it was.
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        // Removal happens only after the server reports success, so a failed delete leaves the
        // entry visible.
        DungeonBoardContentManager.instance.RemoveBoardContent(rawPacket.dg_code, rawPacket.board_idx);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnReadHeroBoardContents(string postString, string responseString)
    {
        // Set before parsing, so the new waitingServerTime applies whether or not the response
        // succeeds.
        PacketLockManager.instance.waitingServerTime = 3.0f;

        // Hero boards reuse the dungeon board packet types; only the target manager differs
        // (HeroBoardContentManager).
        Packet_READ_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_READ_DUNGEON_BOARD>(postString);
        Result_READ_DUNGEON_BOARD responsePacket = ParseRecievePacket<Result_READ_DUNGEON_BOARD>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        // Both top_list and board_list are handed over, keyed by the dg_code from the sent
        // request.
        OnReadBoardContents(HeroBoardContentManager.instance, rawPacket.dg_code, responsePacket.top_list, responsePacket.board_list);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnLikeHeroBoardContent(string postString, string responseString)
    {
        // Like and report share Packet_LIKEIT_DUNGEON_BOARD and its result type; the two handlers
        // differ only in the event types they raise.
        Packet_LIKEIT_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
        Result_LIKEIT_DUNGEON_BOARD responsePacket = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        // The returned board_list carries the changed entries, and they are applied through
        // OnUpdateBoardContent.
        OnUpdateBoardContent(HeroBoardContentManager.instance, rawPacket.dg_code, responsePacket.board_list);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnReportHeroBoardContent(string postString, string responseString)
    {
        // The same like packet types are parsed here, so the report reply is expected to have the
        // same shape as the like reply.
        Packet_LIKEIT_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
        Result_LIKEIT_DUNGEON_BOARD responsePacket = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        OnUpdateBoardContent(HeroBoardContentManager.instance, rawPacket.dg_code, responsePacket.board_list);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnRegisterHeroBoardContent(string postString, string responseString)
    {
        // The new post comes back in board_list and is merged by OnRegisterBoardContent above, so
        // it gets the same skip-deleted and sort rules.
        Packet_REGISTER_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_REGISTER_DUNGEON_BOARD>(postString);
        Result_REGISTER_DUNGEON_BOARD responsePacket = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        OnRegisterBoardContent(HeroBoardContentManager.instance, rawPacket.dg_code, responsePacket.board_list);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    private void OnDeleteHeroBoardContent(string postString, string responseString)
    {
        // Same flow as the dungeon delete but on HeroBoardContentManager. The event types are the
        // same too, so a listener cannot tell the two apart by event type alone.
        Packet_DEL_DUNGEON_BOARD rawPacket = UtilFunc.JsonDeserialize<Packet_DEL_DUNGEON_BOARD>(postString);
        Result_DelDungeonBoard responsePacket = ParseRecievePacket<Result_DelDungeonBoard>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentFailed, responsePacket.ERROR);

            // 원래 알람 처리해야 하지만 던전은 보여주지 않는걸로.
            return;
        }

        HeroBoardContentManager.instance.RemoveBoardContent(rawPacket.dg_code, rawPacket.board_idx);

        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.DeleteBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    #region Achievement

    /// <summary>
    /// 로그인 후 연속 출석 통계 및 일일업적 갱신. 계정 로그인에도 사용함.
    /// </summary>
    /// <param name="postString"></param>
    /// <param name="responseString"></param>
    private void OnUpdateDailyAchievementsWhenLogin(string postString, string responseString)
    {
        Packet_UPDATE_ACHIEVE_DAILY_LIST rawPacket = UtilFunc.JsonDeserialize<Packet_UPDATE_ACHIEVE_DAILY_LIST>(postString);
        Result_UPDATE_ACHIEVE_DAILY_LIST responsePacket = ParseRecievePacket<Result_UPDATE_ACHIEVE_DAILY_LIST>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // The alarm is shown, and the daily list is not seeded or updated on this path.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // 사실 일일업적 갱신 실패하면 클라이언트는 로그인 못하지만
            // 정상적이라면 여기에 올 수 없다.
            // 그래서, 굳이 실패처리는 하지 않고 로그인 진행시킴.
            // 주의) 퀘스트는 진행 불가!!
            networkContentHelper.ProcessLogin();
            return;
        }

        // The point total is applied before the list is rebuilt, so it is set even if achieve_list
        // is null.
        AchievementManager.instance.SetAchievementPoint(responsePacket.achieve_point);

        // 마스터 데이터를 현재 상태로 준비하기
        foreach (AchieveData iData in AchieveDataManager.instance.data)
        {
            // Only master rows with achieveTap 0 and achieveOrder 1 are seeded here, as unobtained
            // entries; other taps are seeded by the permanent login handler.
            if (iData.achieveTap == 0 && iData.achieveOrder == 1)
            {
                // 데이터에 맞는 일일업적 미획득 처리
                Achievement achievement = new Achievement(iData.achieveNumber);
                // A row whose constructed achievement has an invalid managedId according to
                // Global.IsValidValue is not registered, so later lookups for it return nothing.
                if (Global.IsValidValue(achievement.managedId))
                {
                    AchievementManager.instance.AddAchievement((AchievementType)iData.achieveTap, achievement);
                }
            }
        }

        if (responsePacket.achieve_list != null)
        {
            foreach (AchieveLoginList iUpdateAchievement in responsePacket.achieve_list)
            {
                // The server identifies the achievement by count_type, converted to the managed id
                // used by both AchieveDataManager and AchievementManager.
                int managedAchievementId = DataFunc.ConvertHexU32(iUpdateAchievement.count_type);

                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                // Ids unknown to the master data are ignored rather than treated as errors.
                if (achieveData == null)
                    continue;

                // Only achievements seeded in the loop above can be found here; a server entry
                // without a seeded counterpart is dropped silently.
                Achievement achievement = AchievementManager.instance.GetAchievementByManagedSubjectId(AchievementType.Daily, managedAchievementId);
                if (achievement != null)
                {
                    // 일일업적 갱신
                    achievement.Update(iUpdateAchievement);
                }
            }

            // 정렬
            AchievementManager.instance.Sort(AchievementType.Daily);
        }

        // Continues the login sequence only after daily state is fully set up.
        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// 로그인 후 영구업적 갱신. 계정 로그인에도 사용함.
    /// </summary>
    /// <param name="postString"></param>
    /// <param name="responseString"></param>
    private void OnUpdatePermanentAchievementsWhenLogin(string postString, string responseString)
    {
        Packet_GET_ACHIEVE_PERMANENT_LIST rawPacket = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_PERMANENT_LIST>(postString);
        Result_GET_ACHIEVE_PERMANENT_LIST responsePacket = ParseRecievePacket<Result_GET_ACHIEVE_PERMANENT_LIST>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // As with the daily handler, the alarm is shown and login still advances, leaving
            // permanent achievements unseeded.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // 사실 일일업적 갱신 실패하면 클라이언트는 로그인 못하지만
            // 정상적이라면 여기에 올 수 없다.
            // 그래서, 굳이 실패처리는 하지 않고 로그인 진행시킴.
            // 주의) 퀘스트는 진행 불가!!
            networkContentHelper.ProcessLogin();
            return;
        }

        AchievementManager.instance.SetAchievementPoint(responsePacket.achieve_point);

        // 마스터 데이터를 현재 상태로 준비하기
        foreach (AchieveData iData in AchieveDataManager.instance.data)
        {
            // Seeds the first achievement of every non-daily tab (achieveTap not 0). Later orders
            // in a chain are reached through the completion and progress passes below.
            if (iData.achieveTap != 0 && iData.achieveOrder == 1)
            {
                // 데이터에 맞는 업적 미획득 처리
                Achievement achievement = new Achievement(iData.achieveNumber);
                if (Global.IsValidValue(achievement.managedId))
                {
                    AchievementManager.instance.AddAchievement((AchievementType)iData.achieveTap, achievement);
                }
            }
        }

        // 업적 달성으로 완료된 업적들을 잠금 처리!!
        if (responsePacket.permanent_completion_list != null)
        {
            // Each completion entry is a code string. The whole string gives the managed id, and
            // its first character alone gives the achievement type.
            foreach (string iSubjecteds in responsePacket.permanent_completion_list)
            {
                int managedAchievementId = DataFunc.ConvertHexU32(iSubjecteds);
                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                if (achieveData == null)
                    continue;

                AchievementType achievementType = (AchievementType)DataFunc.ConvertHexU32(iSubjecteds.Substring(0, 1));
                Achievement subjectedAchievement = AchievementManager.instance.GetAchievementByManagedSubjectId(achievementType, managedAchievementId);
                if (subjectedAchievement != null)
                {
                    // Skips an older completion when the held achievement is already at a later
                    // order, so it is not rolled back. For example, holding order 3 and seeing
                    // order 2 skips; seeing order 3 or higher calls UpdateAsRewarded with that
                    // row.
                    if (subjectedAchievement.desc.achieveOrder > achieveData.achieveOrder)
                        continue;

                    subjectedAchievement.UpdateAsRewarded(achieveData);
                }
            }
        }

        if (responsePacket.permanent_ing_list != null)
        {
            foreach (AchievePermanentList iPermanentAchivements in responsePacket.permanent_ing_list)
            {
                // Any exception thrown while updating the lord counters is swallowed, so the
                // achievement update below still runs for this entry.
                try
                {
                    //업적 확정 카운터, 개수로 관리
                    if(iPermanentAchivements != null && Global.IsValidValue(iPermanentAchivements.p_type))
                    {
                        // The three p_type codes feed three lordUser counters. Each counter is
                        // only raised, never lowered: with a local value of 35, p_count 40 sets 40
                        // and p_count 30 keeps 35.
                        if(iPermanentAchivements.p_type.Equals("5006"))
                        {
                            if(iPermanentAchivements.p_count > LordUserManager.instance.lordUser.attendanceTotalCount)
                                LordUserManager.instance.lordUser.attendanceTotalCount = iPermanentAchivements.p_count;
                        }
                        //승리, 개수로 관리
                        else if (iPermanentAchivements.p_type.Equals("2002"))
                        {
                            if (iPermanentAchivements.p_count > LordUserManager.instance.lordUser.pvpTotalWinCount)
                                LordUserManager.instance.lordUser.pvpTotalWinCount = iPermanentAchivements.p_count;
                        }
                        // 던전 총 성공횟수, 개수로 관리
                        else if (iPermanentAchivements.p_type.Equals("2004"))
                        {
                            if (iPermanentAchivements.p_count > LordUserManager.instance.lordUser.dbWinTotalCount)
                                LordUserManager.instance.lordUser.dbWinTotalCount = iPermanentAchivements.p_count;
                        }
                    }
                }
                catch(Exception)
                {
                }

                // Completion entries are stored as p_type joined with p_order as text. For
                // example, p_type "2002" with an order whose text is "3" is looked up as "20023",
                // and a match means the progress entry is skipped.
                if (responsePacket.permanent_completion_list != null && responsePacket.permanent_completion_list.IndexOf(iPermanentAchivements.p_type + iPermanentAchivements.p_order) >= 0)
                {
                    // 이미 완료되었음.
                    continue;
                }

                // The same concatenated string is converted to get the managed id used for master
                // data and manager lookup.
                int managedAchievementId = DataFunc.ConvertHexU32(iPermanentAchivements.p_type + iPermanentAchivements.p_order);

                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                if (achieveData == null)
                    continue;

                // Here the type comes from the server's tap_idx, unlike the completion pass, which
                // reads it from the code's first character.
                AchievementType achievementType = (AchievementType)iPermanentAchivements.tap_idx;
                Achievement achievement = AchievementManager.instance.GetAchievementByManagedSubjectId(achievementType, managedAchievementId);
                if (achievement != null)
                {
                    // 업적 갱신
                    achievement.UpdateAsNotRewarded(iPermanentAchivements);
                }
            }
        }

        // 정렬
        AchievementManager.instance.SortAll();

        networkContentHelper.ProcessLogin();
    }

    /// <summary>
    /// Same daily update as the login handler, but with no seeding, so only achievements already
    /// held can change. It reports through achievement network events instead of ProcessLogin.
    /// </summary>
    private void OnGetDailyAchievements(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3.0f;

        Packet_GET_ACHIEVE_DAILY_LIST rawPacket = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_DAILY_LIST>(postString);
        Result_GET_ACHIEVE_DAILY_LIST responsePacket = ParseRecievePacket<Result_GET_ACHIEVE_DAILY_LIST>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // Both an alarm and a failed event are raised, and stored achievement state is not
            // touched.
            EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsFailed, responsePacket.ERROR);
            return;
        }

        AchievementManager.instance.SetAchievementPoint(responsePacket.achieve_point);

        if (responsePacket.achieve_list != null)
        {
            foreach (AchieveList iUpdateAchievement in responsePacket.achieve_list)
            {
                int managedAchievementId = DataFunc.ConvertHexU32(iUpdateAchievement.count_type);
                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                if (achieveData == null)
                    continue;

                Achievement achievement = AchievementManager.instance.GetAchievementByManagedSubjectId(AchievementType.Daily, managedAchievementId);
                if (achievement != null)
                {
                    // 업적 갱신
                    achievement.Update(iUpdateAchievement);
                }
            }

            // 정렬
            AchievementManager.instance.Sort(AchievementType.Daily);
        }

        EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Unlike the login version, this neither seeds master rows nor locks completed ones. The
    /// completion list is used only to skip progress entries that are already done.
    /// </summary>
    private void OnGetPermanentAchievements(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3.0f;

        Packet_GET_ACHIEVE_PERMANENT_LIST rawPacket = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_PERMANENT_LIST>(postString);
        Result_GET_ACHIEVE_PERMANENT_LIST responsePacket = ParseRecievePacket<Result_GET_ACHIEVE_PERMANENT_LIST>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsFailed, responsePacket.ERROR);
            return;
        }

        AchievementManager.instance.SetAchievementPoint(responsePacket.achieve_point);

        if (responsePacket.permanent_ing_list != null)
        {
            foreach (AchievePermanentList iPermanentAchievements in responsePacket.permanent_ing_list)
            {
                // Uses the same p_type plus p_order text key as the login handler to recognise
                // finished entries.
                if (responsePacket.permanent_completion_list != null && responsePacket.permanent_completion_list.IndexOf(iPermanentAchievements.p_type + iPermanentAchievements.p_order) >= 0)
                {
                    // 이미 완료되었음.
                    continue;
                }

                int managedAchievementId = DataFunc.ConvertHexU32(iPermanentAchievements.p_type + iPermanentAchievements.p_order);
                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                if (achieveData == null)
                    continue;

                AchievementType achievementType = (AchievementType)iPermanentAchievements.tap_idx;
                Achievement achievement = AchievementManager.instance.GetAchievementByManagedSubjectId(achievementType, managedAchievementId);
                if (achievement != null)
                {
                    // 업적 갱신
                    achievement.UpdateAsNotRewarded(iPermanentAchievements);
                }
            }
        }

        // 정렬
        if(rawPacket.acv_tap == 0)
        {
            // A request with acv_tap 0 re-sorts every tab. Any other value is cast to
            // AchievementType and sorts only that tab.
            AchievementManager.instance.SortAll();
        }
        else
        {
            AchievementManager.instance.Sort((AchievementType)rawPacket.acv_tap);
        }

        EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// First stage of a two-step fetch. Daily data is applied here, and on success a permanent-list
    /// request for tab 0 is sent instead of raising the succeeded event.
    /// </summary>
    private void OnGetAllAchievements(string postString, string responseString)
    {
        Packet_GET_ACHIEVE_DAILY_LIST rawPacket = UtilFunc.JsonDeserialize<Packet_GET_ACHIEVE_DAILY_LIST>(postString);
        Result_GET_ACHIEVE_DAILY_LIST responsePacket = ParseRecievePacket<Result_GET_ACHIEVE_DAILY_LIST>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // On failure the chain stops here, and the permanent request is never sent.
            EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementsFailed, responsePacket.ERROR);
            return;
        }

        AchievementManager.instance.SetAchievementPoint(responsePacket.achieve_point);

        if (responsePacket.achieve_list != null)
        {
            foreach (AchieveList iUpdateAchievement in responsePacket.achieve_list)
            {
                int managedAchievementId = DataFunc.ConvertHexU32(iUpdateAchievement.count_type);
                AchieveData achieveData = AchieveDataManager.instance.GetDataByManagedAchievementId(managedAchievementId);
                if (achieveData == null)
                    continue;

                Achievement achievement = AchievementManager.instance.GetAchievementByManagedSubjectId(AchievementType.Daily, managedAchievementId);
                if (achievement != null)
                {
                    // 업적 갱신
                    achievement.Update(iUpdateAchievement);
                }
            }

            // 정렬
            AchievementManager.instance.Sort(AchievementType.Daily);
        }

        // Tab 0 makes the permanent response handler sort all tabs if that request ends in
        // OnGetPermanentAchievements.
        instance.SendGetPermanentAchievements(0);
    }

    private void OnReqAchievementReward(string postString, string responseString)
    {
        Packet_REQ_REWARD_ACHIEVE rawPacket = UtilFunc.JsonDeserialize<Packet_REQ_REWARD_ACHIEVE>(postString);
        Result_REQ_REWARD_ACHIEVE responsePacket = ParseRecievePacket<Result_REQ_REWARD_ACHIEVE>(rawPacket, responseString);

        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // Reward failure raises only the failed event; no alarm is shown from this handler.
            EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementRewardFailed, responsePacket.ERROR);
            return;
        }

        // Both type and id come from the acv_code in the sent request. The first character gives
        // the type and the full code gives the id.
        AchievementType achievementType = (AchievementType)DataFunc.ConvertHexU32(rawPacket.acv_code.Substring(0, 1));
        int managedAchievementId = DataFunc.ConvertHexU32(rawPacket.acv_code);
        AchievementManager.instance.TakeAndApplyReward(achievementType, managedAchievementId, responsePacket);

        bool subjected = false;
        List<AchievementType> subjectedTypes = new List<AchievementType>();
        // Rewards can complete further permanent achievements. Each flagged one is marked
        // subjected and its notification queued, and its type is recorded once so each affected
        // tab is sorted once.
        if (responsePacket.permanent_achieve_arr != null)
        {
            foreach(PermanentAchieve iPermanentAchieve in responsePacket.permanent_achieve_arr)
            {
                if(iPermanentAchieve.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(iPermanentAchieve.acv_permanent_code)));
                    subjected = true;

                    // achievementType is reused here, so after the loop it no longer holds the
                    // rewarded achievement's type; the lines after the loop read only
                    // managedAchievementId.
                    achievementType = (AchievementType)DataFunc.ConvertHexU32(iPermanentAchieve.acv_permanent_code.Substring(0, 1));
                    if (subjectedTypes.Contains(achievementType) == false)
                        subjectedTypes.Add(achievementType);
                }
            }
        }

        if(subjected == true)
        {
            foreach (AchievementType iType in subjectedTypes)
                AchievementManager.instance.Sort(iType);

            // Notify runs once, after all notifications for this reply are queued.
            SystemNotificationManager.instance.Notify();
        }

        // Statistics record the achievement that was rewarded, not the ones newly completed by it.
        GameStatistics.instance.AchievementComplete(managedAchievementId);

        EventGenerator.instance.UpdateAchievementNetwork(AchievementNetworkEventType.GetAchievementRewardSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// 영구업적 Account 등록처리
    /// </summary>
    /// <param name="postString"></param>
    /// <param name="responseString"></param>
    private void OnReqAchievePermanentAccount(string postString, string responseString)
    {
        Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT rawPacket = UtilFunc.JsonDeserialize<Packet_REQ_ACHIEVE_PERMANENT_ACCOUNT>(postString);
        Result_REQ_ACHIEVE_PERMANENT_ACCOUNT responsePacket = ParseRecievePacket<Result_REQ_ACHIEVE_PERMANENT_ACCOUNT>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // On failure nothing is saved locally, so the registration marker stays unset.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);
            return;
        }
        
        // Stores the lord ID with ES2.Save under Global.tagRegisteredAccountInfo, only after the
        // server accepts the registration.
        ES2.Save(LordUserManager.instance.lordData.lordID, Global.tagRegisteredAccountInfo);

        bool subjected = false;
        if (responsePacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve iPermanentAchieve in responsePacket.permanent_achieve_arr)
            {
                // Only entries flagged true are marked subjected and queued for notification.
                if (iPermanentAchieve.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(iPermanentAchieve.acv_permanent_code)));
                    subjected = true;
                }
            }
        }

        // Clear is called after the loop, so during StartTutorial whatever it removes includes the
        // notifications just queued, before Notify runs.
        if(TutorialManager.instance.curTutorialState == TutorialNumbering.StartTutorial)
            SystemNotificationManager.instance.Clear();

        if (subjected == true)
            SystemNotificationManager.instance.Notify();
    }

    #endregion

    #region Laboratory

    private void OnGetLaboratoryInfo(string postString, string responseString)
    {
        // Login variant: passes whenLogin true so the helper advances the login sequence.
        _DoOnGetLaboratoryInfo(postString, responseString, true);
    }

    private void OnGetLaboratoryInfoForRefresh(string postString, string responseString)
    {
        // Refresh variant: loads the data without advancing login, then redraws the laboratory
        // window only if it exists and is open.
        _DoOnGetLaboratoryInfo(postString, responseString, false);

        LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
        if (laboratoryGUI != null && laboratoryGUI.isOpened)
        {
            laboratoryGUI.RefreshWindow();
        }
    }

    private void _DoOnGetLaboratoryInfo(string postString, string responseString, bool whenLogin)
    {
        Packet_GET_LABORATORY_INFO rawPacket = UtilFunc.JsonDeserialize<Packet_GET_LABORATORY_INFO>(postString);
        Result_GET_LABORATORY_INFO responsePacket = ParseRecievePacket<Result_GET_LABORATORY_INFO>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // Outside the early return below, a failure falls through without initialising any
            // manager. If whenLogin is true, ProcessLogin is still reached at the end, so login
            // advances in any scene.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // On failure the login sequence is advanced here only during login while the game scene is active.
            if (whenLogin == true && GameApp.instance.gameSceneType == GameSceneType.Game)
            {
                // 실패해도 그냥 게임 진행 시키기.
                networkContentHelper.ProcessLogin();
                return;
            }
        }
        else if (responsePacket.info == null)
        {
            // A null info list sets defaults: level 1 with zeros for the three goods managers, and
            // three zeros for gene culture.
            GoodsCollectionManager.instance.InitDataFromServer(GoodsCollectionType.Gold,         1, 0, 0, 0);
            GoodsDrawCutsManager.instance.InitDataFromServer(GoodsDrawCutsType.ManaStone,       1, 0, 0, 0);
            GoodsReceiptManager.instance.InitDataFromServer(GoodsReceiptType.Energy,            1, 0, 0, 0);
            GeneCultureManager.instance.InitDataFromServer(GeneCultureType.Gene,                0, 0, 0);
        }
        else
        {
            // info is read by fixed position: 0 is gold collection, 1 mana stone, 2 energy, 3 gene
            // culture, so at least four entries are needed. Gold passes left_time where slots 1
            // and 2 pass use_count.
            GoodsCollectionManager.instance.InitDataFromServer(GoodsCollectionType.Gold,         responsePacket.info[0].level, responsePacket.info[0].exp, responsePacket.info[0].left_time, responsePacket.info[0].cash_count);
            GoodsDrawCutsManager.instance.InitDataFromServer(GoodsDrawCutsType.ManaStone,       responsePacket.info[1].level, responsePacket.info[1].exp, responsePacket.info[1].use_count, responsePacket.info[1].cash_count);
            GoodsReceiptManager.instance.InitDataFromServer(GoodsReceiptType.Energy,            responsePacket.info[2].level, responsePacket.info[2].exp, responsePacket.info[2].use_count, responsePacket.info[2].cash_count);
            GeneCultureManager.instance.InitDataFromServer(GeneCultureType.Gene,                responsePacket.info[3].left_time, responsePacket.info[3].use_count, responsePacket.info[3].cash_count);
        }

        // Refresh calls pass false, so they never re-enter the login sequence.
        if (whenLogin == true)
        {
            // 로그인 중간과정으로 실행되는 경우라면
            networkContentHelper.ProcessLogin();
        }
    }

    private void OnGoodsCollection(string postString, string responseString)
    {
        Packet_USE_LABORATORY rawPacket = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
        Result_USE_LABORATORY responsePacket = ParseRecievePacket<Result_USE_LABORATORY>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // On failure no lord data, statistics or collection state is changed.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        ShopData shopData = ShopDataManager.GetLaboratoryShopData(GoodsContentsType.Collection);
        // Statistics and the gold delta are read before UpdateServerData replaces lord data. For
        // example, local gold 1000 and server gold 1500 logs 500.
        GameStatistics.instance.LaboratoryRewardGold(responsePacket.info.level);
        if(Global.IsValidValue(responsePacket.lord_info.gold))
            GameStatistics.instance.Gold("연구소", responsePacket.lord_info.gold - lordUser.gold);
        // Cash is captured before the update so the amount spent can be logged afterwards. For
        // example, 300 before and 250 after logs 50.
        int cashBackup = lordUser.cash;
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(responsePacket.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        // The daily flag and any flagged permanent codes queue notifications, and Notify runs once
        // if at least one was queued.
        bool subjected = false;
        if (responsePacket.daily_achieve == true)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(responsePacket.daily_achieve_code)));
            subjected = true;

        }

        if (responsePacket.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve iPermanentAchieve in responsePacket.permanent_achieve_arr)
            {
                if (iPermanentAchieve.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(iPermanentAchieve.acv_permanent_code)));
                    subjected = true;
                }
            }
        }

        if (subjected == true)
            SystemNotificationManager.instance.Notify();

        // Cash spent is logged under the laboratory shop entry's id formatted as uppercase hex.
        GameStatistics.instance.CashConsume("상점", shopData.shopId.ToString("X"), cashBackup - lordUser.cash);
        GoodsCollectionManager.instance.ResultOfCollection(GoodsCollectionType.Gold, responsePacket.info.level, responsePacket.info.exp, responsePacket.info.left_time, responsePacket.info.cash_count);
    }

    private void OnGoodsDrawCuts(string postString, string responseString)
    {
        Packet_USE_LABORATORY rawPacket = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
        Result_USE_LABORATORY responsePacket = ParseRecievePacket<Result_USE_LABORATORY>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        // Same ordering as the collection handler: the mana stone delta and the cash backup are
        // taken before lord data is replaced.
        ShopData shopData = ShopDataManager.GetLaboratoryShopData(GoodsContentsType.DrawCuts);
        GameStatistics.instance.LaboratoryRewardManastone(responsePacket.info.level);
        if (Global.IsValidValue(responsePacket.lord_info.manastone))
            GameStatistics.instance.Manastone("연구소", responsePacket.lord_info.manastone - lordUser.manaStone);
        int cashBackup = lordUser.cash;
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(responsePacket.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);

        // Only the daily achievement flag is checked here; permanent_achieve_arr is not read by
        // this handler.
        if (responsePacket.daily_achieve == true)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(responsePacket.daily_achieve_code)));
            SystemNotificationManager.instance.Notify();
        }

        GameStatistics.instance.CashConsume("상점", shopData.shopId.ToString("X"), cashBackup - lordUser.cash);
        // The response's multiple value is passed to the manager along with the new level and
        // counters.
        GoodsDrawCutsManager.instance.ResultOfDrawCuts(GoodsDrawCutsType.ManaStone, responsePacket.info.level, responsePacket.info.exp, responsePacket.info.use_count, responsePacket.info.cash_count, responsePacket.multiple);
    }

    private void OnGoodsReceipt(string postString, string responseString)
    {
        Packet_USE_LABORATORY rawPacket = UtilFunc.JsonDeserialize<Packet_USE_LABORATORY>(postString);
        Result_USE_LABORATORY responsePacket = ParseRecievePacket<Result_USE_LABORATORY>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);
            return;
        }

        // Achievement notification runs before lord data is updated; no cash consumption is logged
        // for this handler.
        if (responsePacket.daily_achieve == true)
        {
            SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(responsePacket.daily_achieve_code)));
            SystemNotificationManager.instance.Notify();
        }
        
        GameStatistics.instance.LaboratoryRewardStamina(responsePacket.info.level);
        GameStatistics.instance.StaminaRecharge("에너지 플라스크");

        // Lord data is updated after the statistics calls, and ResultOfReceipt then receives the
        // new laboratory counters.
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(responsePacket.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);
        GoodsReceiptManager.instance.ResultOfReceipt(GoodsReceiptType.Energy, responsePacket.info.level, responsePacket.info.exp, responsePacket.info.use_count, responsePacket.info.cash_count);
    }

    private void OnGeneCulture(string postString, string responseString)
    {
        Packet_REQ_TRANSFORM_GENE rawPacket = UtilFunc.JsonDeserialize<Packet_REQ_TRANSFORM_GENE>(postString);
        Result_REQ_TRANSFORM_GENE responsePacket = ParseRecievePacket<Result_REQ_TRANSFORM_GENE>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // On failure the laboratory window, if present, is told to finish the culture so it
            // does not stay in a running state.
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            // 유전자 배양 안한 상태로 보는 경우가 있어서.
            LaboratoryGUI laboratoryGUI = GUIManager.instance.GetWindow<LaboratoryGUI>(WindowType.LaboratoryGUI);
            if (laboratoryGUI != null)
            {
                laboratoryGUI.FinishGeneCulture();
            }

            return;
        }

        // haveCount is the amount reported as gained. It is the full server count when the gene is
        // unknown locally or the server count is not larger, otherwise the increase. For example,
        // local 5 and server 8 gives 3; local 8 and server 8 gives 8.
        int haveCount = 0;
        if (responsePacket.reward_genes != null)
        {
            GeneData geneData = GeneDataManager.instance.GetGeneData(DataFunc.ConvertHexU32(responsePacket.reward_genes.gene_code));
            if (geneData == null)
                haveCount = responsePacket.reward_genes.gene_count;
            else
            {
                if(responsePacket.reward_genes.gene_count > geneData.haveCount)
                    haveCount = responsePacket.reward_genes.gene_count - geneData.haveCount;
                else
                    haveCount = responsePacket.reward_genes.gene_count;
            }
            // Called after haveCount is worked out, which reads geneData.haveCount before this
            // update.
            GeneDataManager.instance.UpdateGene(responsePacket.reward_genes);

            bool subjected = false;
            // 퍼펙스트 아무것도 안일어난 경우 패킷이 null이 올수 있음
            if(responsePacket.permanent_achieve_arr != null)
            {
                foreach (PermanentAchieve iPermanentAchieve in responsePacket.permanent_achieve_arr)
                {
                    if (iPermanentAchieve.permanent_achieve == true)
                    {
                        SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(iPermanentAchieve.acv_permanent_code)));
                        subjected = true;
                    }
                }
            }

            if (subjected == true)
                SystemNotificationManager.instance.Notify();

            //유전자 성장 통계
            GameStatistics.instance.OptainGene(responsePacket.reward_genes.gene_code);
        }

        // Runs whether or not reward_genes was present, so the item update and the culture result
        // are applied in both cases.
        InventoryItemManager.instance.UpdateItem(responsePacket.item);
        GeneCultureManager.instance.ResultOfGeneCulture(GeneCultureType.Gene, responsePacket.lab_info, responsePacket.reward_creature, responsePacket.reward_genes, haveCount);
        
        // The guide quest hook is called last, after the culture result is applied.
        GuideQuestManager.instance.GeneLaboratoryQuest();
    }

    private void OnGeneCultureCharge(string postString, string responseString)
    {
        Packet_REQ_TRANSFORM_GENE rawPacket = UtilFunc.JsonDeserialize<Packet_REQ_TRANSFORM_GENE>(postString);
        Result_REQ_TRANSFORM_GENE responsePacket = ParseRecievePacket<Result_REQ_TRANSFORM_GENE>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);
            return;
        }

        LordUser lordUser = LordUserManager.instance.lordUser;
        ShopData shopData = ShopDataManager.GetLaboratoryShopData(GoodsContentsType.GeneCulture);

        // Cash is captured before UpdateServerData so the amount spent on the charge can be
        // logged.
        int cashBackup = lordUser.cash;
        LordFlag lordFlag = LordUserManager.instance.UpdateServerData(responsePacket.lord_info);
        EventGenerator.instance.UpdateLordInfo(lordFlag, LordFlagParameter.None);
        GameStatistics.instance.CashConsume("상점", shopData.shopId.ToString("X"), cashBackup - lordUser.cash);
        // The charge result receives the lord, lab, item, gene and creature data from the same
        // response.
        GeneCultureManager.instance.ResultOfGeneCultureCharge(GeneCultureType.Gene, responsePacket.lord_info, responsePacket.lab_info, responsePacket.item, responsePacket.reward_genes, responsePacket.reward_creature);
    }

    private void OnGetDimensionStatInfo(string postString, string responseString)
    {
        Packet_GET_MY_HEROES rawPacket = UtilFunc.JsonDeserialize<Packet_GET_MY_HEROES>(postString);
        Result_GET_MY_HEROES responsePacket = ParseRecievePacket<Result_GET_MY_HEROES>(rawPacket, responseString);
        if (responsePacket.ERROR != ErrorCodes.SUCCESS)
        {
            // ERROR_PVP_CHECK_TIME is not shown to the player, while other errors raise an alarm;
            // in both cases login still advances.
            if(responsePacket.ERROR != ErrorCodes.ERROR_PVP_CHECK_TIME)
                AlarmManager.instance.AlarmServerMessage(responsePacket.CMD, responsePacket);

            networkContentHelper.ProcessLogin();
            return;
        }

        // The stat info is cached from the response before the login sequence continues.
        DimensionBreakManager.instance.CacheCreatureDimentionStatInfo(responsePacket);
        networkContentHelper.ProcessLogin();
        return;
    }
    #endregion
}
