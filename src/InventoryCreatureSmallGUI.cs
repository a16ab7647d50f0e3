/*
 * A small creature-inventory window that hosts up to six per-mode components and forwards
 * scrolling, sorting and selection work to the one matching the current inventory type. Awake
 * localizes the labels, initializes the two scroll views with a temporarily shrunk item prefab,
 * fills three sort popups from fixed sort lists, restores the saved sort indices and collects the
 * mode components. OnEnable hides the optional widgets, then enables only the component whose slot
 * matches the inventory type, so SetInventoryType must be called before the window is enabled.
 * Each sort popup saves the chosen index to GameConfig, recomputes its sort type, then has the
 * current component re-sort and redraw.
 */
using UnityEngine;
using System;

public class InventoryCreatureSmallGUI : WindowGUI {
	//-----------------------------------------------------------
	// Field
	//
	[SerializeField] public UILabel title;
	[SerializeField] public UILabel friendCountLabel;

	private UIScrollView2 scrollCurrent;
	[SerializeField] public UIScrollView2 scrollDungeon;
	[SerializeField] public UIScrollView2 scrollExpedition;

	[SerializeField] public UIButton StartDungeonButton;
	[SerializeField] public UIButton exitButton;

	[SerializeField] public ComboBox sortPopup;
	[SerializeField] public ComboBox sortPopupInDungeon;
	[SerializeField] public ComboBox sortPopupInSetGuildRaidMercenary;

	[SerializeField] public UILabel findFriendLabel;
	[SerializeField] public UIButton findFriendButton;
	GameObject _findFriendParent;

	[SerializeField]public SpriteOnOff checkAutoSelectExpeditionMercenaryButton;
	[SerializeField]public UIButton expeditionHeroOKButton;
	[SerializeField]public SpriteOnOff checkAutoSelectMercenaryButton;

	[SerializeField] public UILabel friendWarningLabel;

	/// <summary>
	/// Its integer value is used directly as an index into smallComponents when OnEnable picks the
	/// active component.
	/// </summary>
	SmallInventoryType _inventoryType;

	/// <summary>
	/// Positions in these lists match popup button positions. The guild raid list has an extra
	/// leading entry, so the same index means a different sort there: index 1 is IncreaseGrade in
	/// the first two lists but DecreaseGrade in the third.
	/// </summary>
	FriendSortType[] friendSortType;
	FriendSortType[] mercenarySortType;
	FriendSortType[] guidRaidMercenarySortType;

	FriendSortType _sortType;
	FriendSortType _sortMecenaryType;
	FriendSortType _sortMyGuildRaidMecenaryType;

	int _regionID = -1;

	InventoryCreatureSmallComponent currentSmallComponent;
	/// <summary>
	/// Indexed by the integer value of SmallInventoryType. Slots with no matching component on this
	/// object stay null and are skipped in OnEnable.
	/// </summary>
	InventoryCreatureSmallComponent[] smallComponents = new InventoryCreatureSmallComponent[6];

	//-----------------------------------------------------------
	// Property
	//
	public GameObject findFriendParent { get {
			// The parent of findFriendButton is looked up on first access and cached, so
			// findFriendButton must be assigned by then.
			if (_findFriendParent == null)
			{
				_findFriendParent = findFriendButton.transform.parent.gameObject;
			}
			return _findFriendParent;
		} }
	public SmallInventoryType inventoryType { get { return _inventoryType; } }
	public FriendSortType sortType { get { return _sortType; } }
	public FriendSortType sortMecenaryType { get { return _sortMecenaryType; } }
	public FriendSortType sortMyGuildRaidMecenaryType { get { return _sortMyGuildRaidMecenaryType; } }

	public int regionID { get { return _regionID; } set { _regionID = value; } }


	//-----------------------------------------------------------
	// Unity
	//
	protected override void Awake() {
		StartDungeonButton.titleText = StringTableManager.GetString(UIText.DungeonStart);
		checkAutoSelectExpeditionMercenaryButton.SetLabel(StringTableManager.GetString(UIText.ExpeditionOrganizeAutoSelect));
		expeditionHeroOKButton.titleText = StringTableManager.GetString(UIText.OK);
		checkAutoSelectMercenaryButton.SetLabel(StringTableManager.GetString(UIText.RepeatPlayAutoSelectMercenary));

		findFriendLabel.text = string.Empty;
		
		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		InventoryCreatureSmallItem prefab = widgetPrefab.creatureSmallItemPrefab;

		// The 0.8 scale is applied only while the two Init calls run. The shared prefab is
		// returned to unit scale right after.
		prefab.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		scrollDungeon.Init(1, UpdateItemsAsDraggable, prefab.gameObject);
		scrollExpedition.Init(1, UpdateItemsAsDraggable, prefab.gameObject);
		prefab.transform.localScale = Vector3.one;

		friendSortType = new FriendSortType[]{ 
			FriendSortType.DecreaseGrade, 
			FriendSortType.IncreaseGrade, 
			FriendSortType.Rock, 
			FriendSortType.Scissor, 
			FriendSortType.Paper };
		mercenarySortType = new FriendSortType[]{ 
			FriendSortType.DecreaseGrade, 
			FriendSortType.IncreaseGrade, 
			FriendSortType.Rock, 
			FriendSortType.Scissor, 
			FriendSortType.Paper };
		guidRaidMercenarySortType = new FriendSortType[]{ 
			FriendSortType.GuildRaidRecommend,
			FriendSortType.DecreaseGrade, 
			FriendSortType.IncreaseGrade,
			FriendSortType.Rock, 
			FriendSortType.Scissor, 
			FriendSortType.Paper
		};
		
		// Button i gets the label of list entry i, which keeps the popup index and the list index
		// aligned for GetSortType.
		for (int i = 0; i < friendSortType.Length; i++)
		{
			sortPopup.SetPopupButtonName(i, StringTableManager.GetString(friendSortType[i], false));
		}

		for (int i = 0; i < mercenarySortType.Length; i++)
		{
			sortPopupInDungeon.SetPopupButtonName(i, StringTableManager.GetString(mercenarySortType[i], false));
		}

		for (int i = 0; i < guidRaidMercenarySortType.Length; i++)
		{
			sortPopupInSetGuildRaidMercenary.SetPopupButtonName(i, StringTableManager.GetString(guidRaidMercenarySortType[i], false));
		}
		
		// The sort type comes from the clamped index, while the popup is given the saved index
		// unchanged.
		_sortType = GetSortType(friendSortType, GameConfig.instance.smallInventorySortIndex);
		sortPopup.SetSelectIndex(GameConfig.instance.smallInventorySortIndex);
		sortPopup.OnSelectPopupButtonEvent += OnSelectSortButton;

		_sortMecenaryType = GetSortType(mercenarySortType, GameConfig.instance.mercenaryInventorySortIndex);
		sortPopupInDungeon.SetSelectIndex(GameConfig.instance.mercenaryInventorySortIndex);
		sortPopupInDungeon.OnSelectPopupButtonEvent += OnSelectMercenarySortButton;

		_sortMyGuildRaidMecenaryType = GetSortType(guidRaidMercenarySortType, GameConfig.instance.guildRaidSetMercenaryInventorySortIndex);
		sortPopupInSetGuildRaidMercenary.SetSelectIndex(GameConfig.instance.guildRaidSetMercenaryInventorySortIndex);
		sortPopupInSetGuildRaidMercenary.OnSelectPopupButtonEvent += OnSelectGuildRaidSetMercenarySortButton;

		// Each slot is filled from a component on this same GameObject. A missing component leaves
		// its slot null.
		smallComponents[(int)(SmallInventoryType.MyMercenary)] = GetComponent<InventoryCreatureSmall_MyMercenary>();
		smallComponents[(int)(SmallInventoryType.ExpeditionCreature)] = GetComponent<InventoryCreatureSmall_ExpeditionCreature>();
		smallComponents[(int)(SmallInventoryType.FriendExpeditionMercenary)] = GetComponent<InventoryCreatureSmall_FriendExpeditionMercenary>();
		smallComponents[(int)(SmallInventoryType.DungeonMercenary)] = GetComponent<InventoryCreatureSmall_DungeonMercenary>();
		smallComponents[(int)(SmallInventoryType.GuildRaidMercenary)] = GetComponent<InventoryCreatureSmall_GuildRaidMercenary>();
		smallComponents[(int)(SmallInventoryType.SetMyGuildRaidMercenary)] = GetComponent<InventoryCreatureSmall_SetMyGuildRaidMercenary>();
	}

	protected override void OnEnable() {
		// In the HiredSoldier tutorial state no back-button handler is pushed. OnDisable still
		// asks for its removal either way.
		if (TutorialManager.instance.curTutorialState != TutorialNumbering.HiredSoldier) { InputController.instance.PushPopup(CallBackButton); }

		// Subscribed on every enable and removed in OnDisable, so only one subscription exists
		// while the window is active.
		EventGenerator.instance.OnSmallInventory += OnSmallInventory;

		// Every optional widget starts hidden on each enable, so nothing shown in an earlier mode
		// carries over.
		scrollDungeon.gameObject.SetActive(false);
		scrollExpedition.gameObject.SetActive(false);
		friendCountLabel.gameObject.SetActive(false);
		sortPopup.gameObject.SetActive(false);
		sortPopupInDungeon.gameObject.SetActive(false);
		sortPopupInSetGuildRaidMercenary.gameObject.SetActive(false);
		findFriendParent.SetActive(false);
		StartDungeonButton.gameObject.SetActive(false);
		checkAutoSelectExpeditionMercenaryButton.gameObject.SetActive(false);
		expeditionHeroOKButton.gameObject.SetActive(false);
		checkAutoSelectMercenaryButton.gameObject.SetActive(false);

		for (int i=0; i<smallComponents.Length; ++i)
		{
			if (smallComponents[i] == null)
				continue;
			
			// For example, if the type's value is 3, only slot 3 is enabled and becomes current.
			// If that slot is null, currentSmallComponent keeps whatever it held before.
			if ((int)_inventoryType == i)
			{
				currentSmallComponent = smallComponents[i];
				smallComponents[i].enabled = true;
			}
			else
			{
				smallComponents[i].enabled = false;
			}
		}

		UIEventListener.Get(exitButton.gameObject).onClick += OnClickExit;
	}

	protected override void OnDisable() {
		if (InputController.instance != null) { InputController.instance.RemoveAtPopupAction(CallBackButton); }

		if (EventGenerator.instance != null) { EventGenerator.instance.OnSmallInventory -= OnSmallInventory; }

		// Illustrations held by the current component's scroll items are cleared each time the
		// window is disabled.
		if (currentSmallComponent != null) {
			for (int i = 0; i < currentSmallComponent.scrollItems.Count; i++) {
				currentSmallComponent.scrollItems[i].ClearIllust();
			}
		}

		if (exitButton != null)
			UIEventListener.Get(exitButton.gameObject).onClick -= OnClickExit;
	}

	/// <summary>
	/// The sort handlers are added once in Awake, so they are removed here at destruction rather
	/// than on every disable.
	/// </summary>
	protected override void OnDestroy() {
		if (sortPopup != null)
			sortPopup.OnSelectPopupButtonEvent -= OnSelectSortButton;

		if (sortPopupInDungeon != null)
			sortPopupInDungeon.OnSelectPopupButtonEvent -= OnSelectMercenarySortButton;

		if (sortPopupInSetGuildRaidMercenary != null)
			sortPopupInSetGuildRaidMercenary.OnSelectPopupButtonEvent -= OnSelectGuildRaidSetMercenarySortButton;
	}

	//-----------------------------------------------------------
	// Public
	//
	public void SkipTutorial () {
		// Skipping clears the lord's dungeon key and the tutorial dungeon-list flag, then closes
		// the DungeonInfo window.
		LordUserManager.instance.lordUser.dungeonKey = 0;
		FriendManager.instance.isTutorialDungeonList = false;
		GUIManager.instance.CloseWindow (WindowType.DungeonInfo);
	}

	public void SetInventoryType(SmallInventoryType type)
	{
		_inventoryType = type;
	}

	//-----------------------------------------------------------
	// Private
	//
	FriendSortType GetSortType(FriendSortType[] types, int index)
	{
		// Out-of-range indices are clamped. With the five-entry list, 7 gives Paper (entry 4) and
		// -1 gives DecreaseGrade (entry 0). An empty array would throw.
		if (index < 0)
			return types[0];
		
		if (index >= types.Length)
			return types[types.Length-1];

		return types[index];
	}

	public bool IsSelectedMercenary(long instanceID)
	{
		// Relies on OnEnable having already chosen currentSmallComponent.
		return currentSmallComponent.IsSelectedMercenary(instanceID);
	}

	void CallBackButton(GameObject go) {
		// The back button replays whatever handlers exitButton currently has, so it acts like
		// tapping exit. When none are attached, nothing happens.
		UIEventListener.VoidDelegate backButtonAction = UIEventListener.Get(exitButton.gameObject).onClick;
		if (backButtonAction != null) { backButtonAction(go); }
	}



	//-----------------------------------------------------------
	// Callback
	//
	void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		// Both scroll views were given this callback in Awake, so item drawing goes to whichever
		// component is current when it runs.
		currentSmallComponent.UpdateItemsAsDraggable(item, index);
	}
	
	void OnSelectSortButton(int index)
	{
		// Each sort handler saves the index, stores the new sort type before calling Sort, then
		// redraws the visible items.
		GameConfig.instance.smallInventorySortIndex = index;
		_sortType = GetSortType(friendSortType, index);
		currentSmallComponent.Sort();
		currentSmallComponent.UpdateAllItemAtCurrentIndex();
	}

	void OnSelectMercenarySortButton(int index)
	{
		GameConfig.instance.mercenaryInventorySortIndex = index;
		_sortMecenaryType = GetSortType(mercenarySortType, index);
		currentSmallComponent.Sort();
		currentSmallComponent.UpdateAllItemAtCurrentIndex();
	}
	void OnSelectGuildRaidSetMercenarySortButton(int index)
	{
		GameConfig.instance.guildRaidSetMercenaryInventorySortIndex = index;
		_sortMyGuildRaidMecenaryType = GetSortType(guidRaidMercenarySortType, index);
		currentSmallComponent.Sort();
		currentSmallComponent.UpdateAllItemAtCurrentIndex();
	}

	// The hero chosen as my mercenary is sent; the reply refreshes the friend list.
	void OnSmallInventory(SmallInventoryType inventoryType, long selectedInstanceID, long secondInstanceID, bool isSelect)
	{
		// Only Mercenary events are handled here; every other inventory type is ignored.
		if (inventoryType != SmallInventoryType.Mercenary)
			return;

		// The request is sent and the window closes at once, without waiting for the server's
		// reply.
		NetworkManager.instance.SendSetHiredSoldier(selectedInstanceID);
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
	}

	void OnClickExit(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
	}

	/// <summary>
	/// Maps a tutorial phase to the button the tutorial should point at. The button is registered
	/// only if one was found and it is active.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int dataID)
	{
		GameObject globalEventBtnObj = null;
		
		switch (uiType)
		{
		case TutorialUIBtnPhase.ExpeditionSelectHero:
			// This only changes the stored type; currentSmallComponent stays the same until the
			// next OnEnable. The search below therefore uses the current component's items.
			SetInventoryType(SmallInventoryType.ExpeditionCreature);
			globalEventBtnObj = ScrollAtCreature(evnetbtn,dataID);
			break;
		case TutorialUIBtnPhase.HiredSoldierButton:
			// With no scroll items, no button is found and nothing is registered.
			if (currentSmallComponent.scrollItems != null && currentSmallComponent.scrollItems.Count > 0)
			{
				globalEventBtnObj = currentSmallComponent.scrollItems[0].selectButtonObj;
			}
			break;
		case TutorialUIBtnPhase.SoldierEnterDungeon:
			globalEventBtnObj = StartDungeonButton.gameObject;
			break;
		case TutorialUIBtnPhase.ExpeditionPopupConfirmButton:
			globalEventBtnObj = expeditionHeroOKButton.gameObject;
			break;
		}
		
		// activeSelf reads the object's own flag, not whether its parents are active.
		if (globalEventBtnObj != null && globalEventBtnObj.activeSelf)
			evnetbtn.SetEventGameObject(globalEventBtnObj, globalEventBtnObj.transform.parent);
	}
	
	GameObject ScrollAtCreature(TutorialEventButton evnetbtn,int creatureDataID)
	{
		// The inventory entry for this creature data ID is matched by instance ID against each
		// scroll item. The loop does not stop early, so the last match wins.
		InventoryCreatureData findItem = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureDataID);
		InventoryCreatureSmallItem expidtionItem = null;
		
		foreach(InventoryCreatureSmallItem compItem in currentSmallComponent.scrollItems) {
			if (compItem.instanceID == findItem.instanceId) {
				expidtionItem = compItem;
			}
		}
		
		// When no scroll item matches, null is returned and OnRegisterEventButton registers
		// nothing.
		if (expidtionItem == null) {
			return null;
		}
		
		return expidtionItem.selectButtonObj;
	}
} // class InventoryCreatureSmallGUI
