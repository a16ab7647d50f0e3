/*
 * Shows one monster's portrait, name, description, experience value and sell price. The data comes
 * either from an inventory instance or from a creature data ID with a level. DecideWindowShape
 * picks the buttons, frame and vertical position by inventory select mode, then opens the window.
 * Dungeon search runs a chain of message boxes, and materialDungeonID carries the chosen dungeon
 * between them; the chain ends by sending the player to that region's dungeon list. Selling asks
 * for confirmation and sends a sell request, and the popup closes when EventGenerator reports a
 * completed sale. In gacha mode a scale tween plays on open and close.
 */
using System.Collections;
using UnityEngine;

public class MonsterDetailPopup : WindowGUI
{
	public delegate void OnDungeonSearchHandler();

	[SerializeField]
	private GameObject uiIconParent;

	[SerializeField]
	private GameObject uiBackground;

	[SerializeField]
	private GameObject uiDialogFrame;

	[SerializeField]
	private GameObject uiDialogFrame2;

	[SerializeField]
	private UILabel uiMonsterName;

	[SerializeField]
	private UILabel uiDesc;

	[SerializeField]
	private UILabel uiSellGold;

	[SerializeField]
	private UILabel uiGetEXP;

	[SerializeField]
	private SpriteOnOff uiDungeonSearchButton;

	[SerializeField]
	private SpriteOnOff uiSellButton;

	[SerializeField]
	private UIButton uiCloseButton;

	[SerializeField]
	private UIButton uiOKButton;

	/// <summary>
	/// Added only in gacha mode by OpenWindow. IECloseWindow is reached only in gacha mode, so this
	/// is set before that coroutine uses it.
	/// </summary>
	private PopupScaleTween popupTween;

	[SerializeField]
	private UILabel uiGetEXPTitle;

	[SerializeField]
	private UILabel uiSellTitle;

	private PortraitIconAsMonster monsterIcon;

	/// <summary>
	/// Null when the popup was opened from a creature data ID; that disables selling.
	/// </summary>
	private InventoryMonsterData curMonsterInvenData;

	private CreatureData curMonsterData;

	[HideInInspector]
	private InventorySelectModeType _currentInventoryModeType;

	private bool isShowGacha;

	/// <summary>
	/// Holds -1 until a move confirmation box is requested, then the dungeon ID that
	/// OnConfirmMoveForMaterial reads when the player answers.
	/// </summary>
	private int materialDungeonID = -1;

	public InventorySelectModeType currentInventoryModeType
	{
		get
		{
			return _currentInventoryModeType;
		}
	}

	public event OnDungeonSearchHandler OnDungeonSearchEvent;

	protected override void OnEnable()
	{
		// While enabled, any sell completion reported by EventGenerator closes this popup.
		EventGenerator.instance.OnSellShopItem += OnCompleteSellMonsterItem;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnSellShopItem -= OnCompleteSellMonsterItem;
	}

	protected override void Start()
	{
		uiDungeonSearchButton.SetLabel(StringTableManager.GetString(UIText.SearchDungeon));
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiSellButton.SetOffLabel(StringTableManager.GetString(UIText.CommonSell));
		uiSellButton.SetOnLabel(StringTableManager.GetString(UIText.CommonSell));
		uiGetEXPTitle.text = StringTableManager.GetString(UIText.GettingEXP);
		uiSellTitle.text = StringTableManager.GetString(UIText.CellPriceGold);
		UIEventListener.Get(uiDungeonSearchButton.gameObject).onClick += OnDungeonSearchButtonsPressed;
		UIEventListener.Get(uiSellButton.gameObject).onClick += OnSellButtonsPressed;
		// The close button and the OK button share one handler, so both follow the gacha tween
		// path when it applies.
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnOkButtonsPressed;
		UIEventListener.Get(uiOKButton.gameObject).onClick += OnOkButtonsPressed;
	}

	protected override void OnDestroy()
	{
		if (uiDungeonSearchButton != null)
		{
			UIEventListener.Get(uiDungeonSearchButton.gameObject).onClick -= OnDungeonSearchButtonsPressed;
		}
		if (uiSellButton != null)
		{
			UIEventListener.Get(uiSellButton.gameObject).onClick -= OnSellButtonsPressed;
		}
		if (uiCloseButton != null)
		{
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnOkButtonsPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOkButtonsPressed;
		}
	}

	public override bool OpenWindow()
	{
		// Each open registers OnOkButtonsPressed with InputController's popup stack, and
		// CloseWindow removes it.
		InputController.instance.PushPopup(OnOkButtonsPressed, false);
		if (isShowGacha)
		{
			if (popupTween == null)
			{
				popupTween = base.gameObject.AddComponent<PopupScaleTween>();
			}
			// isOpened is read before base.OpenWindow runs, so it reflects the state before this
			// call and picks the first-open or reopen tween.
			if (!isOpened)
			{
				popupTween.PlayOpen();
			}
			else
			{
				popupTween.PlayReOpen();
			}
		}
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		InputController.instance.RemoveAtPopupAction(OnOkButtonsPressed);
		return base.CloseWindow();
	}

	public void UpdateDisplayAsInstanceID(InventorySelectModeType selectMode, long monsterInvenDataID, bool isGacha = false)
	{
		isShowGacha = isGacha;
		_currentInventoryModeType = selectMode;
		// The ID must match an inventory item, because the result is dereferenced at once; the
		// level comes from that item.
		curMonsterInvenData = InventoryMonsterManager.instance.GetItem(monsterInvenDataID);
		curMonsterData = curMonsterInvenData.data;
		DecideWindowShape(curMonsterInvenData.level);
	}

	public void UpdateDisplayAsCreatureDataID(InventorySelectModeType selectMode, int monsterCreatureID, int level = 1)
	{
		// A creature-only view never uses the gacha tween and has no inventory data, so
		// DecideWindowShape turns the sell button off.
		isShowGacha = false;
		_currentInventoryModeType = selectMode;
		curMonsterInvenData = null;
		curMonsterData = CreatureDataManager.GetData(monsterCreatureID);
		DecideWindowShape(level);
	}

	private void DecideWindowShape(int level)
	{
		// The icon must exist before UpdateInfo, which writes into it.
		CreateIcon();
		UpdateInfo(level);
		// Ingredient mode shows only the OK button, with the first frame at y 0. Simple and
		// DetailInfoWithoutFunction show no buttons, the second frame and y -36.5, with the
		// background only in DetailInfoWithoutFunction. Every other mode shows the search and sell
		// buttons, with the first frame at y 0.
		if (_currentInventoryModeType == InventorySelectModeType.Ingredient)
		{
			uiDungeonSearchButton.state = ButtonState.Off;
			uiSellButton.state = ButtonState.Off;
			uiDungeonSearchButton.gameObject.SetActive(false);
			uiSellButton.gameObject.SetActive(false);
			uiOKButton.gameObject.SetActive(true);
			uiBackground.SetActive(true);
			uiDialogFrame.SetActive(true);
			uiDialogFrame2.SetActive(false);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, 0f, base.transform.localPosition.z);
		}
		else if (_currentInventoryModeType == InventorySelectModeType.Simple || _currentInventoryModeType == InventorySelectModeType.DetailInfoWithoutFunction)
		{
			uiDungeonSearchButton.gameObject.SetActive(false);
			uiSellButton.gameObject.SetActive(false);
			uiOKButton.gameObject.SetActive(false);
			if (_currentInventoryModeType == InventorySelectModeType.Simple)
			{
				uiBackground.SetActive(false);
			}
			else
			{
				uiBackground.SetActive(true);
			}
			uiDialogFrame.SetActive(false);
			uiDialogFrame2.SetActive(true);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, -36.5f, base.transform.localPosition.z);
		}
		else
		{
			uiDungeonSearchButton.state = ButtonState.On;
			uiSellButton.state = ButtonState.On;
			uiDungeonSearchButton.gameObject.SetActive(true);
			uiSellButton.gameObject.SetActive(true);
			uiOKButton.gameObject.SetActive(false);
			uiBackground.SetActive(true);
			uiDialogFrame.SetActive(true);
			uiDialogFrame2.SetActive(false);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, 0f, base.transform.localPosition.z);
		}
		// Runs after the mode branches, so the sell button can still be visible but in the Off
		// state, and OnSellButtonsPressed then returns without acting.
		if (curMonsterInvenData == null)
		{
			uiSellButton.state = ButtonState.Off;
		}
		OpenWindow();
	}

	private void CreateIcon()
	{
		// The icon is built once from the shared prefab and reused by later updates.
		if (!(monsterIcon != null))
		{
			WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			monsterIcon = Object.Instantiate(widgetGUIPrefabs.monsterIconPrefab) as PortraitIconAsMonster;
			UtilFunc.SetTransform(monsterIcon.gameObject, uiIconParent.transform, widgetGUIPrefabs.monsterIconPrefab.transform);
			monsterIcon.transform.localPosition = Vector3.zero;
		}
	}

	private void UpdateInfo(int level)
	{
		// An inventory item gives the icon its own data; otherwise the icon is built from creature
		// data and the passed level.
		if (curMonsterInvenData != null)
		{
			monsterIcon.UpdateDisplay(curMonsterInvenData);
		}
		else
		{
			monsterIcon.UpdateDisplay(curMonsterData, level);
		}
		uiMonsterName.text = curMonsterData.name;
		uiDesc.text = curMonsterData.description;
		// Experience uses the level, the creature ID and the inventory item when there is one; the
		// sell price depends only on the level.
		int num = GameRule.GetEXPAsMonsterIngredient(level, curMonsterData.creatureId, JobType.None, curMonsterInvenData);
		uiGetEXP.text = string.Format(StringTableManager.GetString(UIText.StatInteger), num);
		int monsterSellPrice = GameRule.instance.GetMonsterSellPrice(level);
		uiSellGold.text = string.Format(StringTableManager.GetString(UIText.StatInteger), monsterSellPrice);
	}

	private void OnDungeonSearchButtonsPressed(GameObject go)
	{
		// In Ingredient mode this button is hidden and Off, so a press here only plays the cancel
		// sound.
		if (_currentInventoryModeType == InventorySelectModeType.Ingredient)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		MessageBoxData messageBoxData = new MessageBoxData();
		int dungeonIDAsGetMonster = GameRule.GetDungeonIDAsGetMonster(curMonsterData.creatureId);
		// When no dungeon is found for this monster, a single OK box explains that and nothing
		// else happens.
		if (Global.IsInvalidValue(dungeonIDAsGetMonster))
		{
			messageBoxData.messageText = StringTableManager.GetString(ClientMessage.NoneDungeonForGetMonster);
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}
		DungeonData data = DungeonDataManager.GetData(dungeonIDAsGetMonster);
		RegionData data2 = RegionDataManager.GetData(data.regionId);
		string regionName = data2.regionName;
		string text = data.dgNo.ToString();
		string dgName = data.dgName;
		RegionType regionType = (RegionType)data2.regionType;
		string message = string.Empty;
		// The move offer is made when the dungeon can be entered, or for any Lost Island or daily
		// dungeon region whatever that check gives. Region access for those two types is checked
		// later in OnConfirmMoveForMaterial.
		if (GameRule.PossibleEnterDungeon(dungeonIDAsGetMonster) || regionType == RegionType.LostIsland || regionType == RegionType.DailyDungeon)
		{
			// Utilization 0 and 1 have fixed messages; any other value gets the message formatted
			// with region name, dungeon number and dungeon name.
			if (curMonsterData.utilization == 0)
			{
				message = StringTableManager.GetString(ClientMessage.ConfirmMoveForRebirthGolem);
			}
			else if (curMonsterData.utilization == 1)
			{
				message = StringTableManager.GetString(ClientMessage.ConfirmMoveForRebirthCuCu);
			}
			else
			{
				message = string.Format(StringTableManager.GetString(ClientMessage.ConfirmMoveForMaterial), regionName, text, dgName);
			}
			messageBoxData.messageText = message;
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
			messageBoxData.OnResultHandler += OnConfirmMoveForMaterial;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			// Stored for OnConfirmMoveForMaterial, which looks the dungeon up again from this ID.
			materialDungeonID = dungeonIDAsGetMonster;
		}
		else
		{
			message = string.Format(StringTableManager.GetString(ClientMessage.DidNotClearDungeonForMaterial), regionName, text, dgName);
			messageBoxData.messageText = message;
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
		}
	}

	private void OnConfirmMoveForMaterial(MessageBoxResult result)
	{
		// Cancel or any result other than OK ends the chain.
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		DungeonData data = DungeonDataManager.GetData(materialDungeonID);
		RegionData data2 = RegionDataManager.GetData(data.regionId);
		RegionType regionType = (RegionType)data2.regionType;
		string regionLockString = string.Empty;
		MessageBoxData messageBoxData = new MessageBoxData();
		if (regionType == RegionType.DailyDungeon)
		{
			// A daily dungeon region first needs its menu to be unlocked by dungeon clears;
			// otherwise the lock message is shown and the move stops.
			if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon))
			{
				regionLockString = StringTableManager.GetString(MenuLockType.DailyDungeon);
				messageBoxData.messageText = regionLockString;
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
				return;
			}
			GameEventInfo eventInfo = null;
			// With no valid event for the region, the player is offered the daily dungeon info
			// popup instead. Utilization values other than 0 and 1 leave the message empty.
			if (!EventManager.instance.IsValidEventRegion(data2.regionId, out eventInfo))
			{
				string text = string.Empty;
				if (curMonsterData.utilization == 0)
				{
					text = StringTableManager.GetString(ClientMessage.NoEventRebirthGolem);
				}
				else if (curMonsterData.utilization == 1)
				{
					text = StringTableManager.GetString(ClientMessage.NoEventCooCoo);
				}
				messageBoxData.messageText = text;
				messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
				messageBoxData.OnResultHandler += OnConfirmOpenDailyInfoPopup;
				MessageBoxManager.instance.RequestOpen(ref messageBoxData);
				return;
			}
		}
		else if (regionType == RegionType.LostIsland && !GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland))
		{
			regionLockString = StringTableManager.GetString(MenuLockType.LostIsland);
			messageBoxData.messageText = regionLockString;
			messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen(ref messageBoxData);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The popup closes before OnDungeonSearchEvent fires and before the target dungeon is set
		// and the region's dungeon list opens.
		CloseWindow();
		OnDungeonSearchHandler onDungeonSearchEvent = this.OnDungeonSearchEvent;
		if (onDungeonSearchEvent != null)
		{
			onDungeonSearchEvent();
		}
		DungeonManager.instance.targetMaterialDungeonID = materialDungeonID;
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(data.regionId);
	}

	private void OnConfirmOpenDailyInfoPopup(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResultType.OK)
		{
			return;
		}
		// The Create GUI event is sent before the window is opened.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DailyDungeoninfoPopup);
		GUIManager.instance.OpenWindow(WindowType.DailyDungeoninfoPopup);
	}

	private void OnSellButtonsPressed(GameObject go)
	{
		// Off whenever there is no inventory item, so curMonsterInvenData is set past this point
		// when DecideWindowShape set the state.
		if (uiSellButton.state == ButtonState.Off)
		{
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		MessageBoxData messageBoxData = new MessageBoxData();
		MonsterUtilType utilization = (MonsterUtilType)curMonsterInvenData.data.utilization;
		switch (utilization)
		{
		// Rebirth material, EXP and devil soul monsters get an extra warning line in the
		// confirmation box.
		case MonsterUtilType.RebirthMaterial:
		case MonsterUtilType.TakeEXP:
		case MonsterUtilType.DevilSoul:
			messageBoxData.warningMessage = StringTableManager.GetString(UIText.SelectSellMonsterConfirmWarning);
			break;
		}
		// The count is fixed at 1 and the price comes from the item's level.
		messageBoxData.messageText = string.Format(StringTableManager.GetString(UIText.SelectSellMonsterConfirm), 1, GameRule.instance.GetMonsterSellPrice(curMonsterInvenData.level));
		messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
		messageBoxData.OnResultHandler += OnMessageRecieve;
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}

	private void OnMessageRecieve(MessageBoxResult result)
	{
		if (result.resultType == MessageBoxResultType.OK)
		{
			// Sends a one-item list with this instance ID; the window closes later, when
			// OnSellShopItem arrives, not here.
			System.Collections.Generic.List<long> list = new System.Collections.Generic.List<long>();
			list.Add(curMonsterInvenData.instanceId);
			NetworkManager.instance.SendShopSell(SellItemType.mon, list);
		}
	}

	private void OnCompleteSellMonsterItem()
	{
		CloseWindow();
	}

	private void OnOkButtonsPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (isShowGacha)
		{
			// In gacha mode the close tween plays first and the window closes after the tween's
			// close duration.
			StartCoroutine(IECloseWindow());
		}
		else
		{
			CloseWindow();
		}
	}

	private IEnumerator IECloseWindow()
	{
		popupTween.PlayClose();
		yield return new WaitForSeconds(popupTween.closeTweenDuration);
		CloseWindow();
	}
}
