/*
 * Drives the equipment divert window: one owned piece of equipment sits in the center slot, and
 * the two other set-piece categories of the same set group are shown left and right as possible
 * targets. DisplaySetEquipments fills the slots, picks the cost tier and resets the selection.
 * Icon clicks then pick a side, and the divert button opens a confirmation popup whose OK sends
 * the request. The server's Divert event starts a left or right animation, and OnCompleteDirection
 * shows the resulting equipment. Which side is selected is never kept in a field; it is read back
 * from the icons' isUnKnown display flag.
 */
using UnityEngine;

public class EquipmentDivertGUI : WindowGUI {
	[SerializeField] private UIButton	closeButton			= null;
	[SerializeField] private GameObject directionParent		= null;
	/// <summary>
	/// Created lazily the first time the left side is selected and only toggled after that;
	/// OnDisable destroys it.
	/// </summary>
	private GameObject					leftSelectEffect	= null;
	private GameObject 					rightSelectEffect	= null;
	[SerializeField] private Transform[] iconParent			= null;
	[SerializeField] private GameObject leftSelectParent	= null;
	[SerializeField] private GameObject	rightSelectParent	= null;
	[SerializeField] private TweenPosition leftDivertTween	= null;
	[SerializeField] private TweenPosition rightDivertTween	= null;
	[SerializeField] private UILabel	costLabel			= null;
	[SerializeField] private UIButton	costButton			= null;
	[SerializeField] private UISprite	divertCostImage		= null;
	[SerializeField] private SpriteOnOff divertButton		= null;
	[SerializeField] private UIButton	helpButton			= null;
	[SerializeField] private Transform	equipDetailParent	= null;
	[SerializeField] private GameObject divertDirectionBackground = null;
	/// <summary>
	/// Indexed by EquipIconPosition; all three entries stay null until CreateIcons runs.
	/// </summary>
	private RewardIcon[]				equipIcon			= new RewardIcon[(int)EquipIconPosition.Count];
	/// <summary>
	/// Center holds the source equipment's table and Left/Right hold the target set pieces; a side
	/// stays null when no matching set item exists.
	/// </summary>
	private EquipTable[]				displayEquipTables	= new EquipTable[(int)EquipIconPosition.Count];
	private InventoryEquipmentData		inventoryEquip		= null;
	/// <summary>
	/// Reads the icon created by CreateIcons, so it throws if used before DisplaySetEquipments has
	/// run once.
	/// </summary>
	public	Transform					leftSelectTrans
	{
		get
		{
			return equipIcon[(int)EquipIconPosition.Left].uiRewardIcon.transform;
		}
	}
	public	Transform					rightSelectTrans
	{
		get
		{
			return equipIcon[(int)EquipIconPosition.Right].uiRewardIcon.transform;
		}
	}
	public	Transform					divertOkButtonTrans
	{
		get
		{
			return divertButton.transform;
		}
	}
	/// <summary>
	/// Item charged for the divert, chosen by UpdateCostAndOwn and shown by OnClickCostButton's
	/// detail popup.
	/// </summary>
	private int				costItemID			= 0;
	private int				ownDivertItemCount		= 0;
	private int				ownDivertGradeItemCount = 0;
	private int				ownDiamondCount		= 0;
	private int				divertCost			= 0;
	/// <summary>
	/// Instance ID from the Divert event, kept until the animation ends so OnCompleteDirection can
	/// look up the result.
	/// </summary>
	private long			directionEquipInstanceID	= 0;
	/// <summary>
	/// Center, Left and Right double as array indices and Count sizes the arrays, so None sits
	/// after Count and is never used as an index.
	/// </summary>
	private enum EquipIconPosition : int
	{
		Center = 0,
		Left,
		Right,
		Count,
		None
	}
	protected override void Awake()
	{
		divertButton.SetLabel( StringTableManager.GetString( UIText.EquipDivert ) );
		// Subscribed for the object's whole lifetime, not per enable, and removed only in
		// OnDestroy.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}
	protected override void OnEnable()
	{
		LordInfoGUI lordGUI		 = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		lordGUI.OpenWindow();
		lordGUI.InitAsMenu( MenuType.EquipmentDivert );

		SoundManager.StopLoop( this.gameObject );
		// 팝업 처리
		InputController.instance.PushPopup( OnClickCloseButton, false );

		// These subscriptions are added on every enable, so OnDisable must remove each one or a
		// second opening would fire the handlers twice.
		UIEventListener.Get( closeButton.gameObject ).onClick				+= OnClickCloseButton;
		UIEventListener.Get( costButton.gameObject ).onClick				+= OnClickCostButton;
		UIEventListener.Get( divertButton.gameObject ).onClick				+= OnClickDivertButton;
		UIEventListener.Get( helpButton.gameObject ).onClick				+= OnClickHelpButton;

		EventGenerator.instance.OnEndComposeDirect += OnCompleteDirection;
	}


	protected override void OnDisable()
	{
		// The selection effects are destroyed rather than hidden, so the next selection after
		// reopening creates them again.
		if ( leftSelectEffect != null )
		{
			UtilFunc.Destroy( leftSelectEffect );
		}
		if ( rightSelectEffect != null )
		{
			UtilFunc.Destroy( rightSelectEffect );
		}
		leftDivertTween.enabled								= false;
		rightDivertTween.enabled							= false;

		LordInfoGUI lordGUI		 = GUIManager.instance.GetWindow( WindowType.LordInfo ) as LordInfoGUI;
		lordGUI.OpenWindow();
		lordGUI.InitAsMenu( MenuType.EquipmentMenu );
		GUIManager.instance.CloseWindow( WindowType.EquipmenInfoPopup );

		inventoryEquip										= null;
		ownDivertItemCount									= 0;
		ownDivertGradeItemCount								= 0;
		ownDiamondCount										= 0;
		divertCost											= 0;
		// Cleared state means DisplaySetEquipments must be called again before the window is used
		// after being re-enabled.
		directionEquipInstanceID							= -1L;
		for ( int i = 0; i < displayEquipTables.Length; ++i )
		{
			displayEquipTables[i]							= null;
		}

		divertDirectionBackground.SetActive( false );

		// The null checks let OnDisable run even when these references are already gone.
		if ( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnClickCloseButton );
		}
		if ( closeButton != null )
		{
			UIEventListener.Get( closeButton.gameObject ).onClick			-= OnClickCloseButton;
		}
		if ( costButton != null )
		{
			UIEventListener.Get( costButton.gameObject ).onClick			-= OnClickCostButton;
		}
		if ( divertButton != null )
		{
			UIEventListener.Get( divertButton.gameObject ).onClick			-= OnClickDivertButton;
		}
		if ( helpButton != null )
		{
			UIEventListener.Get( helpButton.gameObject ).onClick			-= OnClickHelpButton;
		}
		EventGenerator.instance.OnEndComposeDirect -= OnCompleteDirection;
	}

	void OnDestroy()
	{
		for ( int i = 0; i < equipIcon.Length; ++i )
		{
			equipIcon[i].OnSelectedEvent		-= OnSelectIcon;
		}

		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}

	public void DisplaySetEquipments( InventoryEquipmentData invenEquipData )
	{
		// CreateIcons returns early after the first call, so reopening reuses the same three
		// icons.
		CreateIcons();

		inventoryEquip = invenEquipData;

		EquipCategory equipCategory = (EquipCategory)invenEquipData.data.equipCategory;
		equipIcon[(int)EquipIconPosition.Center].ShowIconAsEquipment( invenEquipData.dataId, true, invenEquipData.instanceId, true, true );
		displayEquipTables[(int)EquipIconPosition.Center] = invenEquipData.data;

		int index = (int)EquipIconPosition.Left;
		// The target quality comes from the divert quality table keyed by the source quality, so
		// both side items share one quality.
		DivertQuality divertQuality = DivertQualityManager.GetDataWithValue( 0, invenEquipData.data.quality );
		// Categories 1 to 3 are walked in order with the center's own category skipped; for
		// example a center of category 2 puts category 1 in Left and category 3 in Right.
		for ( int type = 1; type < 4; ++type )
		{
			if ( (int)equipCategory == type )
			{
				continue;
			}

			displayEquipTables[index] = EquipTableManager.GetSetItem( invenEquipData.data.setgroupid, (EquipCategory)type, divertQuality.divertResultQuality );
			// The index still advances when no set item exists, so each category keeps its side;
			// that slot's table stays null and its icon is not refreshed.
			if ( displayEquipTables[index] == null )
			{
				++index;
				continue;
			}
			equipIcon[index].ShowIconAsEquipment( displayEquipTables[index].equipId, true, -1L, true, true );
			++index;
		}

		// UpdateCostAndOwn also opens the detail popup for the center item, and
		// RequestSelectEquip(None) then clears any side selection.
		UpdateCostAndOwn();

		RequestSelectEquip( EquipIconPosition.None );
	}
	
	private void CreateIcons()
	{
		// Icons are created once; the Center slot being non-null marks that all three exist.
		if ( equipIcon[(int)EquipIconPosition.Center] != null )
		{
			return;
		}

		WidgetGUIPrefabs widgetGUI = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;

		RewardIcon rewardIconPrefab = widgetGUI.rewardIconPrefab;
		Transform rewardIconTF = rewardIconPrefab.transform;
		for ( int i = 0; i < (int)EquipIconPosition.Count; ++i )
		{
			equipIcon[i] = Instantiate( rewardIconPrefab ) as RewardIcon;
			// iconParent must have at least Count entries, one parent per slot in enum order.
			UtilFunc.SetTransform( equipIcon[i].gameObject, iconParent[i], rewardIconTF );
			equipIcon[i].transform.localPosition = Vector3.zero;
			equipIcon[i].gameObject.SetActive( true );
			equipIcon[i].OnSelectedEvent	+= OnSelectIcon;
		}
	}

	/// <summary>
	/// Tries three payment tiers in order and stops at the first one the player owns: the
	/// grade-specific divert item costs 1, then the fixed item 1179648 costs 1, and otherwise item
	/// 1048577 is charged at the grade's amount from DivertCostManager.
	/// </summary>
	private void UpdateCostAndOwn()
	{
		int ownCount = 0;

		// ownDivertGradeItemCount decides the tier both here and in RequestDivert, so the two must
		// stay in agreement.
		costItemID = ItemManager.instance.GetDivertItemID( inventoryEquip.data.equipGrade );
		ownDivertGradeItemCount = InventoryItemManager.instance.GetItemCount( costItemID );
		if ( ownDivertGradeItemCount > 0 )
		{
			ownCount = ownDivertGradeItemCount;
			divertCost = 1;
			divertCostImage.spriteName = SpriteManager.GetDivertItemImageName( inventoryEquip.data.equipGrade );
		}
		else
		{
			costItemID = 1179648;
			ownDivertItemCount = InventoryItemManager.instance.GetItemCount( costItemID );
			if ( ownDivertItemCount > 0 )
			{
				ownCount = ownDivertItemCount;
				divertCost = 1;
				divertCostImage.spriteName = SpriteManager.GetPerpectDivertItemImageName();
			}
			else
			{
				costItemID = 1048577;
				ownDiamondCount = InventoryItemManager.instance.GetItemCount( costItemID );
				ownCount = ownDiamondCount;
				DivertCost cost = DivertCostManager.GetDataWithValue( 0, inventoryEquip.data.equipGrade );
				divertCost = cost.divertCost;
				divertCostImage.spriteName = SpriteManager.GetDiamondItemImageName();
			}
		}

		// Only the last tier can fall short, since the first two are picked only when at least one
		// is owned; for example with a cost of 30 and 12 owned the label reads 30 in red through
		// the NGUI color tag.
		if ( ownCount < divertCost )
		{
			costLabel.text = string.Format( "[FF0000]{0}", divertCost );
		}
		else
		{
			costLabel.text = divertCost.ToString();
		}
		// Passing the center instance ID goes down OnSelectIcon's first branch, so the center
		// item's details are shown beside the window.
		OnSelectIcon( RewardType.Equipment, inventoryEquip.dataId, inventoryEquip.instanceId );
	}

	/// <summary>
	/// Writes the selection into the icons: the chosen side is marked known (isUnKnown false) and
	/// the other unknown, which GetSelectedEquip later reads back, so these flags must stay in step
	/// with the button state.
	/// </summary>
	private void RequestSelectEquip( EquipIconPosition equipIconPosition )
	{
		switch ( equipIconPosition )
		{
		case EquipIconPosition.Left:
			{
				divertButton.state													= ButtonState.On;
				leftSelectParent.SetActive( true );
				rightSelectParent.SetActive( false );
				if ( leftSelectEffect == null )
				{
					// The effect is placed under directionParent and reused by later selections
					// instead of being played again.
					leftSelectEffect												= EffectManager.PlayUIEffect( EffectId.EquipDivertLeft2, directionParent, true, true );
				}
				else
				{
					leftSelectEffect.SetActive( true );
				}
				if ( rightSelectEffect != null )
				{
					rightSelectEffect.SetActive( false );
				}

				PortraitIconAsEquip icon											= equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( false );
				icon.UpdateDisplayAtArrowEffect( false, string.Empty );

				icon																= equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( true );
				icon.UpdateDisplayAtArrowEffect( true, string.Empty );

				// The loop sound is tied to this object and stopped on None, on the Divert event
				// and on enable.
				SoundManager.PlayLoop( UISoundType.EquipDivertSelect, this.gameObject );
				SoundManager.PlaySFX( UISoundType.EquipLock, GUIManager.instance.gameObject );
			}
			break;
		case EquipIconPosition.Right:
			{
				divertButton.state													= ButtonState.On;
				leftSelectParent.SetActive( false );
				rightSelectParent.SetActive( true );
				if ( rightSelectEffect == null )
				{
					rightSelectEffect												= EffectManager.PlayUIEffect( EffectId.EquipDivertRight2, directionParent, true, true );
				}
				else
				{
					rightSelectEffect.SetActive( true );
				}
				if ( leftSelectEffect != null )
				{
					leftSelectEffect.SetActive( false );
				}

				PortraitIconAsEquip icon											= equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( true );
				icon.UpdateDisplayAtArrowEffect( true, string.Empty );

				icon																= equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( false );
				icon.UpdateDisplayAtArrowEffect( false, string.Empty );

				SoundManager.PlayLoop( UISoundType.EquipDivertSelect, this.gameObject );
				SoundManager.PlaySFX( UISoundType.EquipLock, GUIManager.instance.gameObject );
			}
			break;
		case EquipIconPosition.None:
			{
				// With no selection the divert button goes Off, and OnClickDivertButton then only
				// shows a message.
				divertButton.state													= ButtonState.Off;
				leftSelectParent.SetActive( false );
				rightSelectParent.SetActive( false );

				PortraitIconAsEquip icon											= equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( true );
				icon.UpdateDisplayAtArrowEffect( true, string.Empty );

				icon																= equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
				icon.UpdateDisplayAtUnKnown( true );
				icon.UpdateDisplayAtArrowEffect( true, string.Empty );
				HideSelectEffect();
				SoundManager.StopLoop( this.gameObject );
			}
			break;
		}
	}

	//---------------------------------------------------------------------------------------
	// 선택된 장비 아이콘을 알려줍니다.
	private EquipIconPosition GetSelectedEquip()
	{
		// Returns the first non-center icon that is not marked unknown; RequestSelectEquip marks
		// at most one side known, so the order only matters if both were changed elsewhere.
		for ( int i = 0; i < equipIcon.Length; ++i )
		{
			if ( i == (int)EquipIconPosition.Center )
			{
				continue;
			}
			PortraitIconAsEquip icon = equipIcon[i].uiRewardIcon as PortraitIconAsEquip;
			if ( icon.isUnKnown == false )
			{
				return (EquipIconPosition)i;
			}
		}
		return EquipIconPosition.None;
	}

	//---------------------------------------------------------------------------------------
	private bool RequestDivert( bool isSendPacket )
	{
		// "-1" is what is sent when paying by the third tier, since that branch never sets it.
		string selectedItem = "-1";
		int itemId = -1;
		if ( ownDivertGradeItemCount > 0 )
		{
			itemId = ItemManager.instance.GetDivertItemID( inventoryEquip.data.equipGrade );
			if ( isSendPacket == true )
			{
				if ( InventoryItemManager.instance.GetItemCount( itemId ) <= 0 )
				{
					AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertNotEnoughCost );
					return false;
				}
			}
			// The item ID is sent as an uppercase hexadecimal string; an ID of 255 would be sent
			// as "FF".
			selectedItem = itemId.ToString( "X" );
		}
		else if ( ownDivertItemCount > 0 )
		{
			itemId = 1179648;
			if ( isSendPacket == true )
			{
				if ( InventoryItemManager.instance.GetItemCount( itemId ) <= 0 )
				{
					AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertNotEnoughCost );
					return false;
				}
			}
			selectedItem = itemId.ToString( "X" );
		}
		else
		{
			itemId = 1048577;
			if ( isSendPacket == true )
			{
				// Only this tier compares against divertCost, because the first two tiers always
				// cost exactly 1.
				if ( divertCost > InventoryItemManager.instance.GetItemCount( itemId ) )
				{
					AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertNotEnoughCost );
					return false;
				}
			}
		}

		int destEquipDataId			= -1;
		int selectEquipIndex		= -1;
		EquipIconPosition selected	= GetSelectedEquip();
		if ( selected == EquipIconPosition.Left )
		{
			selectEquipIndex		= (int)EquipIconPosition.Left;
			destEquipDataId			= displayEquipTables[selectEquipIndex].equipId;
		}
		else if ( selected == EquipIconPosition.Right )
		{
			selectEquipIndex		= (int)EquipIconPosition.Right;
			destEquipDataId			= displayEquipTables[selectEquipIndex].equipId;
		}
		else
		{
			// 세트장비 선택 안함
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertSelectDestEquip );
			return false;
		}

		// A creatureInstanceID that Global.IsValidValue accepts refuses the divert with the
		// EquipDivertCannotWearingEquip message.
		if ( Global.IsValidValue( inventoryEquip.creatureInstanceID ) )
		{
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertCannotWearingEquip );
			return false;
		}

		if ( isSendPacket == true )
		{
			NetworkManager.instance.SendEquipmentDivert( inventoryEquip.instanceId, destEquipDataId, selectedItem );
		}
		else
		{
			// Effects are hidden while the confirmation popup is open; OnResultHanlder restores
			// them from the current selection.
			HideSelectEffect();
			SoundManager.PlayTouchSound( UITouchSoundType.Popup );
			EquipmentComposeCheckPopupGUI window = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmentDivertCheck ) as EquipmentComposeCheckPopupGUI;
			window.SetDivertInfo( inventoryEquip, itemId, divertCost, displayEquipTables[selectEquipIndex].equipId, EquipComposeCheckLogicType.Divert );
			// The handler is attached to the popup window returned here, and it runs the send path
			// when the player confirms.
			window.OnResultHanlder			+= OnResultHanlder;
		}
		return true;
	}

	private void HideSelectEffect()
	{
		if ( rightSelectEffect != null )
		{
			rightSelectEffect.SetActive( false );
		}
		if ( leftSelectEffect != null )
		{
			leftSelectEffect.SetActive( false );
		}
	}

	//---------------------------------------------------------------------------------------
	// 장비 선택했을 때
	private void OnSelectIcon( RewardType type, int dataID, long instanceID )
	{
		// Side icons are created with instance ID -1, so only the center icon, or
		// UpdateCostAndOwn, matches this branch.
		if ( inventoryEquip.instanceId == instanceID )
		{
			EquipmentInfoPopupGUI equipInfoGUI = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmenInfoPopup ) as EquipmentInfoPopupGUI;
			if ( equipInfoGUI == null )
			{
				return;
			}

			// The popup is embedded beside this window: placed at equipDetailParent, with its back
			// button, background and close button removed.
			equipInfoGUI.transform.localPosition	= equipDetailParent.transform.localPosition;
			equipInfoGUI.UpdateDisplay( inventoryEquip, false, true );
			equipInfoGUI.UnregisterBackButton();
			equipInfoGUI.HideBackground( true );
			equipInfoGUI.HideCloseButton( true );
		}
		else
		{
			int selectedEquipIndex = -1;
			for ( int i = 0; i < displayEquipTables.Length; ++i )
			{
				// A slot left empty in DisplaySetEquipments holds no table and is skipped
				// here.
				if ( displayEquipTables[i] != null && displayEquipTables[i].equipId == dataID )
				{
					EquipmentInfoPopupGUI equipInfoGUI = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmenInfoPopup ) as EquipmentInfoPopupGUI;
					if ( equipInfoGUI == null )
					{
						return;
					}
					selectedEquipIndex					= i;
					equipInfoGUI.transform.localPosition	= equipDetailParent.transform.localPosition;
					equipInfoGUI.UpdateDisplay( displayEquipTables[i], true );
					equipInfoGUI.UnregisterBackButton();
					equipInfoGUI.HideBackground( true );
					equipInfoGUI.HideCloseButton( true );
					break;
				}
			}

			// A click that matches neither side, such as an empty slot, clears the selection.
			if ( selectedEquipIndex == (int)EquipIconPosition.Left )
			{
				RequestSelectEquip( EquipIconPosition.Left );
			}
			else if ( selectedEquipIndex == (int)EquipIconPosition.Right )
			{
				RequestSelectEquip( EquipIconPosition.Right );
			}
			else
			{
				RequestSelectEquip( EquipIconPosition.None );
			}
		}
	}
//-----------------------------------------------------------------------------------------------------
	private void OnClickCloseButton( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
		GUIManager.instance.CloseWindow( WindowType.EquipmentDivert );
	}
	private void OnClickCostButton( GameObject go )
	{
		ItemDetailPopup itemDetail	= GUIManager.instance.OpenAndReturnWindow( WindowType.ItemDetailPopup ) as ItemDetailPopup;
		itemDetail.UpdateDisplay( costItemID );
	}
	/// <summary>
	/// The Off state is set by RequestSelectEquip(None), so an unselected divert is refused here
	/// before RequestDivert runs.
	/// </summary>
	private void OnClickDivertButton( GameObject go )
	{
		if ( divertButton.state != ButtonState.On )
		{
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertSelectDestEquip );
			return;
		}

		if ( RequestDivert( false ) == false )
		{
			SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
		}
	}
	/// <summary>
	/// The selection effect is restored whether or not the player confirmed, and only then is the
	/// request sent.
	/// </summary>
	private void OnResultHanlder( bool isOK )
	{
		EquipIconPosition selected = GetSelectedEquip();
		RequestSelectEquip( selected );

		if ( isOK == true )
		{
			RequestDivert( true );
		}
	}
	// '도움말' 팝업 trigger
	private void OnClickHelpButton( GameObject go )
	{
		HideSelectEffect();

		string tipString = StringTableManager.GetString( TipMessage.EquipmentDivert );
		AlarmManager.instance.AlarmTipMessage( tipString );		
		
		// OnHelpCloseHanlder restores the selection effect that was hidden above once the tip box
		// reports its result.
		MessageBoxGUITip tipMsgBox = GUIManager.instance.GetWindow( WindowType.MessageBoxGUITip ) as MessageBoxGUITip;
		tipMsgBox.OnResultHanlder		+= OnHelpCloseHanlder;
	}
	private void OnHelpCloseHanlder()
	{
		EquipIconPosition selected = GetSelectedEquip();
		RequestSelectEquip( selected );
	}

	//---------------------------------------------------------------------------------------
	// Client정보 갱신 event
	void OnEquipInventory( EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID )
	{
		// 선택된 이펙트 끔
		if ( invenEvent == EquipInventoryEventType.OpenMessageBox )
		{
			// Message boxes hide the selection effects while open; the matching CloseMessageBox
			// event turns them back on from the current selection.
			HideSelectEffect();
			return;
		}
		// 선택된 이펙트 켬
		if ( invenEvent == EquipInventoryEventType.CloseMessageBox )
		{
			EquipIconPosition selected = GetSelectedEquip();
			RequestSelectEquip( selected );
			return;
		}

		if ( invenEvent != EquipInventoryEventType.Divert )
		{
			return;
		}

		HideSelectEffect();
		SoundManager.StopLoop( this.gameObject );

		// The InputBreaker window stays open for the whole animation and is closed by
		// OnCompleteDirection.
		GUIManager.instance.OpenWindow( WindowType.InputBreaker );
		// Any selection other than Left plays the right-side animation.
		EquipIconPosition divertSelected = GetSelectedEquip();
		if ( divertSelected == EquipIconPosition.Left )
		{
			GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertLeft, directionParent );
			leftDivertTween.ResetToBeginning();
			leftDivertTween.enabled = true;
		}
		else
		{
			GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertRight, directionParent );
			rightDivertTween.ResetToBeginning();
			rightDivertTween.enabled = true;
		}
		directionEquipInstanceID = instanceID;
		divertDirectionBackground.SetActive( true );
		SoundManager.PlaySFX( UISoundType.EquipDivert, this.gameObject );
	}

	/// <summary>
	/// Other compose animations also end through this event, so only the two divert types are
	/// handled here.
	/// </summary>
	void OnCompleteDirection( ComposeTypes type )
	{
		if ( type != ComposeTypes.EquipDivertLeft && type != ComposeTypes.EquipDivertRight )
		{
			return;
		}

		int equipDataId = -1;
		EquipIconPosition selected = GetSelectedEquip();
		if ( selected == EquipIconPosition.Left )
		{
			equipDataId = displayEquipTables[(int)EquipIconPosition.Left].equipId;
		}
		else if ( selected == EquipIconPosition.Right )
		{
			equipDataId = displayEquipTables[(int)EquipIconPosition.Right].equipId;
		}

		// The result is looked up by the instance ID saved in OnEquipInventory, not by the
		// selected table.
		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem( directionEquipInstanceID );
		// Broadcasts the finished divert before the result popup opens, so other listeners see
		// CompleteDivertDetail first.
		EventGenerator.instance.UpdateEquipInventory( EquipInventoryEventType.CompleteDivertDetail, directionEquipInstanceID, true, -1L );
		EquipmentInfoPopupGUI equipInfoGUI = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmenInfoPopup ) as EquipmentInfoPopupGUI;
		equipInfoGUI.UpdateDisplay( equipData, false, true );
		// Marks the popup as showing a divert result before the result animation is played on it.
		equipInfoGUI.isDivertDirection			= true;
		GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertResult, equipInfoGUI.gameObject );
		GUIManager.instance.CloseWindow( WindowType.InputBreaker );
	}
}
