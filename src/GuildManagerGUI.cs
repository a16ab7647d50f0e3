/*
 * Hosts the guild management window, which switches between five sub-panels (members, join
 * requests, invite, eliminate, take over) through a tab strip. OpenWindow caches the viewer's
 * guild role, opens the shared lord-info bar as this window's menu and selects the member tab.
 * UpdateTabType shows all five tabs only to the master and decides which tab is highlighted.
 * OpenTab opens one sub-panel and closes the rest. Back and home on the lord-info bar either leave
 * directly or, for masters and members, first ask the server for fresh guild info and continue
 * when the reply event fires.
 */
using UnityEngine;

public class GuildManagerGUI : WindowGUI {

	#region const enum
	/// <summary>
	/// Values are used as indices into uiNewTab, so requstGuild addresses the first new-mark
	/// object.
	/// </summary>
	private enum NewMark : byte
	{
		requstGuild,
		inviteguild,
		eleminate,
	}
	#endregion const enum

	#region variables
	[SerializeField][UsedImplicitly]private SpriteOnOff[] uiButtonTab;
	[SerializeField][UsedImplicitly]private GameObject [ ] uiNewTab;
	[SerializeField][UsedImplicitly]private GuildManagerMemberGUI uiGuildMemberUI;
	[SerializeField][UsedImplicitly]private GuildManagerRequestPresentGUI uiRequestPresentUI;
	[SerializeField][UsedImplicitly]private GuildManagerInviteGUI uiInviteUI;
	[SerializeField][UsedImplicitly]private GuildManagerEliminateGUI uiElemnentUI;
	[SerializeField][UsedImplicitly]private GuildManagerTakeoverGUI uiTakeOverUI;

	private string guildname = null;
	/// <summary>
	/// Last tab passed to OpenTab; OpenWindowWithTab reopens on this value.
	/// </summary>
	private GuildManagerTabType currentTabMenu;
	/// <summary>
	/// Set only in OpenWindow and read by OpenLordMenu and UpdateTabType, so it must be assigned
	/// before either runs.
	/// </summary>
	private GuildUserType guildUserType;
	#endregion variables


	#region MonoBehaviour cycle
	
	protected override void Awake()
	{
		// Labels are assigned only when exactly five tab buttons are wired, in the order member,
		// request, invite, eliminate, take over.
		if (uiButtonTab.Length == 5)
		{
			uiButtonTab[ 0 ].SetLabel( StringTableManager.GetGuildText( GuildText.GuildMemeber ) );
			uiButtonTab[ 1 ].SetLabel( StringTableManager.GetGuildText( GuildText.GuildManagerRequest ) );
			uiButtonTab[ 2 ].SetLabel( StringTableManager.GetGuildText( GuildText.GuildManagerInvite ) );
			uiButtonTab[ 3 ].SetLabel( StringTableManager.GetGuildText( GuildText.GuildManagerEliminate ) );
			uiButtonTab[ 4 ].SetLabel( StringTableManager.GetGuildText( GuildText.GuildManagerTakeOver ) );
		}
	}


	protected override void OnEnable()
	{	
		for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
		{
			// Paired with the removal in OnDisable, so each enable adds one click handler per
			// button.
			UIEventListener.Get( uiButtonTab[ i ].gameObject ).onClick += OnTabButton;
		}

		guildname = GuildSystemManager.instance.guilduserinfo.guildInfo.guild_name;

		EventGenerator.instance.OnUpdateRequestNewMarkEvent += OnUpdateNewMark;
		// Called once here so the request mark matches the current list without waiting for the
		// next event.
		OnUpdateNewMark();
	}


	protected override void OnDisable()
	{
		for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
		{
			// Null checks skip buttons, and an event source, that are already gone when the object
			// is disabled during teardown.
			if ( uiButtonTab[ i ] != null )
			{
				UIEventListener.Get( uiButtonTab[ i ].gameObject ).onClick -= OnTabButton;
			}
		}
		if( EventGenerator.instance != null )
		{
			EventGenerator.instance.OnUpdateRequestNewMarkEvent -= OnUpdateNewMark;
		}
	}


	protected override void Start()
	{
		
	}

	


	protected override void OnDestroy()
	{
		// Drops a handler left pending by OnBackButtonOpenGuildLobby if the window is destroyed
		// before the guild info reply arrives.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
	}

	#endregion MonoBehaviour cycle

	#region Generic functions
	public override bool OpenWindow()
	{
		SoundManager.PlayBGM( SoundSceneType.GuildLobby );

		// Read before OpenLordMenu and UpdateTabType, because both branch on the role.
		guildUserType = GuildSystemManager.instance.guilduserinfo.userType;

		OpenLordMenu();
		// Passing null as the button makes UpdateTabType highlight by tab value instead of by
		// clicked object.
		UpdateTabType( null, GuildManagerTabType.GuildMember );
		OpenTab( GuildManagerTabType.GuildMember );

		// Every new mark is hidden on open, and only OnUpdateNewMark turns the request mark back
		// on.
		for ( int i = 0 ; i < uiNewTab.Length ; ++i )
		{
			uiNewTab[ i ].gameObject.SetActive( false );
		}

		return base.OpenWindow();
	}

	public bool OpenWindowWithTab()
	{


		// Reopens on currentTabMenu without refreshing guildUserType or the background music, so
		// it relies on an earlier OpenWindow having set the role.
		OpenLordMenu();
		UpdateTabType( null, currentTabMenu );
		OpenTab( currentTabMenu );

		for ( int i = 0 ; i < uiNewTab.Length ; ++i )
		{
			uiNewTab[ i ].gameObject.SetActive( false );
		}

		return base.OpenWindow();
	}


	private void OpenLordMenu()
	{
		LordInfoGUI lordInfo = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		lordInfo.OpenWindow();
		lordInfo.InitAsMenu(MenuType.GuildManager);
		// These handlers are removed in CloseWindow; opening twice without closing in between adds
		// them twice.
		lordInfo.OnCloseButtonInLordInfoEvent += OnBackButtonOpenGuildLobby;
		lordInfo.OnHomeButtonInLordInfoEvent += OnHomeButton;

		// Visitors get no home button; every other role does.
		if ( guildUserType != GuildUserType.VisitMember )
		{
			lordInfo.uiHomeButton.gameObject.SetActive( true );
		}
		else
		{
			lordInfo.uiHomeButton.gameObject.SetActive( false );
		}
	}

	public override bool CloseWindow()
	{
		// Sub-panels are closed first, then the lord-info handlers are removed before that bar
		// itself closes.
		CloseTabWindows();

		LordInfoGUI lordInfo = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		lordInfo.OnCloseButtonInLordInfoEvent -= OnBackButtonOpenGuildLobby;
		lordInfo.OnHomeButtonInLordInfoEvent -= OnHomeButton;
		lordInfo.CloseWindow();

		return base.CloseWindow();
	}


	public void OpenTab( GuildManagerTabType type )
	{
		currentTabMenu = type;

		// Each case opens exactly one sub-panel and closes the other four. A type with no case,
		// such as None, only updates currentTabMenu.
		switch ( type )
		{
			case GuildManagerTabType.GuildMember:
				{
					uiGuildMemberUI.OpenWindow();
					uiRequestPresentUI.CloseWindow();
					
					uiInviteUI.CloseWindow();
					uiElemnentUI.CloseWindow();

					uiTakeOverUI.CloseWindow();
				}
				break;

			case GuildManagerTabType.RequestPresent:
				{
					uiGuildMemberUI.CloseWindow();
					uiRequestPresentUI.OpenWindow();
					
					uiInviteUI.CloseWindow();
					uiElemnentUI.CloseWindow();

					uiTakeOverUI.CloseWindow();
				}
				break;
			case GuildManagerTabType.Invite:
				{
					uiGuildMemberUI.CloseWindow();
					uiRequestPresentUI.CloseWindow();
					
					uiInviteUI.OpenWindow();
					uiElemnentUI.CloseWindow();

					uiTakeOverUI.CloseWindow();
				}
				break;
			case GuildManagerTabType.Eliment:
				{
					uiGuildMemberUI.CloseWindow();
					uiRequestPresentUI.CloseWindow();
					
					uiInviteUI.CloseWindow();
					uiElemnentUI.OpenWindow();

					uiTakeOverUI.CloseWindow();
				}
				break;
			case GuildManagerTabType.TakeOver:
				{
					uiGuildMemberUI.CloseWindow();
					uiRequestPresentUI.CloseWindow();
					
					uiInviteUI.CloseWindow();
					uiElemnentUI.CloseWindow();

					uiTakeOverUI.OpenWindow();
				}
				break;


		}
		
	}


	private void CloseTabWindows()
	{
		uiGuildMemberUI.CloseWindow();
		uiRequestPresentUI.CloseWindow();
		
		uiInviteUI.CloseWindow();
		uiElemnentUI.CloseWindow();
		
		uiTakeOverUI.CloseWindow();
	}


	public void CloseWindowWithTab()
	{
		// Used by the lord-info handlers and by other windows to leave the manager entirely:
		// sub-panels, this window and the lord-info bar.
		CloseTabWindows();

		CloseWindow();
	}

	#endregion Generic functions

	#region private functions
	private void OnUpdateNewMark()
	{
		// 가입신청
		if( GuildSystemManager.instance.guildRequestMemberlist.Count > 0 )
		{
			// Shown whenever at least one join request is pending. For example, a list of 3
			// entries shows the mark and an empty list hides it.
			uiNewTab[ (int)NewMark.requstGuild ].SetActive( true );
		}
		else
		{
			uiNewTab[ (int)NewMark.requstGuild ].SetActive( false );
		}
	}


	private void OnTabButton( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// The clicked button's index becomes the tab. For example, a master pressing the third
		// button opens tab value 2, while for any other role the result is always 0.
		OpenTab( ( GuildManagerTabType )UpdateTabType( go, GuildManagerTabType.None ) );
	}


	/// <summary>
	/// Returns the tab index to open. Masters see all buttons. With a clicked object, the matching
	/// button is turned On and its index returned, or -1 if none matches. Without one, the button
	/// at tabType's numeric value is highlighted and that value returned. Non-masters see only the
	/// first button, which is turned On, and always get 0.
	/// </summary>
	private int UpdateTabType( GameObject go, GuildManagerTabType tabType )
	{
		int returnVal = -1;

		if ( guildUserType == GuildUserType.Master )
		{
			for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
			{
				uiButtonTab[ i ].gameObject.SetActive( true );
			}

			if ( go != null )
			{
				for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
				{
					if ( uiButtonTab[ i ].gameObject == go )
					{
						returnVal = i;

						uiButtonTab[ i ].state = ButtonState.On;
					}
					else
					{
						uiButtonTab[ i ].state = ButtonState.Off;
					}
				}
			}
			else
			{
				returnVal = (int)tabType;

				for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
				{
					if ( i == returnVal )
					{
						uiButtonTab[ i ].state = ButtonState.On;
					}
					else
					{
						uiButtonTab[ i ].state = ButtonState.Off;
					}
				}
			}
		 }
		else
		{
			for ( int i = 0 ; i < uiButtonTab.Length ; ++i )
			{
				if ( i == 0 )
				{
					returnVal = i;
					uiButtonTab[ i ].gameObject.SetActive( true );
					uiButtonTab[ i ].state = ButtonState.On;
				}
				else
				{
					uiButtonTab[ i ].gameObject.SetActive( false );
				}
			}
		}
		return returnVal;
	}


	private void OnBackButtonOpenGuildLobby()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Reads the manager's current role rather than the cached guildUserType.
		GuildUserType type = GuildSystemManager.instance.guildUserType;
		if( type == GuildUserType.Master || type == GuildUserType.Member )
		{
			// Removing before adding keeps a single subscription if back is pressed again before
			// the reply.
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnUpdateGuildInfo;

			GuildSystemManager.instance.SetGuildDirectingEvent(GuildDirectingEvent.CloseGuildManagerGUI, null);
			// The window stays open here; OnUpdateGuildInfo continues once the guild info reply
			// event fires.
			NetworkManager.instance.SendGetMyGuildReRequestInfomation( false );
		}
		else
		{
			CloseWindowWithTab();
			
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
		}
	}


	private void OnHomeButton()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Cancels any pending reply handler, so a late reply does not run the directing step after
		// going home.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
		CloseWindowWithTab();

		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}


	private void OnUpdateGuildInfo()
	{
		// One-shot: it unsubscribes itself before calling UpdateGuildDirectingEvent.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
		EventGenerator.instance.UpdateGuildDirectingEvent();
	}
	#endregion private functions
}
