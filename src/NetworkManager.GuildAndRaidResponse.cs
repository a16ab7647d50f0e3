/*
 * Handles the server's replies to guild and guild-raid requests, and holds the batch of requests
 * sent on lobby entry. Each handler deserializes postString back into its request packet and
 * parses the response against it. On any code other than OK it shows a server alarm or raises a
 * specific UI event, then returns early. On success it pushes data into singleton managers and
 * raises EventGenerator events so the UI can refresh. Raid results are split in two steps: the raw
 * strings are stored in dungeonPostString and dungeonResponseString, and ExcuteGuildRaidGameResult
 * parses them now or later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour, NPA.INPListenerType, NPA.INPListener, NPA.INPRecvNotificationListener, NPA.INPBannerListener, NPA.INPOnCloseListener, NPA.INPPlateListener, NPA.INPRuntimePermissionListener
{
    #region ResponseGuildPacketFunction

    //길드 정보 수정 요청
    private void OnGetModifyMessageGuild(string postString, string responseString)
    {
        // The request is rebuilt from postString because the handler needs the sent manage_idx,
        // guild_message and selected_lord_idx. The steps below read these values from the request,
        // not from the response.
        Packet_REQ_MANAGE_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_REQ_MANAGE_GUILD>(postString);
        Result_REQ_MANAGE_GUILD resultInfo = ParseRecievePacket<Result_REQ_MANAGE_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // manage_idx picks which text UI is refreshed. NotiveMessage refreshes the notice and
        // IntroduceMessage refreshes the introduction. Any other value skips both branches and
        // goes straight to the pending-intro check.
        if (sendInfo.manage_idx == (int)GuildManageType.NotiveMessage)
        {
            EventGenerator.instance.UpdateGuildNotice((int)NickNameInputType.EditGuildNotice, sendInfo.guild_message);
        }
        else if (sendInfo.manage_idx == (int)GuildManageType.IntroduceMessage)
        {
            EventGenerator.instance.UpdateGuildNotice((int)NickNameInputType.EditGuildIntroduce, sendInfo.guild_message);
        }

        // A pending introduction is sent as a second modify request only after this one succeeds,
        // so the two edits go out one after another.
        if(GuildSystemManager.instance.tempIntroMessage != null)
        {
            string message = GuildSystemManager.instance.tempIntroMessage;
            // The stored text is cleared before it is re-sent. When the reply to that second
            // request comes back to this handler, the field is already null and the chain stops.
            // If the first request fails, the early return leaves the pending text in place.
            GuildSystemManager.instance.tempIntroMessage = null;

            instance.SendModifyMessageGuild(sendInfo.selected_lord_idx, (int)GuildManageType.IntroduceMessage, message);
        }
    }

    //내 길드 정보 요청
    private void OnGetMyGuildInfomation(string postString, string responseString)
    {
        // The packet lock's wait time is set to 3 seconds before parsing. Several lookup handlers
        // below set the same value at the same point.
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_MY_GUILD_INFO sendInfo = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
        Result_GET_MY_GUILD_INFO resultInfo = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }
        // Becomes true once at least one entry is marked achieved. All entries are queued first,
        // so Notify runs a single time after the loop rather than once per entry.
        bool isFail = false;
        if(resultInfo.permanent_achieve_arr != null)
        {
            foreach(PermanentAchieve pAchieve in resultInfo.permanent_achieve_arr)
            {
                if (pAchieve.permanent_achieve == false)
                    continue;
                
                // acv_permanent_code is a hex string, converted to an integer code before the
                // achievement is marked. Whatever SetAchievementToSubjected returns is queued for
                // display.
                SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(pAchieve.acv_permanent_code)));
                isFail = true;
            }
        }
        if (isFail)
            SystemNotificationManager.instance.Notify();

        // Stores the guild and its member list with a third argument of true. The re-request
        // handler below stores the same fields through SetMyGuildInfo instead.
        GuildSystemManager.instance.SetMyGuildState(resultInfo.guild_info, resultInfo.guild_member, true);

        // is_attand_reward is passed straight through. Only this handler sets it; the re-request
        // handler does not touch it.
        GuildSystemManager.instance.SetGetTodayAttendance(resultInfo.is_attand_reward);
        // The lobby attendance indicator follows whether attend_count passes Global.IsValidValue,
        // so a count judged invalid turns it off.
        if (Global.IsValidValue(resultInfo.attend_count))
        {            
            GuildSystemManager.instance.SetAttendanceOnLobby(true);
        }
        else
        {            
            GuildSystemManager.instance.SetAttendanceOnLobby(false);
        }
    }

    //내 길드 정보 요청(길드 상태 최신화)
    private void OnGetMyGuildReRequestInfomation(string postString, string responseString)
    {
        // Same 3-second wait as the first guild-info request; both handlers parse the same packet
        // types.
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_MY_GUILD_INFO sendInfo = UtilFunc.JsonDeserialize<Packet_GET_MY_GUILD_INFO>(postString);
        Result_GET_MY_GUILD_INFO resultInfo = ParseRecievePacket<Result_GET_MY_GUILD_INFO>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // On error a re-request with the same is_check is tried first. If that call returns
            // true the handler returns with no alarm. Only a false return lets the server message
            // be shown.
            if (SendGetMyGuildReRequestInfomation(sendInfo.is_check))
                return;

            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);

            return;
        }
        bool isFail = false;
        if (resultInfo.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve pAchieve in resultInfo.permanent_achieve_arr)
            {
                // Same achievement handling as the first-info handler: entries not marked achieved
                // are skipped, and the rest are queued and shown together after the loop.
                if (!pAchieve.permanent_achieve)
                    continue;
                
                SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(pAchieve.acv_permanent_code)));
                isFail = true;
            }
        }
        if (isFail)
            SystemNotificationManager.instance.Notify();

        if (Global.IsValidValue(resultInfo.attend_count))
        {            
            GuildSystemManager.instance.SetAttendanceOnLobby(true);
        }
        else
        {            
            GuildSystemManager.instance.SetAttendanceOnLobby(false);
        }

        // Guild state is stored after the attendance indicator is set, and
        // UpdatePostAfterReqGuildInfo is raised last. Listeners of that event therefore see the
        // refreshed guild data.
        GuildSystemManager.instance.SetMyGuildInfo(resultInfo.guild_info, resultInfo.guild_member);
        EventGenerator.instance.UpdatePostAfterReqGuildInfo();
    }

    //소속 길드가 없는 유저가 길드가입 요청 했을 때
    private void OnGetNoMemberGuildJoin(string postString, string responseString)
    {
        Packet_REQ_JOIN_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_REQ_JOIN_GUILD>(postString);
        Result_REQ_JOIN_GUILD resultInfo = ParseRecievePacket<Result_REQ_JOIN_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // The error code goes to the guild-request UI before the generic alarm, so the UI can
            // react to the exact reason. On success this handler does nothing more.
            EventGenerator.instance.UpdateGuildRequstErrorProcess(resultInfo.ERROR);
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }
    }

    //길드신청에 대한 승인/취소 유저에게 전달 응답
    private void OnGetGuildDoAction(string postString, string responseString)
    {
        Packet_REQ_DO_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_REQ_DO_GUILD>(postString);
        Result_REQ_DO_GUILD resultInfo = ParseRecievePacket<Result_REQ_DO_GUILD>(sendInfo, responseString);

        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // On failure the pending post and the guild directing event are reset to None before
            // the alarm, so no half-started action stays active.
            EventGenerator.instance.RemovePostAfterReqGuildInfo();
            GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.None);
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The two flags pick the follow-up. Yes and Yes opens the guild menu and returns. Yes and
        // No raises the join-refuse event. Any other pair, such as do_flag No, ends with no
        // further action.
        if(sendInfo.do_flag == (int)NormalYN.Yes &&
           sendInfo.sub_do_flag == (int)NormalYN.Yes)
        {
            GuildSystemManager.instance.OpenGuildMenu(GuildMenuOpenType.ResultNetworkRequstGuild);
            return;
        }
        else if(sendInfo.do_flag == (int)NormalYN.Yes &&
                sendInfo.sub_do_flag == (int)NormalYN.No)
        {
            EventGenerator.instance.UpdateGuildEvent(GuildEventType.GuildJoinRefuse);
        }
    }

    //소속길드가 없는 상태에서 방문
    private void OnGetNoMemberGuildVisit(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_VISIT_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_VISIT_GUILD>(postString);
        Result_GET_VISIT_GUILD resultInfo = ParseRecievePacket<Result_GET_VISIT_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // Only the no-guild visit path sets IsReceommendGuildLock. It is set before the visit data
        // is stored.
        GuildSystemManager.instance.IsReceommendGuildLock = true;

        GuildSystemManager.instance.SetVisitGuildInfo(resultInfo.guild_info);
        GuildSystemManager.instance.SetVisitGuildMemberInfo(resultInfo.guild_member);

        // The guild lobby is opened in VisitMember mode after both guild info and member list are
        // stored.
        EventGenerator.instance.UpdateGuildOpenLobby(GuildUserType.VisitMember);
    }

    //미가입상태인 유저가 길드보기(친구보기로 확인하는 경우)
    private void OnGetUnkownUserGuildVisit(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_VISIT_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_VISIT_GUILD>(postString);
        Result_GET_VISIT_GUILD resultInfo = ParseRecievePacket<Result_GET_VISIT_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // Stores the same visit data as the no-member visit, but leaves the recommend lock alone.
        // It closes the main-lobby enter event instead of opening the guild lobby.
        GuildSystemManager.instance.SetVisitGuildInfo(resultInfo.guild_info);
        GuildSystemManager.instance.SetVisitGuildMemberInfo(resultInfo.guild_member);

        EventGenerator.instance.UpdateCloseMainLobbyEnterGuildEvent();
    }

    //길드 탈퇴
    private void OnGetMemberLeave(string postString, string responseString)
    {
        Packet_REQ_DO_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_REQ_DO_GUILD>(postString);
        Result_REQ_DO_GUILD resultInfo = ParseRecievePacket<Result_REQ_DO_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The GuildOut notice is raised with guildReserveData before the local guild info is
        // cleared. The follow-up request for recommended guilds goes out only after the clear.
        EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildOut, GuildSystemManager.instance.guildReserveData);
        GuildSystemManager.instance.ClearGuildMyInfo();

        instance.SendGetRecommendGuildListAfterLeaveGuild();
    }

    //출석횟수 요청
    private void OnGetPreviousDayAttendanceCount(string postString, string responseString)
    {
        Packet_GET_REWARD_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_REWARD_GUILD>(postString);
        Result_GET_REWARD_GUILD resultInfo = ParseRecievePacket<Result_GET_REWARD_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // reward_count is stored with a true flag, where the new-mark handler passes false.
        GuildSystemManager.instance.SetGuildRewardAttendanceOnLobby(resultInfo.reward_count, true);

        // LoadData returns the locally saved attendance time index, which is sent with the
        // reward-list request. The reply handler uses is_update to decide whether the saved list
        // must be replaced.
        int currentServerTimeIdx = GuildAttendanceDataManager.LoadData();

        SendGetAttendanceRewardList(currentServerTimeIdx);
    }

    //출석 횟수 보상 조회
    private void OnGetPreviousDayNewMark(string postString, string responseString)
    {
        Packet_GET_REWARD_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_REWARD_GUILD>(postString);
        Result_GET_REWARD_GUILD resultInfo = ParseRecievePacket<Result_GET_REWARD_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // A failed lookup removes the attendance new-mark event before the alarm, so no stale
            // mark stays on the lobby.
            GuildSystemManager.instance.RemoveAttendanceNewMarkEvent();
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        GuildSystemManager.instance.SetGuildRewardAttendanceOnLobby(resultInfo.reward_count, false);
        // The mark is updated with the same reward_count that was just stored with a false flag.
        EventGenerator.instance.UpdateGuildAttendanceNewMark(resultInfo.reward_count);
    }

    //출석 보상 및 보상리스트
    private void OnGetAttendanceReward(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_ATTENDANCE_GUILD_LIST sendInfo = UtilFunc.JsonDeserialize<Packet_GET_ATTENDANCE_GUILD_LIST>(postString);
        Result_GET_ATTENDANCE_GUILD_LIST resultInfo = ParseRecievePacket<Result_GET_ATTENDANCE_GUILD_LIST>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The list is replaced only when the server reports is_update. Otherwise the locally held
        // list is kept.
        if (resultInfo.is_update)
        {
            // The new time index is saved only when SetGuildAttedanceData accepts the list. A
            // rejected list leaves the old index, so the next request still asks for an update.
            if (GuildAttendanceDataManager.instance.SetGuildAttedanceData(resultInfo.attendance_guild_list))
            {
                GuildAttendanceDataManager.SaveData(resultInfo.attendance_guild_time_idx);
            }
        }

        // The popup opens on every successful reply, whether or not the list was replaced.
        GUIManager.instance.OpenWindow(WindowType.GuildAttendRewardPopupUI);
    }

    //길드원의 정보 열람
    private void OnGetRequestFriendGuildInfo(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_FRIEND_GUILD_INFO sendInfo = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_GUILD_INFO>(postString);
        Result_GET_FRIEND_GUILD_INFO resultInfo = ParseRecievePacket<Result_GET_FRIEND_GUILD_INFO>(sendInfo, responseString);
        // The friend visit packet and lord index come from GuildSystemManager, stored there before
        // this request. This handler only reads them and passes them on.
        Result_VISIT_FRIEND resultVisitFriendPacket = GuildSystemManager.instance.resultFriendPacketData;
        Int64 lordIdx = GuildSystemManager.instance.resultlordidx;
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // A failed guild lookup does not stop the visit. If the stored lord index is valid,
            // visit guild state is cleared and the friend visit still runs with no guild. An
            // invalid index skips the visit.
            if (Global.IsInvalidValue(lordIdx) == false)
            {
                EventGenerator.instance.UpdateGuildLobbyClose();
                GuildSystemManager.instance.SetGuildVisitInfo(null, null);
                GuildSystemManager.instance.SetVisitGuildInfo(null);
                GuildSystemManager.instance.SetVisitGuildMemberInfo(null);

                NetworkManager.instance.ProcessVisitUser(GUIManager.instance.visitReserveMode, lordIdx, resultVisitFriendPacket.f_lord_info, resultVisitFriendPacket.creatures, resultVisitFriendPacket.equipments, resultVisitFriendPacket.attack_teams, resultVisitFriendPacket.lord_mastery, resultVisitFriendPacket.costumes, resultVisitFriendPacket.all_costumes, resultVisitFriendPacket.soulgears, resultVisitFriendPacket.all_soulgears);
            }

            // visitReserveMode is reset to None on both the error and the success path, after
            // ProcessVisitUser has read it.
            GUIManager.instance.visitReserveMode = VisitMode.None;
            return;
        }

        EventGenerator.instance.UpdateGuildLobbyClose();
        // On success only the guild info is kept; member info and the guild visit info are
        // cleared. VisitManager then records this guild for the visited lord before the visit
        // runs.
        GuildSystemManager.instance.SetVisitGuildInfo(resultInfo.guild_info);
        GuildSystemManager.instance.SetVisitGuildMemberInfo(null);
        GuildSystemManager.instance.SetGuildVisitInfo(null, null);

        VisitManager.instance.SetVisitMemberGuildInfo(lordIdx, resultInfo.guild_info);
        NetworkManager.instance.ProcessVisitUser(GUIManager.instance.visitReserveMode, lordIdx, resultVisitFriendPacket.f_lord_info, resultVisitFriendPacket.creatures, resultVisitFriendPacket.equipments, resultVisitFriendPacket.attack_teams, resultVisitFriendPacket.lord_mastery, resultVisitFriendPacket.costumes, resultVisitFriendPacket.all_costumes, resultVisitFriendPacket.soulgears, resultVisitFriendPacket.all_soulgears);

        GUIManager.instance.visitReserveMode = VisitMode.None;

    }
    /// <summary>
    /// Same flow as the friend-guild handler, but it reads the stored PvP visit packet and passes
    /// pvp_attack_teams where that handler passes attack_teams.
    /// </summary>
    private void OnGetRequestPvpGuildInfo(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_FRIEND_GUILD_INFO sendInfo = UtilFunc.JsonDeserialize<Packet_GET_FRIEND_GUILD_INFO>(postString);
        Result_GET_FRIEND_GUILD_INFO resultInfo = ParseRecievePacket<Result_GET_FRIEND_GUILD_INFO>(sendInfo, responseString);
        Result_GET_VISIT_ATTACK_TEAM_PVP resultVisitFriendPacket = GuildSystemManager.instance.resutlPvpPacketData;
        Int64 lordIdx = GuildSystemManager.instance.resultlordidx;
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // As in the friend version, an error still runs the visit with cleared guild state
            // when the stored lord index is valid.
            if (Global.IsInvalidValue(lordIdx) == false)
            {
                EventGenerator.instance.UpdateGuildLobbyClose();
                GuildSystemManager.instance.SetGuildVisitInfo(null, null);
                GuildSystemManager.instance.SetVisitGuildInfo(null);
                GuildSystemManager.instance.SetVisitGuildMemberInfo(null);

                NetworkManager.instance.ProcessVisitUser(GUIManager.instance.visitReserveMode, lordIdx, resultVisitFriendPacket.f_lord_info, resultVisitFriendPacket.creatures, resultVisitFriendPacket.equipments, resultVisitFriendPacket.pvp_attack_teams, resultVisitFriendPacket.lord_mastery, resultVisitFriendPacket.costumes, resultVisitFriendPacket.all_costumes, resultVisitFriendPacket.soulgears, resultVisitFriendPacket.all_soulgears);
            }

            GUIManager.instance.visitReserveMode = VisitMode.None;
            return;
        }

        EventGenerator.instance.UpdateGuildLobbyClose();
        GuildSystemManager.instance.SetVisitGuildInfo(resultInfo.guild_info);
        GuildSystemManager.instance.SetVisitGuildMemberInfo(null);
        GuildSystemManager.instance.SetGuildVisitInfo(null, null);

        VisitManager.instance.SetVisitMemberGuildInfo(lordIdx, resultInfo.guild_info);
        // Success path mirrors the friend version: the visited guild is recorded for the lord,
        // then the visit runs with the PvP packet's fields.
        NetworkManager.instance.ProcessVisitUser(GUIManager.instance.visitReserveMode, lordIdx, resultVisitFriendPacket.f_lord_info, resultVisitFriendPacket.creatures, resultVisitFriendPacket.equipments, resultVisitFriendPacket.pvp_attack_teams, resultVisitFriendPacket.lord_mastery, resultVisitFriendPacket.costumes, resultVisitFriendPacket.all_costumes, resultVisitFriendPacket.soulgears, resultVisitFriendPacket.all_soulgears);

        GUIManager.instance.visitReserveMode = VisitMode.None;
    }

    //길드마크 변경
    private void OnGetGuildMarkChange(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GUID_MARK sendInfo = UtilFunc.JsonDeserialize<Packet_GUID_MARK>(postString);
        Result_GUILD_MARK resultInfo = ParseRecievePacket<Result_GUILD_MARK>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The mark-change reply also carries lord info. UpdateServerData returns flags for what
        // changed, and those flags are forwarded to UpdateLordInfo.
        LordFlag flag = LordUserManager.instance.UpdateServerData(resultInfo.lord_info);

        EventGenerator.instance.UpdateLordInfo(flag, LordFlagParameter.None);
        GuildSystemManager.instance.UpdateMyGuildInfo(resultInfo.guild_info);
        // The mark is parsed from guilduserinfo after UpdateMyGuildInfo has stored the reply, so
        // the event carries the new mark rather than the old one.
        EventGenerator.instance.UpdateGuildMarkComplete(GuildSystemManager.instance.guilduserinfo.guildInfo.ParsingGuildMarkData());

        // The mark popup closes only on success. An error returns early and leaves it open.
        GUIManager.instance.CloseWindow(WindowType.GuildMarkPopupGUI);
    }

    //길드 레이드 정보
    private void OnGuildRaidList(string postString, string responseString)
    {
        Packet_GET_MAIN_RAID_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_MAIN_RAID_GUILD>(postString);
        Result_GET_MAIN_RAID_GUILD resultInfo = ParseRecievePacket<Result_GET_MAIN_RAID_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // A check-time error is shown through a raid event instead of the server alarm. Every
            // other error uses the alarm.
            if (resultInfo.ERROR == ErrorCodes.ERROR_GUILD_CHECK_TIME)
            {
                EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.WhildCheckTime);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            }
            return;
        }

        if(resultInfo != null)
        {
            // The whole result packet is handed to GuildRaidManager before the list-open event is
            // raised.
            GuildRaidManager.instance.SetGuildRaidList(resultInfo);
            EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.OpenGuildRaidList);
        }
    }

    //단결 랭킹 조회(개인)
    private void OnGetGuildRaidMemberRanking(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_MY_RANK_LIST_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_MY_RANK_LIST_GUILD>(postString);
        Result_GET_MY_RANK_LIST_GUILD resultInfo = ParseRecievePacket<Result_GET_MY_RANK_LIST_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.Fail);
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        if (resultInfo.rank_list != null)
        {
            foreach (GuildRaidMemberRankingList value in resultInfo.rank_list)
            {
                // Each server rank is raised by one in the received object before it is stored;
                // for example 0 is stored as 1.
                value.rank += 1;
                // Entries are matched by friend_idx. A known member is updated in place and an
                // unknown one is added. Sorting runs once after the whole loop, not per entry.
                GuildRaidGuildMemberRankInfo resultInfo2 = GuildRaidRankManager.instance.GetGuildMemberRankInfo(value.friend_idx);
                if (resultInfo2 != null)
                    resultInfo2.Update(value);
                else
                    GuildRaidRankManager.instance.AddGuildMemberRankInfo(new GuildRaidGuildMemberRankInfo(value));
            }

            GuildRaidRankManager.instance.SortAndSCRMemberRank();            
        }

        // The success event is raised even when rank_list is null, in which case nothing was
        // updated or sorted.
        EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.GuildMemberSucceeded);
    }

    //단결 랭킹 조회(길드)
    private void OnGetGuildRaidGuildRanking(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_GET_RANK_LIST_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_GET_RANK_LIST_GUILD>(postString);
        Result_GET_RANK_LIST_GUILD resultInfo = ParseRecievePacket<Result_GET_RANK_LIST_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.Fail);
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // req_type from the response selects which guild board both lists below are stored into.
        GuildRaidGuildRankType rankType = (GuildRaidGuildRankType)resultInfo.req_type;

        // Current and last-period lists go into separate stores under the same rankType. Each
        // entry is shifted by one and matched by guild_idx, then updated or added.
        if(resultInfo.rank_list != null && resultInfo.rank_list.Count > 0)
        {
            for(int index = 0; index < resultInfo.rank_list.Count; ++index)
            {
                resultInfo.rank_list[index].rank += 1;
                GuildRaidGuildRankInfo info = GuildRaidRankManager.instance.GetGuildRankInfo(rankType, resultInfo.rank_list[index].guild_idx);
                if (info != null)
                    info.Update(resultInfo.rank_list[index]);
                else
                    GuildRaidRankManager.instance.AddGuildRankInfo(rankType, new GuildRaidGuildRankInfo(resultInfo.rank_list[index]));
            }
        }

        if (resultInfo.last_rank_list != null)
        {            
            for (int index = 0; index < resultInfo.last_rank_list.Count; ++index)
            {
                resultInfo.last_rank_list[index].rank += 1;
                GuildRaidGuildRankInfo info = GuildRaidRankManager.instance.GetLastGuildRankInfo(rankType, resultInfo.last_rank_list[index].guild_idx);
                if (info != null)
                    info.Update(resultInfo.last_rank_list[index]);
                else
                    GuildRaidRankManager.instance.AddLastGuildRankInfo(rankType, new GuildRaidGuildRankInfo(resultInfo.last_rank_list[index]));
            }
        }

        // Sorting runs for the board even when both lists were null or empty.
        GuildRaidRankManager.instance.SortAndSCRGuildRank(rankType);

        // TodayGuildRank raises the this-week event and WeekGuildRank raises the last-week event.
        // Any other rank type raises no event.
        switch (rankType)
        {
            case GuildRaidGuildRankType.TodayGuildRank:
                EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.GuildThisWeekSucceeded);
                break;

            case GuildRaidGuildRankType.WeekGuildRank:
                EventGenerator.instance.UpdateGuildRaidRankEvent(GuildRaidRankEventType.GuildLastWeekSucceeded);
                break;
        }
    }

    //길드 레이드 시작 요청
    private void OnStartGuildRaid(string postString, string responseString)
    {
        Packet_REQ_START_GAME_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_REQ_START_GAME_GUILD>(postString);
        Result_REQ_START_GAME_GUILD resultInfo = ParseRecievePacket<Result_REQ_START_GAME_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            // The stored dungeonKey is zeroed on every error before the error is routed, so no key
            // from an earlier start remains.
            LordUserManager.instance.lordUser.dungeonKey = 0;
            // Wrong-day and check-time errors become raid events. Every other error shows the
            // server alarm.
            if (resultInfo.ERROR == ErrorCodes.ERROR_GUILD_DIFF_DUNGEON_CODE)
                EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.WrongDay);
            else if(resultInfo.ERROR == ErrorCodes.ERROR_GUILD_CHECK_TIME)
                EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.WhildCheckTime);
            else
                AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The new dungeon key is stored first, before the rank, count, lord and item updates
        // below.
        LordUserManager.instance.lordUser.dungeonKey = resultInfo.dungeon_key;

        // Member ranks in the start reply go through the same one-based update and single sort as
        // the member ranking reply.
        if (resultInfo.rank_list != null)
        {
            foreach (GuildRaidMemberRankingList value in resultInfo.rank_list)
            {
                value.rank += 1;
                GuildRaidGuildMemberRankInfo resultInfo2 = GuildRaidRankManager.instance.GetGuildMemberRankInfo(value.friend_idx);
                if (resultInfo2 != null)
                    resultInfo2.Update(value);
                else
                    GuildRaidRankManager.instance.AddGuildMemberRankInfo(new GuildRaidGuildMemberRankInfo(value));
            }

            GuildRaidRankManager.instance.SortAndSCRMemberRank();
        }

        if (resultInfo.daily_count != null)
        {
            DailyCountInfo info = resultInfo.daily_count;
            // A RegionClear count updates the clear record for the region whose hex daily_code is
            // converted to an integer. Any other type updates the matching limit-count entry,
            // looked up with -1L, or adds one if none exists.
            if (info.daily_type == LimitCountType.RegionClear)
            {
                int regionCode = DataFunc.ConvertHexU32(info.daily_code);
                RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionCode);
                regionClear.UpdateRegionClearCount(info);
            }
            else
            {
                LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(info.daily_type, -1L);
                if (limitCountInfo == null)
                    LimitCountManager.instance.AddLimitCount(info);
                else
                    limitCountInfo.UpdateLimitCount(info);
            }
        }

        if(resultInfo.lord_info != null)
        {
            LordFlag flag = LordUserManager.instance.UpdateServerData(resultInfo.lord_info);
            EventGenerator.instance.UpdateLordInfo(flag, LordFlagParameter.None);
        }

        if (resultInfo.item_list != null)
        {
            // Each returned item is written to the inventory and then announced by its integer
            // code, one event per item.
            for (int index = 0; index < resultInfo.item_list.Count; ++index)
            {
                InventoryItemManager.instance.UpdateItem(resultInfo.item_list[index]);
                int itemCode = DataFunc.ConvertHexU32(resultInfo.item_list[index].item_code);
                EventGenerator.instance.UpdateItem(itemCode);
            }
        }

        // Achievements are queued here, but this handler does not call Notify afterwards.
        if(resultInfo.permanent_achieve_arr != null)
        {
            foreach(PermanentAchieve pAchieve in resultInfo.permanent_achieve_arr)
            {
                if (pAchieve.permanent_achieve == false)
                    continue;

                SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(pAchieve.acv_permanent_code)));
            }
        }

        // bonus_limit becomes the raid score limit, and scoreLimitSet records that a limit has
        // been received for this run.
        BattleManager.instance.raidScoreManager.scoreLimit = resultInfo.bonus_limit;
        BattleManager.instance.raidScoreManager.scoreLimitSet = true;

        LordUserManager.instance.lordUser.replay = resultInfo.replay;
        
        // Game start goes on only after all state above is stored, with both the request and the
        // parsed reply.
        this.OnStartGame2ndWithFriend(sendInfo, resultInfo);
    }

    //길드 레이드 종료(결과)
    private void OnGameResultGuildRaid(string postString, string responseString)
    {
        Packet_REQ_RESULT_GAME_GUILD sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(postString);
        Result_REQ_GAME_RESULT_GUILD resultPacket = ParseRecievePacket<Result_REQ_GAME_RESULT_GUILD>(sendPacket, responseString);

        // The raw strings are kept so that ExcuteGuildRaidGameResult can parse them again, now or
        // when called later.
        dungeonPostString = postString;
        dungeonResponseString = responseString;

        // The local save under Global.tagSave and the game snapshot are deleted for every reply
        // except not-connected. This includes server error replies; only a not-connected reply
        // keeps them.
        if (resultPacket.ERROR != ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
        {
            //result patcke를 받으면 게임에서 저장된 사항을 클리어 시킨다. 
            ES2.Delete(Global.tagSave);
            GameSnapShotSystem.instance.DestroySnapShot();
        }

        // When the game-over window expects the refresh, the result is handled at once. Otherwise
        // the stored strings wait for a later call to ExcuteGuildRaidGameResult.
        GameOverGUI gameOverWindow = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
        if (gameOverWindow.isExpectRefreshPacket)
        {
            ExcuteGuildRaidGameResult();
        }
    }

    /// <summary>
    /// Parses the stored strings and returns true only when the reply is OK and rewards were handed
    /// to ExceuteDungeonReward. Every error path returns false.
    /// </summary>
    public bool ExcuteGuildRaidGameResult()
    {
        Packet_REQ_RESULT_GAME_GUILD sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_RESULT_GAME_GUILD>(dungeonPostString);
        Result_GAME_RESULT resultPacket = ParseRecievePacket<Result_GAME_RESULT>(sendPacket, dungeonResponseString);
        if (resultPacket.ERROR != ErrorCodes.OK)
        {
            // A not-connected error shows the alarm with a fallback callback. Other errors raise
            // FailDungeonResultData first, then a wrong-day or check-time raid event, or the alarm
            // for any other code.
            if (resultPacket.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket, FallbackSendReqInfinityDungeonResult);
                return false;
            }
            else
            {
                EventGenerator.instance.DungeonEvent(DungeonEvent.FailDungeonResultData);
                if (resultPacket.ERROR == ErrorCodes.ERROR_GUILD_DIFF_DUNGEON_CODE)
                    EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.WrongDay);
                else if(resultPacket.ERROR == ErrorCodes.ERROR_GUILD_CHECK_TIME)
                    EventGenerator.instance.UpdateGuildRaidEvent(GuildRaidEventType.WhildCheckTime);
                else
                     AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
                return false;
            }
        }
        else
        {
            // Today's raid score is taken from the battle's current points before rewards are
            // processed.
            GuildRaidManager.instance.SetTodayGuildRaidScore(BattleManager.instance.raidScoreManager.currentPoint);
            ExceuteDungeonReward(sendPacket, resultPacket);
            return true;
        }
    }

    //길드레이드 새 Key 요청
    private void OnCheckGuildRaidKey(string postString, string responseString)
    {
        Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY sendPacket = UtilFunc.JsonDeserialize<Packet_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY>(postString);
        Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY resultPacket = ParseRecievePacket<Result_REQ_GUILD_RAID_CHECK_DUNGEONK_KEY>(sendPacket, responseString);
        if(resultPacket.ERROR != ErrorCodes.OK)
        {
            // A failed key check destroys the game snapshot before showing the alarm, and the
            // stage is not restored.
            GameSnapShotSystem.instance.DestroySnapShot();
            AlarmManager.instance.AlarmServerMessage(resultPacket.CMD, resultPacket);
            return;
        }

        // On success the member ranks go through the same one-based update and sort, and only then
        // is the game stage restored.
        if (resultPacket.rank_list != null)
        {
            foreach (GuildRaidMemberRankingList value in resultPacket.rank_list)
            {
                value.rank += 1;
                GuildRaidGuildMemberRankInfo resultInfo = GuildRaidRankManager.instance.GetGuildMemberRankInfo(value.friend_idx);
                if (resultInfo != null)
                    resultInfo.Update(value);
                else
                    GuildRaidRankManager.instance.AddGuildMemberRankInfo(new GuildRaidGuildMemberRankInfo(value));
            }

            GuildRaidRankManager.instance.SortAndSCRMemberRank();
        }

        GameApp.instance.RestoreGameStage();
    }

    //길드 레이드 용병 설정
    private void OnSetGuildRaidMercenary(string postString, string responseString)
    {
        Packet_SET_HIRED_GUILD sendInfo = UtilFunc.JsonDeserialize<Packet_SET_HIRED_GUILD>(postString);
        Result_SET_HIRED_GUILD resultInfo = ParseRecievePacket<Result_SET_HIRED_GUILD>(sendInfo, responseString);
        if (resultInfo.ERROR != ErrorCodes.OK)
        {
            AlarmManager.instance.AlarmServerMessage(resultInfo.CMD, resultInfo);
            return;
        }

        // The mercenary setup is taken from the request that was sent, not from the response. A
        // null setup updates nothing and raises no event.
        if(sendInfo.guild_hired_soldier_info != null)
        {
            GuildRaidManager.instance.SetGuildRaidMercenaryInfo(sendInfo.guild_hired_soldier_info);
            EventGenerator.instance.UpdateSetGuildRaidMercenaryEvent();
        }
    }
    #endregion

    #region RequestInfomation
    private void RequestLobbyPacket()
    {
        // isProceedToLogin stays true while the login batch is sent, and the packet timeout is
        // raised to 120 seconds for this burst.
        PacketLockManager.instance.isProceedToLogin = true;
        NetworkDefine.PacketTimeOutSecond = 120f;

        // Achievements are cleared before the daily and permanent achievement updates, so their
        // replies fill an empty state.
        AchievementManager.instance.Clear();

        SendUpdateDailyAchievementsWhenLogin();
        SendUpdatePermanentAchievementsWhenLogin();

        // The lord's mastery tree is built from the table; the reply gives the learned levels.
        LordUserManager.instance.lordData.lordMasteryPower.Create();
        SendGetMyMasteryInfo(-1L);

        List<Int64> reqCreatureIDList = new List<Int64>();
        // Creature and equipment requests are sent with newly created empty ID lists.
        NetworkManager.instance.SendGetMyCreatureInfo(reqCreatureIDList);

        SendGetMyMonsterInfo();

        List<Int64> reqEquipmentIDList = new List<Int64>();
        NetworkManager.instance.SendGetMyEquipmentInfo(reqEquipmentIDList);

        SendGetMyItemInfo();

        SendGetMyCostumeInfo();

        SendGetMySoulGearInfo();

        NetworkManager.instance.SendGetAttackTeam();

        NetworkManager.instance.SendUpdateStaminaTime();

        SendGetClearStage();

        SendGetClearInfinityDungeon();

        SendGetMyReadSubStoryInfo();

        SendGetFriendList();

        SendGetFriendReqList();

        SendTutorialGetClear();

        SendGetPVPTeam();
        
        Send_GetMyExpeditionInfo();
        
        SendGetOnTimeEventTable();

        SendGetEventCoinEvent();

        SendShopDataList();

        SendGetLaboratoryInfo();

        SendGetEventReward();

        SendGetDimensionStatInfo();

        SendGetMyPackageShopPopupInfoWhenLogin();

        SendGetGuildLoginInfo();

        SendGetClearGuideQuest();        

        // The login flag is cleared before the promotion request, so that last request goes out
        // after the login phase has ended.
        PacketLockManager.instance.isProceedToLogin = false;

        SendGetPromotionInfo();
    }
    #endregion    
    

    /// <summary>
    /// 서버에 게임서버 정보를 요청한다.
    /// </summary>
    public void SendGetServerInfo()
    {
        Packet_GET_SERVER_INFO packet = new Packet_GET_SERVER_INFO();
        // gameUpdateStatus is set to Queried before the request is sent. The reply is then handled
        // by OnGetServerInfo.
        gameUpdateStatus = GameUpdateStatus.Queried;

        // SetDefaultYelshoi runs before the send, so it has taken effect before the server-info
        // request goes out.
        NetworkYelshoi.instance.SetDefaultYelshoi();

        _Send.Invoke(NetworkDefine.urlGameServer, packet, OnGetServerInfo);
    }
}
