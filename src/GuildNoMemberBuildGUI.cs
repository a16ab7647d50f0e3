/*
 * Drives the guild-creation tab for a player with no guild. OpenWindow shows the gold cost and
 * sets the build button's state from a silent BuildCondition check. A click repeats the checks
 * with alerts and name validation, then opens a message box. OK sends the build request with the
 * flag icon's mark data; any other result opens the mark editor. Edited marks come back through
 * OnCompleteChangeMark, which stores them in GuildSystemManager and redraws the flag. After
 * sending, the window waits for OnPostAfterReqGuildInfoEvent to move the player into the lobby as
 * master.
 */
using UnityEngine;

public class GuildNoMemberBuildGUI : WindowGUI 
{		
	[SerializeField]	private UIInput						uiGuildName;					// 길드명.
	[SerializeField]	private UILabel						uiBuildConditionTitle;			// 길드생성 조건.
	[SerializeField]	private UILabel						uiBuildConditionDesc;		
	[SerializeField]	private UILabel						uiBuildCostTitle;				// 길드생성 비용.
	[SerializeField]	private UILabel						uiBuildCost;
	[SerializeField]	private UILabel						uiBuildDesc;
	[SerializeField]	private SpriteOnOff					uiButtonBuildOnOff;
	[SerializeField]	private SpriteOnOff					uiGuildNameState;				// 중복길드명.
	[SerializeField]	private Transform					IConParentTrans;

	[SerializeField]	private GameObject					uiTextCheckBoxGo;
	[SerializeField]	private GameObject					uiTextMsgMarkGo;

	[SerializeField]	private PortraitIconAsGuildFlagSmall uiFlagIcon;

	/// <summary>
	/// Holds the mark data only between fetching it from the flag icon and sending it; it is null
	/// at all other times.
	/// </summary>
	private short[]											sendServerData = null;	

	protected override void Awake()
	{
		// 문구 등록.
		uiBuildConditionTitle.text		= StringTableManager.GetGuildText(GuildText.GuildNoMemberConditionTitle);
		uiBuildConditionDesc.text		= StringTableManager.GetGuildText(GuildText.GuildNoMemberConditionDesc);
		uiBuildCostTitle.text			= StringTableManager.GetGuildText(GuildText.GuildNoMemberCostTitle);
		uiButtonBuildOnOff.SetLabel(StringTableManager.GetGuildText(GuildText.GuildNoMemberBuildTitle));

		// Subscribed in Awake and removed in OnDestroy, so the click handler lives as long as the
		// object. The mark listener, by contrast, follows enable and disable.
		UIEventListener.Get(uiButtonBuildOnOff.gameObject).onClick += OnBuildGuildEvent;

		// Submitting the name field runs OnSubmit, which swaps the valid and invalid markers.
		EventDelegate submit = new EventDelegate(OnSubmit);
		uiGuildName.onSubmit.Add(submit);
	}
	
	protected override void OnDestroy()
	{
		if ( uiButtonBuildOnOff != null ) UIEventListener.Get(uiButtonBuildOnOff.gameObject).onClick -= OnBuildGuildEvent;
	}

	protected override void OnEnable()
	{
		uiGuildName.defaultText = StringTableManager.GetGuildText(GuildText.GuildNoMemberInputTitle);
		// Every enable resets the name to the default and shows the message marker instead of the
		// check box.
		uiGuildName.value = StringTableManager.GetGuildText(GuildText.DefaultGuildBuildName);
		uiTextCheckBoxGo.SetActive(false);
		uiTextMsgMarkGo.SetActive(true);

		// 길드 마크 셋팅.
		if ( uiFlagIcon != null ) uiFlagIcon.UpdateGuildMark(GuildSystemManager.instance.GetImaginalMarkData(true));

		

		EventGenerator.instance.OnCompleteChangeMark += OnUpdateGuildMark;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnCompleteChangeMark -= OnUpdateGuildMark;
	}

	public override bool OpenWindow()
	{
		int costGold = GuildSystemManager.instance.guildBuildData.requireGold;
		uiBuildCost.text = string.Format(StringTableManager.GetString(UIText.StatInteger), costGold );
		// The cost is read from guildBuildData on each open. The button state set below reflects
		// only the gold and dungeon checks; the name is not checked until the click.
		uiBuildDesc.text = string.Format(StringTableManager.GetGuildText(GuildText.GuildNoMemberDesc), costGold);

		// 가격체크랑 던전 제한 체크 하나라도 충족되지 않았다면 버튼 Off 처리.
		if ( BuildCondition(false, false) ) uiButtonBuildOnOff.state = ButtonState.On;
		else uiButtonBuildOnOff.state = ButtonState.Off;

		uiGuildNameState.state = ButtonState.Off;

		return base.OpenWindow();
	}

	// 길드 생성 이벤트.
	void OnBuildGuildEvent( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// 체크 조건이 모두 충족되는 경우.
		if ( !BuildCondition(true, true) ) return;

		// Reached only when gold, dungeon and name checks all pass. The message box is created
		// through the event and then fetched.
		EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.MessageBoxGUIComplete );
		MessageBoxGUIComplete messageBox = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIComplete) as MessageBoxGUIComplete;
		
		MessageBoxData mbd = new MessageBoxData();
		// 길드 마크 선택해 주기 바랍니다. .st.
		string msg = StringTableManager.GetGuildText(GuildText.GuildBuildEditMark);
		// 길드 생성하기
		string title = StringTableManager.GetGuildText(GuildText.GuildNoMemberBuildTitle);
		// 마크 편집
		string buttonText = StringTableManager.GetGuildText(GuildText.GuildMarkEdit);
		// The OK button confirms the build. The extra button text labels the other choice, which
		// OnCompleteMessageBoxEvent treats as "edit mark".
		mbd.SetMessageBoxData( msg, OnCompleteMessageBoxEvent, MessageBoxShowType.OK_CANCEL, title, buttonText );
		
		messageBox.Show(ref mbd);
	}

	// 매세지 박스 결과.
	void OnCompleteMessageBoxEvent( MessageBoxResult type )
	{
		if ( type.resultType == eMessageReturnType.OK )
		{
			// 길드 기본 정보 얻어오기 이벤트 등록.
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildClsoeEvent;
			// Removing before adding keeps a single subscription if OK is confirmed more than
			// once.
			EventGenerator.instance.OnPostAfterReqGuildInfoEvent += OnUpdateGuildClsoeEvent;

			// The name sent is the input label's text with surrounding whitespace trimmed.
			string guildName = uiGuildName.label.text;
			guildName = guildName.Trim();

			// 마크는.. 마지막에 바뀜.. 세팅후 전문 셋..
			sendServerData = uiFlagIcon.GetMarkdServerData();
			if ( sendServerData == null ) return;

			GuildSystemManager.instance.SetGuildReserveData( GuildReserveType.None, guildName, string.Empty, string.Empty ); 
			// Sends the first two entries of the mark data, so the array must hold at least two
			// values.
			NetworkManager.instance.SendNoMemberBuildGuild(guildName, sendServerData[0], sendServerData[1]);
			sendServerData = null;
		}
		else
		{
			// 편집 팝업 띄워줌.
			EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.GuildMarkPopupGUI );
			GUIManager.instance.OpenWindow( WindowType.GuildMarkPopupGUI );
		}
	}

	/// <summary>
	/// Checks run in order: gold, then dungeon clear, then name, and the first failure returns
	/// false. IsMessageBox decides whether failures raise alerts, and the name check runs only when
	/// IsIgonreText is true. Example: a cost of 1000 with 800 gold formats the message with 1000
	/// and 800 and offers the gold shop.
	/// </summary>
	bool BuildCondition( bool IsMessageBox, bool IsIgonreText  )
	{
		// 가격체크.
		int costGold = GuildSystemManager.instance.guildBuildData.requireGold;
		int haveGold = LordUserManager.instance.lordUser.gold;
		if ( haveGold < costGold )
		{
			if ( IsMessageBox )
			{
				string msg = string.Format( StringTableManager.GetGuildText( GuildText.GUildBuildNotEnughGoldMessage ), costGold, haveGold );
				// 상점 가기 팝업.
				AlarmManager.instance.AlarmClientMessageSelectType( msg, OnMessageBoxGoGoldShop );
			}

			return false;
		}
		
		// 던전 스테이지 제한 체크.
		int dungeonID = GuildSystemManager.instance.guildBuildData.requireDgId;
		if ( !DungeonManager.instance.isClearDungeon( dungeonID ) )
		{
			if ( IsMessageBox )
			{
				// 스테이지를 선행하여 주시기 바랍니다.
				AlarmManager.instance.AlarmClientMessage( StringTableManager.GetGuildText( GuildText.GuildBuildNotEnoughStatge ) );
			}
			return false;
		}

		// 공백값인경우 여기서 처리 중단.(메세지를 날리면 난리남..)
		if ( IsIgonreText && !GuildSystemManager.instance.IsCheckName(uiGuildName.value) ) return false;

		return true;
	}

	// 골드 상점 가기.
	void OnMessageBoxGoGoldShop( MessageBoxResult result )
	{
		// Only an OK answer opens the gold tab and requests the shop list.
		if ( result.resultType != eMessageReturnType.OK ) return;
		
		SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
		ShopManager.instance.SetOpenUITab( ShopUITabMenu.Gold, -1 );
		NetworkManager.instance.SendShopDataList();
	}

	void OnSubmit()
	{
		// 체크해 볼 수 있도록 이펙트 처리.
		if ( GuildSystemManager.instance.IsCheckName(uiGuildName.value) )
		{
			// 사용 가능한 이름.
			uiTextCheckBoxGo.SetActive(true);
			uiTextMsgMarkGo.SetActive(false);
		}
		else 
		{
			// 사용 불가능한 이름.
			uiTextMsgMarkGo.SetActive(true);
			uiTextCheckBoxGo.SetActive(false);
		}
	}

	// 길드 창 내리고, 길드 생성 완료.
	void OnUpdateGuildClsoeEvent()
	{
		// The handler unsubscribes itself, so the lobby opens once per successful creation.
		EventGenerator.instance.UpdateGuildDirectingEvent();

		// 이벤트 삭제.
		EventGenerator.instance.OnPostAfterReqGuildInfoEvent -= OnUpdateGuildClsoeEvent;
		EventGenerator.instance.UpdateGuildOpenLobby(GuildUserType.Master);
	}

	// 마크 데이터 갱신.
	void OnUpdateGuildMark( string[] data )
	{
		// The mark is stored in the manager as well as on the icon, so the next OnEnable redraws
		// the same mark.
		GuildSystemManager.instance.SetGuildImaginalMarkdata( data );
		uiFlagIcon.UpdateGuildMark( data );
	}
}
