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
			rightInventory.ClearSelectItems(false);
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
}
