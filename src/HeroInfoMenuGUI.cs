using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero info window: one hero (owned, or a table hero not owned yet) shown in one of the hero
/// menus (detail stats, skills, potential, level-up, rebirth, equipment). It remembers where it
/// was opened from, so its back button returns there. Each menu has its page; the level-up page
/// composes EXP from monsters chosen in the monster inventory, the skill page levels up a skill.
/// </summary>
public class HeroInfoMenuGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	private HeroInfoPotentialUPGUI _uiMenuPotentailUP = null;
	[SerializeField]
	private HeroInfoDetailInfoGUI uiMenuDetailInfo = null;
	[SerializeField]
	private HeroInfoRebirthGUI uiMenuRebirth = null;
	[SerializeField]
	private HeroInfoEquipmentGUI uiMenuEquipment = null;
	[SerializeField]
	private GameObject uiMenuLevelUP = null;
	[SerializeField]
	private GameObject uiMenuSkillInfo = null;

	/// <summary>
	/// One tab per HeroMenuType, in its order.
	/// </summary>
	[SerializeField]
	private SpriteOnOff[] uiMenuButtons = new SpriteOnOff[0];
	[SerializeField]
	private UIButton uiEXPComposeButton = null;
	/// <summary>
	/// One level-up button per skill slot of the hero (skillId 0 to 3).
	/// </summary>
	[SerializeField]
	private UIButton[] uiSkillLevelUpButtons = new UIButton[0];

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

	#region MonoBehaviour

	protected override void Awake()
	{
		for (int i = 0; i < uiMenuButtons.Length; ++i)
		{
			if (uiMenuButtons[i] != null)
				UIEventListener.Get(uiMenuButtons[i].gameObject).onClick += OnMenuButtonPressed;
		}

		if (uiEXPComposeButton != null)
			UIEventListener.Get(uiEXPComposeButton.gameObject).onClick += OnEXPComposeButtonPressed;

		for (int i = 0; i < uiSkillLevelUpButtons.Length; ++i)
		{
			if (uiSkillLevelUpButtons[i] != null)
				UIEventListener.Get(uiSkillLevelUpButtons[i].gameObject).onClick += OnSkillLevelUpButtonPressed;
		}

		// Kept while closed: the monster inventory opened for the EXP compose comes back here.
		EventGenerator.instance.OnMonsterInventoryBackEvent += OnMonsterInventoryBack;
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnMonsterInventoryBackEvent -= OnMonsterInventoryBack;
	}

	#endregion // MonoBehaviour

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
		UpdateMenu();
	}

	/// <summary>
	/// Shows a hero that is not owned: only its table data, in the detail menu.
	/// </summary>
	public void OnSelectItemAtCreatureData(CreatureData data)
	{
		_invenCreatureData = null;
		_creatureData = data;
		_currentMenu = HeroMenuType.DetailStat;
		UpdateMenu();
	}

	/// <summary>
	/// Opens on the hero's base data; null keeps the hero already chosen.
	/// </summary>
	public void OnOpenInfoBaseData(InventoryCreatureData invenData)
	{
		if (invenData != null)
		{
			OnSelectItemAtInvenData(invenData, HeroMenuType.DetailStat);
			return;
		}
		_currentMenu = HeroMenuType.DetailStat;
		UpdateMenu();
	}

	/// <summary>
	/// Opens on the menu chosen last (or the detail menu).
	/// </summary>
	public void OpenMenu()
	{
		if (_invenCreatureData == null && _creatureData == null && InventoryCreatureManager.instance.count > 0)
		{
			OnSelectItemAtInvenData(InventoryCreatureManager.instance.GetItem(0), _currentMenu);
			return;
		}
		UpdateMenu();
	}

	/// <summary>
	/// Opens the page of the current menu for the hero shown and closes the others. A hero not
	/// owned has only the detail page.
	/// </summary>
	private void UpdateMenu()
	{
		if (_invenCreatureData == null)
			_currentMenu = HeroMenuType.DetailStat;

		for (int i = 0; i < uiMenuButtons.Length; ++i)
		{
			if (uiMenuButtons[i] != null)
				uiMenuButtons[i].state = (i == (int)_currentMenu) ? ButtonState.On : ButtonState.Off;
		}

		ShowPage(uiMenuDetailInfo, HeroMenuType.DetailStat);
		ShowPage(_uiMenuPotentailUP, HeroMenuType.Potential);
		ShowPage(uiMenuRebirth, HeroMenuType.Rebirth);
		ShowPage(uiMenuEquipment, HeroMenuType.Equipment);
		if (uiMenuLevelUP != null)
			uiMenuLevelUP.SetActive(_currentMenu == HeroMenuType.LevelUP);
		if (uiMenuSkillInfo != null)
			uiMenuSkillInfo.SetActive(_currentMenu == HeroMenuType.SkillInfo);

		switch (_currentMenu)
		{
		case HeroMenuType.DetailStat:
			if (_invenCreatureData != null)
				uiMenuDetailInfo.UpdateDisplay(_invenCreatureData);
			else if (_creatureData != null)
				uiMenuDetailInfo.UpdateDisplay(_creatureData, null, null);
			break;
		case HeroMenuType.Potential:
			_uiMenuPotentailUP.UpdateDisplay(_invenCreatureData);
			break;
		case HeroMenuType.Rebirth:
			uiMenuRebirth.UpdateDisplay(_invenCreatureData);
			break;
		case HeroMenuType.Equipment:
			uiMenuEquipment.UpdateDisplay(_invenCreatureData);
			break;
		}
	}

	private void ShowPage(WindowGUI page, HeroMenuType menuType)
	{
		if (page == null)
			return;

		if (_currentMenu == menuType)
			page.OpenWindow();
		else if (page.isOpened)
			page.CloseWindow();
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

	#region Event

	private void OnMenuButtonPressed(GameObject go)
	{
		for (int i = 0; i < uiMenuButtons.Length; ++i)
		{
			if (uiMenuButtons[i] != null && uiMenuButtons[i].gameObject == go)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				OnSelectItemAtInvenData(_invenCreatureData, (HeroMenuType)i);
				return;
			}
		}
	}

	/// <summary>
	/// The level-up page: the monster inventory opens to choose the monsters whose EXP the hero
	/// takes; its OK sends them.
	/// </summary>
	private void OnEXPComposeButtonPressed(GameObject go)
	{
		if (_invenCreatureData == null)
			return;

		string failMessage = string.Empty;
		if (GameRule.CanCreatureComposeEXP(_invenCreatureData.instanceId, true, out failMessage) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(failMessage);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryMonster);
		InventoryMonsterGUI inventory = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		inventory.Init(InventoryKind.Monster, 10);
		inventory.expComposeCreature = _invenCreatureData;
		inventory.SetSelectMode(InventorySelectModeType.Ingredient);
		inventory.SetBackMenu(MonsterInventoryTransferMenuType.MonsterInventoryToHeroInfo);
		inventory.OnSelectItemsEvent -= OnSelectEXPIngredients;
		inventory.OnSelectItemsEvent += OnSelectEXPIngredients;

		CloseWindow();
		inventory.OpenInventory();
	}

	private void OnSelectEXPIngredients(List<long> selectedItems)
	{
		InventoryMonsterGUI inventory = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
		inventory.OnSelectItemsEvent -= OnSelectEXPIngredients;

		if (_invenCreatureData != null && selectedItems.Count > 0)
			NetworkManager.instance.SendSumExpCreature(_invenCreatureData.instanceId, new List<long>(selectedItems));
	}

	private void OnMonsterInventoryBack(MonsterInventoryTransferMenuType type)
	{
		if (type != MonsterInventoryTransferMenuType.MonsterInventoryToHeroInfo)
			return;

		OpenWindow();
		UpdateMenu();
	}

	/// <summary>
	/// The skill page: a skill of the hero goes up one level when the rule allows it.
	/// </summary>
	private void OnSkillLevelUpButtonPressed(GameObject go)
	{
		int index = System.Array.FindIndex(uiSkillLevelUpButtons, button => button != null && button.gameObject == go);
		if (index < 0 || _invenCreatureData == null)
			return;

		int skillID = _invenCreatureData.skillId(index);
		SkillData skillData = SkillDataManager.GetData(skillID);
		SkillLevelTable skillLevelTable = SkillLevelTableManager.GetData(skillID);
		bool isUsePerpectGene = false;
		if (GameRule.instance.IsEnableSkillLevelUp(_invenCreatureData, skillData, skillLevelTable, _invenCreatureData.SkillBaseLevel(skillID), true, out isUsePerpectGene, true) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSkillLevelupCreature(GameRule.GetCreatureID(_invenCreatureData.dataId), skillID);
	}

	#endregion // Event
}
