using UnityEngine;

/// <summary>
/// The equipment menu: the equipment inventory on the right and the equipment popups (grade up,
/// smelt, divert) opened over it. It remembers where it was opened from, so that its home button
/// goes back there.
/// </summary>
public class EquipmentMenuGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	public InventoryEquipGUI rightInventory;

	/// <summary>
	/// Puts the menu in disassembly for the grade it shows.
	/// </summary>
	[SerializeField]
	private UIButton uiDisAssemblyButton;

	private EquipmentMenuTransferType _backMenuType = EquipmentMenuTransferType.None;
	private EquipmentMenuType _menuType = EquipmentMenuType.Set;

	private long _selectedCreatureID = -1;
	private long _selectedEquipmentID = -1;
	private int _selectedGrade = -1;
	private EquipCategory _selectedCategory = EquipCategory.None;

	/// <summary>
	/// Detail popups of the equipment selected, set equipment in its own; made from the widget
	/// prefabs on first use.
	/// </summary>
	private EquipmentDetailPopup _detailPopup = null;
	private EquipmentDetailPopup _detailSetPopup = null;

	/// <summary>
	/// Equipment kept while the player answers the confirm for wearing a belonging item.
	/// </summary>
	private InventoryEquipmentData _wearConfirmEquip = null;

	/// <summary>
	/// Equipment kept while the player answers the confirm for changing its options.
	/// </summary>
	private InventoryEquipmentData _optionChangeConfirmEquip = null;

	#endregion // Variable_Member

	#region Property

	public EquipmentMenuTransferType backMenuType
	{
		get { return _backMenuType; }
	}

	public EquipmentMenuType menuType
	{
		get { return _menuType; }
	}

	public long selectedCreatureID
	{
		get { return _selectedCreatureID; }
	}

	public long selectedEquipmentID
	{
		get { return _selectedEquipmentID; }
	}

	public int selectedGrade
	{
		get { return _selectedGrade; }
	}

	public EquipCategory selectedCategory
	{
		get { return _selectedCategory; }
	}

	#endregion // Property

	#region MonoBehaviour func

	protected override void Awake()
	{
		base.Awake();

		if (rightInventory != null)
			rightInventory.OnSelectItemEvent += OnSelectInventoryItem;

		if (uiDisAssemblyButton != null)
			UIEventListener.Get(uiDisAssemblyButton.gameObject).onClick += OnDisAssemblyButtonPressed;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;

		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfo != null)
			lordInfo.OnCloseButtonInLordInfoEvent += OnCloseButtonInLordInfo;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;

		LordInfoGUI lordInfo = GUIManager.instance != null ? GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI : null;
		if (lordInfo != null)
			lordInfo.OnCloseButtonInLordInfoEvent -= OnCloseButtonInLordInfo;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (rightInventory != null)
			rightInventory.OnSelectItemEvent -= OnSelectInventoryItem;

		if (uiDisAssemblyButton != null)
			UIEventListener.Get(uiDisAssemblyButton.gameObject).onClick -= OnDisAssemblyButtonPressed;

		foreach (EquipmentDetailPopup popup in new EquipmentDetailPopup[] { _detailPopup, _detailSetPopup })
		{
			if (popup == null)
				continue;
			popup.OnWearButtonEvent -= OnWearButtonPressed;
			popup.OnOptionChangeEvent -= OnOptionChangeButtonPressed;
		}
	}

	#endregion // MonoBehaviour func

	#region Display

	/// <summary>
	/// Opens the menu (when closed) for the hero, equipment, grade and slot it was asked for, and
	/// refreshes the inventory. The transfer type is where the home button returns to. Equipment
	/// asked for shows its detail popup: worn equipment is not listed, so take off starts there.
	/// </summary>
	public void UpdateDisplay(EquipmentMenuTransferType transferType, long creatureID = -1, long equipmentID = -1, int grade = -1, EquipCategory category = EquipCategory.None)
	{
		_backMenuType = transferType;
		_selectedCreatureID = creatureID;
		_selectedEquipmentID = equipmentID;
		_selectedGrade = grade;
		_selectedCategory = category;

		if (isOpened == false)
			OpenWindow();

		if (rightInventory != null)
		{
			// The inventory lists the equipment of the slot asked for (all of it without a slot).
			rightInventory.InitEquipMenu(InventoryKind.Equipment, 1, grade, category, default(EquipQuality), -1, _menuType, null);
			if (Global.IsValidValue(equipmentID))
				rightInventory.AddSelectItem(equipmentID);
			rightInventory.UpdateDisplayAllItem();
		}

		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(equipmentID);
		if (equipData != null)
			OpenDetailPopup(equipData);
	}

	/// <summary>
	/// Lists the inventory for a mode: wearing lists the slot the menu was opened for; divert and
	/// transcend list candidates for the base equipment; disassembly lists its grade, with many picks.
	/// </summary>
	private void InitInventory(EquipmentMenuType menuType, InventoryEquipmentData baseEquip = null, int disAssemblyGrade = -1)
	{
		_menuType = menuType;
		if (rightInventory == null)
			return;

		bool isSet = (menuType == EquipmentMenuType.Set);
		int grade = isSet ? _selectedGrade : disAssemblyGrade;
		int selectCount = (menuType == EquipmentMenuType.DisAssembly) ? -1 : 1;
		rightInventory.InitEquipMenu(InventoryKind.Equipment, selectCount, grade, isSet ? _selectedCategory : EquipCategory.None, default(EquipQuality), -1, menuType, baseEquip);
		rightInventory.UpdateDisplayAllItem();
	}

	public void UpdateInventoryOnTutorial()
	{
		if (rightInventory != null)
			rightInventory.UpdateDisplayAllItem();
	}

	/// <summary>
	/// The disassembly's bulk check: each piece of a checked quality (normal, rare, epic) and a
	/// checked part (weapon, armor, accessory) that could be selected by hand, neither worn nor
	/// locked, is selected for disassembly; the disassembly takes only its own grade. The last
	/// check of each list is its "all", on only when the others are.
	/// </summary>
	public void BlockSelect(bool[] qualities, bool[] parts)
	{
		EquipmentDisAssemblyGUI disAssembly = GUIManager.instance.GetWindow(WindowType.EquipmentDisAssembly) as EquipmentDisAssemblyGUI;
		for (int i = 0; i < InventoryEquipmentManager.instance.count; ++i)
		{
			InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(i);
			int quality = equipData.data.quality - (int)EquipQuality.Normal;
			int part = equipData.data.equipCategory - (int)EquipCategory.Weapon;
			if (equipData.isWeared() || equipData.IsDisAssemblyLock() || quality < 0 || quality >= qualities.Length - 1 || qualities[quality] == false
				|| part < 0 || part >= parts.Length - 1 || parts[part] == false)
				continue;

			if (rightInventory != null)
				rightInventory.AddSelectItem(equipData.instanceId);
			disAssembly.AddSelectEquipment(equipData.instanceId);
		}

		if (rightInventory != null)
			rightInventory.UpdateDisplayAllItem();
	}

	#endregion // Display

	#region Popup

	public void OpenGradeUPPopup(long instanceID)
	{
		ClosePopupWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentGradeUp);
		EquipmentGradeUpPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentGradeUp) as EquipmentGradeUpPopup;
		GUIManager.instance.OpenWindow(WindowType.EquipmentGradeUp);
		if (popup != null)
			popup.UpdateDisplay(instanceID);
	}

	public void OpenSmeltPopup(long instanceID)
	{
		ClosePopupWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentSmelt);
		EquipmentSmeltPopup popup = GUIManager.instance.GetWindow(WindowType.EquipmentSmelt) as EquipmentSmeltPopup;
		GUIManager.instance.OpenWindow(WindowType.EquipmentSmelt);
		if (popup != null)
			popup.UpdateDisplay(instanceID);
	}

	/// <summary>
	/// Closes every popup opened over the menu. The disassembly screen is the menu's mode, not a
	/// popup: it stays open, so that its bulk check can show over it.
	/// </summary>
	public void ClosePopupWindow()
	{
		CloseDetailPopup();
		CloseIfOpened(WindowType.EquipmentGradeUp);
		CloseIfOpened(WindowType.EquipmentSmelt);
		CloseIfOpened(WindowType.EquipmentOptionChange);
		CloseIfOpened(WindowType.EquipmentDivert);
		CloseIfOpened(WindowType.EquipmentJPDivert);
		CloseIfOpened(WindowType.EquipmentTranscend);
		CloseIfOpened(WindowType.SmeltMaterialChange);
	}

	private void CloseIfOpened(WindowType windowType)
	{
		WindowGUI window = GUIManager.instance.GetWindow(windowType);
		if (window != null && window.isOpened)
			GUIManager.instance.CloseWindow(windowType);
	}

	/// <summary>
	/// The divert popup closed: the menu goes on in the given mode with no selection.
	/// </summary>
	public void OnCloseJPDivert(EquipmentMenuType nextMenuType)
	{
		InitInventory(nextMenuType);
	}

	/// <summary>
	/// Divert of the set equipment: the divert window shows it and the inventory lists the pieces
	/// of its set that can go in as the ingredient.
	/// </summary>
	private void OpenDivert(long instanceID)
	{
		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (equipData == null)
			return;

		ClosePopupWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentJPDivertInven);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentJPDivert);
		EquipmentJPDivertGUI divert = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentJPDivert) as EquipmentJPDivertGUI;
		if (divert == null)
			return;

		divert.DisplaySetEquipments(equipData);
		InitInventory(EquipmentMenuType.Divert);
	}

	/// <summary>
	/// Transcend of the equipment: the popup shows it (again after each transcend) and the
	/// inventory lists the equipment that can be its material.
	/// </summary>
	private void OpenTranscendPopup(long instanceID)
	{
		InventoryEquipmentData equipData = InventoryEquipmentManager.instance.GetItem(instanceID);
		if (equipData == null)
			return;

		CloseDetailPopup();

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentTranscend);
		EquipmentTranscendPopupGUI popup = GUIManager.instance.GetWindow(WindowType.EquipmentTranscend) as EquipmentTranscendPopupGUI;
		if (popup == null)
			return;

		if (popup.isOpened == false)
			GUIManager.instance.OpenWindow(WindowType.EquipmentTranscend);
		popup.UpdateDisplay(equipData);
		InitInventory(EquipmentMenuType.Transcend, equipData);
	}

	/// <summary>
	/// Disassembly of the grade the menu shows (the grade of the equipment in the detail popup
	/// when it shows all grades): the inventory takes many picks.
	/// </summary>
	private void OpenDisAssembly()
	{
		int grade = _selectedGrade;
		EquipmentDetailPopup shown = (_detailSetPopup != null && _detailSetPopup.isOpened) ? _detailSetPopup : _detailPopup;
		if (Global.IsValidValue(grade) == false && shown != null && shown.isOpened && shown.equipmentData != null)
			grade = shown.equipmentData.data.equipGrade;

		ClosePopupWindow();
		CloseIfOpened(WindowType.EquipmentDisAssembly);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentDisAssembly);
		EquipmentDisAssemblyGUI disAssembly = GUIManager.instance.GetWindow(WindowType.EquipmentDisAssembly) as EquipmentDisAssemblyGUI;
		if (disAssembly == null)
			return;

		disAssembly.currentShowGrade = grade;
		disAssembly.OnDisAssemblySelectCanceltEvent -= OnDisAssemblySelectCancel;
		disAssembly.OnDisAssemblySelectCanceltEvent += OnDisAssemblySelectCancel;
		GUIManager.instance.OpenWindow(WindowType.EquipmentDisAssembly);
		InitInventory(EquipmentMenuType.DisAssembly, null, grade);
	}

	/// <summary>
	/// Closes the menu and its popups and returns to where it was opened from: hero info when it
	/// came from there, the lobby otherwise.
	/// </summary>
	public void OnHomeButtonPressed()
	{
		ClosePopupWindow();
		CloseIfOpened(WindowType.EquipmentDisAssembly);
		GUIManager.instance.CloseWindow(WindowType.EquipmentMenu);

		WindowType backWindow = (_backMenuType == EquipmentMenuTransferType.FromHeroMenuToEquipMenu) ? WindowType.HeroInfo : WindowType.MainLobby;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, backWindow);
		GUIManager.instance.OpenWindow(backWindow);

		_backMenuType = EquipmentMenuTransferType.None;
	}

	public override bool CloseWindow()
	{
		_menuType = EquipmentMenuType.Set;
		return base.CloseWindow();
	}

	#endregion // Popup

	#region DetailPopup

	/// <summary>
	/// Set equipment shows in the set popup, which offers divert; other equipment in the plain one.
	/// </summary>
	private void OpenDetailPopup(InventoryEquipmentData equipData)
	{
		CloseDetailPopup();

		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		EquipmentDetailPopup popup;
		if (equipData.isSetEquip())
			popup = _detailSetPopup = _detailSetPopup ?? CreateDetailPopup(widgetGUIPrefabs.equipmentDetailSetPopupInEquipMenu);
		else
			popup = _detailPopup = _detailPopup ?? CreateDetailPopup(widgetGUIPrefabs.equipmentDetailPopupInEquipMenu);

		if (popup != null)
			popup.UpdateDisplay(equipData, default(EquipmentDetailPopupType));
	}

	private EquipmentDetailPopup CreateDetailPopup(EquipmentDetailPopup prefab)
	{
		if (prefab == null)
			return null;

		EquipmentDetailPopup popup = Instantiate(prefab) as EquipmentDetailPopup;
		UtilFunc.SetTransform(popup.gameObject, transform, prefab.transform);
		popup.OnWearButtonEvent += OnWearButtonPressed;
		popup.OnOptionChangeEvent += OnOptionChangeButtonPressed;
		return popup;
	}

	private void CloseDetailPopup()
	{
		if (_detailPopup != null && _detailPopup.isOpened)
			_detailPopup.CloseWindow();
		if (_detailSetPopup != null && _detailSetPopup.isOpened)
			_detailSetPopup.CloseWindow();
	}

	#endregion // DetailPopup

	#region EventHandler

	/// <summary>
	/// Selecting equipment in the inventory shows its detail popup; taking the selection off
	/// closes it. In divert it is shown as a candidate ingredient, in transcend it is the material,
	/// in disassembly it is added to or taken from what is disassembled.
	/// </summary>
	private void OnSelectInventoryItem(InventoryDataBase item, bool isSelect)
	{
		InventoryEquipmentData equipData = item as InventoryEquipmentData;
		switch (_menuType)
		{
		case EquipmentMenuType.Divert:
			EquipmentJPDivertInvenGUI divertInven = GUIManager.instance.GetWindow(WindowType.EquipmentJPDivertInven) as EquipmentJPDivertInvenGUI;
			if (isSelect && equipData != null && divertInven != null)
				divertInven.SelectEquipment(equipData.instanceId);
			return;
		case EquipmentMenuType.Transcend:
			EquipmentTranscendPopupGUI transcend = GUIManager.instance.GetWindow(WindowType.EquipmentTranscend) as EquipmentTranscendPopupGUI;
			if (transcend != null)
				transcend.AddMaterial(isSelect ? equipData : null);
			return;
		case EquipmentMenuType.DisAssembly:
			EquipmentDisAssemblyGUI disAssembly = GUIManager.instance.GetWindow(WindowType.EquipmentDisAssembly) as EquipmentDisAssemblyGUI;
			if (equipData == null || disAssembly == null)
				return;
			if (isSelect)
				disAssembly.AddSelectEquipment(equipData.instanceId);
			else
				disAssembly.RemoveSelectEquipment(equipData.instanceId);
			return;
		}

		if (isSelect && equipData != null)
			OpenDetailPopup(equipData);
		else
			CloseDetailPopup();
	}

	/// <summary>
	/// Wear asks the server to put the equipment on the hero the menu was opened for; a belonging
	/// item is confirmed first. Take off asks the same for the hero that wears it, and the reply
	/// names the equipment as taken off. Nothing changes before the reply.
	/// </summary>
	private void OnWearButtonPressed(InventoryEquipmentData equipData, bool isWear)
	{
		if (isWear == false)
		{
			NetworkManager.instance.SendSetEquipment(equipData.creatureInstanceID, equipData.instanceId, false);
			return;
		}

		if (equipData.isBelong())
		{
			_wearConfirmEquip = equipData;
			AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(ClientMessage.ConfirmEquipSetWithBelong), OnConfirmWearBelong);
			return;
		}

		NetworkManager.instance.SendSetEquipment(_selectedCreatureID, equipData.instanceId, false);
	}

	private void OnConfirmWearBelong(MessageBoxResult result)
	{
		InventoryEquipmentData equipData = _wearConfirmEquip;
		_wearConfirmEquip = null;

		if (result.resultType != MessageBoxResultType.OK || equipData == null)
			return;

		NetworkManager.instance.SendSetEquipment(_selectedCreatureID, equipData.instanceId, false);
	}

	/// <summary>
	/// Option change asks first, then asks the server to change the options (none locked).
	/// </summary>
	private void OnOptionChangeButtonPressed(InventoryEquipmentData equipData)
	{
		_optionChangeConfirmEquip = equipData;
		AlarmManager.instance.AlarmClientMessageSelectType(StringTableManager.GetString(ClientMessage.ConfirmOptionChange), OnConfirmOptionChange);
	}

	private void OnConfirmOptionChange(MessageBoxResult result)
	{
		InventoryEquipmentData equipData = _optionChangeConfirmEquip;
		_optionChangeConfirmEquip = null;

		if (result.resultType != MessageBoxResultType.OK || equipData == null)
			return;

		NetworkManager.instance.SendOptionChangeEquipment(equipData.instanceId, new int[0]);
	}

	private void OnDisAssemblyButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		OpenDisAssembly();
	}

	/// <summary>
	/// Disassembly ended or its picks were cancelled: the list is read again with no pick.
	/// </summary>
	private void OnDisAssemblySelectCancel()
	{
		if (rightInventory == null)
			return;

		rightInventory.ClearSelectItems(true);
		rightInventory.AllUpdateItems(false);
	}

	/// <summary>
	/// The close button of the lord info leaves disassembly for wearing.
	/// </summary>
	private void OnCloseButtonInLordInfo()
	{
		if (_menuType != EquipmentMenuType.DisAssembly)
			return;

		CloseIfOpened(WindowType.EquipmentDisAssembly);
		InitInventory(EquipmentMenuType.Set);
	}

	/// <summary>
	/// The equipment menu's modes are entered from the popups' events: divert from the set popup,
	/// transcend from the detail popup and again after each transcend; the transcend popup's cancel
	/// returns to wearing and its item choice takes the equipment pick off. The hero wears or takes
	/// off the equipment: the popup closes and the list is read again.
	/// </summary>
	private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
		switch (invenEvent)
		{
		case EquipInventoryEventType.OpenDivert:
			OpenDivert(instanceID);
			return;
		case EquipInventoryEventType.OpenTranscendPopup:
			OpenTranscendPopup(instanceID);
			return;
		case EquipInventoryEventType.CloseTranscendPopup:
			InitInventory(EquipmentMenuType.Set);
			return;
		case EquipInventoryEventType.ChoiceTranscendItem:
			if (rightInventory != null)
				rightInventory.ClearSelectItems(true);
			return;
		}

		if (invenEvent != EquipInventoryEventType.SetEquipment || isSuccess == false)
			return;

		if (creatureInstanceID != _selectedCreatureID)
			return;

		if (Global.IsValidValue(instanceID))
			_selectedEquipmentID = instanceID;

		CloseDetailPopup();

		if (rightInventory != null)
			rightInventory.AllUpdateItems(false);
	}

	#endregion // EventHandler
}
