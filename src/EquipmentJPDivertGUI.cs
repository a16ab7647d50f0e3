/*
 * Drives a window that turns a set equipment item into another category of the same set group,
 * using a second item as ingredient. DisplaySetEquipments loads the source into the Center slot
 * and fills the Left and Right result slots. The inventory side then calls SetIngredient or
 * UnSetIngredient, which recompute the cost label, the inventory marks, the result quality and
 * canDivert. The chosen result is kept in the icons' unknown flags, which GetSelectedEquip reads
 * back. Pressing divert opens a confirm popup whose OK sends the request; the Divert inventory
 * event plays the Left or Right direction, and OnCompleteDirection shows the result item.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentJPDivertGUI : WindowGUI
{
	[SerializeField]		private UIButton			closeButton;
	[SerializeField]		private GameObject			directionParent;
	/// <summary>
	/// One parent per icon slot, indexed like EquipIconPosition; CreateIcons reads four entries.
	/// </summary>
	[SerializeField]		private Transform[]			iconParent;
	[SerializeField]		private GameObject			leftSelectParent;
	[SerializeField]		private GameObject			rightSelectParent;
	[SerializeField]		private GameObject			ingredientSelectParent;
	/// <summary>
	/// Played when the Divert event fires for the matching side; it is reset to the start each time
	/// and disabled again in OnDisable.
	/// </summary>
	[SerializeField]		private TweenPosition		leftDivertTween;
	[SerializeField]		private TweenPosition		rightDivertTween;
	[SerializeField]		private UILabel				costLabel;
	[SerializeField]		private UISprite			divertCostImage;
	/// <summary>
	/// Its state gates OnClickDivertButton: RequestSelectEquip turns it On only for a Left or Right
	/// selection.
	/// </summary>
	[SerializeField]		private SpriteOnOff			divertButton;
	[SerializeField]		private UIButton			helpButton;
	[SerializeField]		private Transform			equipDetailParent;
	/// <summary>
	/// Shown while a divert direction plays and hidden again only in OnDisable.
	/// </summary>
	[SerializeField]		private GameObject			divertDirectionBackground;

	/// <summary>
	/// Created lazily by RequestSelectEquip the first time a side is selected, then only toggled;
	/// destroyed in OnDisable.
	/// </summary>
	private GameObject		leftSelectEffect;
	private GameObject		rightSelectEffect;
	[SerializeField]		private GameObject			ingredientArrow;

	/// <summary>
	/// Indexed by EquipIconPosition: Center holds the source item, Left and Right the two possible
	/// results, and Ingredient the material. CreateIcons fills it once.
	/// </summary>
	private RewardIcon[]	equipIcon = new RewardIcon[4];

	InventoryEquipmentData	inventoryEquip;
	/// <summary>
	/// Null means no ingredient is set; canDivert, the cost count and the result quality all depend
	/// on that.
	/// </summary>
	InventoryEquipmentData	ingredientEquip = new InventoryEquipmentData();
	/// <summary>
	/// Equip table shown in each slot, so that a clicked icon's data id can be mapped back to its
	/// slot and a selection to the result id to send.
	/// </summary>
	EquipTable[]			displayEquipTables	= new EquipTable[(int)EquipIconPosition.Count];

	/// <summary>
	/// Set to Ingredient when the ingredient icon is clicked.
	/// </summary>
	EquipIconPosition		selectedIngredient = EquipIconPosition.None;
	List<long>				selectedEquipments = new List<long>();
	/// <summary>
	/// Instance id reported by the Divert inventory event, which OnCompleteDirection uses to look
	/// up the result item. -1 means none and is restored in OnDisable.
	/// </summary>
	long		directionEquipInstanceID = -1;

	/// <summary>
	/// The first four values index equipIcon, iconParent and displayEquipTables, and Count (4)
	/// sizes them. None (5) lies past the arrays and means no selection.
	/// </summary>
	enum EquipIconPosition
	{
		Center,
		Left,
		Right,
		Ingredient,
		Count,
		None,
	}

	/// <summary>
	/// True only while an ingredient is set; until then OnSelectIcon ignores clicks on result
	/// icons.
	/// </summary>
	bool canDivert = false;
	/// <summary>
	/// Fetched per source item in DisplaySetEquipments. divertCost is the item count the cost label
	/// asks for, and divertCostItem gives the category silhouette shown in an empty ingredient
	/// slot.
	/// </summary>
	JPDivertCost costInfo = null;

	// =============================================================
	#region Window

	protected override void Awake()
	{
		divertButton.SetLabel( StringTableManager.GetString( UIText.EquipDivert ) );
		// Subscribed for the window's whole lifetime, not per enable, so it is removed in
		// OnDestroy rather than OnDisable and still fires while the window is hidden.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	protected override void	OnEnable()
	{
		LordInfoGUI parent = GUIManager.instance.GetWindow (WindowType.LordInfo) as LordInfoGUI;
		parent.OpenWindow ();
		// Switches the lord info bar to this menu; OnDisable switches it back to the equipment
		// menu.
		parent.InitAsMenu (MenuType.EquipmentDivert);

		// The inventory list that feeds SetIngredient and UnSetIngredient opens and closes
		// together with this window.
		GUIManager.instance.OpenWindow (WindowType.EquipmentJPDivertInven);

		SoundManager.StopLoop(gameObject);

		// Registers the close handler for back input; OnDisable removes it again.
		InputController.instance.PushPopup( OnClickCloseButton, false );

		UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
		UIEventListener.Get(divertButton.gameObject).onClick += OnClickDivertButton;
		UIEventListener.Get(helpButton.gameObject).onClick += OnClickHelpButton;

		// Each handler added in this method has a matching removal in OnDisable, so repeated
		// enables do not stack calls.
		EventGenerator.instance.OnEndComposeDirect += OnCompleteDirection;

		canDivert = false;
		// Shown in red until DisplaySetEquipments writes the real cost from costInfo.
		costLabel.text = "[FF0000]1 / " + 3.ToString();
	}

	protected override void OnDisable()
	{
		if( leftSelectEffect != null )
		{
			UtilFunc.Destroy(leftSelectEffect);
		}

		if( rightSelectEffect != null )
		{
			UtilFunc.Destroy(rightSelectEffect);
		}

		// Stops a result tween that may still be running from the last divert direction.
		leftDivertTween.enabled = false;
		rightDivertTween.enabled = false;

		LordInfoGUI parent = GUIManager.instance.GetWindow (WindowType.LordInfo) as LordInfoGUI;
		parent.OpenWindow ();
		parent.InitAsMenu (MenuType.EquipmentMenu);

		GUIManager.instance.CloseWindow (WindowType.EquipmentJPDivertInven);

		// Clears the source. Several members dereference inventoryEquip, so DisplaySetEquipments
		// must run again after the next enable.
		inventoryEquip = null;
		directionEquipInstanceID = -1;

		for( int i = 0; i < displayEquipTables.Length; ++i )
		{
			displayEquipTables[i] = null;
		}

		divertDirectionBackground.SetActive(false);

		if( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnClickCloseButton );
		}

		if( closeButton != null )
		{
			UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
		}

		if ( divertButton != null )
		{
			UIEventListener.Get( divertButton.gameObject ).onClick -= OnClickDivertButton;
		}

		if (helpButton != null)
		{
			UIEventListener.Get (helpButton.gameObject).onClick -= OnClickHelpButton;
		}

		EventGenerator.instance.OnEndComposeDirect -= OnCompleteDirection;

		EquipmentMenuGUI equipmentMenu = GUIManager.instance.GetWindow( WindowType.EquipmentMenu ) as EquipmentMenuGUI;
		// Returns the equipment menu to its Set view.
		equipmentMenu.OnCloseJPDivert(EquipmentMenuType.Set);

		ingredientEquip = null;
		// The ingredient icon's portrait handler exists only while an ingredient is shown, so it
		// is removed here.
		if (equipIcon [(int)EquipIconPosition.Ingredient] != null )
		{
			PortraitIconAsEquip select = equipIcon [(int)EquipIconPosition.Ingredient].uiRewardIcon as PortraitIconAsEquip;
			select.OnSelectPortraitEvent -= OnSelectIngredientIcon;
		}
	}

	void OnDestroy()
	{
		// Removing a handler that was never added, as on the Ingredient icon, does nothing in C#.
		for ( int i = 0; i < equipIcon.Length; ++i )
		{
			if ( equipIcon[i] != null )
			{
				equipIcon[i].OnSelectedEvent -= OnSelectIcon;
			}
		}
		EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}
	#endregion

	// =============================================================
	#region Event

	public void DisplaySetEquipments( InventoryEquipmentData invenEquipData )
	{
		// Entry point for a new source item. Icons are created on first use, the ingredient is
		// cleared, and the result slots are rebuilt from the source quality alone.
		CreateIcons();

		inventoryEquip = invenEquipData;

		// costInfo must be non-null, because the cost label at the end of this method dereferences
		// it.
		costInfo = JPDivertCostManager.instance.getCostInfo( invenEquipData );

		ingredientEquip = null;
		ingredientArrow.SetActive(true);
		ingredientSelectParent.SetActive(false);

        EquipCategory category = (EquipCategory)invenEquipData.data.equipCategory;
		equipIcon[(int)EquipIconPosition.Center].ShowIconAsEquipment( invenEquipData.dataId, true, invenEquipData.instanceId, true, true );
		displayEquipTables[(int)EquipIconPosition.Center] = invenEquipData.data;

		// With no ingredient, the Ingredient slot shows the source item's data with instance -1
		// under a weapon silhouette, and its table is the source table.
		equipIcon[(int)EquipIconPosition.Ingredient].ShowIconAsEquipment( invenEquipData.dataId, true, -1, true, true );
		displayEquipTables[(int)EquipIconPosition.Ingredient] = invenEquipData.data;

		PortraitIconAsEquip selectEquipIcon = equipIcon [(int)EquipIconPosition.Ingredient].uiRewardIcon as PortraitIconAsEquip;
        selectEquipIcon.UpdateDisplayAtSilhouettet(EquipCategory.Weapon);

		// Runs after ingredientEquip is cleared, so the result quality comes from the source item
		// only.
		ResetResultIcon();
		RequestSelectEquip(EquipIconPosition.None);

		// The cost image shows the source item's own icon.
		divertCostImage.atlas = AtlasManager.GetAtlasAsEquipIcon( invenEquipData.data.itemImage );
		divertCostImage.spriteName = invenEquipData.data.itemImage;

		// With divertCost 2 this reads a red 1 / 2, since only the source is counted until an
		// ingredient is set.
		costLabel.text = "[FF0000]1 / " + costInfo.divertCost.ToString();
	}

	private void CreateIcons()
	{
		if ( equipIcon[(int)EquipIconPosition.Center] != null )			// 모든 아이콘이 다 만들어져 있을것. 하나만 조사
		{
			return;
		}

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow( WindowType.WidgetGUIPrefabs ) as WidgetGUIPrefabs;
		RewardIcon iconPrefab = widgetPrefab.rewardIconPrefab;
		Transform iconTransform = iconPrefab.transform;
		// Loops over Center, Left, Right and Ingredient in enum order, so iconParent needs at
		// least four entries.
		for ( int i = 0; i < 4; ++i )
		{
			equipIcon[i] = GameObject.Instantiate(iconPrefab) as RewardIcon;
			UtilFunc.SetTransform( equipIcon[i].gameObject, iconParent[i], iconTransform );
			equipIcon[i].transform.localPosition = Vector3.zero;
			equipIcon[i].gameObject.SetActive(true);
			// 이벤트 호출이되는 경우 UI 의 되살아나는 경우가 발생함. 
			if( i != 3 )
			{
				// Ingredient (index 3) is skipped here; its clicks go through
				// OnSelectPortraitEvent, which UpdateIngredientIcon wires up.
				equipIcon[i].OnSelectedEvent += OnSelectIcon;
			}
		}
	}

	/// <summary>
	/// Applies a selection to the view. The chosen side's icon is marked known and the other
	/// unknown, and GetSelectedEquip later reads these flags back as the current selection.
	/// </summary>
	private void RequestSelectEquip( EquipIconPosition equipIconPosition )
	{
		switch (equipIconPosition)
		{
		case EquipIconPosition.Left:
		{
			// Turning the button On is what lets OnClickDivertButton go on.
			divertButton.state = ButtonState.On;

			leftSelectParent.SetActive(true);
			rightSelectParent.SetActive(false);

			// The effect is built once and afterwards only toggled; its reference is kept until
			// OnDisable.
			if( leftSelectEffect == null )
			{
				leftSelectEffect = EffectManager.PlayUIEffect( EffectId.EquipDivertLeft2, directionParent, true, true );
			}
			else
			{
				leftSelectEffect.SetActive(true);
			}

			if( rightSelectEffect != null )
			{
				rightSelectEffect.SetActive(false);
			}

			PortraitIconAsEquip select = equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(false);
			select.UpdateDisplayAtArrowEffect(false, string.Empty);

			select = equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(true);
			select.UpdateDisplayAtArrowEffect(true, string.Empty);

			// The loop sound is tied to this object and is stopped by the None case, by OnEnable
			// and by the Divert event.
			SoundManager.PlayLoop( UISoundType.EquipDivertSelect, gameObject );
			SoundManager.PlaySFX( UISoundType.EquipLock, GUIManager.instance.gameObject );
		}
			break;
		case EquipIconPosition.Right:
		{
			divertButton.state = ButtonState.On;

			leftSelectParent.SetActive(false);
			rightSelectParent.SetActive(true);

			if( rightSelectEffect == null )
			{
				rightSelectEffect = EffectManager.PlayUIEffect( EffectId.EquipDivertRight2, directionParent, true, true );
			}
			else
			{
				rightSelectEffect.SetActive(true);
			}

			if( leftSelectEffect != null )
			{
				leftSelectEffect.SetActive(false);
			}

			PortraitIconAsEquip select = equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(true);
			select.UpdateDisplayAtArrowEffect(true, string.Empty);

			select = equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(false);
			select.UpdateDisplayAtArrowEffect(false, string.Empty);

			SoundManager.PlayLoop( UISoundType.EquipDivertSelect, gameObject );
			SoundManager.PlaySFX( UISoundType.EquipLock, GUIManager.instance.gameObject );
		}
			break;
		case EquipIconPosition.None:
		{
			// Clears the selection: both results become unknown, so GetSelectedEquip finds neither
			// Left nor Right.
			divertButton.state = ButtonState.Off;

			leftSelectParent.SetActive(false);
			rightSelectParent.SetActive(false);

			PortraitIconAsEquip select = equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(true);

			select = equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtUnKnown(true);

			HideSelectEffect();
			// Shows the ingredient arrow again only when no ingredient is set.
			ResetIngredientArrowEffect();

			SoundManager.StopLoop(gameObject);
		}
			break;
		}
	}

	/// <summary>
	/// Returns the first slot after Center whose icon is not unknown, checking Left, then Right,
	/// then Ingredient. RequestDivert and OnCompleteDirection accept only Left or Right, while
	/// OnEquipInventory plays the right-hand direction for anything but Left.
	/// </summary>
	EquipIconPosition GetSelectedEquip()
	{
		for ( int i = 0; i < equipIcon.Length; ++i )
		{
			if ( i == (int)EquipIconPosition.Center )
			{
				continue;
			}

			PortraitIconAsEquip select = equipIcon [i].uiRewardIcon as PortraitIconAsEquip;
			if ( select.isUnKnown == false )
			{
				return (EquipIconPosition)i;
			}
		}

		return EquipIconPosition.None;
	}

	// =============================================================
	private bool RequestDivert( bool isSendPacket )
	{
		// Runs twice per divert. With false, from the divert button, it validates and opens the
		// confirm popup; with true, from that popup's OK, it validates again and sends the packet.
		// It returns false when a check fails.
		int equipId = -1;
		int selectEquipIndex = -1;
		EquipIconPosition selected = GetSelectedEquip();
		// Left or Right is set only through OnSelectIcon while canDivert is true, which needs an
		// ingredient, and UnSetIngredient clears the selection first. The packet branch below
		// reads ingredientEquip on that basis.
		if ( selected == EquipIconPosition.Left )
		{
			selectEquipIndex = (int)EquipIconPosition.Left;
			equipId = displayEquipTables[selectEquipIndex].equipId;
		}
		else if ( selected == EquipIconPosition.Right )
		{
			selectEquipIndex = (int)EquipIconPosition.Right;
			equipId = displayEquipTables[selectEquipIndex].equipId;
		}
		else
		{
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertSelectDestEquip, null, false );
			return false;
		}

		// 재료로 장비가 착용중일때 메시지를 띄운다.(착용중 분해 메시지에 맞춰 착용중 분류 복구 메시지 추가
		if ( Global.IsValidValue( inventoryEquip.creatureInstanceID ) == true )
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.EquipDivertCannotWearingEquip, null, false);
			return false;
		}

		if ( isSendPacket == true )
		{
			// The packet lists the source first and the ingredient second, followed by the chosen
			// result's equip id.
			List<long> sourceEquipmentInstanceIds = new List<long>();
			sourceEquipmentInstanceIds.Add( inventoryEquip.instanceId );
			sourceEquipmentInstanceIds.Add( ingredientEquip.instanceId );

			NetworkManager.instance.SendEquipmentJPDivert( sourceEquipmentInstanceIds, equipId );
		}
		else
		{
			// Effects are hidden while the popup is open; OnResultHanlder restores them from the
			// icon flags.
			HideSelectEffect();

			SoundManager.PlayTouchSound(UITouchSoundType.Popup);
			EquipmentJPDivertCheckPopupGUI popup = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmentJPDivertCheck ) as EquipmentJPDivertCheckPopupGUI;

			// Sized by divertCost, but only indices 0 and 1 are filled, so divertCost must be at
			// least 2; any further slots stay null.
			InventoryEquipmentData[] sourceEquipInfo = new InventoryEquipmentData[costInfo.divertCost];
			sourceEquipInfo[0] = inventoryEquip;
			sourceEquipInfo[1] = ingredientEquip;

			popup.SetDivertInfo( sourceEquipInfo, displayEquipTables[selectEquipIndex].equipId );
			// The popup's answer comes back through OnResultHanlder, which sends only on OK.
			popup.OnResultHanlder += OnResultHanlder;
		}

		return true;
	}

	// =============================================================
	private void HideSelectEffect()
	{
		// Only deactivates the effects and leaves the selection flags on the icons untouched, so
		// RequestSelectEquip(GetSelectedEquip()) brings them back later.
		if ( rightSelectEffect != null )
		{
			rightSelectEffect.SetActive(false);
		}
		
		if( leftSelectEffect != null )
		{
			leftSelectEffect.SetActive(false);
		}
	}

	/// <summary>
	/// Lets the inventory list tell whether an instance is the source or the current ingredient;
	/// inventoryEquip must already be set.
	/// </summary>
	public bool isSelectedEquip( long id )
	{
		if( inventoryEquip.instanceId == id )
		{
			return true;
		}

		if( ingredientEquip != null && ingredientEquip.instanceId == id )
		{
			return true;
		}

		return false;
	}
	// =============================================================
	private void ResetIngredientArrowEffect()
	{
		ingredientArrow.SetActive( (ingredientEquip == null ) ? true : false );
	}
	// =============================================================
	public InventoryEquipmentData getSelectedEquip()
	{
		return inventoryEquip;
	}

	/// <summary>
	/// Called with an inventory item picked as ingredient. When the slot is already filled, the
	/// item is ignored, but the marks, canDivert and the cost label are still refreshed.
	/// </summary>
	public void SetIngredient( InventoryEquipmentData item )
	{
		// Clearing the selection first means a result chosen under the old quality is not kept.
		RequestSelectEquip( EquipIconPosition.None );
		SoundManager.PlaySFX(UISoundType.EquipLock, GUIManager.instance.gameObject);

		if( ingredientEquip == null )
		{
			UpdateIngredientIcon( EquipIconPosition.Ingredient, item );
		}

		// Order matters: the ingredient must be stored before the inventory marks are rebuilt and
		// before UpdateCanDivert recomputes the results with its quality.
		ResetDisplayItem();

		UpdateCanDivert();
		UpdateCostCount();
	}

	/// <summary>
	/// Clears the ingredient only when the given item is the one in the slot; with no ingredient it
	/// returns right after clearing the selection.
	/// </summary>
	public void UnSetIngredient( InventoryEquipmentData item )
	{
		RequestSelectEquip( EquipIconPosition.None );
		SoundManager.PlaySFX(UISoundType.CombatPower, GUIManager.instance.gameObject);

		if ( ingredientEquip == null )
		{
			return;
		}

		if ( ingredientEquip.instanceId == item.instanceId )
		{
			UpdateIngredientIcon( EquipIconPosition.Ingredient, null );
		}

		ResetDisplayItem();

		UpdateCanDivert();
		UpdateCostCount();
	}

	/// <summary>
	/// Rebuilds the inventory's marked items from scratch. The loop adds the ingredient divertCost
	/// - 1 times, so with divertCost 2 it is marked once, and with no ingredient nothing is marked.
	/// </summary>
	public void ResetDisplayItem()
	{
		// 리스트를 다시 그려야 한다.
		EquipmentMenuGUI equipMenu = GUIManager.instance.GetWindow( WindowType.EquipmentMenu ) as EquipmentMenuGUI;
		equipMenu.rightInventory.ClearSelectItems( false );

		if( costInfo != null )
		{
			for( int i = 0; i < costInfo.divertCost - 1; ++i )
			{
				if (ingredientEquip != null )
				{
					equipMenu.rightInventory.AddSelectItem( ingredientEquip.instanceId );
				}
			}
		}

		equipMenu.rightInventory.UpdateDisplayAllItem();
	}

	public void ResetResultIcon()
	{
		// Result slots are filled from the Left index onward: the loop skips the source item's own
		// category, so the other two of the three categories go to Left and then Right. A null
		// table lookup still moves the index; that slot's table is null and its icon is not refilled.
		int arrEquipIndex = (int)EquipIconPosition.Right - 1;
		// The result quality is the lower of the source and ingredient qualities; with no
		// ingredient it is the source's quality.
		EquipQuality resultQuality = (EquipQuality)inventoryEquip.data.quality;

		if ( ingredientEquip != null && ingredientEquip.data.quality < (int)resultQuality )
		{
			resultQuality = (EquipQuality)ingredientEquip.data.quality;
		}

		// That quality is mapped through DivertQualityManager to the quality the result tables are
		// looked up at.
		DivertQuality divertQuality = DivertQualityManager.GetDataWithValue( 0, (int)resultQuality );

		// Categories 1 to 3 are tried. For a source of category 2, i = 1 fills Left, i = 2 is
		// skipped and i = 3 fills Right.
		for (int i = 1; i < 4; ++i)
		{
			if (inventoryEquip.data.equipCategory == i)
			{
				continue;
			}

			displayEquipTables[arrEquipIndex] = EquipTableManager.GetSetItem( inventoryEquip.data.setgroupid, (EquipCategory)i, divertQuality.divertResultQuality);

			if (displayEquipTables[arrEquipIndex] == null)
			{
				arrEquipIndex++;
				continue;
			}

			equipIcon[arrEquipIndex].ShowIconAsEquipment(displayEquipTables[arrEquipIndex].equipId, true, -1, true, true);
			arrEquipIndex++;
		}

		RequestSelectEquip(EquipIconPosition.None);
	}

	private void UpdateCostCount()
	{
		// Counts the source as 1 and the ingredient as one more, and colors the count red while it
		// is below divertCost. With cost 2 this gives a red 1 / 2 with no ingredient and a plain 2
		// / 2 with one.
		int costCount = costInfo.divertCost;
		int selectCount = 1;

		if( ingredientEquip != null )
		{
			selectCount++;
		}

		string text = ( selectCount < costCount ? "[FF0000]" : string.Empty ) + selectCount.ToString();
		costLabel.text = text + " / " + costCount.ToString();
	}

	private void UpdateCanDivert()
	{
		// An ingredient makes the divert possible, so the results are rebuilt with its quality and
		// both result icons get their arrow effect.
		if( isMaxIngredient() )
		{
			canDivert = true;

			ResetResultIcon();

			PortraitIconAsEquip select = equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtArrowEffect( true, string.Empty );

			select = equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtArrowEffect( true, string.Empty );
		}
		else
		{
			canDivert = false;

			PortraitIconAsEquip select = equipIcon[(int)EquipIconPosition.Left].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtArrowEffect( false, string.Empty );

			select = equipIcon[(int)EquipIconPosition.Right].uiRewardIcon as PortraitIconAsEquip;
			select.UpdateDisplayAtArrowEffect( false, string.Empty );
		}
	}

	/// <summary>
	/// Shows the item in the given slot, or with null restores the empty look: source data,
	/// instance -1, arrow on and a silhouette of the costInfo.divertCostItem category. The portrait
	/// click handler is added on fill and removed on clear, and SetIngredient fills only an empty
	/// slot, so the two stay paired.
	/// </summary>
	private void UpdateIngredientIcon(EquipIconPosition index, InventoryEquipmentData item)
	{
		ingredientEquip = item;

		if ( item == null )
		{
			equipIcon[(int)index].ShowIconAsEquipment(inventoryEquip.dataId, true, -1, true, true);
			displayEquipTables[(int)index] = inventoryEquip.data;
			ingredientArrow.SetActive(true);

			PortraitIconAsEquip select = equipIcon[(int)index].uiRewardIcon as PortraitIconAsEquip;
			select.OnSelectPortraitEvent -= OnSelectIngredientIcon;
			select.UpdateDisplayAtSilhouettet( (EquipCategory)costInfo.divertCostItem );

			ingredientSelectParent.SetActive(false);
		}
		else
		{
			equipIcon[(int)index].ShowIconAsEquipment(item.dataId, true, item.instanceId, true, true);
			displayEquipTables[(int)index] = item.data;
			ingredientArrow.SetActive(false);

			PortraitIconAsEquip select = equipIcon[(int)index].uiRewardIcon as PortraitIconAsEquip;
			select.OnSelectPortraitEvent += OnSelectIngredientIcon;
			ingredientSelectParent.SetActive(true);
		}
	}

	/// <summary>
	/// Same as ingredientEquip != null; this window holds at most one ingredient.
	/// </summary>
	public bool isMaxIngredient()
	{
		if( ingredientEquip != null )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// A click on the source icon opens its detail popup at once. Clicks on other icons need
	/// canDivert: the data id is matched against the slot tables, the first match wins, and only a
	/// match in Left or Right selects that side. For example, a match at index 2 selects Right,
	/// while a match at Center or Ingredient, or no match, clears the selection.
	/// </summary>
	void OnSelectIcon(RewardType type, int dataID, long instanceID)
	{
		if (inventoryEquip.instanceId == instanceID)
		{
			EquipmentJPDivertInvenGUI equippedWindow = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivertInven) as EquipmentJPDivertInvenGUI;
			equippedWindow.OpenRightPopup(inventoryEquip, true);
		}
		else
		{
			if (canDivert == false)
			{
				return;
			}

			int index = -1;
			for( int i = 0; i < displayEquipTables.Length; ++i )
			{
				if( displayEquipTables[i] != null && displayEquipTables[i].equipId == dataID )
				{
					EquipmentJPDivertInvenGUI equippedWindow = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivertInven) as EquipmentJPDivertInvenGUI;
					equippedWindow.OpenRightPopup(displayEquipTables[i], true);
					index = i;
					break;
				}
			}

			if (index == (int)EquipIconPosition.Left)
			{
				RequestSelectEquip(EquipIconPosition.Left);
			}
			else if(index == (int)EquipIconPosition.Right)
			{
				RequestSelectEquip(EquipIconPosition.Right);
			}
			else
			{
				RequestSelectEquip(EquipIconPosition.None);
			}
		}
	}

	private void OnSelectIngredientIcon(PortraitIconBase item)
	{
		// Reacts only to the Ingredient icon, and opens its detail popup when it holds an item,
		// casting curItem to InventoryEquipmentData.
		PortraitIconAsEquip icon = equipIcon[(int)EquipIconPosition.Ingredient].uiRewardIcon as PortraitIconAsEquip;
		if (icon == item)
		{
			selectedIngredient = EquipIconPosition.Ingredient;
		}
		else
		{
			return;
		}

		// 클릭 사운드는 Tap에서!!
		if (item.curItem != null)
		{
			EquipmentJPDivertInvenGUI equippedWindow = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivertInven) as EquipmentJPDivertInvenGUI;
			equippedWindow.OpenRightPopup((InventoryEquipmentData)item.curItem, false);
		}
	}

	void OnClickCloseButton( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// Closes this window and the inventory window; OnDisable then restores the menus.
		GUIManager.instance.CloseWindow( WindowType.EquipmentJPDivert );
		GUIManager.instance.CloseWindow (WindowType.EquipmentJPDivertInven);
	}

	void OnClickDivertButton( GameObject go )
	{
		// Off means neither result is selected, so the user is asked to choose one.
		if ( divertButton.state != ButtonState.On )
		{
			AlarmManager.instance.AlarmClientMessage( ClientMessage.EquipDivertSelectDestEquip, null, false );
			return;
		}

		if (RequestDivert(false) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		}
	}

	void OnResultHanlder( bool isOK )
	{
		// Reapplies the stored selection to restore the effects hidden when the popup opened, then
		// sends only on OK.
		EquipIconPosition selected = GetSelectedEquip();
		RequestSelectEquip(selected);

		if ( isOK == true )
		{
			RequestDivert( true );
		}
	}

	void OnClickHelpButton( GameObject go )
	{
		// Effects are hidden while the tip is shown, and OnHelpCloseHanlder restores them from the
		// icon flags.
		HideSelectEffect();

		string msg = StringTableManager.GetString(TipMessage.EquipmentDivert);
		AlarmManager.instance.AlarmTipMessage(msg);

		MessageBoxGUITip popup = GUIManager.instance.GetWindow(WindowType.MessageBoxGUITip) as MessageBoxGUITip;
		popup.OnResultHanlder += OnHelpCloseHanlder;
	}

	void OnHelpCloseHanlder()
	{
		EquipIconPosition selected = GetSelectedEquip();
		RequestSelectEquip(selected);
	}

	// ==============================================================
	void OnEquipInventory( EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID )
	{
		// Opening a message box hides the effects, and closing one reapplies the stored selection.
		// All other event types except Divert are ignored.
		if ( invenEvent == EquipInventoryEventType.OpenMessageBox )
		{
			HideSelectEffect();
			return;
		}

		if ( invenEvent == EquipInventoryEventType.CloseMessageBox )
		{
			EquipIconPosition current = GetSelectedEquip();
			RequestSelectEquip(current);
			return;
		}

		if ( invenEvent != EquipInventoryEventType.Divert )
		{
			return;
		}

		HideSelectEffect();
		SoundManager.StopLoop(gameObject);

		// Opens the input breaker for the length of the direction; OnCompleteDirection closes it.
		GUIManager.instance.OpenWindow (WindowType.InputBreaker);

		EquipIconPosition selected = GetSelectedEquip();
		// Anything other than Left plays the right-hand direction.
		if ( selected == EquipIconPosition.Left )
		{
			GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertLeft, directionParent, ResultType.Good, PotentialGrade.None, false );

			leftDivertTween.ResetToBeginning();
			leftDivertTween.enabled = true;
		}
		else
		{
			GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertRight, directionParent, ResultType.Good, PotentialGrade.None, false );

			rightDivertTween.ResetToBeginning();
			rightDivertTween.enabled = true;
		}

		// Kept for OnCompleteDirection, which looks up the resulting item by this id.
		directionEquipInstanceID = instanceID;
		divertDirectionBackground.SetActive(true);
		SoundManager.PlaySFX(UISoundType.EquipDivert, gameObject);
	}

	void OnCompleteDirection( ComposeTypes type )
	{
		// Only the two divert directions end here. The result direction started below has a
		// different type and is ignored when it ends.
		if ( type != ComposeTypes.EquipDivertLeft
			&& type != ComposeTypes.EquipDivertRight )
		{
			return;
		}

		int equipId = -1;
		EquipIconPosition selected = GetSelectedEquip();

		if ( selected == EquipIconPosition.Left )
		{
			equipId = displayEquipTables[(int)EquipIconPosition.Left].equipId;
		}
		else if ( selected == EquipIconPosition.Right )
		{
			equipId = displayEquipTables[(int)EquipIconPosition.Right].equipId;
		}
		
		// The item is looked up by the id from the Divert event, not by the selected result.
		InventoryEquipmentData divertResultEquipment = InventoryEquipmentManager.instance.GetItem( directionEquipInstanceID );

		// Raises CompleteDivertDetail for other listeners; this class's own OnEquipInventory
		// returns early for it because it is not Divert.
		EventGenerator.instance.UpdateEquipInventory( EquipInventoryEventType.CompleteDivertDetail, directionEquipInstanceID, true, -1 );

		EquipmentInfoPopupGUI popup = GUIManager.instance.OpenAndReturnWindow( WindowType.EquipmenInfoPopup ) as EquipmentInfoPopupGUI;
		popup.UpdateDisplay( divertResultEquipment, false, true );
		popup.isDivertDirection = true;

		// The result direction plays on the info popup.
		GUIManager.instance.composeDirectManager.PlayComposeDirect( ComposeTypes.EquipDivertResult, popup.gameObject, ResultType.Good, PotentialGrade.None, false );

		GUIManager.instance.CloseWindow( WindowType.InputBreaker );
	}
	#endregion

}
