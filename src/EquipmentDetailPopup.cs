/*
 * Shows one owned equipment and the actions it allows. UpdateDisplay stores the equipment and
 * popup type, fills icon, name, description, stat rows and quality marker, then sets the buttons
 * through virtual hooks that subclasses override, and opens the window if it is closed. Grade up
 * and smelt open popups on the equipment menu, transcend goes out as an inventory event, wearing
 * and option change go to this class's events, and the lock goes to the server. While enabled, the
 * popup listens for inventory events and redraws when a successful one concerns the shown
 * instance.
 */
using UnityEngine;

/// <summary>
/// Detail popup of one equipment in the equipment menu: icon, name, stat rows and the buttons for
/// what can be done with it (grade up, smelt, option change, wear, take off, change, disassembly
/// lock, transcend). Set and platinum equipment use subclasses that add their own parts.
/// </summary>
public class EquipmentDetailPopup : WindowGUI
{
	public delegate void OnWearButtonHandler(InventoryEquipmentData equipData, bool isWear);
	/// <summary>
	/// Wear and change (isWear true) and take off (false) are left to the window that owns the
	/// popup, which knows the creature.
	/// </summary>
	public event OnWearButtonHandler OnWearButtonEvent;

	/// <summary>
	/// Raised with the shown equipment; the option change itself is up to the subscriber.
	/// </summary>
	public delegate void OnOptionChangeHandler(InventoryEquipmentData equipData);
	public event OnOptionChangeHandler OnOptionChangeEvent;

	#region Variable_Member

	[SerializeField]	protected PortraitIconAsEquip			uiEquipIcon;
	[SerializeField]	protected UILabel						uiEquipName;
	[SerializeField]	protected UILabel						uiEquipDesc;
	/// <summary>
	/// Empty arrays by default, so the loops below run safely when nothing is assigned in the
	/// inspector.
	/// </summary>
	[SerializeField]	protected StatWithUpDownInComposeGUI[]	uiEquipStats			= new StatWithUpDownInComposeGUI[0];
	/// <summary>
	/// Indexed by quality: only element i equal to quality is active, e.g. quality 2 shows element
	/// 2; a quality past the array end hides them all.
	/// </summary>
	[SerializeField]	protected GameObject[]					uiEquipEqualityColor	= new GameObject[0];

	[SerializeField]	protected SpriteOnOff					uiEquipGradeUPButton;
	[SerializeField]	protected SpriteOnOff					uiEquipSmeltButton;
	[SerializeField]	protected SpriteOnOff					uiEquipOptionChangeButton;
	[SerializeField]	protected SpriteOnOff					uiEquipSetButton;
	[SerializeField]	protected SpriteOnOff					uiEquipUnSetButton;
	[SerializeField]	protected SpriteOnOff					uiEquipChangeButton;
	[SerializeField]	protected SpriteOnOff					uiDisassemblyLock;
	[SerializeField]	protected SpriteOnOff					uiEquipTranscendButton;
	[SerializeField]	protected UIButton						uiBackButton;

	/// <summary>
	/// The popup on the left of a compare shows the equipment worn; it offers no divert.
	/// </summary>
	public bool												isLeftPopop				= false;

	/// <summary>
	/// Null until UpdateDisplay; every click handler checks it first.
	/// </summary>
	protected InventoryEquipmentData						invenEquipData			= null;
	protected EquipmentDetailPopupType						popupType				= default(EquipmentDetailPopupType);
	#endregion // Variable_Member

	#region Property

	public InventoryEquipmentData equipmentData { get { return invenEquipData; } }
	#endregion // Property

	#region MonoBehaviour func

	/// <summary>
	/// Each button is optional, and its handler is attached once here.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		if (uiEquipGradeUPButton != null)		UIEventListener.Get(uiEquipGradeUPButton.gameObject).onClick		+= OnEquipEnchantUPButtonClick;
		if (uiEquipSmeltButton != null)			UIEventListener.Get(uiEquipSmeltButton.gameObject).onClick			+= OnEquipSmeltButtonClick;
		if (uiEquipOptionChangeButton != null)	UIEventListener.Get(uiEquipOptionChangeButton.gameObject).onClick	+= OnEquipOptionChangeButtonPressed;
		if (uiBackButton != null)				UIEventListener.Get(uiBackButton.gameObject).onClick				+= OnCloseButtonPressed;
		if (uiEquipSetButton != null)			UIEventListener.Get(uiEquipSetButton.gameObject).onClick			+= OnEquipSetButtonPressed;
		if (uiEquipUnSetButton != null)			UIEventListener.Get(uiEquipUnSetButton.gameObject).onClick			+= OnEquipUnSetButtonPressed;
		if (uiEquipChangeButton != null)		UIEventListener.Get(uiEquipChangeButton.gameObject).onClick			+= OnEquipChangeButtonPressed;
		if (uiDisassemblyLock != null)			UIEventListener.Get(uiDisassemblyLock.gameObject).onClick			+= OnDisassemblyLockButtonPressed;
		if (uiEquipTranscendButton != null)		UIEventListener.Get(uiEquipTranscendButton.gameObject).onClick		+= OnEquipTranscendButtonPressed;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Listening only while enabled keeps a hidden popup from redrawing.
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// The null check lets OnDisable run even when no EventGenerator instance exists.
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}
	#endregion // MonoBehaviour func

	#region Display

	public virtual void UpdateDisplay(InventoryEquipmentData item, EquipmentDetailPopupType type)
	{
		// Stored before the null check, so even a call that closes the popup replaces the old
		// data.
		invenEquipData = item;
		popupType = type;

		if (item == null || item.data == null)
		{
			CloseWindow();
			return;
		}

		if (uiEquipIcon != null)
		{
			uiEquipIcon.UpdateDisplay(item);
			uiEquipIcon.gameObject.SetActive(true);
		}

		if (uiEquipName != null)
			uiEquipName.text = EquipmentStringManager.EquipmentNameWithGradeState(item);

		if (uiEquipDesc != null)
			uiEquipDesc.text = item.isMagicEquip() ? EquipmentStringManager.EquipmentMagicString(item.data) : string.Empty;

		// No compare equipment here, so every row gets StatUpDownType.None.
		UpdateEquipSetEach(item, null, uiEquipStats);

		for (int i = 0; i < uiEquipEqualityColor.Length; ++i)
		{
			if (uiEquipEqualityColor[i] != null)
				uiEquipEqualityColor[i].SetActive(i == item.data.quality);
		}

		// Runs after the data is set; subclasses change buttons by overriding these three hooks.
		UpdateButtons();
		UpdateDiverButton();
		UpdateTranscendButton();

		// A refresh of an open popup does not reopen it.
		if (isOpened == false)
			OpenWindow();
	}

	/// <summary>
	/// Buttons follow what the equipment allows; an ingredient of a compose shows none of them.
	/// </summary>
	protected virtual void UpdateButtons()
	{
		// A compose ingredient hides every action button and the lock.
		bool isIngredient = (popupType == EquipmentDetailPopupType.EquipmentCompose_Ingredient);
		bool isWeared = invenEquipData.isWeared();

		// A button is shown but switched Off when its action is not allowed; the click handlers
		// check the same condition again.
		SetButton(uiEquipGradeUPButton, isIngredient == false, invenEquipData.isGradeUP());
		SetButton(uiEquipSmeltButton, isIngredient == false, invenEquipData.isSmeltUP());
		// Option change is On only for equipment that is not magic.
		SetButton(uiEquipOptionChangeButton, isIngredient == false, invenEquipData.isMagicEquip() == false);
		// Wear shows only for unworn equipment, while take off and change show only for worn
		// equipment.
		SetButton(uiEquipSetButton, isIngredient == false && isWeared == false, true);
		SetButton(uiEquipUnSetButton, isIngredient == false && isWeared, true);
		SetButton(uiEquipChangeButton, isIngredient == false && isWeared, true);

		if (uiDisassemblyLock != null)
		{
			uiDisassemblyLock.gameObject.SetActive(isIngredient == false);
			// The lock sprite mirrors the current lock state, which changes only after the
			// server's reply arrives as an event.
			uiDisassemblyLock.state = invenEquipData.IsDisAssemblyLock() ? ButtonState.On : ButtonState.Off;
		}
	}

	private void SetButton(SpriteOnOff button, bool isShow, bool isEnable)
	{
		if (button == null)
			return;

		// Visibility and On/Off state are set separately, so a button can be visible yet Off.
		button.gameObject.SetActive(isShow);
		button.state = isEnable ? ButtonState.On : ButtonState.Off;
	}

	/// <summary>
	/// Empty here, so the base popup never changes a divert button; subclasses supply one.
	/// </summary>
	protected virtual void UpdateDiverButton()
	{
	}

	protected virtual void UpdateTranscendButton()
	{
		SetButton(uiEquipTranscendButton, popupType != EquipmentDetailPopupType.EquipmentCompose_Ingredient, invenEquipData.CanTranscend());
	}
	#endregion // Display

	#region Stat

	/// <summary>
	/// Fills the stat rows with the stats of the equipment at its enchant count, one row per stat
	/// that is not zero; with compareEquip each row shows whether it is above or below that one.
	/// Rows left over are hidden.
	/// </summary>
	public static void UpdateEquipSetEach(InventoryEquipmentData equipData, InventoryEquipmentData compareEquip, StatWithUpDownInComposeGUI[] uiStats)
	{
		if (equipData == null || equipData.data == null)
		{
			HideStats(uiStats, 0);
			return;
		}

		// Without compare equipment that has table data, compareStat stays null and rows get None.
		EquipmentBaseStat compareStat = null;
		if (compareEquip != null && compareEquip.data != null)
		{
			compareStat = new EquipmentBaseStat();
			// The compare equipment is measured at its own enchant count, not at the shown one's.
			compareStat.BuildBaseStat(compareEquip.data, compareEquip.enchantCount);
		}

		UpdateStats(equipData.data, equipData.enchantCount, compareStat, uiStats);
	}

	/// <summary>
	/// The stat rows of equipment that is not owned, at enchant 0.
	/// </summary>
	public static void UpdateUnKnownEquipSetEachU(EquipTable equipTable, StatWithUpDownInComposeGUI[] uiStats)
	{
		if (equipTable == null)
		{
			HideStats(uiStats, 0);
			return;
		}

		UpdateStats(equipTable, 0, null, uiStats);
	}

	private static void UpdateStats(EquipTable equipTable, int enchantCount, EquipmentBaseStat compareStat, StatWithUpDownInComposeGUI[] uiStats)
	{
		if (uiStats == null)
			return;

		EquipmentBaseStat baseStat = new EquipmentBaseStat();
		baseStat.BuildBaseStat(equipTable, enchantCount);

		int row = 0;
		// Stops at the last stat or the last row, whichever comes first: with 3 rows and 5
		// non-zero stats, only the first three are shown.
		for (int i = 0; i < EquipmentStringManager.EQUIP_STAT_COUNT && row < uiStats.Length; ++i)
		{
			float value = baseStat.GetValueAtIndex(i);
			// Values within 0.00001 of zero count as zero and get no row.
			if (Mathf.Abs(value) < 0.00001f)
				continue;

			StatUpDownType upDown = StatUpDownType.None;
			if (compareStat != null)
			{
				float compareValue = compareStat.GetValueAtIndex(i);
				// Greater gives Up, smaller Down, equal Stay; e.g. 120 against 100 is Up.
				upDown = value > compareValue ? StatUpDownType.Up : (value < compareValue ? StatUpDownType.Down : StatUpDownType.Stay);
			}

			// A null slot still uses up its row index, so that stat is not shown and the next stat
			// goes to the following slot.
			if (uiStats[row] != null)
			{
				string text = string.Format("{0} {1}", StringTableManager.GetEquipStatName(i), EquipmentStringManager.StatValueString(i, value));
				uiStats[row].StatShow(text, upDown);
			}
			++row;
		}

		// Hides every row past the last one filled; with no stats, row is 0 and all rows are
		// hidden.
		HideStats(uiStats, row);
	}

	private static void HideStats(StatWithUpDownInComposeGUI[] uiStats, int from)
	{
		if (uiStats == null)
			return;

		for (int i = from; i < uiStats.Length; ++i)
		{
			if (uiStats[i] != null)
				uiStats[i].gameObject.SetActive(false);
		}
	}
	#endregion // Stat

	#region EventHandler

	protected void OnEquipEnchantUPButtonClick(GameObject go)
	{
		if (invenEquipData == null)
			return;

		// Checked again because the button stays visible while Off; a refused press plays only the
		// cancel sound.
		if (invenEquipData.isGradeUP() == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EquipmentMenuGUI equipmentMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		if (equipmentMenu != null)
			equipmentMenu.OpenGradeUPPopup(invenEquipData.instanceId);
	}

	protected void OnEquipSmeltButtonClick(GameObject go)
	{
		if (invenEquipData == null)
			return;

		if (invenEquipData.isSmeltUP() == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EquipmentMenuGUI equipmentMenu = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		if (equipmentMenu != null)
			equipmentMenu.OpenSmeltPopup(invenEquipData.instanceId);
	}

	protected void OnEquipOptionChangeButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		// Unlike grade up and smelt, this press is not checked against the button's state here.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnOptionChangeEvent != null)
			OnOptionChangeEvent(invenEquipData);
	}

	/// <summary>
	/// Transcend is opened by the equipment menu, which lists the materials.
	/// </summary>
	protected void OnEquipTranscendButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		if (invenEquipData.CanTranscend() == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The request is broadcast; OpenTranscendPopup is not among the types this popup's own
		// listener redraws for.
		EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenTranscendPopup, invenEquipData.instanceId);
	}

	protected void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}

	protected void OnEquipSetButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Wear and change both pass true; the owner tells them apart by what the creature already
		// wears.
		if (OnWearButtonEvent != null)
			OnWearButtonEvent(invenEquipData, true);
	}

	protected void OnEquipUnSetButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnWearButtonEvent != null)
			OnWearButtonEvent(invenEquipData, false);
	}

	protected void OnEquipChangeButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (OnWearButtonEvent != null)
			OnWearButtonEvent(invenEquipData, true);
	}

	/// <summary>
	/// Asks the server to switch the disassembly lock; the answer comes back as a DisAssemblyLock
	/// inventory event.
	/// </summary>
	protected void OnDisassemblyLockButtonPressed(GameObject go)
	{
		if (invenEquipData == null)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Requests the opposite of the current lock, e.g. locked becomes unlocked.
		NetworkManager.instance.SendSetEquipmentDisassemblyLock(invenEquipData.instanceId, invenEquipData.IsDisAssemblyLock() == false);
	}

	/// <summary>
	/// A change of the shown equipment refreshes the popup.
	/// </summary>
	protected void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		// Ignored while closed, with nothing shown, or when the operation failed.
		if (isOpened == false || invenEquipData == null || isSuccess == false)
			return;

		if (instanceID != invenEquipData.instanceId)
			return;

		// Only these types redraw; any other type, e.g. OpenTranscendPopup, is ignored.
		switch (invenEvent)
		{
		case EquipInventoryEventType.DisAssemblyLock:
		case EquipInventoryEventType.Upgrade:
		case EquipInventoryEventType.OptionChange:
		case EquipInventoryEventType.Smelt:
		case EquipInventoryEventType.SetEquipment:
			{
				// Fetched again from the manager so the redraw uses current data; if the item is
				// no longer found, the old display stays.
				InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(instanceID);
				if (equipData != null)
					UpdateDisplay(equipData, popupType);
			}
			break;
		}
	}
	#endregion // EventHandler
}
