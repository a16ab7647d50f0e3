/*
 * Fills one recycled row from a guild member record and acts on that member through its buttons.
 * UpdateDisplay keeps the lord id and nick in fields, fills the labels and portrait, and shows
 * only the button of the given tab. The click handlers read those fields: visit, refuse and invite
 * act at once, while accept, eliminate and takeover first ask through AlarmManager and act only on
 * Yes. Accept, eliminate and takeover also store reserve data with the guild name and nick before
 * the request goes out.
 */
using UnityEngine;

/// <summary>
/// One row of the guild manager tabs: a member, a join request or an invite candidate, with the
/// button of its tab (visit, accept/refuse, invite, eliminate, takeover). currentId holds the
/// lord the buttons act on.
/// </summary>
public class GuildMemberListItem : MonoBehaviour
{
	#region variables
	[SerializeField]
	Transform				IconParentTrans = null;
	[SerializeField]
	UILabel					uiMemberNick = null;
	[SerializeField]
	UILabel					uiMemberLevel = null;
	[SerializeField]
	UILabel					uiConnectTime = null;
	[SerializeField]
	UISprite				uiCrownSprite = null;

	[SerializeField]
	UIButton				uiVisitButton = null;
	[SerializeField]
	UIButton				uiAcceptButton = null;
	[SerializeField]
	UIButton				uiRefuseButton = null;
	[SerializeField]
	SpriteOnOff				uiInviteButton = null;
	[SerializeField]
	SpriteOnOff				uiEliminateButton = null;
	[SerializeField]
	SpriteOnOff				uiTakeOverButton = null;
	#endregion variables

	#region private variable
	/// <summary>
	/// Until UpdateDisplay runs, the row has tab None, index -1 and lord id 0.
	/// </summary>
	GuildManagerTabType		currentTabType = GuildManagerTabType.None;
	int						currentIndex = -1;
	long					currentId = 0;
	string					currentNick = string.Empty;

	PortraitIconAsPlayer	uiCreatureIcon = null;
	#endregion private variable

	public GuildManagerTabType tabType { get { return currentTabType; } }
	public int index { get { return currentIndex; } }
	public long lordId { get { return currentId; } }

	#region mono
	/// <summary>
	/// Button captions are set once here; visibility and state are set per row in UpdateButtons.
	/// </summary>
	void Awake()
	{
		if (uiAcceptButton != null)
			uiAcceptButton.titleText = StringTableManager.GetGuildText(GuildText.GuildNoMemberListItemAccept);
		if (uiRefuseButton != null)
			uiRefuseButton.titleText = StringTableManager.GetGuildText(GuildText.GuildNoMemberListItemRefuse);
		if (uiInviteButton != null)
			uiInviteButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildButtonInvite));
		if (uiEliminateButton != null)
			uiEliminateButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildButtonEliminate));
		if (uiTakeOverButton != null)
			uiTakeOverButton.SetLabel(StringTableManager.GetGuildText(GuildText.GuildButtonTakeOver));
	}

	/// <summary>
	/// Handlers are attached on enable and detached on disable. A row hidden by the scroll
	/// therefore holds none, and showing it again does not add them twice.
	/// </summary>
	void OnEnable()
	{
		if (uiVisitButton != null)
			UIEventListener.Get(uiVisitButton.gameObject).onClick += OnClickVisit;
		if (uiAcceptButton != null)
			UIEventListener.Get(uiAcceptButton.gameObject).onClick += OnClickAccept;
		if (uiRefuseButton != null)
			UIEventListener.Get(uiRefuseButton.gameObject).onClick += OnClickRefuse;
		if (uiInviteButton != null)
			UIEventListener.Get(uiInviteButton.gameObject).onClick += OnClickInvite;
		if (uiEliminateButton != null)
			UIEventListener.Get(uiEliminateButton.gameObject).onClick += OnClickEliminate;
		if (uiTakeOverButton != null)
			UIEventListener.Get(uiTakeOverButton.gameObject).onClick += OnClickTakeOver;
	}

	void OnDisable()
	{
		if (uiVisitButton != null)
			UIEventListener.Get(uiVisitButton.gameObject).onClick -= OnClickVisit;
		if (uiAcceptButton != null)
			UIEventListener.Get(uiAcceptButton.gameObject).onClick -= OnClickAccept;
		if (uiRefuseButton != null)
			UIEventListener.Get(uiRefuseButton.gameObject).onClick -= OnClickRefuse;
		if (uiInviteButton != null)
			UIEventListener.Get(uiInviteButton.gameObject).onClick -= OnClickInvite;
		if (uiEliminateButton != null)
			UIEventListener.Get(uiEliminateButton.gameObject).onClick -= OnClickEliminate;
		if (uiTakeOverButton != null)
			UIEventListener.Get(uiTakeOverButton.gameObject).onClick -= OnClickTakeOver;
	}

	/// <summary>
	/// The portrait is instantiated by this row, so it is destroyed along with it.
	/// </summary>
	void OnDestroy()
	{
		if (uiCreatureIcon != null)
			UtilFunc.Destroy(uiCreatureIcon.gameObject);
	}
	#endregion mono

	#region public methods
	public void UpdateDisplay(GuildManagerTabType type, int index, GuildCustomMember info)
	{
		currentTabType = type;
		currentIndex = index;

		// A null record clears the id and nick and hides the row without touching the labels.
		if (info == null)
		{
			currentId = 0;
			currentNick = string.Empty;
			gameObject.SetActive(false);
			return;
		}

		currentId = info.guild_lord_idx;
		currentNick = info.guild_member_nick;

		if (uiMemberNick != null)
			uiMemberNick.text = info.guild_member_nick;
		if (uiMemberLevel != null)
			uiMemberLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), info.lord_level);
		// The last play time is converted to local time and shifted by serverTimeOffset minutes
		// before it becomes an elapsed-time string.
		if (uiConnectTime != null)
			uiConnectTime.text = GameRule.instance.GetElapsedTimeString(info.last_play_date.ToLocalTime().AddMinutes(UtilFunc.serverTimeOffset));
		// member_type 5 : 길드 마스터
		if (uiCrownSprite != null)
			uiCrownSprite.gameObject.SetActive(info.member_type == 5);

		UpdateCreatureIcon(info);
		UpdateButtons(type, info);
	}
	#endregion public methods

	#region private methods
	/// <summary>
	/// The portrait is created on first use and reused as the row is recycled. If the prefab or
	/// parent is missing, no portrait is shown and creation is tried again on the next call.
	/// </summary>
	void UpdateCreatureIcon(GuildCustomMember info)
	{
		if (uiCreatureIcon == null)
		{
			WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			if (prefabs == null || prefabs.playerIconPrefab == null || IconParentTrans == null)
				return;

			uiCreatureIcon = Instantiate(prefabs.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(uiCreatureIcon.gameObject, IconParentTrans, prefabs.playerIconPrefab.transform);
		}

		uiCreatureIcon.UpdateDisplay(info.creatureData);
	}

	void UpdateButtons(GuildManagerTabType type, GuildCustomMember info)
	{
		// Which buttons a row shows depends on the tab and on whether the row is the player or the
		// master.
		bool isMine = (info.guild_lord_idx == LordUserManager.instance.myLordData.lordID);
		bool isMaster = (info.member_type == 5);

		// Visit shows on the member tab for every row except the player's own.
		if (uiVisitButton != null)
			uiVisitButton.gameObject.SetActive(type == GuildManagerTabType.GuildMember && isMine == false);

		if (uiAcceptButton != null)
			uiAcceptButton.gameObject.SetActive(type == GuildManagerTabType.RequestPresent);
		if (uiRefuseButton != null)
			uiRefuseButton.gameObject.SetActive(type == GuildManagerTabType.RequestPresent);

		if (uiInviteButton != null)
		{
			uiInviteButton.gameObject.SetActive(type == GuildManagerTabType.Invite);
			// An invited member's button is Off, and OnClickInvite returns early when the button
			// is Off.
			uiInviteButton.state = info.IsInvited ? ButtonState.Off : ButtonState.On;
		}

		// 자기 자신과 길드 마스터는 추방/위임 대상이 아니다
		if (uiEliminateButton != null)
		{
			uiEliminateButton.gameObject.SetActive(type == GuildManagerTabType.Eliment);
			// For example, on the eliminate tab the master's row still shows the button, but Off,
			// so OnClickEliminate returns at once.
			uiEliminateButton.state = (isMine || isMaster) ? ButtonState.Off : ButtonState.On;
		}
		if (uiTakeOverButton != null)
		{
			uiTakeOverButton.gameObject.SetActive(type == GuildManagerTabType.TakeOver);
			uiTakeOverButton.state = (isMine || isMaster) ? ButtonState.Off : ButtonState.On;
		}
	}

	/// <summary>
	/// Returns empty when there is no guild info, so the reserve data then carries an empty guild
	/// name.
	/// </summary>
	string GetMyGuildName()
	{
		GuildCustomInfo guildInfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		return (guildInfo != null) ? guildInfo.guild_name : string.Empty;
	}

	void OnClickVisit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Visits only when GetMyGuildMemberFriend returns an entry for the id.
		if (GuildSystemManager.instance.GetMyGuildMemberFriend(currentId) == null)
			return;

		VisitManager.instance.VisitUnknownUser(WindowType.GuildManagerGUI, VisitMode.VisitGuildMember, currentId);
	}

	void OnClickAccept(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		string message = string.Format(StringTableManager.GetGuildText(GuildText.GuildMasterAcceptMember), currentNick);
		AlarmManager.instance.AlarmClientMessageSelectType(message, OnMessageBoxAccept);
	}

	void OnMessageBoxAccept(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.Yes)
			return;

		// Records the guild name and nick and runs the same local request call the refuse button
		// uses, then sends Accept.
		GuildSystemManager.instance.SetGuildReserveData(GuildReserveType.joinguildname, GetMyGuildName(), string.Empty, currentNick);
		GuildSystemManager.instance.GuildMasterRefuseGuildRequestMmeber(currentId);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Accept, currentId);
	}

	void OnClickRefuse(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Refuse needs no confirmation: the local request call runs for the id and Refuse is sent
		// at once.
		GuildSystemManager.instance.GuildMasterRefuseGuildRequestMmeber(currentId);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Refuse, currentId);
	}

	void OnClickInvite(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Off : 이미 초대함
		if (uiInviteButton.state == ButtonState.Off)
			return;

		// Turning the button Off before sending makes a second tap return early, and the id is
		// also marked invited locally.
		uiInviteButton.state = ButtonState.Off;
		GuildSystemManager.instance.SetGuildMasterInvitedMember(currentId);
		NetworkManager.instance.SendInviteMember(currentId);
	}

	void OnClickEliminate(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Rows whose button is Off (the player or the master) do nothing and show no dialog.
		if (uiEliminateButton.state == ButtonState.Off)
			return;

		string message = string.Format(StringTableManager.GetGuildText(GuildText.GuildManagerEliminateMessage), currentNick);
		AlarmManager.instance.AlarmClientMessageSelectType(message, OnMessageBoxEliminate);
	}

	void OnMessageBoxEliminate(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.Yes)
			return;

		// Records the guild name and nick and calls GuildMasterEliminateMember for the id, then
		// sends Eliminate.
		GuildSystemManager.instance.SetGuildReserveData(GuildReserveType.eliminatedname, GetMyGuildName(), string.Empty, currentNick);
		GuildSystemManager.instance.GuildMasterEliminateMember(currentId);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Eliminate, currentId);
	}

	void OnClickTakeOver(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (uiTakeOverButton.state == ButtonState.Off)
			return;

		string message = string.Format(StringTableManager.GetGuildText(GuildText.GuildManagerTakeOverMessage), currentNick);
		AlarmManager.instance.AlarmClientMessageSelectType(message, OnMessageBoxTakeOver);
	}

	void OnMessageBoxTakeOver(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.Yes)
			return;

		// Unlike eliminate, no local member call is made; only reserve data, with the nick in both
		// name slots, is stored before Takeover is sent.
		GuildSystemManager.instance.SetGuildReserveData(GuildReserveType.takeovername, GetMyGuildName(), currentNick, currentNick);
		NetworkManager.instance.SendGuildMasterRequestManage((int)GuildManageType.Takeover, currentId);
	}
	#endregion private methods
}
