/*
 * Hosts the friend menu. Each of three tabs opens the child window from uiFriendGUI at the same
 * index and closes the others. Optional invite buttons share a URL through NPA.NPAccount. Enabling
 * the menu also opens the LordInfo window as a header and routes its close button to OnClickExit,
 * which closes the menu and passes backMenuType to EventGenerator.UpdateFriendBack. SetBackMenu
 * must be called before the window is enabled for the starting tab to depend on it. The selected
 * tab survives closing only while GUIManager is in a visit mode.
 */
using System.Text;
using UnityEngine;

public class FriendGUI : WindowGUI
{
	#region define
	[SerializeField]
	private SpriteOnOff[]       uiTabButton;

	/// <summary>
	/// Parallel to uiTabButton: SelectTab opens uiFriendGUI[i] for tab i, so this array needs at
	/// least as many entries.
	/// </summary>
	[SerializeField]
	public WindowGUI[]         uiFriendGUI;

	[SerializeField]
	private GameObject			friendGameNewMark;

	[SerializeField]
	private GameObject			friendMakeNewMark;

	[SerializeField]
	private GameObject			friendInviteButtonParent;

	[SerializeField]
	private UILabel				uiFriendInviteButtonLabel;

	[SerializeField]
	private UIButton			uiFriendInviteButton;

	[SerializeField]
	private GameObject			friendInviteFacebookButtonParent;

	[SerializeField]
	private UILabel				uiFriendInviteFacebookButtonLabel;

	[SerializeField]
	private UIButton			uiFriendInviteFacebookButton;

	[SerializeField]
	private GameObject			friendInviteTwitterButtonParent;

	[SerializeField]
	private UILabel				uiFriendInviteTwitterButtonLabel;

	[SerializeField]
	private UIButton			uiFriendInviteTwitterButton;

	/// <summary>
	/// Index into both tab arrays; it is kept across closes unless OnDisable resets it.
	/// </summary>
	private int					_selectedTabIndex = 0;
	public int selectedTabIndex{
		get
		{
			return _selectedTabIndex;
		}
	}

	/// <summary>
	/// Set by SetBackMenu; read on enable to choose the starting tab and passed on when the menu
	/// exits.
	/// </summary>
	private FriendMenuTransferType backMenuType;
	#endregion

	#region  mono
	protected override void Awake()
	{
		string str = StringTableManager.GetString(UIText.FriendGameFriend);
		// Labels are set only for the first three tabs, so uiTabButton needs at least three
		// entries.
		uiTabButton[0].SetLabel(str);
		
		str = StringTableManager.GetString(UIText.FriendFindFriend);
		uiTabButton[1].SetLabel(str);
		
		str = StringTableManager.GetString(UIText.FriendMakeFriend);
		uiTabButton[2].SetLabel(str);

		for (int i = 0; i < this.uiTabButton.Length; ++i)
		{
			UIEventListener.Get(this.uiTabButton[i].gameObject).onClick += this.OnClickTab;
		}

		if(uiFriendInviteButtonLabel != null)
		{
    		uiFriendInviteButtonLabel.text      = StringTableManager.GetString(UIText.SocialInviteFriend);
		}

		// Invite controls may be unassigned; each one is wired only when present.
		if(uiFriendInviteButton != null && uiFriendInviteButton.gameObject != null)
		{
			UIEventListener.Get(uiFriendInviteButton.gameObject).onClick += this.OnClickFriendInvite;
		}

		if(uiFriendInviteFacebookButton != null && uiFriendInviteFacebookButton.gameObject != null)
		{
			UIEventListener.Get(uiFriendInviteFacebookButton.gameObject).onClick += this.OnClickFriendInviteFacebook;
		}

		if(uiFriendInviteTwitterButton != null && uiFriendInviteTwitterButton.gameObject != null)
		{
			UIEventListener.Get(uiFriendInviteTwitterButton.gameObject).onClick += this.OnClickFriendInviteTwitter;
		}
	}
	
	protected override void OnEnable()
	{
		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		// The LordInfo window is opened and set up for the friend menu, and its close button is
		// routed to OnClickExit; OnDisable undoes both.
		lordInfo.OpenWindow();
		lordInfo.InitAsMenu(MenuType.FriendMenu);
		lordInfo.OnCloseButtonInLordInfoEvent += this.OnClickExit;

		// Entering from these two transfer types forces the second tab; otherwise the index kept
		// from last time, or 0, is shown.
		if(backMenuType == FriendMenuTransferType.FriendMenuToPVPMenu ||
           backMenuType == FriendMenuTransferType.ExpeditionOrganizer)
		{
			this._selectedTabIndex = 1;
		}

		this.SelectTab(this._selectedTabIndex);
		this.SetFriendGameNewMark(FriendManager.instance.isShowNewMarkGameFriend);
		this.SetFriendMakeNewMark(FriendManager.instance.isShowNewMarkAskFriend);

		// These lines run after SelectTab, so an invite button it showed is hidden again and stays
		// hidden until the next tab selection.
		if(friendInviteButtonParent != null && friendInviteButtonParent.gameObject != null)
		{
			friendInviteButtonParent.gameObject.SetActive(false);
		}

		if(friendInviteFacebookButtonParent != null && friendInviteFacebookButtonParent.gameObject != null)
		{
			friendInviteFacebookButtonParent.gameObject.SetActive(false);
		}

		if(friendInviteTwitterButtonParent != null && friendInviteTwitterButtonParent.gameObject != null)
		{
			friendInviteTwitterButtonParent.gameObject.SetActive(false);
		}
	}
	
	protected override void OnDisable()
	{
		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if(lordInfo != null)
		{
    		lordInfo.CloseWindow();
    		lordInfo.OnCloseButtonInLordInfoEvent -= this.OnClickExit;
		}

		// Outside visit mode the next opening starts on the first tab; in visit mode the last tab
		// is remembered.
		if(GUIManager.instance != null && GUIManager.instance.visitMode == VisitMode.None)
		{
			_selectedTabIndex = 0;
		}
	}

	protected override void OnDestroy()
	{
		if(uiTabButton != null)
		{
			for (int i = 0; i < this.uiTabButton.Length; ++i)
			{
				if(this.uiTabButton[i] != null)
				{
					UIEventListener.Get(this.uiTabButton[i].gameObject).onClick -= this.OnClickTab;
				}
			}
		}
	}
	#endregion

	#region Public Method
	public void SetBackMenu(FriendMenuTransferType type)
	{
		this.backMenuType = type;
	}

	public void SetFriendGameNewMark(bool isShow)
	{
		this.friendGameNewMark.SetActive(isShow);
	}

	public void SetFriendMakeNewMark(bool isShow)
	{
		this.friendMakeNewMark.SetActive(isShow);
	}
	#endregion

	#region event listner
	public void OnClickExit()
	{
		CloseWindow();
		// The menu closes first, then the stored back type is raised through EventGenerator.
		EventGenerator.instance.UpdateFriendBack(backMenuType);
	}

	public void OnClickTab(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Finds which tab object was clicked; a click from an object not in uiTabButton changes
		// nothing.
		for (int i = 0; i < this.uiTabButton.Length; ++i)
		{
			if(this.uiTabButton[i].gameObject == go)
			{
				this.SelectTab(i);
				break;
			}
		}
	}

	public void OnClickTab(FriendMenuType type)
	{
		// The enum value is used directly as the tab index, so FriendMenuType must follow the
		// order of uiTabButton.
		this.SelectTab((int)type);
	}

	public void OnClickFriendInvite(GameObject go)
	{
		if(NPA.NPAccount.Instance != null)
		{
			NPA.NPAccount.Instance.Share(StringTableManager.GetString(UIText.SocialInviteFriendTitle),
			                                        StringTableManager.GetString(UIText.SocialInviteFriendContent),
			                                        StringTableManager.GetString(UIText.SocialInviteFriendURL));
		}
	}

	public void OnClickFriendInviteFacebook(GameObject go)
	{
		if(NPA.NPAccount.Instance != null)
		{
			// The invite URL is escaped as UTF-8 before it goes into the share page's query
			// string.
			string encodedString = WWW.EscapeURL(StringTableManager.GetString(UIText.SocialInviteFriendURL), Encoding.UTF8);
			string webUrl = string.Format("https://www.facebook.com/sharer/sharer.php?u={0}", encodedString);
			NPA.NPAccount.Instance.ShowWeb(StringTableManager.GetString(UIText.SocialInviteFriendTitle), webUrl);
		}
	}

	public void OnClickFriendInviteTwitter(GameObject go)
	{
		if(NPA.NPAccount.Instance != null)
		{
			string encodedString = WWW.EscapeURL(StringTableManager.GetString(UIText.SocialInviteFriendURL), Encoding.UTF8);
			// The shared text is the title and content joined by one space, escaped separately
			// from the URL so each query parameter stays intact.
			string webUrl = string.Format("https://twitter.com/share?text={0}&url={1}",
			                              WWW.EscapeURL(string.Format("{0} {1}",
			                                                          StringTableManager.GetString(UIText.SocialInviteFriendTitle),
			                                                          StringTableManager.GetString(UIText.SocialInviteFriendContent)), Encoding.UTF8),
			                              encodedString);
			NPA.NPAccount.Instance.ShowWeb(StringTableManager.GetString(UIText.SocialInviteFriendTitle), webUrl);
		}
	}

	#endregion
	#region private method
	private void SelectTab(int index)
	{
		 // The index is stored before the loop; an index outside the array turns every tab off and
		 // closes every child window.
		 this._selectedTabIndex = index;
		
		for (int i = 0; i < this.uiTabButton.Length; ++i)
		{
			if (this._selectedTabIndex == i)
			{
				this.uiTabButton[i].state = ButtonState.On;
				this.uiFriendGUI[i].OpenWindow();
			}
			else
			{
				this.uiTabButton[i].state = ButtonState.Off;
				this.uiFriendGUI[i].CloseWindow();
			}
		}

		// The general invite button is shown on every tab except the first.
		if(friendInviteButtonParent != null && friendInviteButtonParent.gameObject != null)
		{
			if(index != 0)
			{
				friendInviteButtonParent.gameObject.SetActive(true);
			}
			else
			{
				friendInviteButtonParent.gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
