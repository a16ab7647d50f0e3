/*
 * Shows the players asking to join the guild, with a pending count and the same sort popup as the
 * member tab. OnEnable reads the guild's closed state, subscribes to two update events and asks
 * the server for the join-request list. Either event then re-reads the list from
 * GuildSystemManager and redraws. While the guild is closed, a warning is shown and the row
 * callback hides every row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildManagerRequestPresentGUI : WindowGUI {

	#region variables
	[ SerializeField ] [ UsedImplicitly ] private UIScrollView2 uiGuildScroll = null;
	[ SerializeField ] [ UsedImplicitly ] private UILabel uiLabelRequstCountContent = null;
	[SerializeField] [ UsedImplicitly ] private UILabel uiLabelRequstCount = null;

	[SerializeField] [ UsedImplicitly ] private ComboBox sortPopup = null;
	[SerializeField] [ UsedImplicitly ] private UILabel uiWarningLabel = null;
	#endregion variables

	#region private variable
	private List<GuildCustomMember> requestuserlist = null;
	private int itemIndex = 0;
	private FriendSortType[] friendSortType = null;
	private FriendSortType sortType = new FriendSortType();
	private GuildStateType stateType;
	#endregion private variables

	#region override 
	
	protected override void Awake()
	{
		uiLabelRequstCountContent.text = StringTableManager.GetGuildText( GuildText.GuildNoMemberInviteCount );

		WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		// Zero rows until UpdateGuildMemberInfo sets the count from the list.
		uiGuildScroll.Init( 0, UpdateItemsAsDraggable, prefab.guildMemberListItem.gameObject );

		friendSortType = new FriendSortType[]
		{
			FriendSortType.Add,
			FriendSortType.DecreaseGrade,
			FriendSortType.IncreaseGrade,
			FriendSortType.LastLoginTime,
			FriendSortType.Name,
		};
	
		for( int i = 0 ; i < friendSortType.Length ; ++i )
		{
			// Same order as the member tab, but the names are fetched with false instead of true
			// as GetString's second argument.
			sortPopup.SetPopupButtonName( i, StringTableManager.GetString( friendSortType[ i ], false ) );
		}

		sortType = GameConfig.instance.friendSortType;
		sortPopup.SetSelectIndex( GetSortIndex( sortType ) );
		sortPopup.OnSelectPopupButtonEvent += OnSelectSortPopup;

	}


	protected override void OnDestroy()
	{
		if( sortPopup != null )
		{
			sortPopup.OnSelectPopupButtonEvent -= OnSelectSortPopup;
		}
	}
	


	protected override void OnEnable()
	{
		// Runs first so stateType is current before any row is drawn.
		UpdateClosedGuildInfo();

		EventGenerator.instance.OnGuildMasterRequestMember -= OnUpdateGuildMemberEvent;
		EventGenerator.instance.OnGuildMasterRequestMember += OnUpdateGuildMemberEvent;

		// Added without a prior removal, unlike the line above; OnDisable removes it.
		EventGenerator.instance.OnRequstMemberList += OnUpdateGuildMemberList;

		// Requests the join-request list, passing 0; redraws come from the subscribed events.
		NetworkManager.instance.SendGetRequestJoinGuildList( 0 );
	}


	protected override void OnDisable()
	{
		EventGenerator.instance.OnGuildMasterRequestMember -= OnUpdateGuildMemberEvent;
		EventGenerator.instance.OnRequstMemberList -= OnUpdateGuildMemberList;
	}


	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}
	#endregion override



	#region private : msg update UI
	private void UpdateItemsAsDraggable( UIListItem item, int index )
	{
		GuildMemberListItem memberItem = item.Target.GetComponent< GuildMemberListItem >();

		//처음에(on) 선택되어진 창이 콜백을 받지 않은 상태에서 버튼을 눌러지면
		//기존 등록한 정보로 갱신이 불가능하므로 처리
		if( index >= requestuserlist.Count || stateType == GuildStateType.Colosed )
		{
			memberItem.gameObject.SetActive(false);
			return;
		}

		memberItem.UpdateDisplay( GuildManagerTabType.RequestPresent, index, requestuserlist[ index ] );
		memberItem.gameObject.SetActive(true);
	}


	private void UpdateGuildMemberInfo()
	{
		requestuserlist = GuildSystemManager.instance.guildRequestMemberlist;

		uiGuildScroll.UpdateTotalCount( requestuserlist.Count );

		if( !uiGuildScroll.ResetPosition() )
		{
			uiGuildScroll.UpdateItemCallback();
		}

		// Shows the raw number of pending requests, for example "3".
		uiLabelRequstCount.text = requestuserlist.Count.ToString();
	}
	#endregion private : msg update UI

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

	private void OnUpdateGuildMemberList()
	{
		UpdateGuildMemberInfo();
	}


	private void OnUpdateGuildMemberEvent( GuildManageType manageType )
	{
		// Take-over and eliminate results are ignored; every other manage type redraws the list.
		if( manageType == GuildManageType.Takeover || manageType == GuildManageType.Eliminate )
		{
			return;
		}

		UpdateGuildMemberInfo();
	}


	
	private void OnSelectSortPopup( int index )
	{
		// Reads the current list so sorting acts on it.
		requestuserlist = GuildSystemManager.instance.guildRequestMemberlist;

		// The popup index is used directly as the FriendSortType value.
		Sort( ( FriendSortType )index );

		UpdateGuildMemberInfo();
	}


	private void Sort( FriendSortType type )
	{
		sortType = type;
		// Shared with the member tab through GameConfig.
		GameConfig.instance.friendSortType = type;

		switch( sortType )
		{
			case FriendSortType.Add:
				requestuserlist.Sort( new GuildFriendSort.AddTypes() );
				break;

			case FriendSortType.DecreaseGrade:
				requestuserlist.Sort( new GuildFriendSort.DecreaseGradeTypes() );
				break;
			
			case FriendSortType.IncreaseGrade:
				requestuserlist.Sort( new GuildFriendSort.IncreaseGradeTypes() );
				break;

			case FriendSortType.LastLoginTime:
				requestuserlist.Sort( new GuildFriendSort.LastLoginTimeDecreaseTypes() );
				break;

			case FriendSortType.Name:
				requestuserlist.Sort( new GuildFriendSort.NameTypes() );
				break;

			default:
				break;
		}
	}
	


	/// <summary>
	/// Unlike the invite tab, a closed guild here only shows the warning label, since there is no
	/// button to lock.
	/// </summary>
	private void UpdateClosedGuildInfo()
	{
		stateType = ( GuildStateType )GuildSystemManager.instance.guilduserinfo.guildInfo.guild_state;
		
		if( stateType == GuildStateType.Colosed )
		{
			uiWarningLabel.text = StringTableManager.GetGuildText( GuildText.GuildClosedMessageTabMenu );
			uiWarningLabel.gameObject.SetActive( true );
		}
		else
		{
			uiWarningLabel.gameObject.SetActive( false );
		}
	}
}
