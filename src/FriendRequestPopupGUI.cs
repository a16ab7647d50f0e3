/*
 * Shows a popup about another lord: level, nickname, a portrait built from the given creature, and
 * a GM badge. It offers Visit, Add friend and chat block buttons. UpdateDisplay stores the lord's
 * data, sets each button's On or Off state, and opens the window. The click handlers then read
 * those states: Visit and Add friend act only when their button is On and the lord is not a GM.
 * While enabled, the popup listens for friend events and closes itself when one reports Removed.
 * It also closes through its close button or the input back action pushed in OpenWindow.
 */
using UnityEngine;

public class FriendRequestPopupGUI : WindowGUI
{
	[SerializeField] private UILabel uiLordLevel		= null;
	[SerializeField] private UILabel uiLordNickName		= null;
	[SerializeField] private SpriteOnOff uiVisitButton		= null;
	[SerializeField] private SpriteOnOff uiAddFriendButton	= null;
	[SerializeField] private UIButton uiCloseButton		= null;
	[SerializeField] private GameObject uiIconParent	= null;
	[SerializeField] private UILabel uiPopupTitle		= null;
	[SerializeField] private GameObject uiGM			= null;
	[SerializeField] private SpriteOnOff uiChatBlockButton	= null;


	/// <summary>
	/// Created on the first UpdateFriendInfo and reused on later calls. It is handed to
	/// UtilFunc.Destroy in OnDestroy.
	/// </summary>
	private PortraitIconAsPlayer friendHeroIcon = null;
	private bool isGM = false;
	
	private InventoryCreatureData friendHero	= null;
	

	/// <summary>
	/// Holds -1, an empty nickname and level -1 until UpdateDisplay stores the lord's values.
	/// </summary>
	private long friendId = -1;
	private string _friendNick = string.Empty;
	private int _friendLevel = -1;

	/// <summary>
	/// Read-only view of the nickname and level from the last UpdateDisplay.
	/// </summary>
	public string	friendNick		{ get { return _friendNick; } }
	public int		friendLevel 	{ get { return _friendLevel; } }
	
	protected override void Awake()
	{
		// Handlers are wired in Awake, so each button is hooked once per instance and unhooked in
		// OnDestroy.
		UIEventListener.Get(uiVisitButton.gameObject).onClick		+= OnVisitButtonPressed;
		UIEventListener.Get(uiAddFriendButton.gameObject).onClick	+= OnAddFriendButtonPressed;
		UIEventListener.Get(uiCloseButton.gameObject).onClick		+= OnCloseButtonPressed;
		UIEventListener.Get(uiChatBlockButton.gameObject).onClick	+= OnChattingBlockButtonPressed;


		uiPopupTitle.text = StringTableManager.GetString(UIText.FriendRequestTitle);
		uiVisitButton.SetLabel(StringTableManager.GetString(UIText.FriendVisitButton));
		uiAddFriendButton.SetLabel(StringTableManager.GetString(UIText.FriendAddButtonTitle));
		// The chat block button's On label offers to block and its Off label offers to unblock,
		// matching the states set in UpdateDisplay.
		uiChatBlockButton.SetOnLabel(StringTableManager.GetString(UIText.ChattingBlock));
		uiChatBlockButton.SetOffLabel(StringTableManager.GetString(UIText.ChattingUnBlock));


		
	}
	
	
	protected override void OnEnable()
	{
		// Subscribed only while enabled, so friend events that arrive while the popup is hidden
		// are not seen.
		EventGenerator.instance.OnFriend		+= UpdateFriend;
	}
	
	protected override void OnDisable()
	{
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnFriend 		-= UpdateFriend;
		}
	}
	
	protected override void Start ()
	{

	}
	
	protected override void OnDestroy()
	{
		if (uiVisitButton != null)
		{
			UIEventListener.Get(uiVisitButton.gameObject).onClick		-= OnVisitButtonPressed;
		}

		if (uiAddFriendButton != null)
		{
			UIEventListener.Get(uiAddFriendButton.gameObject).onClick	-= OnAddFriendButtonPressed;
		}

		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}

		if (uiChatBlockButton != null)
		{
			UIEventListener.Get(uiChatBlockButton.gameObject).onClick	-= OnChattingBlockButtonPressed;
		}

		if (friendHeroIcon != null) 
		{
			UtilFunc.Destroy(friendHeroIcon);
		}
	}
	
	public override bool OpenWindow()
	{
		// 키입력 처리를 위해서 위치가 중요함. okBtn와 closeBtn 보다 앞에 있어야함.
		InputController.instance.PushPopup(OnCloseButtonPressed);

		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		if(InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);	
		}

		return base.CloseWindow();
	}

	

	public void UpdateDisplay(InventoryCreatureData creaturedata, long lordID, string lordNickname, int lordLevel, bool isGM)
	{
		// The fields are stored first, because the Update helpers below read them rather than
		// taking arguments.
		friendId = lordID;
		_friendNick = lordNickname;
		_friendLevel = lordLevel;
		
		friendHero = creaturedata;
		this.isGM = isGM;

		UpdateVisitButton();
		UpdateFriendAddButton();
		UpdateFriendInfo();
		// The chat block button is inverted. Off means this lord is already blocked, and On means
		// a press will send a block request.
		if(ChattingManager.instance.IsContainBlockUser(lordID))
		{
			uiChatBlockButton.state = ButtonState.Off;
		}
		else
		{
			uiChatBlockButton.state = ButtonState.On;
		}

		OpenWindow();
	}
	
	
	
	private void UpdateVisitButton() 
	{
		// Visit is enabled only for a non-GM lord when no GameStage instance exists.
		if ( isGM ) 
		{
			uiVisitButton.state = ButtonState.Off;
		}
		else 
		{
			if ( GameStage.instance == null )
			{
				uiVisitButton.state = ButtonState.On;
			}
			else
			{
				uiVisitButton.state = ButtonState.Off;
			}
		}
	}
	
	
	private void UpdateFriendAddButton()
	{
		if ( isGM )
		{
			uiAddFriendButton.state = ButtonState.Off;
		}	
		else		
		{		
			// Add friend is enabled only for a non-GM lord who is not yet in the Game friend list.
			if(FriendManager.instance.GetFriend(FriendType.Game, friendId) == null) // 친구 정보가 없다.
			{
				uiAddFriendButton.state = ButtonState.On;
			}
			else
			{
				uiAddFriendButton.state = ButtonState.Off;
			}
		}
	}
	
	
	private void UpdateFriendInfo()
	{
		uiLordLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), _friendLevel);
		
		uiLordNickName.text = friendNick;
		
		
		// The icon is built from the prefab held by the WidgetGUIPrefabs window, parented under
		// uiIconParent and centred there. Later calls only refresh it with the new creature.
		if ( friendHeroIcon == null )
		{
			// 프리팹 생성
			WidgetGUIPrefabs uiWidgetPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			// 프리팹 생성
			friendHeroIcon = Instantiate(uiWidgetPrefabs.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(friendHeroIcon.gameObject, uiIconParent.transform, uiWidgetPrefabs.playerIconPrefab.transform);
			
			friendHeroIcon.transform.localPosition = Vector3.zero;	
		}

		friendHeroIcon.UpdateDisplay(friendHero);
		
		
		
		if ( isGM )
		{
			uiGM.SetActive(true);
		}
		else
		{
			uiGM.SetActive(false);
		}
	}
	
	
	
	// NGUI 이벤트 핸들러
	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
	
	
	private void OnVisitButtonPressed(GameObject go)
	{
		// For a GM the press is ignored silently. For a disabled button a cancel sound is played
		// as feedback.
		if (isGM) return;
		if (uiVisitButton.state != ButtonState.On)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
			
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		VisitManager.instance.VisitUnknownUser(WindowType.MainLobby, VisitMode.ChattingFriend, friendId);


	}
	
	
	private void OnAddFriendButtonPressed(GameObject go)
	{
		if (isGM) return;
		// Unlike Visit, a disabled Add friend button gives no sound.
		if (uiAddFriendButton.state != ButtonState.On) return;
		
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// The request is not sent here. It waits for the player to confirm in an OK/CANCEL box,
		// and OnAskFriendMessageBoxResult sends it only on OK.
		string addFriendMessage = string.Format(StringTableManager.GetString(ClientMessage.AddFriend), friendNick);
		
		
		MessageBoxData messageBoxData = new MessageBoxData();
		messageBoxData.messageText = addFriendMessage;
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		messageBoxData.OnResultHandler += OnAskFriendMessageBoxResult;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}
	
	
	private void OnAskFriendMessageBoxResult(MessageBoxResult result)
	{
		// Cancel or any other result drops the request.
		if(result.resultType != MessageResultType.OK)
			return;
		
		FriendManager.instance.RequestAddFriend(friendId, friendNick);
	}
	
	
	// 친구에서 자신을 추가/삭제/수락/거절/차단적용/해지 시 호출됩니다. 친구 창 갱신 요
	private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		// Only removal closes the popup; all other friend event types are ignored here.
		if(friendEventType == FriendEventType.Removed)
		{
			CloseWindow();
		}
	}

	private void OnChattingBlockButtonPressed(GameObject go)
	{
		// The button state is flipped locally before the request is made. On becomes Off and sends
		// a block, and Off becomes On and sends an unblock.
		bool isBlockRequest = false;
		if(uiChatBlockButton.state == ButtonState.On)
		{
			uiChatBlockButton.state = ButtonState.Off;
			isBlockRequest = true;
		}
		else
		{
			uiChatBlockButton.state = ButtonState.On;
			isBlockRequest = false;
		}

		ChattingManager.instance.ChattingBlock(isBlockRequest, friendId, _friendNick);

	}
}
