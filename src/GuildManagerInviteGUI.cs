/*
 * Shows recommended players a master can invite and lets the master search for one by nickname.
 * OpenWindow asks the server for recommendations. The OnInvitedMemberList event then re-reads the
 * list from GuildSystemManager and refreshes the scroll view, whose row callback hides every row
 * while the guild is closed. A search checks the typed name locally, locks the search button for
 * two seconds and sends the request.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GuildManagerInviteGUI : WindowGUI {

	#region variables
	[ SerializeField ] [ UsedImplicitly ] private UIScrollView2 uiGuildScroll = null;

	[ SerializeField ] [ UsedImplicitly ] private SpriteOnOff uiSearchButton = null;
	[ SerializeField ] [ UsedImplicitly ] private SpriteOnOff uiUpdateButton = null;
	
	[ SerializeField ] [ UsedImplicitly ] private UIInput uiInputSearch = null;
	[ SerializeField ] [ UsedImplicitly ] private UILabel uiWarningLabel = null;
	#endregion variables

	#region private variable
	private List<GuildCustomMember> invitelist;
	private GuildStateType stateType;
	#endregion private variables

	#region override 
	protected override void Awake()
	{
		WidgetGUIPrefabs prefab = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		// Starts with zero rows; UpdateGuildMemberInfo sets the real count once the list is read.
		uiGuildScroll.Init( 0, UpdateItemsAsDraggable, prefab.guildMemberListItem.gameObject );

		uiSearchButton.SetLabel( StringTableManager.GetString( UIText.CommonFind ) );
		UIEventListener.Get( uiSearchButton.gameObject ).onClick += OnSearchInviteEvent;

		// button을 없애는 것보다는 안보이게 처리하는게 나을 꺼 같아서
		if( uiUpdateButton != null )
		{
			// Kept in the layout but hidden.
			uiUpdateButton.gameObject.SetActive( false );
		}
	}


	

	protected override void OnDestroy()
	{
		if( uiSearchButton != null )
		{
			UIEventListener.Get( uiSearchButton.gameObject ).onClick -= OnSearchInviteEvent;
		}
	}



	protected override void OnEnable()
	{
		EventGenerator.instance.OnInvitedMemberList -= OnInviteEvent;
		// Remove-then-add keeps one subscription per instance, even if the handler was still
		// attached.
		EventGenerator.instance.OnInvitedMemberList += OnInviteEvent;

		// The guild state is read before the list refresh, so the rows are drawn with it.
		UpdateClosedGuildInfo();

		UpdateGuildMemberInfo();
	}


	protected override void OnDisable()
	{
		EventGenerator.instance.OnInvitedMemberList -= OnInviteEvent;
	}


	public override bool OpenWindow()
	{
		// The recommended players are asked for; the reply fills the list and redraws it.
		UpdateMember();
		return base.OpenWindow();
	}
	#endregion override

	#region private : msg update UIMember
	private void UpdateItemsAsDraggable( UIListItem item, int index )
	{
		GuildMemberListItem memberItem = item.Target.GetComponent< GuildMemberListItem >();

		//처음에(on) 선택되어진 창이 콜백을 받지 않은 상태에서 버튼을 눌러지면
		//기존 등록한 정보로 갱신이 불가능하므로 처리
		if( index >= invitelist.Count || stateType == GuildStateType.Colosed )
		{
			memberItem.gameObject.SetActive(false);
			return;
		}

		memberItem.UpdateDisplay( GuildManagerTabType.Invite, index, invitelist[ index ] );
		memberItem.gameObject.SetActive(true);
	}


	private void UpdateGuildMemberInfo()
	{
		invitelist = GuildSystemManager.instance.guildInviteRecommendMemberlist;

		// Row count comes first, then position. When ResetPosition returns false, the rows are
		// redrawn explicitly so they show the new list.
		uiGuildScroll.UpdateTotalCount( invitelist.Count );

		if( !uiGuildScroll.ResetPosition() )
		{
			uiGuildScroll.UpdateItemCallback();
		}
	}

	private void OnInviteEvent()
	{
		// Clears the search box whenever a fresh list arrives.
		uiInputSearch.value = string.Empty;
		UpdateGuildMemberInfo();
	}

	#endregion private : msg update UIMember

	#region private : buttons
	public void OnSearchInviteEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Trimmed first, so "  abc  " is checked and sent as "abc", and an all-blank entry counts
		// as empty.
		string strFind = uiInputSearch.value.Trim();

		if( string.IsNullOrEmpty( strFind ) )
		{
			AlarmManager.instance.AlarmClientMessage( StringTableManager.GetGuildText( GuildText.GuildMasterInputInviteMemberMessage ) );
			return;
		}

		if ( IsEqualGuildMasterName( strFind ) )
		{
			AlarmManager.instance.AlarmClientMessage( ClientMessage.CannotSearchMySelf );
			return;
		}

		// An invalid nickname stops here, with no message from this method.
		if( !GuildSystemManager.instance.IsCheckNickName( strFind ) )
		{
			return;
		}

		// The button is set Off before sending and back On two seconds later, which limits
		// repeated searches.
		StartCoroutine( IeButtonStateDelay() );
		NetworkManager.instance.SendSearchInviteMember( strFind );
	}


	private void OnReleaseInviteEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		UpdateMember();
		UpdateGuildMemberInfo();

		StartCoroutine( IeButtonStateDelay() );
	}

	private void UpdateMember()
	{
		NetworkManager.instance.SendRecommedInvitedMemberList();
	}

	private IEnumerator IeButtonStateDelay()
	{
		uiSearchButton.state = ButtonState.Off;
		yield return new WaitForSeconds( 2.0f );
		uiSearchButton.state = ButtonState.On;
	}
	#endregion private : buttons



	private void UpdateClosedGuildInfo()
	{
		// The stored guild_state is cast to GuildStateType; the row callback also reads stateType.
		stateType = ( GuildStateType )GuildSystemManager.instance.guilduserinfo.guildInfo.guild_state;
		
		if( stateType == GuildStateType.Colosed )
		{
			uiWarningLabel.text = StringTableManager.GetGuildText( GuildText.GuildClosedMessageTabMenu );
			uiWarningLabel.gameObject.SetActive( true );

			// A closed guild shows the warning and leaves search Off.
			uiSearchButton.state = ButtonState.Off;
		}
		else
		{
			uiSearchButton.state = ButtonState.On;
			uiWarningLabel.gameObject.SetActive( false );
		}
	}


	/// <summary>
	/// string.Equals compares ordinally, so a name differing from the master's only in case is not
	/// treated as the master.
	/// </summary>
	private bool IsEqualGuildMasterName( string findname )
	{
		if( string.Equals( GuildSystemManager.instance.guilduserinfo.guildInfo.guild_master_name, findname ) )
		{
			return true;
		}

		return false;
	}


}
