/*
 * Runs the chat popup. It has three text lists and three tabs, indexed by ChatTabType as an int,
 * plus an input field, a channel-change popup and a toggle that also shows guild messages. Awake
 * and Start hook buttons, submit and chat events, and OnDestroy removes them, so incoming chat
 * keeps filling the lists while the window is hidden. OpenWindow resets the tab, shows the guild
 * controls only when guild chat is possible, and reloads each list from ChattingManager. It then
 * registers the close handler with InputController, and CloseWindow removes it. Submitted text is
 * filtered and checked per character before it is sent on the current tab.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

/************************************************************************
 ChattingPopupGUI (class)
    GUI對應的各種程式間的接口。
 * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
public class ChattingPopupGUI : WindowGUI {

	[SerializeField] UIButton				uiChannelChangeButton;	//Open ChannelChangePopup Button
	[SerializeField] UIButton				uiCloseButton;			//Close Button
	[SerializeField] TypesOnOff				uiChatListType;			//Choice exibitting chat types ex)Common, Guild, Whisper
	/// <summary>
	/// Indexed by (int)ChatTabType, and OpenWindow touches exactly indices 0 to 2.
	/// </summary>
	[SerializeField] UITextList[]			uiTextLists;			//Chatting text
	[SerializeField] UIInput				uiInputText;			//Input chat
	[SerializeField] ChattingChannelChangePopupGUI		uiChanelChangePopup;
	/// <summary>
	/// The labels set in Awake make index 0 common, 1 guild and 2 newbie, so at least three tabs
	/// must be bound.
	/// </summary>
	[SerializeField] SpriteOnOff[]			uiChatTabs;				//Chatting Tab buttons
	[SerializeField] SpriteOnOff			uiShowGuildCheck;		//Show guild checkbox
	[SerializeField] GameObject				uiGuildNewAlaram;		//New guild chat message icon
	[SerializeField] UILabel				uiTitle;				//Channel title
	[SerializeField] UILabel				uiShowGuild;

	/// <summary>
	/// Filled lazily by RendererQeueChange from the UIPanel on this object.
	/// </summary>
	UIPanel	panel;

	/************************************************************************/
	// Private Member functions
	/************************************************************************/
	private ChatTabType currentTabType;						//Currrent chat tab type

	/************************************************************************/
	// Event functions
	/************************************************************************/
	/// <summary>
	///  Awake function of the Unity.
	///  @return none.
	/// </summary>
	protected override void Awake() {
		UIEventListener.Get( uiCloseButton.gameObject).onClick				+= OnCloseButtonPressed;
		UIEventListener.Get( uiChannelChangeButton.gameObject).onClick		+= OnChannelChangeButtonPressed;
		UIEventListener.Get( uiShowGuildCheck.gameObject).onClick			+= OnShowGuildCheckButtonPressed;

		for( int i=0; i<uiChatTabs.Length; i++ ) {
			UIEventListener.Get( uiChatTabs[i].gameObject).onClick					+= OnChatTabsButtonPressed;
		}

        uiChatTabs[0].SetLabel(StringTableManager.GetString(UIText.ChattingTabCommon));
        uiChatTabs[1].SetLabel(StringTableManager.GetString(UIText.ChattingTabGuild));
        uiChatTabs[2].SetLabel(StringTableManager.GetString(UIText.ChattingTabNewbie));

        uiShowGuild.text = StringTableManager.GetString(UIText.ChattingShowGuild);

	}

	/// <summary>
	///  Start method of the Unity.
	///  @return none.
	/// </summary>
	protected override void Start() {

		// These subscriptions stay active until OnDestroy, not just while the window is enabled.
		EventGenerator.instance.OnChattingAdd					+= OnChattingEvent;
		EventGenerator.instance.OnChattingChanelChange			+= OnChattingChanelChnage;

		EventDelegate eventDelegate = new EventDelegate( OnSubmit );
		uiInputText.onSubmit.Add( eventDelegate );

		uiChannelChangeButton.titleText		= StringTableManager.GetString( UIText.ChattingChannelChangeTitle );
		uiInputText.mDefaultText = StringTableManager.GetString( UIText.ChattingInput );
	}

	protected override void OnEnable() {
		// Each enable starts with an empty input field.
		uiInputText.value = string.Empty;

		// Paired with OnDisable, so friend and guild-alarm events only reach an enabled window.
		EventGenerator.instance.OnFriend += UpdateFriend;
		EventGenerator.instance.OnChattingGuildNewAlram += OnChattingGuildNewAlram;
	}

	protected override void OnDisable() {

		if ( EventGenerator.instance != null ) {
			EventGenerator.instance.OnFriend -= UpdateFriend;
			EventGenerator.instance.OnChattingGuildNewAlram -= OnChattingGuildNewAlram;
		}
	}

	/// <summary>
	///  OnDestroy method of the Unity.
	///  @return none.
	/// </summary>
	protected override void OnDestroy() {

		if ( uiCloseButton!= null ) {
			UIEventListener.Get( uiCloseButton.gameObject).onClick	-= OnCloseButtonPressed;
		}
		if ( uiChannelChangeButton!= null ) {
			UIEventListener.Get( uiChannelChangeButton.gameObject).onClick	-= OnChannelChangeButtonPressed;
		}
		if ( uiShowGuildCheck!= null ) {
			UIEventListener.Get( uiShowGuildCheck.gameObject).onClick		-= OnShowGuildCheckButtonPressed;
		}
		for( int i=0; i<uiChatTabs.Length; i++ ) {
			if ( uiChatTabs[i] != null ) {
				UIEventListener.Get( uiChatTabs[i].gameObject).onClick					-= OnChatTabsButtonPressed;
			}
		}
		
		if ( EventGenerator.instance != null ) {
			EventGenerator.instance.OnChattingAdd					-= OnChattingEvent;
			EventGenerator.instance.OnChattingChanelChange			-= OnChattingChanelChnage;
		}
	}

	public override bool CloseWindow() {
		if( InputController.instance != null ) {
			InputController.instance.RemoveAtPopupAction( OnCloseButtonPressed );
		}

		return base.CloseWindow();
	}

	public override bool OpenWindow() {
		// Every open goes back to the common tab type, whatever tab was shown before.
		ChangeTab( GameRule.GetChattingCommonTabType() );
		ChangeWithGuild( GameConfig.instance.chattingWithGuild );

		uiGuildNewAlaram.SetActive( GameConfig.instance.chattingGuildAlarm );

		// Guild possible chatting
		if( GuildSystemManager.instance.PossibleChatting() ) {
			// Index 1 is the guild tab, and it is hidden together with the show-guild checkbox and
			// label.
			uiChatTabs[1].gameObject.SetActive( true );
			uiShowGuildCheck.gameObject.SetActive( true );
			uiShowGuild.gameObject.SetActive( true );
		}
		else {
			uiChatTabs[1].gameObject.SetActive( false );
			uiShowGuildCheck.gameObject.SetActive( false );
			uiShowGuild.gameObject.SetActive( false );
		}

		string title = string.Format( StringTableManager.GetString(UIText.ChattingTitle), GameConfig.instance.chattingChannel );
		uiTitle.text = title;

		// Add label
		if( NetworkManager.instance.isReadyChatting() == false ) {
			// While chat is not ready, the not-connected message is added to each list without
			// clearing, so repeated opens add one more line each time.
			for( int i=0; i<3; i++ ) {

				uiTextLists[i].Add( StringTableManager.GetString( ClientMessage.ChattingNotConnectServer ) );
			}
		}
		else {
			for( int i=0; i<3; i++ ) {

				// Each list is rebuilt from the text ChattingManager keeps for that tab index.
				uiTextLists[i].Clear();
				string str = ChattingManager.instance.GetText( (ChatTabType)i );
				if( string.IsNullOrEmpty( str ) == false ) {
					uiTextLists[i].Add( str );
				}

				// UIInputLabels Reposition
				uiTextLists[i].isUIinputLabel = true;
			}
		}

		InputController.instance.PushPopup( OnCloseButtonPressed, false );

		// True is returned whether or not the base open succeeds.
		if( base.OpenWindow() ) {
			return true;
		}
		return true;
	}
	
	public void RendererQeueChange( bool isDungeon ) {
		if( panel == null ) {
			panel = gameObject.GetComponent< UIPanel >();
		}
		if( panel == null ) {
			return;
		}
		
		// The object is activated only while the panel is changed and is left inactive afterwards,
		// whatever its prior state.
		gameObject.SetActive( true );
		
		if( isDungeon ) {
			panel.renderQueue = UIPanel.RenderQueue.StartAt;
			panel.startingRenderQueue = 6000;
		}
		else {
			panel.renderQueue = UIPanel.RenderQueue.Automatic;
		}
		
		gameObject.SetActive( false );
	}

	/************************************************************************
	func Name : ChangeChatTab
	bref	  : Change chattings to type
	paramm	  : ChatTabType(common, guild)
	return	  : none
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	private void ChangeTab( ChatTabType type )
	{
        // A channel join is requested only when moving to a different tab that is neither guild
        // nor the common tab type. For example, going from common to newbie joins, while pressing
        // newbie again does not.
        if( type != currentTabType &&
			type != ChatTabType.Guild && type != GameRule.GetChattingCommonTabType() ) {
			NetworkManager.instance.ChattingChannelJoin( -1, type );
		}

		currentTabType	= type;

		// The tab states and list visibility rely on the enum value matching the array index.
		int index  = (int)type;
		for( int i=0; i<uiChatTabs.Length; i++ ) {
			if( i == index ) {
				uiChatTabs[i].state = ButtonState.On;
			}
			else {
				uiChatTabs[i].state = ButtonState.Off;
			}
		}

		uiChatListType.OnOnlyAtIndex( (int)type );


		// Opening the guild tab clears the new-guild-message alarm through EventGenerator.
		if( type == ChatTabType.Guild ) {
			EventGenerator.instance.UpdateChattingGuildNewAlram( false );
		}
	}

	private void ChangeWithGuild( bool isShow ) {
		// The choice is stored in GameConfig, so the next OpenWindow restores it.
		GameConfig.instance.chattingWithGuild	= isShow;
		uiShowGuildCheck.state					= isShow ? ButtonState.On : ButtonState.Off;
	}

	/// <summary>
	/// Returns whether guild chat is currently readable in this window.
	/// @return true, false.
	/// </summary>
	public bool IsReadGuildChat() {
		// Guild chat counts as read only while the window is open and not on the newbie tab, and
		// then either on the guild tab or with guild messages shown alongside.
		if( isOpened ) {
			if( currentTabType != ChatTabType.Newbie ) {
				if( GameConfig.instance.chattingWithGuild ||  currentTabType == ChatTabType.Guild ) {
					return true;
				}
			}
		}

		return false;
	}

	/************************************************************************/
	// Event handler functions
	/************************************************************************/

	/// <summary>
	///  OnCloseButtonPressed
	///  @param go : the received object .
	///  @return none.
	/// </summary>
	private void OnCloseButtonPressed( GameObject go ) {
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		CloseWindow();
	}

	/// <summary>
	///  OnSubmit
	///  @param none.
	///  @return none.
	/// </summary>
	private void OnSubmit( ) {
		// When the menu is locked by dungeon progress, the input is kept and nothing is sent.
		if ( GameRule.CanOpenMenuByDungeonClear( MenuLockType.ChattingSumit ) == false ) {
			AlarmManager.instance.AlarmClientMessage( ClientMessage.ChattingBlockSumit );
			return;
		}

		string chatText = GameRule.FilterChatMessage( uiInputText.value );
		// Each character is tested alone against the pattern's ranges, and one match rejects the
		// whole message, clears the input and deselects it.
		foreach(char c in chatText){
			string regExp = "^[ㄱ-ㅣ가-힣]*$";
			bool match = Regex.IsMatch(c.ToString(),regExp);
			if(match) {
				AlarmManager.instance.AlarmClientMessage(ClientMessage.BannedText);
				uiInputText.value = string.Empty;
				uiInputText.isSelected = false;
				uiInputText.OnDeselectEvent();
				return;
			}
		}
		NetworkManager.instance.ChattingSendText( chatText, currentTabType );

		uiInputText.value		= string.Empty;

		// Dropping focus after a send or a rejection closes the input.
		uiInputText.isSelected	= false;
		uiInputText.OnDeselectEvent();
	}

	/// <summary>
	///  OnChannelChangeButtonPressed
	///  @param go : the received object .
	///  @return none.
	/// </summary>
	private void OnChannelChangeButtonPressed( GameObject go ) {
		if( NetworkManager.instance.isReadyChatting() == false ) {
			return;
		}
        // The channel popup opens only on the guild or common tab.
        if ( currentTabType != ChatTabType.Guild && currentTabType != GameRule.GetChattingCommonTabType()) {
			return;
		}

		SoundManager.PlayTouchSound( UITouchSoundType.Popup );
		uiChanelChangePopup.OpenWindow();
	}

	/// <summary>
	///  OnChatTabsButtonPressed
	///  @param go : the received object .
	///  @return none.
	/// </summary>
	private void OnChatTabsButtonPressed( GameObject go ) {
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		// If the clicked object is not one of the tabs, None reaches ChangeTab.
		ChatTabType type = ChatTabType.None;
		for( int i=0; i<uiChatTabs.Length; i++ ) {
			if( uiChatTabs[i].gameObject == go ) {

                // Switching to the common tab is ignored unless the current tab is guild or
                // already common. So from the newbie tab the common tab does not respond.
                if (currentTabType != ChatTabType.Guild && (int)currentTabType != i 
                    && i == (int)GameRule.GetChattingCommonTabType()) {
					return;
				}

				type = (ChatTabType)i;
				break;
			}
		}
		ChangeTab( type );
	}

	/// <summary>
	///  OnShowGuildCheckButtonPressed
	///  @param go : the received object .
	///  @return none.
	/// </summary>
	private void OnShowGuildCheckButtonPressed( GameObject go ) {
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );

		ChangeWithGuild( !GameConfig.instance.chattingWithGuild );
	}

	/// <summary>
	///  OnChattingEvent
	///  @param str : received string
	///  @param tabType : chatting tab type
	///  @param ignoreAlram : ignore new chat message icon
	///  @return none.
	/// </summary>
    private void OnChattingEvent(string str, ChatTabType tabType, bool ignoreAlram, DateTime? dateTime)
	{
		// Empty or null messages are dropped.
		if( string.IsNullOrEmpty( str ) ) {
			return;
		}
        if (tabType == ChatTabType.Common)
        {
            // Common messages are remapped, so they go to the list of whatever tab type counts as
            // common.
            tabType = GameRule.GetChattingCommonTabType();
        }

		StackTrace trace = new StackTrace(true);

		// A guild message is also copied into list 0 when guild messages are shown alongside and
		// the alarm is not ignored.
		if( tabType == ChatTabType.Guild ) {
			if( GameConfig.instance.chattingWithGuild && ignoreAlram == false) {
				uiTextLists[0].Add( str ); // commend type text list
			}
		}
        {
            // This block always runs, so every message, guild ones included, is added to its own
            // tab's list.
            uiTextLists[(int)tabType].Add(str);
        }
	}

	/// <summary>
	///  OnChattingChanelChnage
	///  @param type : the Chatting tab type..
	///  @return none.
	/// </summary>
	private void OnChattingChanelChnage( ChatTabType type ) {
		// Change channel
		if( type == ChatTabType.Common ) {
			// A common channel change refreshes the channel number in the title and closes the
			// channel-change popup.
			string title = string.Format( StringTableManager.GetString(UIText.ChattingTitle), GameConfig.instance.chattingChannel );
			uiTitle.text = title;

			// Close ChannelChangePopup
			uiChanelChangePopup.CloseWindow();
		}
	}

	/// <summary>
	///  UpdateFriend
	///  @param friendEventType : the friend event type..
	///  @return none.
	/// </summary>
	private void UpdateFriend( FriendEventType friendEventType, long instanceID = -1 ) {
		// Adding a friend closes the chat window, and other friend events are ignored.
		switch( friendEventType ) {
		case FriendEventType.AddFriend:
			CloseWindow();
			break;
		default:
			break;
		}
	}

	/// <summary>
	///  OnChattingGuildNewAlram
	///  @param isNew : whether new chat message from guild
	///  @return none.
	/// </summary>
	private void OnChattingGuildNewAlram( bool isNew ) {
		uiGuildNewAlaram.SetActive( isNew );
	}
}
