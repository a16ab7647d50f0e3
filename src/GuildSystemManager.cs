/*
 * Keeps the client-side guild state for the current lord in one shared instance: the own or
 * visited guild, the recommended and invited guilds seen by a non-member, the join requests and
 * invite candidates seen by a master, and two stacks for returning from visits. Server results
 * come in through the Set and Update methods, which rebuild each list by wrapping every packet
 * entry. Lookup and removal helpers then match those entries by guild_idx or guild_lord_idx. Flags
 * and timestamps are stored through GuildFileManager, and every record read here starts with a
 * lord id, so records from another lord on the device are ignored. Lobby popups are deferred by
 * subscribing one handler to EventGenerator's directing event, and that handler unsubscribes
 * itself when it is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildSystemManager
{		
 	   
    /// <summary>
    /// Created eagerly when the type is first used; the instance property always returns this
    /// object.
    /// </summary>
    private static readonly GuildSystemManager _instance = new GuildSystemManager();
		/// <summary>
		/// Tri-state cache for hasGuildNewInfo; NeedUpdate makes the first read load the flag from
		/// its save file.
		/// </summary>
		private GuildNewInfoStatus _hasGuildNewInfo = GuildNewInfoStatus.NeedUpdate;
			
		/// <summary>
		/// LIFO of windows to return to; PopWindowType gives WindowType.None instead of throwing
		/// when it is empty.
		/// </summary>
		private Stack<WindowType> ReserveWindowType = new Stack<WindowType>();
    /// <summary>
    /// Filled independently of ReserveWindowType, so callers must push and pop the two stacks in
    /// matching pairs themselves; PopVisitLord gives -1 when empty.
    /// </summary>
    private Stack<long> ReserveVisitId = new Stack<long>();
		
		public int GuildSkillLevel = 1;
    public static GuildSystemManager instance
    {
        get
        {
            return _instance;
        }
    }
	
    /// <summary>
    /// Resets per-session guild state: own guild data and its saved files, the non-member lists
    /// (unless IsReceommendGuildLock is set), both return stacks and the chat connection flag. The
    /// log history, GuildSkillLevel and the cached new-info and raid-reward states are left as they
    /// are.
    /// </summary>
    public void Clear()
    {
        if (ReserveWindowType != null)
            ReserveWindowType.Clear();

        ClearGuildMyInfo();
        ClearNomemberInfo();

        ReserveWindowType.Clear();
        ReserveVisitId.Clear();

        // After this, PossibleChatting depends only on the user type and isClosingChat until the
        // flag is set again.
        isConnectedGuildChat = false;
    }	
		
    public string tempIntroMessage;

    /// <summary>
    /// While true, ClearNomemberInfo returns early, so Clear, ClearGuildMyInfo and SetMyGuildState
    /// keep the recommended and invite lists.
    /// </summary>
    private bool _IsReceommendGuildLock = false;
    public bool IsReceommendGuildLock
    {
        set
        {
            _IsReceommendGuildLock = value;
        }
        get
        {
            return _IsReceommendGuildLock;
        }
    }

    /// <summary>
    /// Created once and never replaced here; guild changes go through its Set, Update and Remove
    /// methods.
    /// </summary>
    private GuildMyInfo _guilduserinfo = new GuildMyInfo();
    public GuildMyInfo guilduserinfo
    {
        get
        {
            return _guilduserinfo;
        }
    }

    /// <summary>
    /// Guilds that invited the player; rebuilt by UpdateInvitedGuildList and shrunk by
    /// NoMemberRefuseGuildInvite.
    /// </summary>
    private List<GuildCustomInfo> _guildInvitelist = new List<GuildCustomInfo>();
    public List<GuildCustomInfo> guildInvitelist
    {
        get
        {
            return _guildInvitelist;
        }
    }

    /// <summary>
    /// Guilds offered to a non-member; rebuilt by UpdateRecommendGuildList, and entries are flagged
    /// by NoMemberRequestGuildJoin.
    /// </summary>
    private List<GuildCustomInfo> _guildrecommnedlist = new List<GuildCustomInfo>();
    public List<GuildCustomInfo> guildrecommnedlist
    {
        get
        {
            return _guildrecommnedlist;
        }
    }
    
    /// <summary>
    /// Lords asking to join the master's guild; rebuilt by UpdateRequestMember and shrunk by
    /// GuildMasterRefuseGuildRequestMmeber.
    /// </summary>
    private List<GuildCustomMember> _guildRequestMemberlist = new List<GuildCustomMember>();
    public List<GuildCustomMember> guildRequestMemberlist
    {
        get
        {
            return _guildRequestMemberlist;
        }
    }

    /// <summary>
    /// Lords the master may invite; either UpdateRecommendMember overload replaces the whole list,
    /// and SetGuildMasterInvitedMember flags entries.
    /// </summary>
    private List<GuildCustomMember> _guildInviteRecommendMemberlist = new List<GuildCustomMember>();
    public List<GuildCustomMember> guildInviteRecommendMemberlist
    {
        get
        {
            return _guildInviteRecommendMemberlist;
        }
    }
		
		// log history list
    public List<GuildHistory> guildLogHistory { get; private set; }

    /// <summary>
    /// These three fields are written together by SetGuildVisitInfo; resultlordidx stays -1 when no
    /// lord index is given.
    /// </summary>
    public Result_VISIT_FRIEND resultFriendPacketData;
    public Result_GET_VISIT_ATTACK_TEAM_PVP resutlPvpPacketData;
    public long resultlordidx;
    public bool IsUpdateMyGuildMember;
    public bool IsUpdateRewardButton;
    /// <summary>
    /// Takes the first row of the GuildFoundationManager table on first read and keeps it in
    /// _guildBuildData, so later table changes are not seen.
    /// </summary>
    public GuildFoundation guildBuildData
    {
        get
        {
            if (this._guildBuildData == null)
            {
                this._guildBuildData = GuildFoundationManager.instance.data[0];
            }

            return this._guildBuildData;
        }
    }
    /// <summary>
    /// Written only through SetGetTodayAttendance.
    /// </summary>
    public bool GetTodayAttendance { get; private set; }

    public void SetGetTodayAttendance(bool getTodayAttendance)
    {
        GetTodayAttendance = getTodayAttendance;
    }

    public bool ShowTodayAttendance { get; private set; }
    /// <summary>
    /// Written only by SetGuildRewardAttendanceOnLobby.
    /// </summary>
    public int GetYesterdayAttendanceCount { get; private set; }

    /// <summary>
    /// Read through from guilduserinfo on every access rather than cached.
    /// </summary>
    public int GetTodayAttendanceCount
    {
        get
        {
            return this.guilduserinfo.GetTodayAttendanceMember;
        }
    }

    /// <summary>
    /// Returns 0 when the member list is null, so callers can use it before any guild data has
    /// arrived.
    /// </summary>
    public int GetGuildMemeberCount
    {
        get
        {
            if(this.guilduserinfo.guildMemberList == null)
            {
                return 0;
            }

            return this.guilduserinfo.guildMemberList.Count;
        }
    }
    /// <summary>
    /// Replaced as a whole by SetGuildReserveData; the disband, build and join handlers pass it to
    /// UpdateGuildNoticeEvent.
    /// </summary>
    public GuildReserveEventData guildReserveData { get; private set; }
    
    /// <summary>
    /// -1 stands for "no guild"; UpdateGuildNewInfo stores and compares this same sentinel.
    /// </summary>
    public long guildID
    {
        get
        {
            if(this.guilduserinfo.guildInfo == null)
            {
                return -1;
            }

            return this.guilduserinfo.guildInfo.guild_idx;
        }
    }

    /// <summary>
    /// Falls back to NoMember when the user info is missing.
    /// </summary>
    public GuildUserType guildUserType
    {
        get
        {
            if (this.guilduserinfo == null)
            {
                return GuildUserType.NoMember;
            }

            return this.guilduserinfo.userType;
        }
    }

    private GuildFoundation _guildBuildData = null;
    private bool _isConnectedGuildChat = false;
    /// <summary>
    /// Write-only; its backing field is read only by PossibleChatting.
    /// </summary>
    public bool isConnectedGuildChat
    {
        set
        {
            this._isConnectedGuildChat = value;
        }
    }

    /// <summary>
    /// True when the chat connection is up or the user is Member or Master, and chat is not
    /// closing. Example: a VisitMember with a connected chat and isClosingChat false gets true; a
    /// Master with isClosingChat true gets false.
    /// </summary>
    public bool PossibleChatting()
    {
        return (this._isConnectedGuildChat || guildUserType == GuildUserType.Member || guildUserType == GuildUserType.Master) && !isClosingChat;
    }

    public bool isClosingChat = false;

    //--- temp Save data
    public void PushVisitMode(WindowType type)
    {
        this.ReserveWindowType.Push(type);
    }

    /// <summary>
    /// Returns None on an empty stack, so a caller can pop unconditionally.
    /// </summary>
    public WindowType PopWindowType()
    {
        if (this.ReserveWindowType.Count == 0)
        {
            return WindowType.None;
        }


        return ReserveWindowType.Pop();
    }

    public void PushVisitLord(long lordid)
    {
        this.ReserveVisitId.Push(lordid);
    }

    /// <summary>
    /// Uses -1 as the empty-stack sentinel, the same value used for "no lord" elsewhere in this
    /// class.
    /// </summary>
    public long PopVisitLord()
    {
        if (this.ReserveVisitId.Count == 0)
        {
            return -1L;
        }

        return ReserveVisitId.Pop();
    }

    //visit lord data
    public void UpdateMyGuildInfo(GuildInfo guildinfo)
    {
        this.guilduserinfo.UpdateMyGuidInfo(guildinfo);
    }

    //My Guild info 
    public void SetMyGuildInfo(GuildInfo guildinfo, List<GuildMember> listfriend)
    {
        guilduserinfo.SetMyGuildInfo(guildinfo, listfriend);
    
    }
    

    public void SetVisitGuildInfo(GuildInfo guildinfo)
    {
        guilduserinfo.SetVisitGuildInfo(guildinfo);
    }
	// Change guild member info
    public void SetVisitGuildMemberInfo(List<GuildMember> listfriend)
    {
        guilduserinfo.SetVisitGuildMemberInfo(listfriend);
    }
		
		/// <summary>
		/// Empties the current list first. A null history leaves the property pointing at that
		/// emptied list. Otherwise the caller's list object is stored and sorted in place with
		/// GuildSort.GuildOldHistory, so the caller sees the new order.
		/// </summary>
		public void SetMyGuildLogHistory(List<GuildHistory> history)
		{
				if(guildLogHistory != null)
				{
						guildLogHistory.Clear();
				}
				
				if (history != null)
				{
						guildLogHistory = null;
						guildLogHistory = history;
						guildLogHistory.Sort(new GuildSort.GuildOldHistory());
				}
		}
		
    /// <summary>
    /// lordidx defaults to -1 when the caller has no lord to record.
    /// </summary>
    public void SetGuildVisitInfo(Result_VISIT_FRIEND friendinfo, Result_GET_VISIT_ATTACK_TEAM_PVP pvpinfo, long lordidx = -1L)
    {
        this.resultFriendPacketData = friendinfo;
        this.resutlPvpPacketData = pvpinfo;
        this.resultlordidx = lordidx;
    }

    /// <summary>
    /// Type 0 sets the notice, 1 sets the intro, and any other value is ignored; guildInfo must
    /// already be set or the assignment throws.
    /// </summary>
    public void SetGuildMasterNotice(byte type, string message)
    {
        if(type == 0)   //   notice
        {
            guilduserinfo.guildInfo.guild_notice = message;
        }
        else if(type == 1) // intro
        {
            guilduserinfo.guildInfo.guild_intro = message;
        }
    }

    

    /// <summary>
    /// Flags only the first candidate with that lord index; an unknown index leaves the list
    /// unchanged.
    /// </summary>
    public void SetGuildMasterInvitedMember(long friendidx)
    {
        for(int i = 0; i < guildInviteRecommendMemberlist.Count; i++)
        {
            if(guildInviteRecommendMemberlist[i].guild_lord_idx == friendidx)
            {
                guildInviteRecommendMemberlist[i].IsInvited = true;
                break;
            }
        }
    }

    /// <summary>
    /// The list is cleared before the null check, so passing null empties the recommendations. Each
    /// GuildInfo is wrapped as a Visitor entry. The caller's list is then cleared, so the caller
    /// must not read it afterwards.
    /// </summary>
    public void UpdateRecommendGuildList(List<GuildInfo> list)
    {
        _guildrecommnedlist.Clear();

        if (list == null)
            return;

        for (int i = 0; i < list.Count; i++)
        {
            GuildCustomInfo gcinfo = new GuildCustomInfo(list[i], GuildVisitType.Visitor);
            _guildrecommnedlist.Add(gcinfo); 
        }

        list.Clear();
        list = null;
    }

    /// <summary>
    /// Same flow as UpdateRecommendGuildList: clear, return on null, wrap each entry as Visitor,
    /// then empty the caller's list.
    /// </summary>
    public void UpdateInvitedGuildList(List<GuildInfo> list)
    {
        _guildInvitelist.Clear();
        if(list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            GuildCustomInfo gcinfo = new GuildCustomInfo(list[i], GuildVisitType.Visitor);
            _guildInvitelist.Add(gcinfo);
        }


        list.Clear();
        list = null;
    }
    /// <summary>
    /// Each request entry gets CreateCreatureData before it is added, unlike the GuildMember
    /// overload of UpdateRecommendMember.
    /// </summary>
    public void UpdateRequestMember(List<GuildMember> list)
    {
        guildRequestMemberlist.Clear();

        if(list == null)
        {
            return;
        }

        for(int i = 0; i < list.Count; i++)
        {
            GuildCustomMember gcmemberinfo = new GuildCustomMember(list[i]);
            gcmemberinfo.CreateCreatureData();
            guildRequestMemberlist.Add(gcmemberinfo);
        }

        list.Clear();
        list = null;
    }

    /// <summary>
    /// LordFriend overload: builds creature data for each candidate and replaces the whole
    /// candidate list.
    /// </summary>
    public void UpdateRecommendMember(List<LordFriend> list)
    {
        guildInviteRecommendMemberlist.Clear();

        if(list == null)
        {
            return;
        }

        for(int i = 0; i < list.Count; i++)
        {

            GuildCustomMember gcmemberinfo = new GuildCustomMember(list[i]);
            gcmemberinfo.CreateCreatureData();
            guildInviteRecommendMemberlist.Add(gcmemberinfo);
        }

        list.Clear();
        list = null;
    }

    /// <summary>
    /// GuildMember overload: fills the same candidate list but does not call CreateCreatureData.
    /// </summary>
    public void UpdateRecommendMember(List<GuildMember> list)
    {
        guildInviteRecommendMemberlist.Clear();

        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; i++)
        {
            GuildCustomMember gcmemberinfo = new GuildCustomMember(list[i]);
            guildInviteRecommendMemberlist.Add(gcmemberinfo);
        }

        list.Clear();
        list = null;
    }

    /// <summary>
    /// GuildOpen requests the guild info from the server; the request and takeover results ask for
    /// it again; the non-guild and has-guild results open the page directly. Every path, including
    /// values not listed, ends in RemoveGuildNewInfo, which stores the current fingerprint and
    /// hides the new mark.
    /// </summary>
    public void OpenGuildMenu(GuildMenuOpenType meunopentype) // no member only
    {
        switch (meunopentype)
        {
            case GuildMenuOpenType.GuildOpen:
                {
                    NetworkManager.instance.SendGetMyGuildInfomation();
                }
                break;
            case GuildMenuOpenType.ResultNetworkRequstGuild:
            case GuildMenuOpenType.ResultNetworkTakeOverGuild:
                {
                    NetworkManager.instance.SendGetMyGuildReRequestInfomation(true);
                }
                break;
            case GuildMenuOpenType.ResultNetworkNonGulid:
            case GuildMenuOpenType.ResultNetworkHasGuild:
                {
                    OpenGuildMenuType();
                }
                break;
        }
		
				RemoveGuildNewInfo();
    }
    

    public void OpenGuildMenuType()
    {
        // A new GameObject with its own GuildOpenManager is made on each call, and the page is
        // chosen from the current userType.
        GameObject gusildlobby = new GameObject("openGo");
        GuildOpenManager gousinst = gusildlobby.AddComponent<GuildOpenManager>();
        gousinst.SetGuildOpenPage(guilduserinfo.userType);
    }



    public void SaveGuildInfo()
    {
        // Writes both the attendance-request record and the user-guild record; SetMyGuildState
        // later compares against the user-guild record to detect a guild change.
        GuildFileManager.instance.SaveGuild(GuildPathType.REQUESTATTREWARD);
        GuildFileManager.instance.SaveGuild(GuildPathType.USERINFOGUILD);
    }


    // 길드에 가입 신청
    public void NoMemberRequestGuildJoin(long guildidx)
    {
        // Flags only the first guild with that id; an unknown id changes nothing.
        foreach (GuildCustomInfo customInfo in guildrecommnedlist)
        {
            if (customInfo.guild_idx != guildidx)
                continue;

            customInfo.IsJoinRequest = true;
            break;
        }
    }

    //길드초대 거절
    public void NoMemberRefuseGuildInvite(long guildidx)
    {
        // Stops after the first removal; RemoveAt shifts the later entries, so continuing with the
        // same index would skip one.
        for (int i = 0; i < guildInvitelist.Count; i++)
        {
            if (guildInvitelist[i].guild_idx != guildidx)
                continue;

            guildInvitelist.RemoveAt(i);
            break;
        }
    }

    // 길드장 멤버가입 승인/거절
    public GuildCustomMember GuildMasterRefuseGuildRequestMmeber(long friendidx)
    {
        // Returns the removed entry so the caller can still use its data, or null when no request
        // has that lord index.
        for (int i = 0; i < guildRequestMemberlist.Count; i++)
        {
            if (guildRequestMemberlist[i].guild_lord_idx != friendidx)
                continue;

            GuildCustomMember gcinfo = guildRequestMemberlist[i];
            guildRequestMemberlist.RemoveAt(i);

            return gcinfo;
        }
        return null;
    }

    // 길드장 멤버 퇴출
    public GuildCustomMember GuildMasterEliminateMember(long friendidx)
    {
        // Returns null for a null or empty member list and for an unknown lord index; otherwise it
        // removes the first match and returns it.
        List<GuildCustomMember> memberinfo = guilduserinfo.guildMemberList;

        if (memberinfo == null || memberinfo.Count == 0)
            return null;

        GuildCustomMember outinfo = null;
        for (int i = 0; i < memberinfo.Count; i++)
        {
            if (memberinfo[i].guild_lord_idx != friendidx)
                continue;

            outinfo = memberinfo[i];
            memberinfo.RemoveAt(i);
            return outinfo;
        }
        return null;
    }

    // 길드 가입 신청자. 
    // 신청 길드 get
    public string GetRecommendGuildName(long guildidx)
    {
        // 있으면.. 
        if (guildrecommnedlist == null)
            return string.Empty;

        // Find gives the first entry whose guild_idx matches, or null, which becomes an empty
        // string.
        GuildCustomInfo customInfo = guildrecommnedlist.Find((GuildCustomInfo e) =>
            (e.guild_idx == guildidx));

        if (customInfo != null)
            return customInfo.guild_name;
        else
            return string.Empty;
        
    }

    public string GetInvitedMeGuildName(long guildidx)
    {
        if (guildInvitelist == null)
            return string.Empty;

        GuildCustomInfo info = guildInvitelist.Find((GuildCustomInfo e) =>
            (e.guild_idx == guildidx));

        if (info != null)
            return info.guild_name;
        else
            return string.Empty;
    }

    public string GetRequestMemberMyGuild(long friendidx)
    {
        // No null guard is needed here: the request list is created with the field and never
        // reassigned in this class.
        GuildCustomMember memberinfo =  guildRequestMemberlist.Find((GuildCustomMember e) =>
            (e.guild_lord_idx == friendidx));
       
        if(memberinfo != null)
            return memberinfo.guild_member_nick;
        else
            return string.Empty;
    }

    public GuildCustomMember GetRequestMemberMyGuildInfo(long friendidx)
    {
        // Returns null when no pending request has that lord index.
        return guildRequestMemberlist.Find((GuildCustomMember e) =>
          (e.guild_lord_idx == friendidx));
    }

    // 가입 추천받은 멤버에서 가져오기
    public GuildCustomMember GetInvitedMemberInfoMyGuild(long friendidx)
    {
        // Searches only the invite candidates, not the member list or the requests.
        return guildInviteRecommendMemberlist.Find((GuildCustomMember e) =>
            (e.guild_lord_idx == friendidx));
    }

    public GuildCustomMember GetMyGuildMemberFriend(long friendidx)
    {
        // Dereferences guildMemberList without a check, so callers must make sure it is set, as
        // GuildMasterTakeoverMemberName does.
        return guilduserinfo.guildMemberList.Find((GuildCustomMember e) =>
            (e.guild_lord_idx == friendidx));
    }
		
		public string GuildMasterTakeoverMemberName(long friendidx)
		{
				// Guards the member list before calling GetMyGuildMemberFriend, which does not
				// check for null.
				List<GuildCustomMember> memberinfo = guilduserinfo.guildMemberList;

        if (memberinfo == null || memberinfo.Count == 0)
            return string.Empty;

				GuildCustomMember info = GetMyGuildMemberFriend(friendidx);
				
				if(info != null)
						return info.guild_member_nick;
						
        return string.Empty;
		}

		
    // 멤버 정렬 
    public void SwapGuildMember(GuildSwap swapType, List<GuildCustomMember> list)
    {
        // Both swap types run the same two front moves in order. The player's own entry is moved
        // only when the first lookup gives a valid index. If SetFirstGuildMember places its entry
        // at the head, the player then ends up ahead of the entry moved first.
        int midx = 0;
        switch (swapType)
        {
            case GuildSwap.GuilMasterPriority:
            case GuildSwap.GuliPriorityMeWithMaster:
                {
                    midx = guilduserinfo.GetGuildMemberIndex(5);
                    
                    if(Global.IsValidValue(midx))
                    {
                        guilduserinfo.SetFirstGuildMember(midx);
                        midx = guilduserinfo.GetGuildMemberIndex(LordUserManager.instance.myLordData.lordID);

                        if(Global.IsValidValue(midx))
                            guilduserinfo.SetFirstGuildMember(midx); //With Master
                    }
                }
                break;
        }
    }


    // get recv visit check
    // look local , alway data purse
    public GuildCustomMember GetFindMemberInMenu(long visitLordID)
    {
        // Searches the member list, then pending requests, then invite candidates, and returns the
        // first hit; null means the lord is in none of them.
        GuildCustomMember returnData = null;

        // look best
        if (guilduserinfo.guildMemberList != null)
        {
            returnData = guilduserinfo.guildMemberList.Find((GuildCustomMember e) =>
                (e.guild_lord_idx == visitLordID));

            if (returnData != null)
                return returnData;
        }


        if (guildRequestMemberlist != null)
        {
            returnData = guildRequestMemberlist.Find((GuildCustomMember e) =>
                (e.guild_lord_idx == visitLordID));

            if (returnData != null)
                return returnData;
        }

        if (guildInviteRecommendMemberlist != null)
        {
            returnData = guildInviteRecommendMemberlist.Find((GuildCustomMember e) =>
                (e.guild_lord_idx == visitLordID));

            if (returnData != null)
                return returnData;
        }
        return returnData;
    }














    // guild Event 
    public void SetGuildDirectingEvent(GuildDirectingEvent eventType, GuildReserveEventData data = null)
    {
        // Any pending directing handler is removed first, then exactly one handler is subscribed
        // for the given type. Every type except CloseGuildManagerGUI and None also replaces
        // guildDirectingData. None only clears the pending handler.
        EventGenerator.instance.RemoveGuildDirectingEvent();

        switch (eventType)
        {
            case GuildDirectingEvent.TakeOver:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnDirectingTakeOver);
                }
                break;
            case GuildDirectingEvent.GuildDisband:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnDirectingDisband);
                }
                break;
            case GuildDirectingEvent.CloseGuildManagerGUI:
                {
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnCloseGUIMangerGUI);
                }
                break;
            case GuildDirectingEvent.GuildBuild:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnGuildBuilt);
                }
                break;
            case GuildDirectingEvent.OutGuildMember:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnOutGuildMember);
                }
                break;
            case GuildDirectingEvent.JoinGuildMember:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnJoinGuildMember);
                }
                break;
            case GuildDirectingEvent.EnterGuildLobby:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnEnterGuildLobby);
                }
                break;
            case GuildDirectingEvent.EliminatedMember:
                {
                    this.guildDirectingData = data;
                    EventGenerator.instance.OnGuildDirectingEvent += new EventGenerator.DelegateGuildLobbyDirectingEvent(OnNomemberMenu);   
                }
                break;
            case GuildDirectingEvent.None:
                break;
        }
    }




    void OnDirectingTakeOver()
    {
        // Each handler unsubscribes itself first, so it runs once per registration; it reads
        // guildDirectingData, so the registering call must have passed non-null data.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnDirectingTakeOver);
        ShowNagativeMessage(GuildMarkType.Takeover, this.guildDirectingData.guildname, this.guildDirectingData.targetname);
    }
    
    void OnDirectingDisband()
    {
        // After the popup, the lobby window is closed and the guild data and its saved files are
        // wiped. ClearGuildMyInfo runs before OpenGuildMenuType, so the page is chosen from the
        // cleared user info.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnDirectingDisband);
        ShowNagativeMessage(GuildMarkType.GuildDisband, this.guildDirectingData.guildname, string.Empty);

        GuildLobbyGUI gguiinstance = GUIManager.instance.GetWindow(WindowType.GuildLobbyGUI) as GuildLobbyGUI;
        gguiinstance.CloseWindow();

        ClearGuildMyInfo();

        OpenGuildMenuType();

        
        EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.Disband, instance.guildReserveData); //길드해산
    }    

    // GuildManagerGUI Close
    void OnCloseGUIMangerGUI()
    {
        // Closes the manager window with its tabs, then reopens the guild page chosen from the
        // current user type.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnCloseGUIMangerGUI);

        GuildManagerGUI mgui = GUIManager.instance.GetWindow(WindowType.GuildManagerGUI) as GuildManagerGUI;
        mgui.CloseWindowWithTab();

        OpenGuildMenuType();
    }

    //길드 생성 
    void OnGuildBuilt()
    {

        // Shows the built-guild welcome with the directing data's guild name, then posts the Built
        // notice using guildReserveData rather than the directing data.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnGuildBuilt);
        ShowWelcomeMessage(GuildWelcomeMessage.BuiltGuild, this.guildDirectingData.guildname, string.Empty);
		
        EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.Built, instance.guildReserveData);    //길드결성
    }

    // Out Guild Member
    void OnOutGuildMember()
    {
        // Shows the leave popup with only the guild name from the directing data.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnOutGuildMember);
        ShowNagativeMessage(GuildMarkType.OutGuild, this.guildDirectingData.guildname, string.Empty);
    }

    // join guild member
    void OnJoinGuildMember()
    {
        // Shows the join welcome, then posts the GuildJoinning notice using guildReserveData.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnJoinGuildMember);
        ShowWelcomeMessage(GuildWelcomeMessage.JoindGuildMember, this.guildDirectingData.guildname, string.Empty);
		
        EventGenerator.instance.UpdateGuildNoticeEvent(GuildEvent.GuildJoinning, instance.guildReserveData); //길드가입
    }

    // entry guild lobby
    void OnEnterGuildLobby()
    {
        // Reads the live guildInfo rather than guildDirectingData. Without a guild it only resets
        // the alarm state.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnEnterGuildLobby);
		
				GuildCustomInfo data = guilduserinfo.guildInfo;
				
				if(data == null)
				{
        	guildAlramMsgState = GuildAlramMsgState.None;
						return;
				}
		

        // ChangedGuildMaster and JoinedGuildMaster show the same takeover popup with the guild and
        // master names. EliminatedMember and None show nothing.
        switch (guildAlramMsgState)
        {
            case GuildAlramMsgState.ChangedGuildMaster: //합주
                {
					ShowNagativeMessage(GuildMarkType.Takeover, data.guild_name, data.guild_master_name);
                }
                break;
            case GuildAlramMsgState.JoinedGuildMaster: // 합주
                {
					ShowNagativeMessage(GuildMarkType.Takeover, data.guild_name, data.guild_master_name);
                }
                break;
            case GuildAlramMsgState.JoinedGuild: //가입
                {
                    ShowWelcomeMessage(GuildWelcomeMessage.JoindGuildMember, data.guild_name, string.Empty);
                }
                break;
        }

        // The state is reset on every path, so a popup is shown at most once per state set by
        // SetMyGuildState.
        guildAlramMsgState = GuildAlramMsgState.None;

        // Saving here makes the next SetMyGuildState compare against the guild just shown, so the
        // same change is not announced again.
        SaveGuildInfo();
    }

    // no member 할 때 보여 줄 
    void OnNomemberMenu()
    {
        // Shows the eliminate popup using the guild master nickname stored in the directing data.
        EventGenerator.instance.OnGuildDirectingEvent -= new EventGenerator.DelegateGuildLobbyDirectingEvent(OnNomemberMenu);
        ShowNagativeMessage(GuildMarkType.Eliminate, this.guildDirectingData.guildmasternickname, string.Empty);
    }

    /// <summary>
    /// Shared by every directing handler and overwritten by the next SetGuildDirectingEvent call
    /// that carries data.
    /// </summary>
    GuildReserveEventData guildDirectingData = null;
    /// <summary>
    /// Set by SetMyGuildState and read and reset by OnEnterGuildLobby.
    /// </summary>
    GuildAlramMsgState guildAlramMsgState;

    // saveinfo compare
    bool GuildAlramState(string[] savedata, GuildCustomInfo info, GuildUserType usertype)
    {
        if (usertype == GuildUserType.VisitMember)
            return false;

        if (info == null)
            return false;


        if (info.guild_state == -1)
            return false;

        long savelordidx = long.Parse(savedata[0]);

        if (savelordidx != LordUserManager.instance.myLordData.lordID)
            return false;

        if(guildAlramMsgState != GuildAlramMsgState.None)
            return true;

        if(string.Equals(info.guild_master_name, savedata[3]) == false)
        {
            guildAlramMsgState = GuildAlramMsgState.ChangedGuildMaster;
            return true;
        }

        return false;
    }

    // show message
    // wrap guildname, targetname
    void ShowNagativeMessage(GuildMarkType type, string targetname, string targetname2)
    {
        // The window is created through EventGenerator and then looked up; if the lookup or the
        // cast fails, nothing is shown.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildNagativePopupGUI);
        GuildNagativeDirectPopupGUI ngratitvePopup = GUIManager.instance.GetWindow(WindowType.GuildNagativePopupGUI) as GuildNagativeDirectPopupGUI;

        if (ngratitvePopup != null)
        {
            ngratitvePopup.SetupMessage(targetname, targetname2, type);
            ngratitvePopup.OpenWindow();
        }
    }

    // show welcome
    void ShowWelcomeMessage(GuildWelcomeMessage type, string targetname, string targetname2)
    {
        // Same create, look up and open sequence as ShowNagativeMessage, for the welcome popup.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildWelcomPopupGUI);
        GuildWelcomPopupGUI welcomepopup = GUIManager.instance.GetWindow(WindowType.GuildWelcomPopupGUI) as GuildWelcomPopupGUI;

        if (welcomepopup != null)
        {
            welcomepopup.SetupMessage(targetname, targetname2, type);
            welcomepopup.OpenWindow();
        }
    }

    // show attedance
    public void ShowGuildMemberAttendance(Transform parentTrans)
    {
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildAttendPopup);

        GuildAttendPopupGUI popup = GUIManager.instance.GetWindow(WindowType.GuildAttendPopup) as GuildAttendPopupGUI;

        if (popup != null)
        {
            // The popup is reparented and then given unit scale and zero local position, so it
            // sits at the parent's origin whatever its scale was before.
            popup.transform.parent = parentTrans;
            popup.transform.localScale = Vector3.one;
            popup.transform.localPosition = Vector3.zero;
            
            popup.OpenWindow();
            // The InputBreaker window is opened after the popup.
            GUIManager.instance.OpenWindow(WindowType.InputBreaker);
        }
    }

    /// <summary>
    /// Reads a saved record laid out as lord id, month, day, hour and wait hours. For
    /// ATTNEWMARKLOBBY, a missing record or one from another lord gives false. For every other type
    /// it gives true, so "never saved" counts as due. Otherwise the result follows IsCheckTime. A
    /// malformed field throws from the Parse calls.
    /// </summary>
    public bool VesrifyTime(GuildPathType type, bool IsExistingSave)
    {
        long lordidx = LordUserManager.instance.myLordData.lordID;
        string[] savedata = GuildFileManager.instance.LoadGuild(type);

        switch (type)
        {
            case GuildPathType.ATTNEWMARKLOBBY:             //!!신규 출석 보상(명일)
                {
                    if (savedata == null)
                        return false;

                    long loadlordidx = long.Parse(savedata[0]);

                    if (loadlordidx != lordidx)
                        return false;
                }
                break;
            default:
                {
                    if (savedata == null)
                        return true;

                    long loadlordidx = long.Parse(savedata[0]);

                    if (loadlordidx != lordidx)
                        return true;
                }
                break;
        }

        bool ret = IsCheckTime(int.Parse(savedata[1]), int.Parse(savedata[2]), int.Parse(savedata[3]), int.Parse(savedata[4]));

        // When the time is not yet due, the four listed types are written again if IsExistingSave
        // is set; all other types only return false.
        if (ret)
            return true;
        switch (type)
        {
            case GuildPathType.REQUESTATTREWARD:
            case GuildPathType.ATTNEWMARKLOBBY:
            case GuildPathType.ATTREWARDBUTTON:
            case GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO:
                if (IsExistingSave)
                {
                    GuildFileManager.instance.SaveGuild(type);
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the saved moment in the current year and is true when the elapsed hours are at
    /// least remainHour and under 25. Example: saved 10 March at 05:00 with remainHour 24; at 11
    /// March 05:30 the elapsed time is 24.5 hours, so true; at 06:30 it is 25.5 hours, so false. A
    /// December save read in January gives a negative span, so false.
    /// </summary>
    bool IsCheckTime(int month, int day, int hour, int remainHour)
    {
        DateTime currTime = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
        DateTime saveTime = new DateTime(currTime.Year, month, day, hour, 0, 0);
        TimeSpan timespan = currTime - saveTime;

        if (timespan.TotalHours >= remainHour && timespan.TotalHours < 25)
        {
            return true;
        }
        return false;
    }
    // BUF 받기 UI활성화를위함
    public void SetGuildRewardAttendanceGUI()
    {
        // Saving this record is what VesrifyTime later checks for the ATTREWARDBUTTON path.
        GuildFileManager.instance.SaveGuild(GuildPathType.ATTREWARDBUTTON);
    }
    // 길드 출석 관련 정보 삭제
    void RemoveGuildAttInfo()
    {
        // Removes all four attendance and raid-reward records; ClearGuildMyInfo uses this when the
        // player leaves a guild.
        RemoveGuildSaveData(GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO);
        RemoveGuildSaveData(GuildPathType.ATTNEWMARKLOBBY);
        RemoveGuildSaveData(GuildPathType.REQUESTATTREWARD);
        RemoveGuildSaveData(GuildPathType.ATTREWARDBUTTON);
    }
    public void InitGuildAttInfo()
    {
        // Removes only the request and button records, keeping the raid-reward and lobby new-mark
        // records.
        RemoveGuildSaveData(GuildPathType.REQUESTATTREWARD);
        RemoveGuildSaveData(GuildPathType.ATTREWARDBUTTON);
    }
    // 아직 보상을 받지 않았음.
    public void SetGuildRewardAttendanceOnLobby(int previoudDayAttendanceCount, bool isSave)
    {
        // The count is stored before the event fires, so handlers can read
        // GetYesterdayAttendanceCount. The new-mark handler is subscribed and the lobby reward
        // event is raised even when isSave is false.
        GetYesterdayAttendanceCount = previoudDayAttendanceCount;
        if (isSave)
        {
            GuildFileManager.instance.SaveGuild(GuildPathType.REQUESTATTREWARD);
        }

        EventGenerator.instance.OnGuildAttedanceNewMarkEvent += new EventGenerator.DelegateGuildAttedanceNewmarkEvent(OnGuildAttendanceNewMark);
        EventGenerator.instance.UpdateGuildRewardAttendanceOnLobby();
    }

    public void SetAttendanceOnLobby(bool showAttendance)
    {
        ShowTodayAttendance = showAttendance;
    }

    // 출석 보상을 받음,UI갱신
    public void SetMyAttendance(bool attend)
    {
        // Finds the player's own member entry by lord id; if the player is not in the member list,
        // nothing changes.
        GuildCustomMember mygcumember = this.guilduserinfo.GetGuildMemberLordIndex(LordUserManager.instance.myLordData.lordID);
        if (mygcumember != null)
        {
            mygcumember.is_attendace = attend;
        }
    }

    // 길드 해체/탈퇴/합주의 경우- 저장 정보 삭제 
    public void ClearGuildMyInfo()
    {
        // Clears the in-memory guild first, then the attendance records, the saved user-guild
        // record and the non-member lists; the last step is skipped while IsReceommendGuildLock is
        // set.
        guilduserinfo.RemoveGuildInfo();


        RemoveGuildAttInfo();
        RemoveSaveGulidInfoData();
        ClearNomemberInfo();
    }

    void RemoveSaveGulidInfoData()
    {
        // Saved-data removal is skipped when no lord user is loaded.
        if (LordUserManager.instance.lordUser == null)
            return;

        RemoveGuildSaveData(GuildPathType.USERINFOGUILD);
    }

    public void ClearMemberInfo()
    {
        // Clears only the master-side lists; the member list inside guilduserinfo is untouched.
        if (guildRequestMemberlist != null)
        {
            guildRequestMemberlist.Clear();
        }

        if (guildInviteRecommendMemberlist != null)
        {
            guildInviteRecommendMemberlist.Clear();
        }
    }

    public void ClearNomemberInfo()
    {
        // Returns before touching either list, so the lock protects both the invite list and the
        // recommendation list.
        if (IsReceommendGuildLock)
            return;
        if (guildInvitelist != null)
        {
            guildInvitelist.Clear();
        }
        if (guildrecommnedlist != null)
        {
            guildrecommnedlist.Clear();
        }
    }

    // 메뉴를 열때. 발생 * menuclick
    // 길드 가입,추방 이벤트 잡기
    // 합주시를 제외한 이벤트를 캐치하면 저장 합니다.
    // 예) 합주 후 가입신청 or 탈퇴이벤트 캐치 시해당 길드정보 저장 파일 삭제 
    public void SetMyGuildState(GuildInfo guildinfo, List<GuildMember> guildmember, bool IsMenuOpen)
    {
        // Stores the server data, then compares it with the saved user-guild record to choose a
        // lobby popup. The cases are: guild state -1 only opens the menu; a record from another
        // lord opens the menu and stops; a different saved master means joined or taken over; no
        // record while in a guild means a new join; a record with no guild means eliminated.
        // hasGuildNewInfo is set only when the menu is not open.
        SetMyGuildInfo(guildinfo, guildmember);

        // 내 길드 정보 get
        GuildCustomInfo myGuildInfo = null;
        // Read after SetMyGuildInfo, so it reflects the packet just received.
        GuildCustomInfo userguildinfo = guilduserinfo.guildInfo;
        int currentmembertype = guilduserinfo.currentMemberType;
        GuildReserveEventData reservData = new GuildReserveEventData(); // 길드명,길드장명
		
        // 1. open Menu
        if (userguildinfo != null)
        {
            // A guild_state of -1 skips all change detection and saving; only the menu is opened.
            if (userguildinfo.guild_state == -1)
            {
                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkHasGuild);
                }

                return;
            }
        }

        // saveinfo
        string[] saveData = GuildFileManager.instance.LoadGuild(GuildPathType.USERINFOGUILD);
        // Without a record, myGuildInfo stays null, which later selects the new-join or no-guild
        // branches.
        if (saveData != null)
        {
            long saveLordIdx = long.Parse(saveData[0]);

            // A record from another lord on this device is neither compared nor cleared.
            if (saveLordIdx != LordUserManager.instance.myLordData.lordID)
            {
                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkHasGuild);
                }
                return;
            }

            // The saved fields are rebuilt into a GuildCustomInfo so they can be compared with the
            // live guild.
            myGuildInfo = new GuildCustomInfo(saveData);
        }

        if (userguildinfo != null)
        {
            reservData.guildmasternickname = userguildinfo.guild_master_name;
            reservData.guildname = userguildinfo.guild_name;

            if (myGuildInfo != null) // 길드 정보 저장가능
            {

                // Change is detected only by the master's lord index; with the same master, no
                // popup is queued and the saved record is not rewritten here.
                if (myGuildInfo.guild_master_lord_idx != userguildinfo.guild_master_lord_idx) // 길드 가입, 합주
                {
					if (!IsMenuOpen)
					{
							hasGuildNewInfo = true;
					}
                    guildAlramMsgState = GuildAlramMsgState.JoinedGuildMaster;

                    reservData.reservType = GuildReserveType.takeovername;
                    SetGuildDirectingEvent(GuildDirectingEvent.EnterGuildLobby, reservData);
                }

                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkHasGuild);
                }
            }
            else //길드가입
            {
				// Saving first means the next call finds a record and takes the comparison branch
				// above instead of announcing the join again.
				SaveGuildInfo();
				
				if (!IsMenuOpen)
				{
						hasGuildNewInfo = true;
				}
                // If the player is the master, the takeover-style state and reserve type are used
                // instead of the plain join welcome.
                if (userguildinfo.guild_master_lord_idx == LordUserManager.instance.myLordData.lordID)
                {
                    guildAlramMsgState = GuildAlramMsgState.JoinedGuildMaster;
                    reservData.reservType = GuildReserveType.takeovername;
                    SetGuildDirectingEvent(GuildDirectingEvent.EnterGuildLobby, reservData);
                }
                else
                {
                    guildAlramMsgState = GuildAlramMsgState.JoinedGuild;
                    reservData.reservType = GuildReserveType.joinguildname;
                    SetGuildDirectingEvent(GuildDirectingEvent.EnterGuildLobby, reservData);
                }

                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkHasGuild);
                }
            }

        }
        else
        {
            // This wipes the saved user-guild record, but saveData was already read above, so
            // elimination is still detected from the old record.
            ClearGuildMyInfo();

            if (myGuildInfo != null) // no member 퇴출
            {
				if (!IsMenuOpen)
				{
						hasGuildNewInfo = true;
				}
				
                reservData.guildname = myGuildInfo.guild_name;
                reservData.reservType = GuildReserveType.eliminatedname;


                guildAlramMsgState = GuildAlramMsgState.EliminatedMember;
                SetGuildDirectingEvent(GuildDirectingEvent.EliminatedMember, reservData);

                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkNonGulid);
                }
            }
            else
            {
                if (IsMenuOpen)
                {
                    OpenGuildMenu(GuildMenuOpenType.ResultNetworkNonGulid);
                }
            }
       }
         
    }


    public void SaveLobbyManagerNewMark(List<GuildMember> reqmember)  // 길드 가입 신청 확인
    {
        // GuildFileManager stores the given request list; GetLobbyManagerNewmarkData reads the
        // same record back.
        GuildFileManager.instance.SaveGuildManagerNewMark(reqmember);
    }

    public string[] GetLobbyManagerNewmarkData()
    {
        return GuildFileManager.instance.LoadGuild(GuildPathType.MANAGERNEWMARK);
    }

    // 퇴출 or 가입
    public void SaveRequstToJoinErrorData()
    {
        // The saved record belongs to the current lord; IsExistRequstToJoinErrorData checks it by
        // lord id.
        GuildFileManager.instance.SaveGuild(GuildPathType.ERRNEEDTIME);
    }

    /// <summary>
    /// True only when the record exists and its first field equals the current lord id.
    /// </summary>
    public bool IsExistRequstToJoinErrorData()
    {
        string[] saveData = GuildFileManager.instance.LoadGuild(GuildPathType.ERRNEEDTIME);

        if (saveData == null)
            return false;

        // The lord id is parsed as a long, as elsewhere.
        long LordIdx = long.Parse(saveData[0]);


        if (LordIdx != LordUserManager.instance.myLordData.lordID)
            return false;

        return true;
    }

    public void RemoveGuildSaveData(GuildPathType type)
    {
        GuildFileManager.instance.RemoveGuild(type);
    }

    public bool IsCheckName(string strName)
    {
        // Returns the result of GameRule's guild-name check unchanged.
        if (!GameRule.instance.VerifyGuildName(strName, true))
            return false;

        return true;
    }

    public bool IsCheckNickName(string strName)
    {
        // Returns the result of GameRule's nickname check unchanged.
        if (!GameRule.instance.VerifyNickName(strName, true))
            return false;

        return true;
    }

    public void SetGuildReserveData(GuildReserveType type, string guildname, string guildmastername, string targetname)
    {
        // A fresh object is built and replaces the old one, so earlier holders of guildReserveData
        // keep their own values.
        guildReserveData = null;

        GuildReserveEventData reservData = new GuildReserveEventData();
        reservData.guildname = guildname;
        reservData.guildmasternickname = guildmastername;
        reservData.reservType = type;
        reservData.targetname = targetname;          // target Name ex>Member Name/??2Name

        guildReserveData = reservData;
    }

    public void GuildRefreshForTakeOver(string memebername, string guildname)
    {
        GuildReserveEventData reservData = new GuildReserveEventData();
        reservData.guildname = guildname;
        reservData.targetname = memebername;
        // The takeover popup is queued before the re-request is sent, so it is pending when the
        // lobby raises the directing event.
        this.SetGuildDirectingEvent(GuildDirectingEvent.TakeOver, reservData);
        this.OpenGuildMenu(GuildMenuOpenType.ResultNetworkTakeOverGuild);

        // Removing before adding keeps exactly one subscription even if this runs twice before the
        // reply arrives.
        EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= new EventGenerator.DelegatePostAfterReqGuildInfo(OnRefreshGuildLobby);
        EventGenerator.instance.OnPostAfterReqGuildInfoEvent += new EventGenerator.DelegatePostAfterReqGuildInfo(OnRefreshGuildLobby);
    }

    void OnRefreshGuildLobby()
    {
        // Runs once after the guild info reply, saves it as the new comparison record for
        // SetMyGuildState, then reopens the guild page.
        EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= new EventGenerator.DelegatePostAfterReqGuildInfo(OnRefreshGuildLobby);

        this.SaveGuildInfo();
        this.OpenGuildMenuType();
    }

    string[] _markImaginalData = null;

    /// <summary>
    /// Builds the mark data from the first MarkTable row on first use or when IsNewMark is true; a
    /// rebuild discards any array set by SetGuildImaginalMarkdata. Slots 1 and 3 both take
    /// colorCode. The cached array itself is returned, so edits by the caller change the cache.
    /// </summary>
    public string[] GetImaginalMarkData(bool IsNewMark = false)
    {
        if (_markImaginalData == null || IsNewMark)
        {
            _markImaginalData = new string[4];
            MarkTable table = MarkTableManager.instance.data[0];

            _markImaginalData[0] = table.mark;
            _markImaginalData[1] = table.colorCode;
            _markImaginalData[2] = table.edge;
            _markImaginalData[3] = table.colorCode;
        }

        return _markImaginalData;
    }

    public void SetGuildImaginalMarkdata(string[] markinfo)
    {
        // The caller's array is stored as the cache, not copied.
        _markImaginalData = markinfo;
    }

    private GuildRaidRewardInfoStatus _receivedGuildRaidRewardInfo = GuildRaidRewardInfoStatus.NeedUpdate;
    public bool receivedGuildRaidRewardInfo
    {
        get
        {
            // On the first read, VesrifyTime without re-saving decides: false (not yet due) means
            // the reward info counts as received; true, including a missing record, means not
            // received. The record is then saved on this first evaluation.
            if (this._receivedGuildRaidRewardInfo == GuildRaidRewardInfoStatus.NeedUpdate)
            {
                if (false == instance.VesrifyTime(GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO, false))
                {
                    this._receivedGuildRaidRewardInfo = GuildRaidRewardInfoStatus.HasReceivedInfo;
                }
                else
                {
                    this._receivedGuildRaidRewardInfo = GuildRaidRewardInfoStatus.HasNotReceivedInfo;
                }
                GuildFileManager.instance.SaveGuild( GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO);
            }

            if (this._receivedGuildRaidRewardInfo == GuildRaidRewardInfoStatus.HasReceivedInfo)
                return true;

            return false;
        }

        set
        {
            // The comparison goes through the getter, so it may load and save the state first; a
            // real change writes the record again and updates the cache.
            if (value == this.receivedGuildRaidRewardInfo)
                return;
            else
            {
                GuildFileManager.instance.SaveGuild( GuildPathType.RECEIVE_GUILDRAID_REWARD_INFO);
                this._receivedGuildRaidRewardInfo = (value == true) ? GuildRaidRewardInfoStatus.HasReceivedInfo : GuildRaidRewardInfoStatus.HasNotReceivedInfo;
            }
        }
    }

    private enum GuildNewInfoStatus
    {
        NeedUpdate = -1,
        HasNoInfo = 0,
        HasNewInfo,
    }

    private enum GuildRaidRewardInfoStatus
    {
        NeedUpdate = -1,
        HasReceivedInfo = 0,
        HasNotReceivedInfo = 1,
    }

    public bool hasGuildNewInfo
    {
        get
        {
            // On first read, a missing file is created with false; otherwise the stored value is
            // loaded. After that the cache is used and the file is not read again.
            if (this._hasGuildNewInfo == GuildNewInfoStatus.NeedUpdate)
            {
                if (!GuildFileManager.instance.IsExist(GuildPathType.HASNEWINFOGUILD))
                {
                    GuildFileManager.instance.SaveGuildHasNewInfo( GuildPathType.HASNEWINFOGUILD, false);
                    this._hasGuildNewInfo = GuildNewInfoStatus.HasNoInfo;
                    return false;
                }
				bool data = GuildFileManager.instance.LoadGuildHasNewInfo();
				this._hasGuildNewInfo = data == true ? GuildNewInfoStatus.HasNewInfo : GuildNewInfoStatus.HasNoInfo;
				return data;
            }

            if (this._hasGuildNewInfo == GuildNewInfoStatus.HasNewInfo)
                return true;

            return false;
        }

        set
        {
            // Writes to the file only on an actual change. Example: cached HasNoInfo, setting true
            // writes true; setting true again does nothing.
            if (value == this.hasGuildNewInfo)
                return;
            else
            {
                GuildFileManager.instance.SaveGuildHasNewInfo( GuildPathType.HASNEWINFOGUILD, value);
                this._hasGuildNewInfo = (value == true) ? GuildNewInfoStatus.HasNewInfo : GuildNewInfoStatus.HasNoInfo;
            }
        }
    }

    /// <summary>
    /// Builds a fingerprint of recruit-relevant state, compares it with the saved one, and only
    /// ever raises the new flag; it never lowers it here. Example: with a saved record holding -1
    /// for all three fields and the player now in guild 42, 42 differs from -1, so the flag is set.
    /// Any exception inside ends the call without saving or notifying.
    /// </summary>
    public void UpdateGuildNewInfo()
    {
        try
        {
            // 길드가 없을 때 - 가입 신청 가능한 길드 목록에 변화가 있는지 확인하기 위해 길드 ID 해시 값을 구한다
            int guildRecrutingID = -1;
            // The invite sum is taken only for a NoMember user; for other types it stays -1.
            if (this.guildUserType == GuildUserType.NoMember && this._guildInvitelist != null)
            {
                guildRecrutingID = 0;
                foreach (GuildInfo info in this._guildInvitelist)
                {
                    guildRecrutingID += info.guild_idx.GetHashCode();
                }

                // A zero sum, as with an empty list, is turned into -1, so "nothing listed"
                // matches the no-data sentinel.
                if (guildRecrutingID == 0)
                {
                    guildRecrutingID = -1;
                }
            }

            // 길드 마스터 일 때 - 가입 신청한 멤버가 있는지 확인하기 위해 멤버 ID 해시 값을 구한다
            int requestedMemberID = -1;
            // The request sum is taken only for the Master user type.
            if (this.guildUserType == GuildUserType.Master && this._guildRequestMemberlist != null)
            {
                requestedMemberID = 0;
                foreach (GuildCustomMember guildMember in this._guildRequestMemberlist)
                {
                    requestedMemberID += guildMember.guild_lord_idx.GetHashCode();
                }

                if (requestedMemberID == 0)
                {
                    requestedMemberID = -1;
                }
            }
            long guildID = this.guildID;

            string[] saveData = GuildFileManager.instance.LoadGuild(GuildPathType.NEWNIFOGUILD);
            string conditionData = string.Format("{0}|{1}|{2}", guildRecrutingID, requestedMemberID, guildID);

            if (null != saveData)
            {
                int remainedRecrutingID = -1;
                int remainedRequestedMemberID = -1;
                int remainedGuildID = -1;
                // A record without exactly three fields leaves all remembered values at -1, so it
                // is treated as "nothing seen".
                if (saveData.Length == 3)
                {
                    remainedRecrutingID = int.Parse(saveData[0]);
                    remainedRequestedMemberID = int.Parse(saveData[1]);
                    remainedGuildID = int.Parse(saveData[2]);
                }

                if (   (this.guildUserType == GuildUserType.NoMember && remainedRecrutingID != guildRecrutingID)
                    || (this.guildUserType == GuildUserType.Master && remainedRequestedMemberID != requestedMemberID)
                    || guildID != remainedGuildID)
                {
                    this.hasGuildNewInfo = true;
                }
            }
            else
            {
                // With no saved record, any present data counts as new information.
                if ((this.guildUserType == GuildUserType.NoMember && guildRecrutingID != -1)
                    || (this.guildUserType == GuildUserType.Master && requestedMemberID != -1)
                    || guildID != -1)
                {
                    this.hasGuildNewInfo = true;
                }
            }

            // The current fingerprint is saved on every successful call, so the next call compares
            // against it.
            GuildFileManager.instance.SaveGuildNewInfo( GuildPathType.NEWNIFOGUILD, conditionData);
            if (this.hasGuildNewInfo)
            {
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, hasGuildNewInfo);
            }
        }
        catch (Exception)
        {
        }
    }

    public void SendAttedanceNewMark()
    {
        // If the mark is already set, the server is not asked again.
        if (this.hasGuildNewInfo)
            return;

        if (guildUserType == GuildUserType.Member || guildUserType == GuildUserType.Master)
        {
            if (guilduserinfo.guildState == GuildState.NormalState)
            {
                // Called with re-saving on, so a check that is not yet due rewrites the lobby
                // record. Removing before adding keeps one subscription while the count request is
                // in flight.
                if (VesrifyTime(GuildPathType.ATTNEWMARKLOBBY, true))
                {
                    EventGenerator.instance.OnGuildAttedanceNewMarkEvent -= new EventGenerator.DelegateGuildAttedanceNewmarkEvent(OnGuildAttendanceNewMark);
                    EventGenerator.instance.OnGuildAttedanceNewMarkEvent += new EventGenerator.DelegateGuildAttedanceNewmarkEvent(OnGuildAttendanceNewMark);
                    NetworkManager.instance.SendGetPreviousDayAttendanceCount(1);
                }
            }
        }
    }

    void OnGuildAttendanceNewMark(int count)
    {
        // Unsubscribes first so one reply is handled once; a count of zero or less leaves the flag
        // unchanged.
        EventGenerator.instance.OnGuildAttedanceNewMarkEvent -= new EventGenerator.DelegateGuildAttedanceNewmarkEvent(OnGuildAttendanceNewMark);
        if (count > 0)
        {
            this.hasGuildNewInfo = true;
            EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, hasGuildNewInfo);
        }
    }



    public void RemoveAttendanceNewMarkEvent()
    {
        // Drops a pending subscription so a late attendance reply no longer sets the new mark.
        EventGenerator.instance.OnGuildAttedanceNewMarkEvent -= new EventGenerator.DelegateGuildAttedanceNewmarkEvent(OnGuildAttendanceNewMark);
    }

    public void SaveAttendanceNewMark()
    {
        // Writes the lobby new-mark record only when VesrifyTime, run without re-saving, reports
        // the time as due.
        if (VesrifyTime(GuildPathType.ATTNEWMARKLOBBY, false))
        {
            GuildFileManager.instance.SaveGuild(GuildPathType.ATTNEWMARKLOBBY);
        }
    }

    public void RemoveGuildNewInfo()
    {
        // The fingerprint is updated first. It may raise the flag, and the forced false below then
        // clears it; in the other order, the update could set it again.
        UpdateGuildNewInfo();

        this.hasGuildNewInfo = false;

        // 길드 신청/초대 정보가 바뀌었을 때 텍스트를 숨김
        EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewGuild, false);
    }
    
    public void TutorilOpenGuildMenu()
    {
        // Sends the same request as the GuildOpen case but skips RemoveGuildNewInfo, so the new
        // mark stays as it is.
        NetworkManager.instance.SendGetMyGuildInfomation();
    }
}
