/*
 * Hosts the screen for players without a guild. It has three tabs (join, invite list, build), and
 * each is a child WindowGUI; OpenTab opens one and closes the other two. OpenWindow opens the left
 * lord info panel, resets to the Join tab, hides the new markers and requests invite info.
 * CloseWindow detaches from that panel and clears the no-member data. A tab click goes through
 * UpdateTabType, which treats the clicked button's index as a GuildNoMemberTabType. The invite tab
 * sends a list request instead of calling OpenTab. When the lobby event fires, every tab closes
 * and the guild menu opens.
 */
using UnityEngine;

public class GuildNoMemberGUI : WindowGUI 
{	
	/// <summary>
	/// Values index uiNewTab, so the marker array order must match.
	/// </summary>
	private enum NewMark : byte
	{
		JoinReq = 0,					//	가입 요청 확인.
		Invite,							//  초대 요청 확인.
	}

	/// <summary>
	/// A button's array index is cast straight to GuildNoMemberTabType, so the order here must
	/// follow that enum's values.
	/// </summary>
	[SerializeField]	private SpriteOnOff[]					uiButtonTab;					// 탭 버튼들.
	[SerializeField]	private GameObject[]					uiNewTab;						// new탭.
	[SerializeField]	private UIButton						uiMarkEditButton;				// 마크 등록 버튼.

	[SerializeField]	private GuildNoMemberJoinGUI			uiJoinUI;						// Join GUI.
	[SerializeField]	private GuildNoMemberInvitePresentGUI	uiInviteListUI;					// 초대 리스트.
	[SerializeField]	private GuildNoMemberBuildGUI			uiBuildUI;						// 생성.

	protected override void Awake()
	{
		// Labels are set only when exactly three buttons are assigned.
		if ( uiButtonTab.Length == 3 )
		{
			// 버튼 텍스트 처리.
			uiButtonTab[0].SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberJoinTitle));
			uiButtonTab[1].SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberInviteListTitle));
			uiButtonTab[2].SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberBuildTitle));
		}

		uiMarkEditButton.titleText = StringTableManager.GetGuildText(GuildText.GuildMarkEdit);
		// Subscribed in Awake rather than OnEnable, so invite-count changes still reach the marker
		// while the window is disabled; OnDestroy removes it.
		EventGenerator.instance.OnRequestInviteNewMark += OnNewMark;
	}

	protected override void OnEnable()
	{
		for ( int n = 0; n < uiButtonTab.Length; ++n )
			UIEventListener.Get(uiButtonTab[n].gameObject).onClick += OnTabButton;

		EventGenerator.instance.OnGuildOpenLobbyEvent += OnGuildLobbyEvent;
		EventGenerator.instance.OnGuildOpenTab += OpenTab;
		UIEventListener.Get(uiMarkEditButton.gameObject).onClick += OnMarkEditButtonEvent;
	}

	protected override void OnDisable()
	{
		for ( int n = 0; n < uiButtonTab.Length; ++n )
			UIEventListener.Get(uiButtonTab[n].gameObject).onClick -= OnTabButton;
		
		EventGenerator.instance.OnGuildOpenLobbyEvent -= OnGuildLobbyEvent;
		EventGenerator.instance.OnGuildOpenTab -= OpenTab;
		UIEventListener.Get(uiMarkEditButton.gameObject).onClick -= OnMarkEditButtonEvent;
	}

	protected override void Start()
	{
	
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRequestInviteNewMark -= OnNewMark;
	}

	public override bool OpenWindow()
	{
		// 좌측 프로필 창이 존재해야함.
		LordInfoGUI lordGUI = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		lordGUI.OpenWindow();
		lordGUI.InitAsMenu(MenuType.GuildNoMember);
		// Added on every OpenWindow and removed in CloseWindow, so open/close pairs keep one
		// subscription.
		lordGUI.OnCloseButtonInLordInfoEvent += OnBackLobby;

		// 길드 가입 신청 폼이 UI가 남아 있어도 창을 내리고 올리면 초기화 처리.
		UpdateTabType(null, GuildNoMemberTabType.Join);

		OpenTab(GuildNoMemberTabType.Join);
		// Markers start hidden; OnNewMark shows the invite marker again once the invite list
		// reports entries.
		for ( int n = 0; n < uiNewTab.Length; ++n ) uiNewTab[n].gameObject.SetActive(false);

		SoundManager.PlayBGM(SoundSceneType.GuildLobby);

		// 길드 정보 요청
		NetworkManager.instance.SendGuildNewInfoInviteList(1);
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		LordInfoGUI lordGUI = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		if ( lordGUI != null )
		{
			lordGUI.OnCloseButtonInLordInfoEvent -= OnBackLobby;
			lordGUI.CloseWindow();
		}

		// Clears the no-member data, so a reopened window starts from a fresh request.
		GuildSystemManager.instance.ClearNomemberInfo();
		return base.CloseWindow();
	}

	// 탭 선택에 따라, 윈도우 Open 처리.
	public void OpenTab(GuildNoMemberTabType type)
	{
		switch ( type )
		{
			case GuildNoMemberTabType.Join		: 
				uiJoinUI.OpenWindow();		uiInviteListUI.CloseWindow();	uiBuildUI.CloseWindow();	break;
			case GuildNoMemberTabType.InviteList: 
				uiJoinUI.CloseWindow();		uiInviteListUI.OpenWindow();	uiBuildUI.CloseWindow();	break;
			case GuildNoMemberTabType.Build		: 
				uiJoinUI.CloseWindow();		uiInviteListUI.CloseWindow();	uiBuildUI.OpenWindow();	break;
		}
	}
	
	// 신규 뉴 마크 표시.
	void OnNewMark( bool IsShow )
	{
		// Only the invite marker is driven by this event; the join marker is left as it is.
		uiNewTab[(int)NewMark.Invite].gameObject.SetActive(IsShow);
	}

	void OnTabButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// A tab click is mapped to its type from the button index that UpdateTabType returns.
		GuildNoMemberTabType type = (GuildNoMemberTabType)UpdateTabType(go);
		if ( type == GuildNoMemberTabType.InviteList ) NetworkManager.instance.SendInviteGuildList(); // 나에게 날아온 길드의 리스트를 불러오기.
		else OpenTab(type);
	}

	// 버튼들 갱신.
	int UpdateTabType( GameObject go, GuildNoMemberTabType tabType = GuildNoMemberTabType.None )
	{
		// Stays -1 when a clicked object matches no tab button; every button is still set Off.
		int pageStatus = -1;
	
		// 입력값이 있는 경우는, 이벤트.
		if ( go != null )
		{
			for ( int n = 0; n < uiButtonTab.Length; ++n )
			{
				// 일치.
				if ( uiButtonTab[n].gameObject == go ) 
				{
					pageStatus = n;
					uiButtonTab[n].state = ButtonState.On;
				}
				else uiButtonTab[n].state = ButtonState.Off;
			}
		}
		// 입력값이 없으면 강제 갱신.
		else
		{
			// Without a clicked object, tabType's int value picks the button set On; the others go
			// Off.
			pageStatus = (int)tabType;
			for ( int n = 0; n < uiButtonTab.Length; ++n )
			{
				if ( n == pageStatus ) uiButtonTab[n].state = ButtonState.On;
				else uiButtonTab[n].state = ButtonState.Off;
			}
		}

		return pageStatus;
	}

	// 마크 수정 팝업.
	void OnMarkEditButtonEvent(GameObject go)
	{
		EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.GuildMarkPopupGUI );
		GUIManager.instance.OpenWindow( WindowType.GuildMarkPopupGUI );
	}


	void OnBackLobby()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	// 길드 로비 진입.
	void OnGuildLobbyEvent( GuildUserType usertype )
	{
		uiJoinUI.CloseWindow();
		uiInviteListUI.CloseWindow();
		uiBuildUI.CloseWindow();
		// The child tabs are closed explicitly before the window itself closes.
		CloseWindow();

		// 방문이 아닌경우에만..
		if ( GuildSystemManager.instance.guilduserinfo.userType != GuildUserType.VisitMember ) GuildSystemManager.instance.SaveGuildInfo();

		// Saving is skipped for visitors, so only real members persist guild info before the menu
		// opens.
		GuildSystemManager.instance.OpenGuildMenuType();
	}
	
	// 튜토리얼에서 버튼 정보 등록.
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		// GuildTab1 resolves to the first tab button, and the search and first-item phases are
		// passed to the join tab. The event object is set only when a button was found and is
		// active.
		GameObject go = null;
		switch(uiType)
		{
			case TutorialUIBtnPhase.GuildTab1: 
				go = uiButtonTab[0].gameObject;
				break;
			case TutorialUIBtnPhase.GuildSearchMenu:
			case TutorialUIBtnPhase.GuildFirstItemAddButton:
				uiJoinUI.OnRegisterEventButton(evnetbtn, tutorialPanelTrans, uiType);
				break;
		}
		
		if ( go != null && go.activeSelf ) evnetbtn.SetEventGameObject(go, go.transform.parent);	
	}
}
