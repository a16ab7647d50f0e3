/*
 * Provides a top bar for menu windows that extends the lobby bar with a title, close and home
 * buttons, a background and an info group of cost slots. InitAsMenu sets the current menu, fills
 * the slots through Refresh, and decides per menu which of home, chatting and background stay
 * visible. While the window is open, item updates from EventGenerator redraw only the slot whose
 * reward type matches the changed item, and UpdateDataGUI adjusts a slot's shown amount locally.
 * Close and home presses are forwarded to their events, a slot's shop press goes to
 * OnShopBuyButton, and the chatting button opens the chat window.
 */
using UnityEngine;

public class LordInfoGUI : LordInfoLobbyGUI
{
	public delegate void OnCloseButtonInLordInfoHandler();

	public delegate void OnHomeButtonInLordInfoHandler();

	[SerializeField]
	private UILabel uiMenuTitle;

	[SerializeField]
	public UIButton uiCloseButton;

	[SerializeField]
	public UIButton uiHomeButton;

	[SerializeField]
	public GameObject uiInfoGroup;

	[SerializeField]
	public GameObject uiBackground;

	public event OnCloseButtonInLordInfoHandler OnCloseButtonInLordInfoEvent;

	public event OnHomeButtonInLordInfoHandler OnHomeButtonInLordInfoEvent;

	/// <summary>
	/// Overrides the base Awake without calling it. It wires the three buttons and every cost
	/// slot's shop event, and OnDestroy removes all of them again.
	/// </summary>
	protected override void Awake()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		UIEventListener.Get(uiHomeButton.gameObject).onClick += OnHomeButtonPressed;
		UIEventListener.Get(uiChattingButton.gameObject).onClick += OnChattingButtonClick;
		for (int i = 0; i < uiCostElements.Length; i++)
		{
			uiCostElements[i].OnShopRewardBuyEvent += OnShopBuyButton;
		}
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	/// <summary>
	/// Game events are subscribed in Start and removed in OnDestroy, so they arrive even while the
	/// window is closed, but OnUpdateItem drops them unless the window is open.
	/// </summary>
	protected override void Start()
	{
		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
		EventGenerator.instance.OnItemInventory += OnItemInventory;
		EventGenerator.instance.OnUpdateItem += OnUpdateItem;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
		EventGenerator.instance.OnItemInventory -= OnItemInventory;
		EventGenerator.instance.OnUpdateItem -= OnUpdateItem;
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
		}
		if (uiHomeButton != null)
		{
			UIEventListener.Get(uiHomeButton.gameObject).onClick -= OnHomeButtonPressed;
		}
		if (uiChattingButton != null)
		{
			UIEventListener.Get(uiChattingButton.gameObject).onClick -= OnChattingButtonClick;
		}
		for (int i = 0; i < uiCostElements.Length; i++)
		{
			if (uiCostElements[i] != null)
			{
				uiCostElements[i].OnShopRewardBuyEvent -= OnShopBuyButton;
			}
		}
	}

	public override bool OpenWindow()
	{
		// Each time the window opens, the chatting button's state is set from the guild chat alarm
		// setting before the base class opens it.
		if (null != uiChattingButton)
		{
			if (GameConfig.instance.chattingGuildAlarm)
			{
				uiChattingButton.state = ButtonState.On;
			}
			else
			{
				uiChattingButton.state = ButtonState.Off;
			}
		}
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	/// <summary>
	/// The stamina and PVP stamina slot indices and currentMenuType must be set before Refresh,
	/// which reads currentMenuType to decide which slots are used.
	/// </summary>
	public void InitAsMenu(MenuType menuType)
	{
		staminaIndex = GetIndexAsCostType(menuType, RewardType.Stamina);
		pvpStaminaIndex = GetIndexAsCostType(menuType, RewardType.PVPStaminaPotion);
		currentMenuType = menuType;
		// Home and chatting start hidden. The switch below turns them on only for the menus it
		// names, so any other menu keeps both off.
		uiHomeButton.gameObject.SetActive(false);
		uiChattingButton.gameObject.SetActive(false);
		uiMenuTitle.text = StringTableManager.GetString(menuType);
		uiLordGroup.SetActive(false);
		uiBackground.SetActive(true);
		int num = Refresh();
		// When the menu has no cost types at all, the whole info group is hidden.
		if (num == 0)
		{
			uiInfoGroup.gameObject.SetActive(false);
		}
		else
		{
			uiInfoGroup.gameObject.SetActive(true);
		}
		switch (menuType)
		{
		case MenuType.DailyDungeon:
		case MenuType.InfinityDungeon:
		case MenuType.GuildRaid:
		case MenuType.DungeonList:
		case MenuType.DimensionList:
		case MenuType.DimensionDetailInfo:
		case MenuType.PVPMain:
		case MenuType.PVPHonorShop:
		case MenuType.ExpeditionMain:
		case MenuType.ExpeditionOrganizer:
		case MenuType.HeroMenu:
		case MenuType.SmeltMaterialChange:
		case MenuType.InventoryAttackTeam:
		case MenuType.GuildRaidDetailInfo:
		case MenuType.GuildShop:
		case MenuType.DefenseList:
		case MenuType.DefenseDetailInfo:
			uiHomeButton.gameObject.SetActive(true);
			break;
		case MenuType.EquipmentGradeUp:
		case MenuType.EquipmentSmelt:
		case MenuType.EquipmentOptionChange:
		case MenuType.EquipmentDivert:
		case MenuType.GoldShopTab1:
		case MenuType.GoldShopTab2:
			uiHomeButton.gameObject.SetActive(false);
			break;
		case MenuType.EquipmentMenu:
		{
			EquipmentMenuGUI equipmentMenuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
			// In the equipment menu, the home button depends on where the menu was opened from: it
			// is hidden when coming from the inventory or from no recorded source.
			if (equipmentMenuGUI.backMenuType == EquipmentMenuTransferType.Inventory || equipmentMenuGUI.backMenuType == EquipmentMenuTransferType.None)
			{
				uiHomeButton.gameObject.SetActive(false);
			}
			else
			{
				uiHomeButton.gameObject.SetActive(true);
			}
			break;
		}
		case MenuType.DungeonNormalDetailInfo:
		case MenuType.DungeonScenarioDetailInfo:
			// On dungeon detail screens, home shows only once this region's main missions count as
			// cleared.
			if (DungeonManager.instance.IsClearRegion(256, DungeonMissionType.Main))
			{
				uiHomeButton.gameObject.SetActive(true);
			}
			else
			{
				uiHomeButton.gameObject.SetActive(false);
			}
			break;
		case MenuType.GrowStrongWayMenu:
			uiHomeButton.gameObject.SetActive(false);
			break;
		case MenuType.GuildLobby:
			uiChattingButton.gameObject.SetActive(true);
			break;
		case MenuType.GuildManager:
			uiHomeButton.gameObject.SetActive(true);
			break;
		}
		// Detail-info menus drop the background regardless of how the home button was set above.
		switch (menuType)
		{
		case MenuType.DungeonNormalDetailInfo:
		case MenuType.DungeonScenarioDetailInfo:
		case MenuType.DimensionDetailInfo:
		case MenuType.GuildRaidDetailInfo:
		case MenuType.DefenseDetailInfo:
			uiBackground.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Asks GameRule for the cost type of each slot index in the current menu, hides slots that get
	/// None, fills the others, and returns how many were shown. For example, with four slots and a
	/// menu defining types only for indices 0 and 1, slots 2 and 3 are hidden and 2 is returned.
	/// </summary>
	public int Refresh()
	{
		int num = 0;
		for (int i = 0; i < uiCostElements.Length; i++)
		{
			RewardType costTypeInMenuAtIndex = GameRule.GetCostTypeInMenuAtIndex(currentMenuType, i);
			if (costTypeInMenuAtIndex == RewardType.None)
			{
				uiCostElements[i].gameObject.SetActive(false);
				continue;
			}
			uiCostElements[i].gameObject.SetActive(true);
			SetCostType(uiCostElements[i], costTypeInMenuAtIndex);
			num++;
		}
		return num;
	}

	public void HideHomeButton()
	{
		uiHomeButton.gameObject.SetActive(false);
	}

	public void HideBackground()
	{
	}

	/// <summary>
	/// Each case maps one item id to a reward type and redraws only that slot, and only if the
	/// current menu has a slot for it. Item ids not listed, and every update that arrives while the
	/// window is closed, are ignored.
	/// </summary>
	protected void OnUpdateItem(int itemID)
	{
		if (!isOpened)
		{
			return;
		}
		switch (itemID)
		{
		case 1048577:
		{
			RewardType rewardType3 = RewardType.Diamond;
			int indexAsCostType3 = GetIndexAsCostType(currentMenuType, rewardType3);
			if (Global.IsValidValue(indexAsCostType3))
			{
				SetCostType(uiCostElements[indexAsCostType3], rewardType3);
			}
			break;
		}
		case 1179648:
		{
			RewardType rewardType14 = RewardType.PerpectDivert;
			int indexAsCostType14 = GetIndexAsCostType(currentMenuType, rewardType14);
			if (Global.IsValidValue(indexAsCostType14))
			{
				SetCostType(uiCostElements[indexAsCostType14], rewardType14);
			}
			break;
		}
		case 1179649:
		{
			RewardType rewardType13 = RewardType.Divert1Grade;
			int indexAsCostType13 = GetIndexAsCostType(currentMenuType, rewardType13);
			if (Global.IsValidValue(indexAsCostType13))
			{
				SetCostType(uiCostElements[indexAsCostType13], rewardType13);
			}
			break;
		}
		case 1179650:
		{
			RewardType rewardType8 = RewardType.Divert2Grade;
			int indexAsCostType8 = GetIndexAsCostType(currentMenuType, rewardType8);
			if (Global.IsValidValue(indexAsCostType8))
			{
				SetCostType(uiCostElements[indexAsCostType8], rewardType8);
			}
			break;
		}
		case 1179651:
		{
			RewardType rewardType6 = RewardType.Divert3Grade;
			int indexAsCostType6 = GetIndexAsCostType(currentMenuType, rewardType6);
			if (Global.IsValidValue(indexAsCostType6))
			{
				SetCostType(uiCostElements[indexAsCostType6], rewardType6);
			}
			break;
		}
		case 1179652:
		{
			RewardType rewardType12 = RewardType.Divert4Grade;
			int indexAsCostType12 = GetIndexAsCostType(currentMenuType, rewardType12);
			if (Global.IsValidValue(indexAsCostType12))
			{
				SetCostType(uiCostElements[indexAsCostType12], rewardType12);
			}
			break;
		}
		case 1179653:
		{
			RewardType rewardType2 = RewardType.Divert5Grade;
			int indexAsCostType2 = GetIndexAsCostType(currentMenuType, rewardType2);
			if (Global.IsValidValue(indexAsCostType2))
			{
				SetCostType(uiCostElements[indexAsCostType2], rewardType2);
			}
			break;
		}
		case 1376257:
		{
			RewardType rewardType15 = RewardType.SoulStone;
			int indexAsCostType15 = GetIndexAsCostType(currentMenuType, rewardType15);
			if (Global.IsValidValue(indexAsCostType15))
			{
				SetCostType(uiCostElements[indexAsCostType15], rewardType15);
			}
			break;
		}
		case 1441793:
		{
			RewardType rewardType11 = RewardType.SoulGearChangePiece;
			int indexAsCostType11 = GetIndexAsCostType(currentMenuType, rewardType11);
			if (Global.IsValidValue(indexAsCostType11))
			{
				SetCostType(uiCostElements[indexAsCostType11], rewardType11);
			}
			break;
		}
		case 1507329:
		{
			RewardType rewardType4 = RewardType.SoulGearChange;
			int indexAsCostType4 = GetIndexAsCostType(currentMenuType, rewardType4);
			if (Global.IsValidValue(indexAsCostType4))
			{
				SetCostType(uiCostElements[indexAsCostType4], rewardType4);
			}
			break;
		}
		case 2097153:
		{
			RewardType rewardType9 = RewardType.DefenseCoin1;
			int indexAsCostType9 = GetIndexAsCostType(currentMenuType, rewardType9);
			if (Global.IsValidValue(indexAsCostType9))
			{
				SetCostType(uiCostElements[indexAsCostType9], rewardType9);
			}
			break;
		}
		case 2097154:
		{
			RewardType rewardType5 = RewardType.DefenseCoin2;
			int indexAsCostType5 = GetIndexAsCostType(currentMenuType, rewardType5);
			if (Global.IsValidValue(indexAsCostType5))
			{
				SetCostType(uiCostElements[indexAsCostType5], rewardType5);
			}
			break;
		}
		case 2097155:
		{
			RewardType rewardType = RewardType.DefenseCoin3;
			int indexAsCostType = GetIndexAsCostType(currentMenuType, rewardType);
			if (Global.IsValidValue(indexAsCostType))
			{
				SetCostType(uiCostElements[indexAsCostType], rewardType);
			}
			break;
		}
		}
	}

	public void OnCloseButtonPressed(GameObject go)
	{
		// The cancel sound plays only if something is subscribed; with no listener the press does
		// nothing.
		OnCloseButtonInLordInfoHandler onCloseButtonInLordInfoEvent = this.OnCloseButtonInLordInfoEvent;
		if (onCloseButtonInLordInfoEvent != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			onCloseButtonInLordInfoEvent();
		}
	}

	private void OnHomeButtonPressed(GameObject go)
	{
		OnHomeButtonInLordInfoHandler onHomeButtonInLordInfoEvent = this.OnHomeButtonInLordInfoEvent;
		if (onHomeButtonInLordInfoEvent != null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			onHomeButtonInLordInfoEvent();
		}
	}

	private void OnChattingButtonClick(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.Chatting);
	}

	/// <summary>
	/// Adds amount to the shown number without fetching fresh data. The slot's text is read with
	/// commas stripped, parsed, and written back through the integer SetCost, which also resets its
	/// icon and shop button. For example, a slot showing "1,200" with amount 50 becomes 1250 before
	/// formatting. The reward type must have a slot in the current menu, and its text must parse as
	/// an integer.
	/// </summary>
	public void UpdateDataGUI(int amount, RewardType rewardtype)
	{
		int indexAsCostType = GetIndexAsCostType(currentMenuType, rewardtype);
		string value = uiCostElements[indexAsCostType].value;
		int num = int.Parse(value);
		num += amount;
		uiCostElements[indexAsCostType].SetCost(rewardtype, num, string.Empty);
	}

	/// <summary>
	/// Hands the close button to the tutorial for three phases, and only when that button exists
	/// and is itself active.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject gameObject = null;
		switch (uiType)
		{
		case TutorialUIBtnPhase.WorldMapBackButton:
		case TutorialUIBtnPhase.RegionExit:
			gameObject = uiCloseButton.gameObject;
			break;
		case TutorialUIBtnPhase.LaboratoryExitButton:
			gameObject = uiCloseButton.gameObject;
			break;
		}
		if ((bool)gameObject && gameObject.activeSelf)
		{
			evnetbtn.SetEventGameObject(gameObject, gameObject.transform.parent, -1, true, true);
		}
	}
}
