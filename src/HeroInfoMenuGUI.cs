using UnityEngine;

/// <summary>
/// The hero info window: one hero (owned, or a table hero not owned yet) shown in one of the hero
/// menus (detail stats, skills, potential, level-up, rebirth, equipment). It remembers where it
/// was opened from, so its back button returns there.
/// </summary>
public class HeroInfoMenuGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private HeroInfoPotentialUPGUI _uiMenuPotentailUP = null;

	private InventoryCreatureData _invenCreatureData = null;
	private CreatureData _creatureData = null;
	private HeroMenuType _currentMenu = HeroMenuType.DetailStat;
	private HeroInfoMenuTrasnferType _backMenuType = HeroInfoMenuTrasnferType.None;

	#endregion // Variable_Member

	#region Property

	public HeroInfoPotentialUPGUI uiMenuPotentailUP
	{
		get { return _uiMenuPotentailUP; }
	}

	public InventoryCreatureData invenCreatureData
	{
		get { return _invenCreatureData; }
	}

	/// <summary>
	/// The table row of the hero shown (also for a hero not owned).
	/// </summary>
	public CreatureData creatureData
	{
		get { return _invenCreatureData != null ? _invenCreatureData.data : _creatureData; }
	}

	public HeroMenuType currentMenu
	{
		get { return _currentMenu; }
	}

	public HeroInfoMenuTrasnferType backMenuType
	{
		get { return _backMenuType; }
	}

	#endregion // Property

	#region Function

	public void SetBackMenu(HeroInfoMenuTrasnferType backMenuType)
	{
		_backMenuType = backMenuType;
	}

	/// <summary>
	/// Shows an owned hero in a menu.
	/// </summary>
	public void OnSelectItemAtInvenData(InventoryCreatureData invenData, HeroMenuType menuType = HeroMenuType.DetailStat)
	{
		_invenCreatureData = invenData;
		_creatureData = invenData != null ? invenData.data : null;
		_currentMenu = menuType;
	}

	/// <summary>
	/// Shows a hero that is not owned: only its table data, in the detail menu.
	/// </summary>
	public void OnSelectItemAtCreatureData(CreatureData data)
	{
		_invenCreatureData = null;
		_creatureData = data;
		_currentMenu = HeroMenuType.DetailStat;
	}

	/// <summary>
	/// Opens on the hero's base data; null keeps the hero already chosen.
	/// </summary>
	public void OnOpenInfoBaseData(InventoryCreatureData invenData)
	{
		if (invenData != null)
		{
			OnSelectItemAtInvenData(invenData, HeroMenuType.DetailStat);
		}
		_currentMenu = HeroMenuType.DetailStat;
	}

	/// <summary>
	/// Opens on the menu chosen last (or the detail menu).
	/// </summary>
	public void OpenMenu()
	{
		if (_invenCreatureData == null && _creatureData == null && InventoryCreatureManager.instance.count > 0)
		{
			OnSelectItemAtInvenData(InventoryCreatureManager.instance.GetItem(0), _currentMenu);
		}
	}

	public void OpenDetailMenu()
	{
		_currentMenu = HeroMenuType.DetailStat;
		OpenMenu();
	}

	/// <summary>
	/// The home button: back to the lobby whatever the window was opened from.
	/// </summary>
	public void OnHomeButtonAtMenu()
	{
		CloseWindow();
		_backMenuType = HeroInfoMenuTrasnferType.None;
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	#endregion // Function
}
