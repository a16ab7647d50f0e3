/*
 * Keeps the lobby in step with GuildSystemManager.instance.guilduserinfo: each enable and each
 * guild info event reads the guild info and user type again, writes the labels, chooses which
 * buttons show, refreshes the mark and reloads the member scroll. Event handlers are added on
 * enable and removed on disable, while button clicks are bound in Awake and unbound in OnDestroy.
 * Leaving or disbanding asks for confirmation, records a directing event with the guild name, then
 * sends the request. Several events make the lobby close itself and hand over to another screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild lobby: the guild's name, mark, notice and members, with the manager and attendance
/// buttons. Members, the master and visitors all open it; visitors see the visited guild.
/// </summary>
public class GuildLobbyGUI : WindowGUI
{
	#region variables
	[SerializeField]
	private UILabel					uiLabelGuildName = null;
	[SerializeField]
	private UILabel					uiLabelNotice = null;
	[SerializeField]
	private UILabel					uiLabelMemberCount = null;
	[SerializeField]
	private UILabel					uiLabelListTitle = null;
	[SerializeField]
	private Transform				uiFlagIconParent = null;
	[SerializeField]
	private UIScrollView2			uiMemberScroll = null;
	[SerializeField]
	private UIButton				uiManagerButton = null;
	[SerializeField]
	private UIButton				uiAttendanceButton = null;
	[SerializeField]
	private Transform				uiAttendancePopupParent = null;
	[SerializeField]
	private UIButton				uiCloseButton = null;
	[SerializeField]
	private UIButton				uiNoticeButton = null;
	[SerializeField]
	private UIButton				uiLeaveButton = null;
	[SerializeField]
	private UIButton				uiGuildRaidButton = null;
	#endregion variables

	#region private variable
	/// <summary>
	/// Holds the manager's own list when there is one (a reference, not a copy), so whatever
	/// SwapGuildMember does to it is shared with the manager.
	/// </summary>
	private List<GuildCustomMember>		memberList = new List<GuildCustomMember>();
	/// <summary>
	/// Made on the first mark update that finds the prefab, reused afterwards and destroyed in
	/// OnDestroy.
	/// </summary>
	private PortraitIconAsGuildFlagSmall	flagIcon = null;
	/// <summary>
	/// Set once the scroll is bound to the item prefab; until then member list updates leave the
	/// scroll alone.
	/// </summary>
	private bool						isInitScroll = false;
	#endregion private variable

	#region override
	protected override void Awake()
	{
		if (uiLabelListTitle != null)
			uiLabelListTitle.text = StringTableManager.GetGuildText(GuildText.GuildLobbyListTitle);

		if (uiManagerButton != null)
			UIEventListener.Get(uiManagerButton.gameObject).onClick += OnClickManager;
		if (uiAttendanceButton != null)
			UIEventListener.Get(uiAttendanceButton.gameObject).onClick += OnClickAttendance;
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickClose;
		if (uiNoticeButton != null)
			UIEventListener.Get(uiNoticeButton.gameObject).onClick += OnClickNotice;
		if (uiLeaveButton != null)
			UIEventListener.Get(uiLeaveButton.gameObject).onClick += OnClickLeave;
		if (uiGuildRaidButton != null)
			UIEventListener.Get(uiGuildRaidButton.gameObject).onClick += OnClickGuildRaid;

		// The prefab window may not be there yet; UpdateMemberList calls InitScroll again, so the
		// scroll can still be bound on a later refresh.
		InitScroll();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (uiManagerButton != null)
			UIEventListener.Get(uiManagerButton.gameObject).onClick -= OnClickManager;
		if (uiAttendanceButton != null)
			UIEventListener.Get(uiAttendanceButton.gameObject).onClick -= OnClickAttendance;
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClickClose;
		if (uiNoticeButton != null)
			UIEventListener.Get(uiNoticeButton.gameObject).onClick -= OnClickNotice;
		if (uiLeaveButton != null)
			UIEventListener.Get(uiLeaveButton.gameObject).onClick -= OnClickLeave;
		if (uiGuildRaidButton != null)
			UIEventListener.Get(uiGuildRaidButton.gameObject).onClick -= OnClickGuildRaid;

		// The flag icon was instantiated by this window, so it is destroyed with it.
		if (flagIcon != null)
			UtilFunc.Destroy(flagIcon.gameObject);
	}

	protected override void OnEnable()
	{
		// Each handler is removed before it is added, so enabling the lobby again leaves one
		// subscription instead of two.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= UpdateGuildInfo;
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent += UpdateGuildInfo;
		EventGenerator.instance.OnGuildNotice -= OnGuildNotice;
		EventGenerator.instance.OnGuildNotice += OnGuildNotice;
		EventGenerator.instance.OnGuildLobbyCloseEvent -= OnGuildLobbyClose;
		EventGenerator.instance.OnGuildLobbyCloseEvent += OnGuildLobbyClose;
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildOpenLobby;
		EventGenerator.instance.OnGuildOpenLobbyEvent += OnGuildOpenLobby;
		EventGenerator.instance.OnGuildAttendanceEvent -= OnGuildAttendance;
		EventGenerator.instance.OnGuildAttendanceEvent += OnGuildAttendance;

		// Refreshes at once, because events raised while the lobby was disabled did not reach it.
		UpdateGuildInfo();
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= UpdateGuildInfo;
		EventGenerator.instance.OnGuildNotice -= OnGuildNotice;
		EventGenerator.instance.OnGuildLobbyCloseEvent -= OnGuildLobbyClose;
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildOpenLobby;
		EventGenerator.instance.OnGuildAttendanceEvent -= OnGuildAttendance;
	}
	#endregion override

	#region public methods
	/// <summary>
	/// Today's attendance was rewarded: the attendance message over the lobby.
	/// </summary>
	public void ShowAttendanceRewardGetPopup()
	{
		// Create is raised first so the popup window exists before GetWindow looks for it; if the
		// lookup still finds none, nothing is shown.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildWelcomPopupGUI);
		GuildWelcomPopupGUI popup = GUIManager.instance.GetWindow(WindowType.GuildWelcomPopupGUI) as GuildWelcomPopupGUI;
		if (popup == null)
			return;

		// The message gets the guild name and today's attendance count as text.
		popup.SetupMessage(GetGuildName(), GuildSystemManager.instance.GetTodayAttendanceCount.ToString(), GuildWelcomeMessage.Attendance);
		popup.OpenWindow();
	}
	#endregion public methods

	#region private methods
	private void InitScroll()
	{
		// Succeeds at most once; a missing scroll or prefab leaves isInitScroll false so the next
		// call tries again.
		if (isInitScroll || uiMemberScroll == null)
			return;

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (prefabs == null || prefabs.guildMemberLobbyItem == null)
			return;

		// The scroll starts with zero items; UpdateMemberList sets the real count.
		uiMemberScroll.Init(0, UpdateItemsAsDraggable, prefabs.guildMemberLobbyItem.gameObject);
		isInitScroll = true;
	}

	private string GetGuildName()
	{
		GuildCustomInfo guildInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		return (guildInfo != null) ? guildInfo.guild_name : string.Empty;
	}

	private void UpdateGuildInfo()
	{
		GuildCustomInfo guildInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		GuildUserType userType = GuildSystemManager.instance.guilduserinfo.userType;

		if (uiLabelGuildName != null)
			uiLabelGuildName.text = (guildInfo != null) ? guildInfo.guild_name : string.Empty;
		if (uiLabelNotice != null)
			uiLabelNotice.text = (guildInfo != null) ? guildInfo.guild_notice : string.Empty;
		if (uiLabelMemberCount != null)
			uiLabelMemberCount.text = (guildInfo != null) ? string.Format("{0}/{1}", guildInfo.guild_count, guildInfo.guild_max_count) : string.Empty;

		// 길드 관리는 길드원만, 방문자는 불가
		if (uiManagerButton != null)
			uiManagerButton.gameObject.SetActive(userType == GuildUserType.Member || userType == GuildUserType.Master);
		if (uiAttendanceButton != null)
			uiAttendanceButton.gameObject.SetActive(userType != GuildUserType.VisitMember);
		// Only the master writes the notice; a member leaves, the master disbands
		if (uiNoticeButton != null)
		{
			uiNoticeButton.titleText = StringTableManager.GetGuildText(GuildText.GuildWriteTitle);
			uiNoticeButton.gameObject.SetActive(userType == GuildUserType.Master);
		}
		if (uiLeaveButton != null)
		{
			// The label reads as disband for the master and as leave otherwise; OnClickLeave picks
			// its question by the same Master test.
			uiLeaveButton.titleText = StringTableManager.GetGuildText(userType == GuildUserType.Master ? GuildText.GuildDisbandButton : GuildText.GuildLeaveTitle);
			uiLeaveButton.gameObject.SetActive(userType == GuildUserType.Member || userType == GuildUserType.Master);
		}

		UpdateGuildMark(guildInfo);
		UpdateMemberList();
	}

	private void UpdateGuildMark(GuildCustomInfo guildInfo)
	{
		// Without guild info the mark already shown, if any, stays.
		if (guildInfo == null || uiFlagIconParent == null)
			return;

		if (flagIcon == null)
		{
			WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			if (prefabs == null || prefabs.guildPortraitFlagSmall == null)
				return;

			flagIcon = Instantiate(prefabs.guildPortraitFlagSmall) as PortraitIconAsGuildFlagSmall;
			UtilFunc.SetTransform(flagIcon.gameObject, uiFlagIconParent, prefabs.guildPortraitFlagSmall.transform);
			// Placed at the parent's origin after SetTransform.
			flagIcon.transform.localPosition = Vector3.zero;
			flagIcon.OpenWindow();
		}

		// The mark is applied on every refresh, so a changed mark shows without making a new icon.
		flagIcon.UpdateGuildMark(guildInfo.ParsingGuildMarkData());
	}

	private void UpdateMemberList()
	{
		// Tried again here in case Awake found no prefab.
		InitScroll();

		List<GuildCustomMember> list = GuildSystemManager.instance.guilduserinfo.guildMemberList;
		// A null list from the manager becomes an empty one, so the count below is 0 and no rows
		// are filled.
		memberList = (list != null) ? list : new List<GuildCustomMember>();

		GuildSystemManager.instance.SwapGuildMember(GuildSwap.GuliPriorityMeWithMaster, memberList);

		// Without a bound scroll the list is kept but not drawn.
		if (isInitScroll == false)
			return;

		uiMemberScroll.UpdateTotalCount(memberList.Count);
		// If ResetPosition returns false, UpdateItemCallback is called instead, so one of the two
		// runs after every count change.
		if (!uiMemberScroll.ResetPosition())
			uiMemberScroll.UpdateItemCallback();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		GuildMemberLobbyListItem memberItem = item.Target.GetComponent<GuildMemberLobbyListItem>();

		// An index outside the list, such as 5 when memberList holds 5 members, hides the slot
		// instead of filling it.
		if (index < 0 || index >= memberList.Count)
		{
			memberItem.gameObject.SetActive(false);
			return;
		}

		memberItem.gameObject.SetActive(true);
		// Each row gets the viewer's user type along with the member.
		memberItem.SetItemData(memberList[index], GuildSystemManager.instance.guilduserinfo.userType);
	}

	private void OnClickManager(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildManagerGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildManagerGUI);
	}

	private void OnClickAttendance(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The attendance popup goes under its own parent, or under the lobby itself when that
		// parent is not set.
		GuildSystemManager.instance.ShowGuildMemberAttendance((uiAttendancePopupParent != null) ? uiAttendancePopupParent : transform);
	}

	/// <summary>
	/// The guild raid list (region 1024), for a member of a formed guild; its close comes back here.
	/// </summary>
	private void OnClickGuildRaid(GameObject go)
	{
		// Only a guild in the Guild_Succeed state may enter; otherwise a client message is shown
		// and the lobby stays open.
		if (GuildSystemManager.instance.guilduserinfo.guildState != GuildState.Guild_Succeed)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.AchiveConfirmNoneMove);
			return;
		}
		// The lobby closes before the dungeon list opens.
		CloseWindow();
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, base.gameObject);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);
	}

	private void OnClickNotice(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GuildWritePopupGUI);
		GUIManager.instance.OpenWindow(WindowType.GuildWritePopupGUI);
	}

	/// <summary>
	/// The master is asked to disband the guild, a member to leave it; the answer OK sends it.
	/// </summary>
	private void OnClickLeave(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Uses the same Master test as the button label, so the question matches the text the user
		// pressed.
		if (GuildSystemManager.instance.guilduserinfo.userType == GuildUserType.Master)
			AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetGuildText(GuildText.GuildDismissComfirmMessage), OnDisbandAnswer);
		else
			AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetGuildText(GuildText.GuildAskLeaveMessage), OnLeaveAnswer);
	}

	private void OnLeaveAnswer(MessageBoxResult result)
	{
		// Any answer other than OK sends nothing and records no event.
		if (result.resultType != eMessageReturnType.OK)
			return;

		// The guild name is read and the directing event recorded before the leave request goes
		// out.
		GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.OutGuildMember, GetDirectingData());
		NetworkManager.instance.SendMemberLeave(GuildSystemManager.instance.guilduserinfo.guildInfo.guild_idx);
	}

	private void OnDisbandAnswer(MessageBoxResult result)
	{
		if (result.resultType != eMessageReturnType.OK)
			return;

		GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.GuildDisband, GetDirectingData());
		// The disband request carries no guild index.
		NetworkManager.instance.SendDisbandGuild();
	}

	private GuildReserveEventData GetDirectingData()
	{
		// Only guildname is filled; the other fields keep their defaults.
		GuildReserveEventData data = new GuildReserveEventData();
		data.guildname = GetGuildName();
		return data;
	}

	private void OnClickClose(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		// Closing the guild lobby returns to the main lobby.
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// The server took the master's new notice or introduction: it is kept in the guild info
	/// (notice 0, introduction 1) and the notice shown here follows it.
	/// </summary>
	private void OnGuildNotice(int inputType, string message)
	{
		// Any other input type changes nothing in the guild info, but the label is still refreshed
		// from it.
		if (inputType == (int)NickNameInputType.EditGuildNotice)
			GuildSystemManager.instance.SetGuildMasterNotice(0, message);
		else if (inputType == (int)NickNameInputType.EditGuildIntroduce)
			GuildSystemManager.instance.SetGuildMasterNotice(1, message);

		GuildCustomInfo guildInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		if (uiLabelNotice != null)
			uiLabelNotice.text = (guildInfo != null) ? guildInfo.guild_notice : string.Empty;
	}

	/// <summary>
	/// Another lord is being visited: the lobby makes way for the visit screens.
	/// </summary>
	private void OnGuildLobbyClose()
	{
		CloseWindow();
	}

	/// <summary>
	/// The lobby was entered with no reward of today to show: a member asks for the previous day's
	/// attendance once a day (REQUESTATTREWARD); its reply brings the attendance reward list.
	/// </summary>
	private void OnGuildAttendance()
	{
		GuildUserType userType = GuildSystemManager.instance.guilduserinfo.userType;
		// Visitors and other non-member types ask for nothing.
		if (userType != GuildUserType.Member && userType != GuildUserType.Master)
			return;

		// Nothing is sent when VesrifyTime returns false for REQUESTATTREWARD.
		if (GuildSystemManager.instance.VesrifyTime(GuildPathType.REQUESTATTREWARD, false))
			NetworkManager.instance.SendGetPreviousDayAttendanceCount(0);
	}

	/// <summary>
	/// The guild the player belongs to changed (left it, or a guild is visited): the lobby makes way
	/// for the guild screen of the new state.
	/// </summary>
	private void OnGuildOpenLobby(GuildUserType userType)
	{
		CloseWindow();
		// The userType argument is not read here; the screen to open is left to OpenGuildMenuType.
		GuildSystemManager.instance.OpenGuildMenuType();
	}
	#endregion private methods
}
