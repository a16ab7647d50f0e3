/*
 * Lists the guild's members in a scroll view, with a member count and a sort popup. OpenWindow
 * picks the guild info to show: visitors use the cached copy, while other roles also request fresh
 * info and redraw from OnUpdateGuildInfo when it arrives. Each redraw re-reads the member list
 * from GuildSystemManager, applies SwapGuildMember with GuilMasterPriority, resizes the scroll
 * view and writes "count/max". Choosing a sort order sorts the list in place and stores the choice
 * in GameConfig, which the request tab also reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildManagerMemberGUI : WindowGUI {

		#region variables
	[ SerializeField ] [ UsedImplicitly ] private UIScrollView2 uiGuildScroll = null;
	[ SerializeField ] [ UsedImplicitly ] private UILabel uiLabelMemberCount = null;
	[ SerializeField ] [ UsedImplicitly ] private ComboBox sortPopup = null;
	#endregion variables

	#region private variable
	private List< GuildCustomMember > guildmemberlist = null;
	private string guildname = null;
	private string guildmembername = null;
	private long guildfriendId = 0;
	private FriendSortType[] friendSortType = null;
	private FriendSortType sortType = new FriendSortType();
	private GuildCustomInfo guidlinfo = null;
	private GuildStateType stateType;
	#endregion private variables

	#region override 
	protected override void Awake()
	{
		WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		// Starts with zero rows; UpdateGuildMemberInfo sets the count.
		uiGuildScroll.Init( 0, UpdateItemsAsDraggable, prefab.guildMemberListItem.gameObject );

		// sort button
		friendSortType = new FriendSortType[]
		{
			FriendSortType.Add,
			FriendSortType.DecreaseGrade,
			FriendSortType.IncreaseGrade,
			FriendSortType.LastLoginTime,
			FriendSortType.Name,
		};
	
		// Popup entry i gets the name of friendSortType[i], so the popup order matches this array.
		for( int i = 0 ; i < friendSortType.Length ; ++i )
		{
			sortPopup.SetPopupButtonName( i, StringTableManager.GetString( friendSortType[ i ], true ) );
		}

		sortType = GameConfig.instance.friendSortType;
		// Restores the saved order's position; an unknown saved type falls back to entry 0.
		sortPopup.SetSelectIndex( GetSortIndex( sortType ) );
		sortPopup.OnSelectPopupButtonEvent += OnSelectSortPopup;
	}



	protected override void OnDestroy()
	{
		if( sortPopup != null )
		{
			sortPopup.OnSelectPopupButtonEvent -= OnSelectSortPopup;
		}
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
	}



	protected override void OnEnable()
	{
		// Redraws before subscribing. This needs guidlinfo, which OpenWindow assigns before
		// calling base.OpenWindow.
		UpdateGuildMemberInfo();

		EventGenerator.instance.OnGuildMasterRequestMember -= OnAddFriend;
		EventGenerator.instance.OnGuildMasterRequestMember += OnAddFriend;
	}


	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildMasterRequestMember -= OnAddFriend;
	}

	
	public override bool OpenWindow()
	{
		GuildUserType type = GuildSystemManager.instance.guilduserinfo.userType;

		if( type == GuildUserType.VisitMember )
		{
			guidlinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		}
		else
		{
			guidlinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;

			// Remove-then-add keeps one pending subscription, and OnUpdateGuildInfo removes it
			// again when the reply arrives.
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnUpdateGuildInfo;
			NetworkManager.instance.SendGetMyGuildReRequestInfomation( false );
		}

		return base.OpenWindow();
	}

	private void OnUpdateGuildInfo()
	{
		// One-shot handler: it unsubscribes, takes the refreshed guild info and redraws.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildInfo;
		guidlinfo = GuildSystemManager.instance.guilduserinfo.guildInfo;
		UpdateGuildMemberInfo();
	}
	#endregion override



	#region private : msg update UIMember
	private void UpdateGuildMemberInfo()
	{
		guildmemberlist = GuildSystemManager.instance.guilduserinfo.guildMemberList;

		// Applied on every redraw, so it also runs after any sort.
		GuildSystemManager.instance.SwapGuildMember( GuildSwap.GuilMasterPriority, guildmemberlist );

		uiGuildScroll.UpdateTotalCount( guildmemberlist.Count );

		if( !uiGuildScroll.ResetPosition() )
		{
			uiGuildScroll.UpdateItemCallback();
		}


		// For example, a guild_count of 12 and a guild_max_count of 30 show "12/30".
		uiLabelMemberCount.text = string.Format( "{0}/{1}", guidlinfo.guild_count, guidlinfo.guild_max_count );
	}


	private void UpdateItemsAsDraggable( UIListItem item, int index )
	{
		GuildMemberListItem memberItem = item.Target.GetComponent< GuildMemberListItem >();

		//처음에(on) 선택되어진 창이 콜백을 받지 않은 상태에서 버튼을 눌러지면
		//기존 등록한 정보로 갱신이 불가능하므로 처리
		if( index >= guildmemberlist.Count || stateType == GuildStateType.Colosed )
		{
			memberItem.gameObject.SetActive(false);
			return;
		}

		memberItem.UpdateDisplay( GuildManagerTabType.GuildMember, index, guildmemberlist[ index ] );
		memberItem.gameObject.SetActive(true);
	}
	#endregion private : msg update UIMember

	/// <summary>
	/// Linear lookup of a sort type's popup position. For example, Name gives 4, and an absent type
	/// returns 0.
	/// </summary>
	private int GetSortIndex( FriendSortType type )
	{
		for( int i = 0 ; i < friendSortType.Length ; ++i )
		{
			if( friendSortType[ i ] == type )
			{
				return i;
			}
		}

		return 0;
	}


	public void OnExit()
	{
		CloseWindow();
	}

	#region private : msg
	private void OnAddFriend( GuildManageType manageType )
	{
		if( manageType != GuildManageType.AddFriend )
		{
			return;
		}
	} 

	private void OnAllWindows()
	{
		EventGenerator.instance.OnMainLobbyCloseGuildButtonEvent -= OnAllWindows;

		GuildManagerGUI window = GUIManager.instance.GetWindow( WindowType.GuildManagerGUI ) as GuildManagerGUI;
		window.CloseWindowWithTab();
	}


	private void OpenLobbyWindow()
	{
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OpenLobbyWindow;

		GuildSystemManager.instance.SaveGuildInfo();
		GuildSystemManager.instance.OpenGuildMenuType();
	}

	#endregion private : msg


	// sort button

	private void OnSelectSortPopup( int index )
	{
		// Re-reads the list so the sort acts on the manager's current list.
		guildmemberlist = GuildSystemManager.instance.guilduserinfo.guildMemberList;

		GuildSystemManager.instance.SwapGuildMember( GuildSwap.GuilMasterPriority, guildmemberlist );

		// The popup index is used directly as the FriendSortType value.
		Sort( ( FriendSortType )index );

		UpdateGuildMemberInfo();
	}


	private void Sort( FriendSortType type )
	{
		sortType = type;
		// Saved in GameConfig, so the next Awake of this tab or the request tab starts on this
		// choice.
		GameConfig.instance.friendSortType = type;

		// A type with no case leaves the list order unchanged.
		switch( sortType )
		{
			case FriendSortType.Add:
				guildmemberlist.Sort( new GuildFriendSort.AddTypes() );
				break;

			case FriendSortType.DecreaseGrade:
				guildmemberlist.Sort( new GuildFriendSort.DecreaseGradeTypes() );
				break;
			
			case FriendSortType.IncreaseGrade:
				guildmemberlist.Sort( new GuildFriendSort.IncreaseGradeTypes() );
				break;

			case FriendSortType.LastLoginTime:
				guildmemberlist.Sort( new GuildFriendSort.LastLoginTimeDecreaseTypes() );
				break;

			case FriendSortType.Name:
				guildmemberlist.Sort( new GuildFriendSort.NameTypes() );
				break;

			default:
				break;
		}
	}
}
