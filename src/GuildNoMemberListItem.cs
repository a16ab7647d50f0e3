/*
 * Displays one guild in a list row and sends the player's action on it to the server.
 * UpdateDisplay fills the labels and stores the guild's id in currentId, which every button
 * handler sends later, so it has to run before any button is used. The same row serves both the
 * join list and the invite list. The join button requests membership at once, accept asks for
 * confirmation first, and refuse and visit act immediately. The guild emblem icon is created on
 * the first display, reused on later ones and destroyed along with the row.
 */
using UnityEngine;

public class GuildNoMemberListItem : MonoBehaviour 
{
	[SerializeField]
	Transform				IconParentTrans = null;
	[SerializeField]
	UILabel					uiGuildName = null;
	[SerializeField]
	UILabel					uiGuildMasterName = null;
	[SerializeField]
	UILabel					uiGuildComment = null;
	[SerializeField]
	UILabel					uiGuildMemberCount = null;
	[SerializeField]
	GameObject				newMark = null;

	[SerializeField]
	SpriteOnOff				addButton = null;

	[SerializeField]
	UIButton				uiAcceptButton = null;
	[SerializeField]
	UIButton				uiRefuseButton = null;
	[SerializeField]
	UIButton				uiVisitButton = null;

	[SerializeField]
	SpriteOnOff				uiNoMemberType = null;

	/// <summary>
	/// Guild id of the row's current data; only UpdateDisplay sets it.
	/// </summary>
	long					currentId = 0;

	/// <summary>
	/// Emblem icon created on first use; this row owns it and destroys it in OnDestroy.
	/// </summary>
	PortraitIconAsGuildFlagSmall	portraitIcon	= null;


	void Awake()
	{
		string temp = StringTableManager.GetGuildText(GuildText.GuildNoMemberListItemJoinRequest);
		addButton.SetLabel(temp);

		uiAcceptButton.titleText = StringTableManager.GetGuildText(GuildText.GuildNoMemberListItemAccept);
		uiRefuseButton.titleText = StringTableManager.GetGuildText(GuildText.GuildNoMemberListItemRefuse);
	}

	void OnEnable()
	{
		UIEventListener.Get(addButton.gameObject).onClick			+= OnRequstJoinGuild;

		UIEventListener.Get(uiAcceptButton.gameObject).onClick		+= OnClickAccept;
		UIEventListener.Get(uiRefuseButton.gameObject).onClick		+= OnClickDeny;
		UIEventListener.Get(uiVisitButton.gameObject).onClick		+= OnClickVisit;
	}

	private void OnDisable()
	{
		if (addButton != null)
		{
			UIEventListener.Get(addButton.gameObject).onClick		-= OnRequstJoinGuild;
		}

		if (uiAcceptButton != null)
		{
			UIEventListener.Get(uiAcceptButton.gameObject).onClick	-= OnClickAccept;
		}

		if (uiRefuseButton != null)
		{
			UIEventListener.Get(uiRefuseButton.gameObject).onClick	-= OnClickDeny;
		}

		if (uiVisitButton != null)
		{
			UIEventListener.Get(uiVisitButton.gameObject).onClick	-= OnClickVisit;
		}
	}
	void Start()
	{
	}

	void OnDestroy()
	{
		if (portraitIcon != null)
			UtilFunc.Destroy(portraitIcon.gameObject);
	}

	public void UpdateDisplay(GuildNoMemberTabType type, GuildCustomInfo guildinfo, bool IsCanJoin)
	{
		// The type indicator is On for the join tab and Off for the invite list; any other tab
		// type leaves it as it was.
		if (type == GuildNoMemberTabType.Join)
		{
			uiNoMemberType.state					= ButtonState.On;
		}
		else if (type == GuildNoMemberTabType.InviteList)
		{
			uiNoMemberType.state					= ButtonState.Off;
		}
	
		uiGuildName.text							= guildinfo.guild_name;
		uiGuildMasterName.text						= guildinfo.guild_master_name;
		uiGuildComment.text							= guildinfo.guild_intro;
		// Shows current and maximum members; for example, 12 members of 30 reads "12/30".
		uiGuildMemberCount.text						= string.Format("{0}/{1}", guildinfo.guild_count, guildinfo.guild_max_count);
		currentId									= guildinfo.guild_idx;

		// The join button is Off when this guild already has a pending request or when the list
		// has turned joining off for every row.
		if (guildinfo.IsJoinRequest || IsCanJoin == false)
		{
			addButton.state							= ButtonState.Off;
		}
		else
		{
			addButton.state							= ButtonState.On;
		}

		// The first call creates the icon under IconParentTrans with zero local position and unit
		// scale; later calls only redraw the emblem on the existing icon.
		if (portraitIcon == null)
		{
			WidgetGUIPrefabs widgetGUI	= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			GameObject newObject		= Object.Instantiate(widgetGUI.guildPortraitFlagSmall.gameObject) as GameObject;
			portraitIcon				= newObject.GetComponent<PortraitIconAsGuildFlagSmall>();
			portraitIcon.transform.parent	= IconParentTrans;
			portraitIcon.transform.localPosition	= Vector3.zero;
			portraitIcon.transform.localScale		= Vector3.one;
			portraitIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(guildinfo.guild_emblem_panel, guildinfo.guild_emblem_logo));
			portraitIcon.OpenWindow();
		}
		else
			portraitIcon.UpdateGuildMark(GameRule.instance.ParsingGuildMark(guildinfo.guild_emblem_panel, guildinfo.guild_emblem_logo));
		
	}

	void OnRequstJoinGuild(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The Off check drops repeated taps, and switching Off before sending allows one request
		// until UpdateDisplay sets the state again.
		if (addButton.state == ButtonState.Off)
			return;

		addButton.state									= ButtonState.Off;

		// The manager is told about the request before the network call goes out.
		GuildSystemManager.instance.NoMemberRequestGuildJoin(currentId);
		NetworkManager.instance.SendNoMemberGuildJoin(currentId);
	}

	void OnClickAccept(GameObject go)
	{

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		string guildname	= GuildSystemManager.instance.GetInvitedMeGuildName(currentId);
		string message		= string.Format(StringTableManager.GetGuildText(GuildText.GuildInviteAnoherGuildMessage), guildname);

		// Nothing is sent here; the server call waits for a Yes answer in OnMessageBoxAccpetJoin.
		AlarmManager.instance.AlarmClientMessageSelectType(message, OnMessageBoxAccpetJoin);
	}

	void OnMessageBoxAccpetJoin(MessageBoxResult result)
	{
		// Any answer other than Yes cancels with no side effects.
		if (result.resultType != MessageBoxResultType.Yes)
		{
			return;
		}

		string guildname								= GuildSystemManager.instance.GetInvitedMeGuildName(currentId);
		GuildReserveEventData reservedata				= new GuildReserveEventData();
		reservedata.guildname							= guildname;

		GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.JoinGuildMember, reservedata);
		GuildSystemManager.instance.SetGuildReserveData(GuildReserveType.joinguildname, guildname, string.Empty, LordUserManager.instance.lordUser.nickName);
		// Removing before adding keeps a single subscription even if accept is confirmed more than
		// once.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent		-= OnUpdateGuildClsoeEvent;
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent		+= OnUpdateGuildClsoeEvent;
	
		// Same action call as refuse, differing only in the second argument.
		NetworkManager.instance.SendGuildDoAction(1, 1, currentId);
	}

	void OnClickDeny(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The local refusal event fires before the server call is sent.
		EventGenerator.instance.UpdateDenyGuild(currentId, GuildEventType.GuildJoinRefuse);
		NetworkManager.instance.SendGuildDoAction(1, 2, currentId);
	}

	void OnClickVisit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GuildSystemManager.instance.PushVisitMode(WindowType.GuildNoMemberGUI);
		NetworkManager.instance.SendNoMemberGuildVisit(currentId);
	}

	/// <summary>
	/// Subscribed only after an accepted invite: it plays the pending directing event, unsubscribes
	/// itself so it runs once, then opens the guild lobby as a member.
	/// </summary>
	void OnUpdateGuildClsoeEvent()
	{
		EventGenerator.instance.UpdateGuildDirectingEvent();
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent		-= OnUpdateGuildClsoeEvent;

		EventGenerator.instance.UpdateGuildOpenLobby(GuildUserType.Member);
	}

	#region TutorialSystem Function
	/// <summary>
	/// Tutorial hook that exposes the join button.
	/// </summary>
	public GameObject addButtonGo
	{
		get {return addButton.gameObject;}
	}
	#endregion
}
