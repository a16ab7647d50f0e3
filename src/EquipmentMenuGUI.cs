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

	private EquipmentMenuTransferType _backMenuType = EquipmentMenuTransferType.None;
	private EquipmentMenuType _menuType = EquipmentMenuType.Set;

	private long _selectedCreatureID = -1;
	private long _selectedEquipmentID = -1;
	private int _selectedGrade = -1;
	private EquipCategory _selectedCategory = EquipCategory.None;

	/// <summary>
	/// Qualities and slots whose equipment cannot be selected for disassembly; null for none.
	/// </summary>
	private bool[] _blockQualities = null;
	private bool[] _blockParts = null;

	/// <summary>
	/// Detail popup of the inventory equipment selected; made from the widget prefab on first use.
	/// </summary>
	private EquipmentDetailPopup _detailPopup = null;

	/// <summary>
	/// Equipment kept while the player answers the confirm for wearing a belonging item.
	/// </summary>
	private InventoryEquipmentData _wearConfirmEquip = null;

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

	public bool[] blockQualities
	{
		get { return _blockQualities; }
	}

	public bool[] blockParts
	{
		get { return _blockParts; }
	}

	#endregion // Property

	#region MonoBehaviour func

	protected override void Awake()
	{
		base.Awake();

		if (rightInventory != null)
			rightInventory.OnSelectItemEvent += OnSelectInventoryItem;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnEquipInventory += OnEquipInventory;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnEquipInventory -= OnEquipInventory;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		if (rightInventory != null)
			rightInventory.OnSelectItemEvent -= OnSelectInventoryItem;

		if (_detailPopup != null)
			_detailPopup.OnWearButtonEvent -= OnWearButtonPressed;
	}

	#endregion // MonoBehaviour func

	#region Display

	/// <summary>
	/// Opens the menu (when closed) for the hero, equipment, grade and slot it was asked for, and
	/// refreshes the inventory. The transfer type is where the home button returns to.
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
	}

	public void UpdateInventoryOnTutorial()
	{
		if (rightInventory != null)
			rightInventory.UpdateDisplayAllItem();
	}

	/// <summary>
	/// Keeps the qualities and slots that disassembly may not select and refreshes the inventory.
	/// </summary>
	public void BlockSelect(bool[] qualities, bool[] parts)
	{
		_blockQualities = qualities;
		_blockParts = parts;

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
	/// Closes every popup opened over the menu.
	/// </summary>
	public void ClosePopupWindow()
	{
		CloseDetailPopup();
		CloseIfOpened(WindowType.EquipmentGradeUp);
		CloseIfOpened(WindowType.EquipmentSmelt);
		CloseIfOpened(WindowType.EquipmentOptionChange);
		CloseIfOpened(WindowType.EquipmentDisAssembly);
		CloseIfOpened(WindowType.EquipmentDivert);
		CloseIfOpened(WindowType.EquipmentJPDivert);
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
		_menuType = nextMenuType;

		if (rightInventory != null)
			rightInventory.ClearSelectItems(true);
	}

	/// <summary>
	/// Closes the menu and its popups and returns to where it was opened from: hero info when it
	/// came from there, the lobby otherwise.
	/// </summary>
	public void OnHomeButtonPressed()
	{
		ClosePopupWindow();
		GUIManager.instance.CloseWindow(WindowType.EquipmentMenu);

		WindowType backWindow = (_backMenuType == EquipmentMenuTransferType.FromHeroMenuToEquipMenu) ? WindowType.HeroInfo : WindowType.MainLobby;
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, backWindow);
		GUIManager.instance.OpenWindow(backWindow);

		_backMenuType = EquipmentMenuTransferType.None;
	}

	public override bool CloseWindow()
	{
		_blockQualities = null;
		_blockParts = null;
		return base.CloseWindow();
	}

	#endregion // Popup

	#region DetailPopup

	private void OpenDetailPopup(InventoryEquipmentData equipData)
	{
		if (_detailPopup == null)
		{
			WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			EquipmentDetailPopup prefab = widgetGUIPrefabs.equipmentDetailPopupInEquipMenu;
			if (prefab == null)
				return;

			_detailPopup = Instantiate(prefab) as EquipmentDetailPopup;
			UtilFunc.SetTransform(_detailPopup.gameObject, transform, prefab.transform);
			_detailPopup.OnWearButtonEvent += OnWearButtonPressed;
		}

		_detailPopup.UpdateDisplay(equipData, default(EquipmentDetailPopupType));
	}

	private void CloseDetailPopup()
	{
		if (_detailPopup != null && _detailPopup.isOpened)
			_detailPopup.CloseWindow();
	}

	#endregion // DetailPopup

	#region EventHandler

	/// <summary>
	/// Selecting equipment in the inventory shows its detail popup; taking the selection off
	/// closes it.
	/// </summary>
	private void OnSelectInventoryItem(InventoryDataBase item, bool isSelect)
	{
		InventoryEquipmentData equipData = item as InventoryEquipmentData;
		if (isSelect && equipData != null)
			OpenDetailPopup(equipData);
		else
			CloseDetailPopup();
	}

	/// <summary>
	/// Wear asks the server to put the equipment on the hero the menu was opened for; a belonging
	/// item is confirmed first. Nothing changes before the reply. Take-off is not handled here.
	/// </summary>
	private void OnWearButtonPressed(InventoryEquipmentData equipData, bool isWear)
	{
		if (isWear == false)
			return;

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
	/// The hero wears the equipment: it leaves the inventory list, so the popup closes and the
	/// list is read again.
	/// </summary>
	private void OnEquipInventory(EquipInventoryEventType invenEvent, long instanceID, bool isSuccess, long creatureInstanceID)
	{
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
