/*
 * A monster inventory window that lists the player's monsters in a scrolling grid of portrait
 * slots. It works in three selection modes: DetailInfo taps open a detail popup, Sell mode
 * collects monsters for a confirmed sale request, and Ingredient mode picks EXP-compose material
 * for expComposeCreature while showing predicted EXP, gold and level-up. Sorting is chosen from a
 * popup, saved to GameConfig and applied to monsterDatas, which the slot callbacks index into.
 * Back-key handling goes through InputController's popup stack, and the selection chosen on close
 * is delivered through OnSelectItemsEvent. Global and popup events are subscribed in OnEnable and
 * removed in OnDisable, while button listeners are added in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inventory Monster GUI
/// </summary>
public class InventoryMonsterGUI : InventoryBaseGUI
{
  [SerializeField]
  private UIButton uiCloseButton;
  [SerializeField]
  private SpriteOnOff uiConditionSellButton;
  [SerializeField]
  private SpriteOnOff uiSelectSellButton;
  [SerializeField]
  private UIButton uiCancelSellButton;
  [SerializeField]
  private UIButton uiOKSellButton;
  [SerializeField]
  private SpriteOnOff uiSellMode;
  [SerializeField]
  private UIButton uiExtentButton;
  [SerializeField]
  private ComboBox sortPopup;
  [SerializeField]
  private GameObject uiEXPComposeGroup;
  [SerializeField]
  private UILabel uiEXPComposeExpValue;
  [SerializeField]
  private UILabel uiEXPComposeGoldValue;
  [SerializeField]
  private GameObject uiEXPComposeLevelUP;
  [SerializeField]
  private UILabel expLabel;
  [SerializeField]
  private UILabel uiTipTitle;
  
  [HideInInspector]
  public InventoryCreatureData expComposeCreature;

  /// <summary>
  /// Sorted list that slot indexes map into, so slot i shows monsterDatas[i].
  /// </summary>
  private List<InventoryMonsterData> monsterDatas = new List<InventoryMonsterData>();
  private InventorySelectModeType selectMode;
  private InventoryMonsterSortType sortType = InventoryMonsterSortType.None;
  /// <summary>
  /// Order of the popup entries; the array position is the popup button index used by GetSortIndex
  /// and GetSortType.
  /// </summary>
  private InventoryMonsterSortType[] mosterSortType;
  private MonsterInventoryTransferMenuType backMenuType;
  private MonsterDetailPopup monsterDetailPoup;
  private long openDetailPoupMonsterID = -1;

  #region Event
  public delegate void OnSelectItemsHandler(List<long> selectedItems);
  public event OnSelectItemsHandler OnSelectItemsEvent;
  #endregion

  #region Getter

  public GameObject uiOKButtonObj
  {
    get { return uiOKSellButton.gameObject; }
  }

  public GameObject firstMonsterIconObj
  {
    // When displayItems exists, index 0 is read directly, so it must already hold at least one
    // slot.
    get { return displayItems == null ? null : displayItems[0].gameObject; }
  }

  #endregion

  #region Mono
  protected override void Awake()
  {
    expLabel.text = StringTableManager.GetString(UIText.CommonEXP);

    // Four entries; this order must match the popup buttons labelled in the loop below.
    mosterSortType = new InventoryMonsterSortType[] 
    { InventoryMonsterSortType.Time, InventoryMonsterSortType.Utilization, InventoryMonsterSortType.Level, InventoryMonsterSortType.JobType};

    for (int i = 0; i < mosterSortType.Length; ++i)
    {
      sortPopup.SetPopupButtonName(i, StringTableManager.GetString(mosterSortType[i]));
    }
    sortType = GameConfig.instance.monsterSortType;
    sortPopup.SetSelectIndex(GetSortIndex(sortType));
    sortPopup.OnSelectPopupButtonEvent += OnSelectSortButton;
    
    UIEventListener.Get(uiCloseButton.gameObject).onClick += OnBackButtonsPressed;
    UIEventListener.Get(uiSelectSellButton.gameObject).onClick += OnSelectSellButtonPressed;
    UIEventListener.Get(uiConditionSellButton.gameObject).onClick += OnConditionSellButtonPressed;
    UIEventListener.Get(uiCancelSellButton.gameObject).onClick += OnCancelSellButtonPressed;
    UIEventListener.Get(uiOKSellButton.gameObject).onClick += OnOKSellButtonPressed;

    UIEventListener.Get(uiExtentButton.gameObject).onClick += OnInventoryMonsterExtend;

    uiItemSlotParent.OnScrollDragEvent += OnScrollDragging;
    uiItemSlotParent.onDragFinished += OnScrollDragEnd;

    base.Awake();
  }

  protected override void OnEnable()
  {
    EventGenerator.instance.OnMonsterInventory += OnMonsterInventory;

    // If the reset does not refresh the slots itself, the callback is forced so the grid reflects
    // current data.
    bool containReset = uiItemSlotParent.ResetPosition();
    if (!containReset)
    {
      uiItemSlotParent.UpdateItemCallback();
    }

    EventGenerator.instance.OnSellShopItem += OnCompleteSellMonster;

    // The detail popup is created once through a GUI event and then fetched, and the reference is
    // kept for later enables.
    if (monsterDetailPoup == null)
    {
      EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonsterDetailPopup);
      monsterDetailPoup = GUIManager.instance.GetWindow(WindowType.MonsterDetailPopup) as MonsterDetailPopup;
    }

    // Paired with the removals in OnDisable, so repeated enable and disable cycles don't stack
    // handlers.
    monsterDetailPoup.OnDungeonSearchEvent += OnDungeonSearch;
    monsterDetailPoup.OnCloseEvent += OnBackMosnterDetailPopup;
  }

  protected override void OnDisable()
  {
    if (EventGenerator.instance != null)
    {
      EventGenerator.instance.OnMonsterInventory -= OnMonsterInventory;
      EventGenerator.instance.OnSellShopItem -= OnCompleteSellMonster;
    }

    if (monsterDetailPoup != null)
    {
      monsterDetailPoup.OnDungeonSearchEvent -= OnDungeonSearch;
      monsterDetailPoup.OnCloseEvent -= OnBackMosnterDetailPopup;
    }
  }

  protected override void Start()
  {
    uiSelectSellButton.SetLabel(StringTableManager.GetString(UIText.CommonSelectSell));
    uiConditionSellButton.SetLabel(StringTableManager.GetString(UIText.CommonConditionSell));
    uiCancelSellButton.titleText = StringTableManager.GetString(UIText.Cancel);
    uiOKSellButton.titleText = StringTableManager.GetString(UIText.OK);
    // Starts Off, so OnConditionSellButtonPressed only plays the cancel sound.
    uiConditionSellButton.state = ButtonState.Off;

    uiTipTitle.text = StringTableManager.GetString(UIText.MonsterInventoryTip);

  }

  protected override void OnDestroy()
  {
    // Each listener is removed only if its serialized reference still exists at destruction.
    if (uiCloseButton != null)
    {
      UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnBackButtonsPressed;
    }

    if (uiSelectSellButton != null)
    {
      UIEventListener.Get(uiSelectSellButton.gameObject).onClick -= OnSelectSellButtonPressed;
    }

    if (uiConditionSellButton != null)
    {
      UIEventListener.Get(uiConditionSellButton.gameObject).onClick -= OnConditionSellButtonPressed;
    }

    if (uiCancelSellButton != null)
    {
      UIEventListener.Get(uiCancelSellButton.gameObject).onClick -= OnCancelSellButtonPressed;
    }

    if (uiOKSellButton != null)
    {
      UIEventListener.Get(uiOKSellButton.gameObject).onClick -= OnOKSellButtonPressed;
    }

    if (uiExtentButton != null)
    {
      UIEventListener.Get(uiExtentButton.gameObject).onClick -= OnInventoryMonsterExtend;
    }

    if (sortPopup != null)
    {
      sortPopup.OnSelectPopupButtonEvent -= OnSelectSortButton;
    }

    if (uiItemSlotParent != null)
    {
      uiItemSlotParent.OnScrollDragEvent -= OnScrollDragging;
      uiItemSlotParent.onDragFinished -= OnScrollDragEnd;
    }

    DestroyItems();
  }
  #endregion

  #region Base
  public override bool OpenWindow()
  {
    // Refreshes the new-monster list before the slots draw, because UpdateItemAtData checks it for
    // the "new" marker.
    InventoryMonsterManager.instance.MakeNewOptainList();
    EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewMonster, false);

    if (backMenuType == MonsterInventoryTransferMenuType.MonsterInventoryToLobby)
    {
      LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
      lordInfo.OpenWindow();
      lordInfo.InitAsMenu(MenuType.InventoryMonster);
    }

    // Pushes the back-key action so the hardware back key closes this window.
    InputController.instance.PushPopup(OnBackButtonsPressed, false);

    return base.OpenWindow();
  }

  public override bool CloseWindow()
  {
    InitIllustAtlas();

    if (backMenuType == MonsterInventoryTransferMenuType.MonsterInventoryToLobby)
    {
      LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
      lordInfo.CloseWindow();
    }

    if (InputController.instance != null)
    {
      // Both actions are removed because Sell mode may have pushed CallBackButtonPressed on top of
      // the base back action.
      InputController.instance.RemoveAtPopupAction(CallBackButtonPressed);
      InputController.instance.RemoveAtPopupAction(OnBackButtonsPressed);
    }

    return base.CloseWindow();
  }

  public override void Init(InventoryKind kind, int selectCount)
  {
    base.Init(kind, selectCount);

    // The saved sort preference is reloaded on every Init, so the popup choice persists across
    // openings.
    sortType = GameConfig.instance.monsterSortType;
    expComposeCreature = null;
    Sort();

    sortPopup.gameObject.SetActive(true);

    // Flags for items that cannot be selected; the base class interprets them.
    impossibleFlag = ImpossibleSelectFlag.InvenJobType | ImpossibleSelectFlag.SpecificCreatureID;

    SetSelectMode(InventorySelectModeType.DetailInfo);
    ShowCapacity();
    uiEXPComposeExpValue.text = string.Format(StringTableManager.GetString(UIText.StatInteger), 0);
    uiEXPComposeGoldValue.text = string.Format(StringTableManager.GetString(UIText.StatInteger), 0);
  }

  public void SetBackMenu(MonsterInventoryTransferMenuType type)
  {
    backMenuType = type;
  }

  /// <summary>
  /// Uses NGUI colour tags. maxItemCount is the larger of capacity and count, so red appears only
  /// when count exceeds capacity: 105 monsters with capacity 100 shows a red "105/100".
  /// </summary>
  private void ShowCapacity()
  {
    string signString = "[fc6f00]";
    if (maxItemCount > InventoryMonsterManager.instance.maxCount)
    {
      signString = "[ff0000]";
    }
    uiInventoryCapacity.text = string.Format("{0}{1}[ffffff]/{2}",
                                              signString,
                                              InventoryMonsterManager.instance.count,
                                              InventoryMonsterManager.instance.maxCount);
  }

  public override void OpenInventory()
  {
    // Snapshots the current selection. In Ingredient mode, cancelling later hands this snapshot
    // back through OnBackButtonsPressed, discarding the changes made in the meantime.
    saveSelectedItems.Clear();
    for (int i = 0; i < selectedItems.Count; ++i)
    {
      saveSelectedItems.Add(selectedItems[i]);
    }

    if (selectMode == InventorySelectModeType.Ingredient)
    {
      uiEXPComposeGroup.SetActive(true);
      // Level-up is hidden first, and UpdateExpPrediction then shows it if the prediction
      // warrants.
      uiEXPComposeLevelUP.gameObject.SetActive(false);
      uiTipTitle.gameObject.SetActive(true);
    }
    else
    {
      uiEXPComposeGroup.SetActive(false);
      uiTipTitle.gameObject.SetActive(false);
    }

    if (selectMode == InventorySelectModeType.Ingredient)
    {
      UpdateExpPrediction();
    }

    base.OpenInventory();
  }
  #endregion

  #region Interface Implament

  protected override void InitByDataTable()
  {
    displayItems.Clear();
    monsterDatas.Clear();

    for (int i = 0; i < InventoryMonsterManager.instance.count; ++i)
    {
      InventoryMonsterData data = InventoryMonsterManager.instance.GetItem(i);
      // Skips null entries and duplicates. Contains makes this quadratic in the monster count.
      if (data != null && !monsterDatas.Contains(data))
      {
        monsterDatas.Add(data);
      }
    }
  }

  protected override void CreateIcons()
  {
    // Taking the larger of capacity and count gives over-capacity monsters slots and fills unused
    // capacity with blank slots.
    maxItemCount = (InventoryMonsterManager.instance.maxCount > InventoryMonsterManager.instance.count) ? InventoryMonsterManager.instance.maxCount : InventoryMonsterManager.instance.count;
    
    WidgetGUIPrefabs WidgeGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
    PortraitIconAsMonster monIconPrefab = WidgeGUIPrefabs.monsterIconPrefab;
    uiItemSlotParent.Init(maxItemCount, UpdateItemsAsDraggable, monIconPrefab.gameObject);
  }

  protected override void UpdateItemAtIndex(PortraitIconBase portrait, int index)
  {
    portrait.portraitIndex = index;

    // Three cases. For example, with capacity 50 and 30 monsters, index 40 gets a visible empty
    // slot, index 50 is cleared and hidden, and index 10 shows monsterDatas[10].
    if (index >= maxItemCount)
    {
      portrait.UpdateDisplay();
      portrait.gameObject.SetActive(false);
    }
    else if (index >= monsterDatas.Count)
    {
      portrait.UpdateDisplay();
    }
    else
    {
      UpdateItemAtData(portrait, monsterDatas[index]);
    }
  }

  protected override void UpdateItemAtData(PortraitIconBase portrait, InventoryDataBase data)
  {
    base.UpdateItemAtData(portrait, data);

    var iconMonster = portrait as PortraitIconAsMonster;

    if (selectMode == InventorySelectModeType.Ingredient)
    {
      // In Ingredient mode, icons whose job matches the compose target get the EXP highlight.
      if (expComposeCreature.jobType == iconMonster.jobType)
      {
        iconMonster.UpdateDisplayAtEXP(true);
      }
      else
      {
        iconMonster.UpdateDisplayAtEXP(false);
      }
    }

    //New Monster 표시
    if (InventoryMonsterManager.instance.IsContainNewOptain(data.instanceId))
    {
      iconMonster.UpdateDisplayAtNew(true);
    }
    else
    {
      iconMonster.UpdateDisplayAtNew(false);
    }
  }

  public override void Sort()
  {
    // A tutorial can suppress exactly one sort; the flag is cleared here so the next call sorts
    // normally.
    if (TutorialManager.instance.IsNotSort)
    {
      TutorialManager.instance.IsNotSort = false;
      return;
    }

    switch(sortType)
    {
      case InventoryMonsterSortType.Level:
        monsterDatas.Sort(new InventoryMonsterSort.LevelTypes());
        break;
      case InventoryMonsterSortType.Time:
        monsterDatas.Sort(new InventoryMonsterSort.TimeTypes());
        break;
      case InventoryMonsterSortType.Utilization:
        monsterDatas.Sort(new InventoryMonsterSort.UtilizationTypes());
        break;
      case InventoryMonsterSortType.Name:
        monsterDatas.Sort(new InventoryMonsterSort.NameTypes());
        break;
      case InventoryMonsterSortType.JobType:
        monsterDatas.Sort(new InventoryMonsterSort.JobTypes());
        break;
      // Name is handled above even though the popup does not offer it, so a stored config value
      // can still select it. Anything unmatched falls back to time order.
      default:
        monsterDatas.Sort(new InventoryMonsterSort.TimeTypes());
        break;
    }

    // Moves the priority monster to the front after sorting, so it stays first whatever sort was
    // chosen.
    if (Global.IsValidValue(prioritySortID))
    {
      var matchingMonster = InventoryMonsterManager.instance.GetItem(prioritySortID);
      monsterDatas.Remove(matchingMonster);
      monsterDatas.Insert(0, matchingMonster);
    }
  }

  /// <summary>
  /// Linear search; returns null when the id is not in the current list.
  /// </summary>
  protected override InventoryDataBase GetItemAtId(long instanceId)
  {
    for(int i = 0; i < monsterDatas.Count; ++i)
    {
      if(monsterDatas[i].instanceId == instanceId)
      {
        return monsterDatas[i];
      }
    }
    return null;
  }

 
  #endregion

  #region Events
  private void OnSelectSellButtonPressed(GameObject go)
  {
    if (uiSelectSellButton.state == ButtonState.Off)
    {
      SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
      return;
    }
    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    // Also set inside SetSelectMode; both give the Sell cap of 20.
    maxSelectCount = 20;
    SetSelectMode(InventorySelectModeType.Sell);
  }

  public void SetSelectMode(InventorySelectModeType type)
  {
    selectMode = type;

    // Removing before pushing keeps a single copy of CallBackButtonPressed on the stack, so the
    // back key cancels the sell instead of closing the window.
    if (selectMode == InventorySelectModeType.Sell)
    {
      InputController.instance.RemoveAtPopupAction(CallBackButtonPressed);
      InputController.instance.PushPopup(CallBackButtonPressed, false);

      uiSellMode.state = ButtonState.Off;
      maxSelectCount = 20;

    }
    else if (selectMode == InventorySelectModeType.DetailInfo)
    {
      uiSellMode.state = ButtonState.On;
      maxSelectCount = 1;

    }
    else if (selectMode == InventorySelectModeType.Ingredient)
    {
      uiSellMode.state = ButtonState.Off;
      // Ingredient mode allows up to 10 selected monsters.
      maxSelectCount = 10;
    }
  }

  private void OnConditionSellButtonPressed(GameObject go)
  {
    // Only the Off branch does anything: it plays the cancel sound and returns.
    if (uiConditionSellButton.state == ButtonState.Off)
    {
      SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
      return;
    }
  }

  private void OnCancelSellButtonPressed(GameObject go)
  {
    // Pops the sell-mode back action before leaving Sell mode, so it does not linger on the stack.
    InputController.instance.RemoveAtPopupAction(CallBackButtonPressed);

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

    if (selectMode == InventorySelectModeType.Sell)
    {
      maxSelectCount = 1;
      SetSelectMode(InventorySelectModeType.DetailInfo);
      ClearSelectAndImpossible();
      UpdateAllItemAtCurrentIndex();
    }
    else if (selectMode == InventorySelectModeType.Ingredient)
    {
      // A null sender suppresses a second cancel sound and closes the window, returning the
      // snapshot taken in OpenInventory.
      OnBackButtonsPressed(null);
    }
  }
  /// <summary>
  /// Back-key entry point while in Sell mode; it behaves as if Cancel were tapped.
  /// </summary>
  void CallBackButtonPressed(GameObject go)
  {
    OnCancelSellButtonPressed(uiCancelSellButton.gameObject);
  }

  private void OnOKSellButtonPressed(GameObject go)
  {
    InputController.instance.RemoveAtPopupAction(CallBackButtonPressed);

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    if (selectMode == InventorySelectModeType.Sell)
    {
      if (this.selectedItems.Count == 0)
      {
        MessageBoxData data = new MessageBoxData();
        data.messageText = StringTableManager.GetString(UIText.CellNotSelectItem);
        data.messageBoxButtonType = MessageBoxShowType.OK;
        MessageBoxManager.instance.RequestOpen(ref data);
      }
      else
      {
        MessageBoxData data = new MessageBoxData();

        int resultGold = 0;
        // Sums the price for each monster's level. The warning is set if any selected monster has
        // one of the three flagged utilizations, and it is not cleared by later ones.
        foreach (long instanceId in this.selectedItems)
        {
          var matchingData = InventoryMonsterManager.instance.GetItem(instanceId);
          resultGold += GameRule.instance.GetMonsterSellPrice(matchingData.level);

          switch((MonsterUtilType)matchingData.data.utilization)
          {
            case MonsterUtilType.RebirthMaterial:
            case MonsterUtilType.TakeEXP:
            case MonsterUtilType.DevilSoul:
              data.warningMessage = StringTableManager.GetString(UIText.SelectSellMonsterConfirmWarning);
              break;
          }
        }

        data.messageText = string.Format(StringTableManager.GetString(UIText.ConditionSellMonsterConfirm), selectedItems.Count, resultGold);  // N마리 판매하시겠습니까? + n G 획득

        data.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        // The sale is sent only after the user confirms in this box (see OnMessageRecieve).
        data.OnResultHandler += OnMessageRecieve;
        MessageBoxManager.instance.RequestOpen(ref data);
      }
    }
    else if (selectMode == InventorySelectModeType.Ingredient)
    {
      // Copies the current selection into the snapshot, so closing reports the new choice instead
      // of the one saved when the window opened.
      saveSelectedItems.Clear();
      for (int i = 0; i < selectedItems.Count; ++i)
      {
        saveSelectedItems.Add(selectedItems[i]);
      }
      OnBackButtonsPressed(null);
    }
  }

  private void OnMessageRecieve(MessageBoxResult result)
  {
    if (result.resultType == MessageBoxResultType.OK)
    {
      // On success the server result comes back through OnSellShopItem, which
      // OnCompleteSellMonster handles by reloading the slots.
      NetworkManager.instance.SendShopSell(SellItemType.mon, selectedItems);
      
    }
    else
    {
      ClearSelectAndImpossible();
      UpdateAllItemAtCurrentIndex();
    }
  }

  void OnCompleteSellMonster()
  {
    AllUpdateItems(false);
  }

  void OnSelectSortButton(int index)
  {
    var newSortType = GetSortType(index);
    // Re-selecting the current sort is ignored, which avoids a needless re-sort and redraw.
    if (sortType == newSortType)
    {
      return;
    }
    sortType = newSortType;
    // Persisted so the next Init and Awake restore this choice.
    GameConfig.instance.monsterSortType = sortType;

    Sort();
    UpdateAllItemAtCurrentIndex();
  }

  protected override void OnSelectItem(PortraitIconBase portrait)
  {
    // 인덱스 테이블(monsterDatas) 인식이 아니라, 슬롯 인디스(portrait.index)인식임.
    if (portrait == null || portrait.curItem == null)
    {
      return;
    }

    long instanceId = portrait.curItem.instanceId;

    //상점 판매모드
    if (selectMode == InventorySelectModeType.Sell)
    {
      if (!portrait.isSelected)
      {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        OnSelectItemProc(instanceId);
      }
      else
      {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        OnNonSelectItemProc(instanceId);
      }
    }
    else if (selectMode == InventorySelectModeType.DetailInfo)
    {
      SoundManager.PlayTouchSound(UITouchSoundType.Popup);
      OpenMonsterDetailPopup(instanceId);

    }
    else if (selectMode == InventorySelectModeType.Ingredient)
    {
      var iconMonster = portrait as PortraitIconAsMonster;

      // When the tapped monster is DevilSoul, the tap is refused if any other selected monster is
      // also DevilSoul. The tapped monster's own id is skipped.
      if (iconMonster.creatureData.utilization == (int)MonsterUtilType.DevilSoul)
      {
        foreach (long invenInstanceId in selectedItems)
        {
          if (iconMonster.creatureInvenData.instanceId == invenInstanceId)
          {
            continue;
          }

          var matchingData = InventoryMonsterManager.instance.GetItem(invenInstanceId);
          if (matchingData.data.utilization == (int)MonsterUtilType.DevilSoul)
          {
            AlarmManager.instance.AlarmClientMessage(ClientMessage.MonsterEXPIngredientAsDevilSoul);
            return;
          }
        }
      }

      if (!portrait.isSelected)
      {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        OnSelectItemProc(instanceId);
      }
      else
      {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        OnNonSelectItemProc(instanceId);
      }

      // Recomputed after every toggle so the EXP, gold and level-up display track the selection.
      UpdateExpPrediction();
    }
  }

  protected override void OnlongTablItem(PortraitIconBase portrait)
  {
    if (portrait == null)
    {
      return;
    }

    if (portrait.curItem == null)
    {
      return;
    }

    // In single-select mode a normal tap already opens details, so the long press only matters in
    // multi-select modes.
    if (maxSelectCount == 1)
    {
      return;    //싱글선택모드는 예외처리.
    }

    // Ignored during scroll drags so a drag is not read as a long press.
    if (isScrollDragging)
    {
      return;
    }
    
    SoundManager.PlayTouchSound(UITouchSoundType.Popup);
    OpenMonsterDetailPopup(portrait.curItem.instanceId);
  }
  
  protected override void OnBackButtonsPressed(GameObject go)
  {
    // A null sender means a programmatic close, so no sound is played.
    if (go != null)
    {
      SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
    }

    // Listeners receive saveSelectedItems, not selectedItems, so only the selection committed by
    // OK, or the one from open time, is reported.
    if (this.OnSelectItemsEvent != null)
    {
        this.OnSelectItemsEvent(saveSelectedItems);
    }

    saveSelectedItems.Clear();
    ClearSelectItems(false);
    CloseWindow();
    // Tells the rest of the GUI which menu to return to, based on backMenuType.
    EventGenerator.instance.UpdateMonsterInventoryBack(backMenuType);
  }

  private void MessageBoxSelectedSellItems()
  {
    MessageBoxData data = new MessageBoxData();
    data.messageText = StringTableManager.GetString(ShopPopupMessage.FailSelectedItems);
    data.messageBoxButtonType = MessageBoxShowType.OK;
    MessageBoxManager.instance.RequestOpen(ref data);
  }

  private void OnInventoryMonsterExtend(GameObject go)
  {
    // Extension is only allowed while no sell or ingredient selection is in progress.
    if ((InventorySelectModeType.DetailInfo != selectMode))
    {
      AlarmManager.instance.AlarmClientMessage(ClientMessage.MonsterNotExtendWithFunc);
      return;
    }

    // 300 is the capacity ceiling checked here; at or above it, extension is refused.
    if (InventoryMonsterManager.instance.maxCount >= 300)
    {
      AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopMaxInventory);
      return;
    }

    SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

    //N 개를 Cash 로 확장하시겠습니까?
    int shopID = ShopManager.instance.GetMonsterInventoryExtendShopID();
    // The message text is formatted with the lord's current cash.
    string detail = string.Format(StringTableManager.GetString(ShopPopupMessage.ExtendMonInventory), LordUserManager.instance.lordUser.cash);
    ShopManager.instance.PurchaseShopData(shopID, detail);
  }

  private void UpdateExpPrediction()
  {
    int goldValue, expValue;

    // Predicts gold cost and EXP gained for the selected ingredients against the target's job.
    GameRule.CalEXPComposePredictedValue(expComposeCreature.jobType, selectedItems, out goldValue, out expValue);
    

    uiEXPComposeExpValue.text = string.Format(StringTableManager.GetString(UIText.StatInteger), expValue);
    uiEXPComposeGoldValue.text = string.Format(StringTableManager.GetString(UIText.StatInteger), goldValue);

    // The level-up marker shows only when the predicted level is strictly above the current level.
    int predictionLevel = LevelTableManager.GetPredictionLevel(expComposeCreature.rebirthCount, expComposeCreature.exp, expValue, expComposeCreature.growthType);
    if (expComposeCreature.level < predictionLevel)
    {
      uiEXPComposeLevelUP.SetActive(true);
    }
    else
    {
      uiEXPComposeLevelUP.SetActive(false);
    }
  }
  #endregion

  #region Tool Methods

  private InventoryMonsterSortType GetSortType(int index)
  {
    // Clamps out-of-range indexes: -1 gives Time and 9 gives JobType.
    if (index < 0)
    {
      return mosterSortType[0];
    }

    if (index >= mosterSortType.Length)
    {
      return mosterSortType[mosterSortType.Length - 1];
    }

    return mosterSortType[index];
  }

  private int GetSortIndex(InventoryMonsterSortType sortType)
  {
    for (int i = 0; i < mosterSortType.Length; ++i)
    {
      if (mosterSortType[i] == sortType)
      {
        return i;
      }
    }
    // Falls back to index 0 (Time) for types not in the popup, such as Name or None.
    return 0;
  }

  private void OpenMonsterDetailPopup(long instanceID)
  {
    // The selection is saved before the popup opens so OnBackMosnterDetailPopup can restore it.
    SaveSelectItems();

    openDetailPoupMonsterID = instanceID;
    monsterDetailPoup.UpdateDisplayAsInstanceID(selectMode, instanceID);
  }
  #endregion

  #region Instance Events

  void OnDungeonSearch()
  {
    if (selectMode == InventorySelectModeType.Ingredient)
    {
      // Dungeon search from the detail popup is ignored in Ingredient mode.
      return;  //육성모드이면 넘어감.
    }

    // Clearing the back menu keeps CloseWindow from closing the lobby LordInfo window, and sends
    // None as the return target.
    this.backMenuType = MonsterInventoryTransferMenuType.None;
    OnBackButtonsPressed(null);
  }

  void OnBackMosnterDetailPopup()
  {
    LoadSelectItems();
    UpdateAllItemAtCurrentIndex();
  }

  private void OnMonsterInventory(MonsterInventoryEventType invenEvent)
  {
    // Recomputed from capacity and count, as in CreateIcons, because a sale or extension changes
    // both.
    maxItemCount = (InventoryMonsterManager.instance.maxCount > InventoryMonsterManager.instance.count) ? InventoryMonsterManager.instance.maxCount : InventoryMonsterManager.instance.count; //사고난다면 표시되는 카운트가 작아서.
    ShowCapacity();
    // Any pending selection is dropped, since the inventory contents changed underneath it.
    ClearSelectItems(false);

    if (invenEvent == MonsterInventoryEventType.InventoryExtend)
    {
      //인벤토리 확장시 마지막 아이템이 맨위로 와서 FirstIndex = 0으로 고정 함.
      uiItemSlotParent.UpdateTotalCount(maxItemCount);
      AllUpdateItems(true);
    }
  }
  #endregion
}
