/*
 * Drives the hero inventory window. It copies owned creatures from InventoryCreatureManager into
 * items and builds one show entry per creature kind in showDatas. It sorts both lists and feeds a
 * recycled scroll list in which owned heroes fill the first slots and unowned kinds follow. Two
 * scroll views exist: the inherited big-icon uiItemSlotParent and a small-icon one, and
 * ChangeIconMode activates one of them and hides the other. Sort type, icon mode and the
 * owned-only toggle are read from and written back to GameConfig, so they persist across openings.
 * Init loads data, creates icons and sorts before the list is shown, and the button and event
 * handlers later re-sort or redraw slots in place.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 용병 목록 GUI
/// </summary>
public class InventoryCreatureGUI : InventoryBaseGUI
{
    // InventoryCreatureKindGui에서 참고 : 위치값이 중요하다!
    int panelDepth
    {
        // The UIPanel depth on this object plus one is read once, when the cached field is judged
        // invalid by Global.IsInvalidValue, and the cached value is returned after that. Big-icon
        // slots are created at this depth plus plusPanelDetpth (see CreateIcons), which places
        // them above this panel in NGUI draw order.
        get
        {
            if (Global.IsInvalidValue(_panelDepth))
            {
                _panelDepth = GetComponent<UIPanel>().depth + 1;
            }
            return _panelDepth;
        }
    }
    const int plusPanelDetpth = 10;

    /// <summary>
    /// This scroll view is used in small-icon mode. The big-icon view is the inherited
    /// uiItemSlotParent, and ChangeIconMode keeps only one of the two active.
    /// </summary>
    [SerializeField]
    private UIScrollView2 uiSmallItemSlotParent = null;
    [SerializeField]
    private ComboBox sortPopup = null;
    [SerializeField]
    private SpriteOnOff uiIconModeButton = null; //아이콘 모드 버튼
    [SerializeField]
    private SpriteOnOff uiScrollBox                     = null;
    [SerializeField]
    private SpriteOnOff uiSetAttackTeam                 = null;
    [SerializeField]           
    private SpriteOnOff uiShowOnlyHave                  = null;
    [SerializeField]
    private UILabel uiShowOnlyHaveText                  = null;

    /// <summary>
    /// SetOpenAsHeroMenu sets this flag and Init clears it. While it is true, OnEnable leaves both
    /// scroll views untouched.
    /// </summary>
    private bool isOpenAsHeroMenu = false;
    /// <summary>
    /// Awake fills this array. Its order defines the sort popup's button indices, and GetSortType
    /// and GetSortIndex translate between the two.
    /// </summary>
    private InventoryCreatureSortType[] creatureSortType;
    private int _panelDepth = -1;

    /// <summary>
    /// Owned creatures in the current sort order. Positions 0 to Count-1 are also the first slots
    /// of the scroll list.
    /// </summary>
    List<InventoryCreatureData>     items               = new List<InventoryCreatureData>();
    /// <summary>
    /// Holds one entry per creature kind, each linked to a matching owned item or left without
    /// inventory data. The entries without inventory data supply the slots that follow the owned
    /// ones.
    /// </summary>
    List<InventoryCreatureShowData> showDatas           = new List<InventoryCreatureShowData>();
    /// <summary>
    /// FilterAsAttackTeam sets this filter, and both Init and ClearAsFilterAttackTeam reset it to
    /// All.
    /// </summary>
    AttackTeamList                  attackTeamList      = AttackTeamList.All;
    InventoryCreatureSortType       sortType            = InventoryCreatureSortType.None;
    CreatureInventoryIconMode       iconMode            = CreatureInventoryIconMode.SmalliconMode;

    /// <summary>
    /// Returns true when no owned creatures are loaded, or when the illustration atlas reports
    /// itself initialized.
    /// </summary>
    public bool IsInit()
    {
        return (items.Count == 0) || (IsInitIllustAtlas());
    }

    /// <summary>
    /// Re-syncs the sort popup to the current sort type, then resets the active scroll view. When
    /// ResetPosition returns false, UpdateItemCallback is called directly.
    /// </summary>
    protected override void OnEnable()
    {
        sortPopup.SetSelectIndex(GetSortIndex(sortType));
        // When the window is opened as the hero menu, no scroll refresh happens here.
        if (isOpenAsHeroMenu == true)
        {
        }
        else if (iconMode == CreatureInventoryIconMode.BigIconMode)
        {
            if (uiItemSlotParent.ResetPosition() == false)
            {
                uiItemSlotParent.UpdateItemCallback();
            }
        }
        else
        {
            if (uiSmallItemSlotParent.ResetPosition() == false)
            {
                uiSmallItemSlotParent.UpdateItemCallback();
            }
        }
    }

    /// <summary>
    /// Only returns early when GUIManager is gone, and does not call the base implementation.
    /// </summary>
    protected override void OnDisable()
    {
        if (GUIManager.instance == null)
            return;
    }

    /// <summary>
    /// Wires the button handlers, localizes the labels, and restores the owned-only toggle and sort
    /// type from GameConfig. It also subscribes to inventory and attack-team events, and OnDestroy
    /// removes every subscription made here.
    /// </summary>
    protected override void Awake()
    {
        uiSetAttackTeam.SetLabel(StringTableManager.GetString(UIText.AttackTeamSet));
        UIEventListener.Get(uiIconModeButton.gameObject).onClick += OnIconModeButtonPressed;
        UIEventListener.Get(uiSetAttackTeam.gameObject).onClick += OnAttackTeamButtonPressed;

        uiShowOnlyHaveText.text = StringTableManager.GetString(UIText.ShowOnlyHaveHero);
        if (GameConfig.instance.showOnlyHaveHero == true)
            uiShowOnlyHave.state = ButtonState.On;
        else
            uiShowOnlyHave.state = ButtonState.Off;

        UIEventListener.Get(uiShowOnlyHave.gameObject).onClick += UpdateShowOnlyHave;

        // Time is not one of the four popup choices. A stored Time sort still sorts by time, but
        // GetSortIndex then shows the popup at index 0 (Grade).
        creatureSortType = new InventoryCreatureSortType[4] { 
                                InventoryCreatureSortType.Grade,
                                InventoryCreatureSortType.Level,
                                InventoryCreatureSortType.JobType,
                                InventoryCreatureSortType.Name,
                            };

        for (int i = 0; i < creatureSortType.Length; ++i)
        {
            sortPopup.SetPopupButtonName(i, StringTableManager.GetString(creatureSortType[i]));
        }

        sortType = GameConfig.instance.creatureSortType;
        sortPopup.SetSelectIndex(GetSortIndex(sortType));
        sortPopup.OnSelectPopupButtonEvent += OnSelectSortButton;

        EventGenerator.instance.OnInventoryCreature += OnGameInventory;
        EventGenerator.instance.OnAttackTeamBackEvent += OnAttackTeamBack;
        base.Awake();
    }
    /// <summary>
    /// Overridden empty, so the base Start does not run for this window.
    /// </summary>
    protected override void Start()
    {
    }

    /// <summary>
    /// Destroys the icons and clears items, then detaches each handler. The null checks cover
    /// references that may already be destroyed during teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        DestroyItems();
        items.Clear();

        if (uiIconModeButton != null)
        {
            UIEventListener.Get(uiIconModeButton.gameObject).onClick -= OnIconModeButtonPressed;
        }

        if (uiSetAttackTeam != null)
        {
            UIEventListener.Get(uiSetAttackTeam.gameObject).onClick -= OnAttackTeamButtonPressed;
        }

        if (uiShowOnlyHave != null)
        {
            UIEventListener.Get(uiShowOnlyHave.gameObject).onClick -= UpdateShowOnlyHave;
        } 

        if (sortPopup != null) {
            sortPopup.OnSelectPopupButtonEvent -= OnSelectSortButton;
        }
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnInventoryCreature -= OnGameInventory;
            EventGenerator.instance.OnAttackTeamBackEvent -= OnAttackTeamBack;
        }
    }

    #region functions
    /// <summary>
    /// Runs a full Init and OpenInventory with isPreparingWindow set, then closes again. The
    /// finally block closes the window and clears the flag even when an exception is thrown, and no
    /// exception leaves this method.
    /// </summary>
    public override void PrepareWindow()
    {
        try
        {
            isPreparingWindow = true;
            Init(InventoryKind.Player, 1);
            OpenInventory();
        }
        catch (System.Exception)
        {
        }
        finally
        {
            CloseWindow();
            isPreparingWindow = false;
        }
    }

    /// <summary>
    /// Returns false if the window is already open. While preparing, it only opens the base window
    /// and skips the new-hero bookkeeping, the package popup and the LordInfo header.
    /// </summary>
    public override bool OpenWindow()
    {
        if (isOpened == true)
        {
            return false;
        }

        if (isPreparingWindow == true)
        {
            return base.OpenWindow();
        }

        // On a real open, this rebuilds the new-hero list and clears the new-hero menu
        // notification.
        InventoryCreatureManager.instance.MakeNewOptainList(NewOptainCreatureTypes.HeroInventory);
        EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.ShowNewHero, false);

        // The package popup check is skipped while any tutorial is running.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.None)
        {
            // 패키지 노출 체크.
            PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.InventoryCreature);
        }

        LordInfoGUI uiLordInfo = (GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI);
        uiLordInfo.OpenWindow();
        uiLordInfo.InitAsMenu(MenuType.InventoryCreature);
        // The isOpened guard above pairs each open with one subscription, and CloseWindow removes
        // it.
        uiLordInfo.OnCloseButtonInLordInfoEvent += OnBackMenu;

        return base.OpenWindow();
    }

    /// <summary>
    /// Closes the LordInfo header and detaches OnBackMenu before closing this window. Removing a
    /// handler that was never added has no effect on a C# event.
    /// </summary>
    public override bool CloseWindow()
    {
        var uiLordInfo =  (GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI);
        if (uiLordInfo != null)
        {
            uiLordInfo.CloseWindow();
            uiLordInfo.OnCloseButtonInLordInfoEvent -= OnBackMenu;
        }
        return base.CloseWindow();
    }

    /// <summary>
    /// Order matters here. iconMode is loaded before ChangeIconMode so icons are created for the
    /// stored mode, and Sort runs only after the sort type is reloaded from GameConfig.
    /// </summary>
    public override void Init(InventoryKind kind, int selectCount)
    {
        iconMode = GameConfig.instance.creatureIconMode;
        base.Init(kind, selectCount);

        ChangeIconMode();

        isOpenAsHeroMenu = false;

        sortType = GameConfig.instance.creatureSortType;
        Sort();

        attackTeamList = AttackTeamList.All;

        if (uiInventoryCapacity != null)
        {
            // Shows the count as "(owned/max)", e.g. "(37/200)".
            uiInventoryCapacity.text = string.Format("({0}/{1})", InventoryCreatureManager.instance.count, InventoryCreatureManager.instance.maxCount);
        }

        // Outside visit mode the attack-team button is enabled and the owned-only toggle is shown.
        // While visiting, the button is disabled and the toggle hidden.
        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            uiSetAttackTeam.state = ButtonState.On;
            uiShowOnlyHave.gameObject.SetActive(true);
        }
        else
        {
            uiSetAttackTeam.state = ButtonState.Off;
            uiShowOnlyHave.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Copies every non-null creature from the manager into items, skipping entries that
    /// List.Contains already finds, then rebuilds showDatas. The result stays unsorted until Sort
    /// runs.
    /// </summary>
    protected override void InitByDataTable()
    {
        items.Clear();

        for (int i = 0; i < InventoryCreatureManager.instance.count; ++i)
        {
            InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(i);
            if (item != null && items.Contains(item) == false)
            {
                items.Add(item);
            }
        }

        InitShowDatas();
    }

    //서버에서 진화 정보를 받아온 이후에 다시 초기화를 시켜야 함.
    public void InitForceByDataTable()
    {
        // InitByDataTable alone leaves items in manager order, so Sort is added here for callers
        // that need the sorted list after a reload.
        InitByDataTable();
        Sort();
    }

    /// <summary>
    /// Works in two passes. The first adds one entry per creature kind index up to
    /// CreatureKindManager.maxCount. The second links each owned item to the first entry whose
    /// isSameCreature matches its creatureId, and if two owned items match one entry, the later one
    /// in items overwrites the link.
    /// </summary>
    void InitShowDatas()
    {
        showDatas.Clear();
        for (int i = 0; i < CreatureKindManager.instance.maxCount; ++i)
        {
            CreatureKind creatureKind      = CreatureKindManager.instance.GetCreatureKindAtIndex(i);
            InventoryCreatureShowData data = new InventoryCreatureShowData(creatureKind.creatureData, null);  
            showDatas.Add(data);
        }

        for (int i = 0; i < items.Count; ++i)
        {
            InventoryCreatureData item = items[i];
            for (int j = 0; j < showDatas.Count; ++j)
            {
                InventoryCreatureShowData showData = showDatas[j];
                if (showData.isSameCreature(item.data.creatureId))
                {
                    showData.invenCreatureData = item;
                    break;
                }
            }
        }

    }

    /// <summary>
    /// The slot count covers every creature kind when unowned heroes are shown (own account with
    /// owned-only off). Otherwise it covers only the owned count.
    /// </summary>
    protected override void CreateIcons()
    {
        if (GUIManager.instance.visitMode == VisitMode.None && GameConfig.instance.showOnlyHaveHero == false)
        {
            maxItemCount = CreatureKindManager.instance.maxCount;
        }
        else
        {
            maxItemCount = InventoryCreatureManager.instance.count;
        }

        WidgetGUIPrefabs guiPrefabs = (GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs);

        // Big icons get a panel depth above this window, while small icons use the scroll view's
        // default.
        if (iconMode == CreatureInventoryIconMode.BigIconMode)
        {
            uiItemSlotParent.Init(maxItemCount, UpdateItemsAsDraggable, guiPrefabs.playerInvenIconPrefab.gameObject,  panelDepth + plusPanelDetpth);
        }
        else
        {
            var playerPrefab = guiPrefabs.playerIconPrefab;
            // The small prefab is scaled to 1.135 and switched to inventory mode only while
            // uiSmallItemSlotParent.Init uses it. Its scale is then put back to one, so the prefab
            // is left at unit scale afterwards.
            playerPrefab.gameObject.transform.localScale = new Vector3(1.135f, 1.135f, 1f);

            playerPrefab.UpdateDisplayAtInvenMode(true);

            uiSmallItemSlotParent.Init(maxItemCount, UpdateItemsAsDraggable, playerPrefab.gameObject);
            
            playerPrefab.gameObject.transform.localScale = Vector3.one;
            playerPrefab.UpdateDisplayAtInvenMode(true);
        }
    }

    /// <summary>
    /// Slots are laid out in three ranges. An index below items.Count shows an owned hero. An index
    /// from items.Count up to maxItemCount shows the (index - items.Count)-th show entry without
    /// inventory data. An index at or past maxItemCount hides the slot.
    /// </summary>
    protected override void UpdateItemAtIndex(PortraitIconBase portrait, int index)
    {
        portrait.portraitIndex = index;
        PortraitIconAsPlayerInven invenPortrait = portrait as PortraitIconAsPlayerInven;

        if (index >= maxItemCount)
        {
            invenPortrait.gameObject.SetActive(false);
        }
        else if (index >= items.Count)
        {
            if (GUIManager.instance.visitMode != VisitMode.None)//방문
            {
                invenPortrait.gameObject.SetActive(false);
                return;
            }

            if (GameConfig.instance.showOnlyHaveHero == true)
            {
                invenPortrait.gameObject.SetActive(false);
                return;
            }

            // Example: with 5 owned, index 7 gives captureNo 2, so the loop skips entries with
            // inventory data and stops at the third unowned entry in showDatas order.
            int captureNo = index - items.Count;
            int captureCount = 0;
            
            // This point is reached only with owned-only off and no visit. There maxItemCount
            // equals CreatureKindManager.maxCount, the same count InitShowDatas creates, so
            // showDatas[i] stays in range.
            for (int i = 0; i < maxItemCount; ++i)
            {
                InventoryCreatureShowData showData = showDatas[i];

                if (showData.isInvenData() == true)
                {
                    continue;
                }

                if (captureCount == captureNo)
                {
                    // Unowned kinds are drawn from the kind's data with the rebirth, owned and new
                    // markers turned off.
                    invenPortrait.UpdateDisplay(showData.creatureData, 1);
                    invenPortrait.UpdateDisplayAtPossibleRebirth(false);
                    invenPortrait.UpdateDisplayAtExist(false);
                    invenPortrait.UpdateDisplayAtNew(false);

                    if (iconMode == CreatureInventoryIconMode.SmalliconMode)
                    {
                        PortraitIconAsPlayer item = portrait as PortraitIconAsPlayer;
                        item.UpdateDisplayAtInvenMode(true);
                        item.UpdateDisplayAtNameGroup(true);
                    }
                    break;
                }

                ++captureCount;
            }

        }
        else
        {
            // For an owned slot, this marks the hero as owned, hides the gene display and fills
            // the slot from the item through UpdateItemAtData.
            invenPortrait.UpdateDisplayAtExist(true);
            invenPortrait.HideGene();
            UpdateItemAtData(portrait, items[index]);
        }
    }

    /// <summary>
    /// Searches linearly by instanceId and returns null when the creature is not among the owned
    /// items.
    /// </summary>
    protected override InventoryDataBase GetItemAtId(long instanceId)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].instanceId == instanceId)
            {
                return items[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the position of an owned item in the current sort order, matched by instanceId, or
    /// -1 if absent. A later Sort can change the position.
    /// </summary>
    public int GetIndexAtItem(InventoryCreatureData invenData)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].instanceId == invenData.instanceId)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Maps a creature data id to its slot index using the same layout as UpdateItemAtIndex: owned
    /// items first, then unowned show entries counted from items.Count. Example: with 3 owned and
    /// unowned entries A, B in order, B's id returns 4. Returns -1 when nothing matches.
    /// </summary>
    public int GetIndexAtDataID(int dataID)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].dataId == dataID)
            {
                return i;
            }
        }

        int offset = items.Count;

        for (int i = 0; i < showDatas.Count; ++i)
        {
            if (showDatas[i].isInvenData() == true)
            {
                continue;
            }

            if (showDatas[i].creatureData.creatureId == dataID)
            {
                return offset;
            }

            ++offset;
        }
        
        return -1;
    }
    //10개가 보이는 리스트, 5 보이는ㄴ 요렇요렇이니 10개 넘어가면 다시 되돌려보냄
    public InventoryCreatureData GetItemHadAtIndexLoop(int targetIndex)
    {
        // Wraps the index into the owned range by adding or subtracting items.Count. With 10
        // owned, 12 becomes 2 and -3 becomes 7.
        int index = targetIndex;

        while (items.Count <= index)
        {
            index -= items.Count;
        }

        while (index < 0)
        {
            index += items.Count;
        }

        return items[index];
    }

    /// <summary>
    /// After the base fill, this returns early for slots that are not player inventory portraits or
    /// that have no inventory data. Markers are set only in own-account mode, and all of them are
    /// off while visiting.
    /// </summary>
    protected override void UpdateItemAtData(PortraitIconBase portrait, InventoryDataBase data)
    {
        base.UpdateItemAtData(portrait, data);

        PortraitIconAsPlayerInven item = portrait as PortraitIconAsPlayerInven;
        if (item == null || item.invenCreatureData == null)
        {
            return; 
        }

        if (iconMode == CreatureInventoryIconMode.SmalliconMode)
        {
            PortraitIconAsPlayer smallPortrait = portrait as PortraitIconAsPlayer;
            smallPortrait.UpdateDisplayAtInvenMode(true);
            smallPortrait.UpdateDisplayAtNameGroup(true);
        }

        if (GUIManager.instance.visitMode == VisitMode.None)
        {
            if (item.invenCreatureData.IsAttackTeam() == true)
            {
                item.UpdateDisplayAtAttackTeam(true);
            }
            else
            {
                item.UpdateDisplayAtAttackTeam(false);
            }
            item.UpdateDisplayAtAttackTeam(false);

            // The new marker comes from the new-hero list that OpenWindow rebuilds, looked up by
            // data id.
            if (InventoryCreatureManager.instance.IsContainNewOptain(data.dataId))
            {
                item.UpdateDisplayAtNew(true);
            }
            else
            {
                item.UpdateDisplayAtNew(false);
            }

            string msg = string.Empty;
            // The message from CanRebirthCreature is discarded, and only the yes/no result drives
            // the rebirth marker.
            bool canRebirth = GameRule.CanRebirthCreature(data.instanceId, false, out msg);           
            item.UpdateDisplayAtPossibleRebirth(canRebirth, true);
        }
        else
        {
            item.UpdateDisplayAtAttackTeam(false);
            item.UpdateDisplayAtAttackTeam(false);
            item.UpdateDisplayAtNew(false);
            item.UpdateDisplayAtPossibleRebirth(false);
        }
    }

    /// <summary>
    /// Ignores a reselection of the current type. Otherwise it persists the choice to GameConfig,
    /// re-sorts, and redraws the slots at their current indices through
    /// UpdateAllItemAtCurrentIndex.
    /// </summary>
    void OnSelectSortButton(int index)
    {
        // This local shadows the field, so the field is written as this.sortType below.
        InventoryCreatureSortType sortType = GetSortType(index);
        if (this.sortType == sortType)
        {
            return;
        }

        this.sortType = sortType;        
        GameConfig.instance.creatureSortType = this.sortType;
        Sort();
        UpdateAllItemAtCurrentIndex();
    }

    /// <summary>
    /// Sorts items with the comparer for sortType, falling back to time order for None or any
    /// unlisted type. It always sorts showDatas with the gene comparer, then moves the
    /// prioritySortID item to the front. List.Sort is not stable, so items that compare equal may
    /// swap between sorts.
    /// </summary>
    public override void Sort()
    {
        switch (sortType)
        {
            case InventoryCreatureSortType.Level:
                {
                    InventoryCreatureSort.LevelTypes sort = new InventoryCreatureSort.LevelTypes();
                    items.Sort(sort);
                }
                break;
            case InventoryCreatureSortType.Grade:
                {
                    InventoryCreatureSort.GradeTypes sort = new InventoryCreatureSort.GradeTypes();
                    items.Sort(sort);
                }
                break;
            case InventoryCreatureSortType.Time:
                {
                    InventoryCreatureSort.TimeTypes sort = new InventoryCreatureSort.TimeTypes();
                    items.Sort(sort);
                }
                break;
            case InventoryCreatureSortType.JobType:
                {
                    InventoryCreatureSort.JobTypes sort = new InventoryCreatureSort.JobTypes();
                    items.Sort(sort);
                }
                break;
            case InventoryCreatureSortType.Name:
                {
                    InventoryCreatureSort.NameTypes sort = new InventoryCreatureSort.NameTypes();
                    items.Sort(sort);
                }
                break;
            default:
                {
                    InventoryCreatureSort.TimeTypes sort = new InventoryCreatureSort.TimeTypes();
                    items.Sort(sort);
                }
                break;
        }

        InventoryCreatureShowDataSort.GeneTypes showSort = new InventoryCreatureShowDataSort.GeneTypes();
        showDatas.Sort(showSort);

        // The priority item is removed and reinserted at index 0, so it leads whatever the
        // comparer says.
        if (Global.IsValidValue(prioritySortID))
        {
            InventoryCreatureData data = InventoryCreatureManager.instance.GetItem(prioritySortID);
            items.Remove(data);
            items.Insert(0, data);
        }
    }

    /// <summary>
    /// Owned heroes open HeroInfo with their inventory data, and unowned kinds open it with their
    /// creature data. In both cases this window closes first and HeroInfo is set to come back here.
    /// </summary>
    protected override void OnSelectItem(PortraitIconBase portrait)
    {
        if (portrait == null)
        {
            return;
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        PortraitIconAsPlayerInven item = portrait as PortraitIconAsPlayerInven;

        if (item.invenCreatureData != null)
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
            var window = (GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI);

            CloseWindow();
            window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
            window.OpenWindow();
            window.OnSelectItemAtInvenData(item.invenCreatureData);
        }
        else if (item.creatureData != null)
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.HeroInfo);
            var window = (GUIManager.instance.GetWindow(WindowType.HeroInfo) as HeroInfoMenuGUI);

            CloseWindow();
            window.SetBackMenu(HeroInfoMenuTrasnferType.HeroInfoMenuToCretureInventory);
            window.OpenWindow();
            window.OnSelectItemAtCreatureData(item.creatureData);
        }
    }

    /// <summary>
    /// 리스트모드를 교체한다
    /// </summary>
    private void ChangeIconMode()
    {
        // The data id at the lowest displayed index is captured and converted to a slot index
        // before displayItems is cleared, because the condition reads displayItems.Count. This
        // lets the new view scroll to the same hero.
        int prevIndex = GetDataIDInDisplayAtLeastIndex();
        int index = -1;

        if (Global.IsValidValue(prevIndex) && displayItems.Count > 0)
        {
            index = GetIndexAtDataID(prevIndex);
        }

        // Icons are recreated because the two modes use different prefabs, and CreateIcons also
        // recomputes the slot count.
        displayItems.Clear();
        CreateIcons();

        if (iconMode == CreatureInventoryIconMode.BigIconMode)
        {
            uiIconModeButton.state = ButtonState.On;

            uiSmallItemSlotParent.gameObject.SetActive(false);
            // 강제로 UIScrollView를 채우기 위해서..
            uiSmallItemSlotParent.InitCallBack();

            uiItemSlotParent.gameObject.SetActive(true);

            if (Global.IsValidValue(index))
            {
                // Scrolls so that the hero shown first before the switch also appears first in the
                // new layout.
                uiItemSlotParent.ScrollMoveFirstAtIndex(index);
                
            }
            
            uiItemSlotParent.UpdateItemCallback();

            uiScrollBox.state = ButtonState.On;
        }
        else
        {
            uiIconModeButton.state = ButtonState.Off;

            uiItemSlotParent.gameObject.SetActive(false);
            uiItemSlotParent.InitCallBack();
            uiSmallItemSlotParent.gameObject.SetActive(true);

            if (Global.IsValidValue(index))
            {
                uiSmallItemSlotParent.ScrollMoveFirstAtIndex(index);
            }

            uiSmallItemSlotParent.UpdateItemCallback();

            uiScrollBox.state = ButtonState.Off;
        }
    }

    /// <summary>
    /// Reloads and re-sorts, then refreshes whichever scroll view is active. With isResetPosition
    /// false, it keeps the scroll position and only redraws.
    /// </summary>
    public override void AllUpdateItems(bool isResetPosition = true)
    {
        InitByDataTable();
        Sort();

        if (uiItemSlotParent.gameObject.activeSelf)
        {
            if (isResetPosition)
            {
                if (uiItemSlotParent.ResetPosition() == false)
                {
                    uiItemSlotParent.UpdateItemCallback();
                }
            }
            else
            {
                uiItemSlotParent.UpdateItemCallback();
            }
        }
        else
        {
            if (isResetPosition)
            {
                if (uiSmallItemSlotParent.ResetPosition() == false)
                {
                    uiSmallItemSlotParent.UpdateItemCallback();
                }
            }
            else
            {
                uiSmallItemSlotParent.UpdateItemCallback();
            }
        }
    }

    public override void AllUpdateItemsNonSort()
    {
        // Reloads without sorting: items stay in manager order and showDatas is rebuilt in
        // creature kind order, then the active view is reset and redrawn.
        InitByDataTable();

        if (uiItemSlotParent.gameObject.activeSelf)
        {
            uiItemSlotParent.ResetPosition();
            uiItemSlotParent.UpdateItemCallback();
        }
        else
        {
            uiSmallItemSlotParent.ResetPosition();
            uiSmallItemSlotParent.UpdateItemCallback();
        }
    }

    /// <summary>
    /// Clamps out-of-range popup indices: an index below 0 gives Grade, and one past the end gives
    /// Name.
    /// </summary>
    InventoryCreatureSortType GetSortType(int index)
    {
        if (index < 0)
        {
            return creatureSortType[0];
        }

        if (index >= creatureSortType.Length)
        {
            return creatureSortType[creatureSortType.Length - 1];
        }

        return creatureSortType[index];
    }

    /// <summary>
    /// Returns 0 when the type is not in the popup list, for example Time or None.
    /// </summary>
    int GetSortIndex(InventoryCreatureSortType sortType)
    {
        for (int i = 0; i < creatureSortType.Length; ++i)
        {
            if (creatureSortType[i] == sortType)
            {
                return i;
            }
        }

        return 0;
    }
                           /// <summary>
                           /// Adds to impossibelItems every owned item whose data id, written as
                           /// lowercase hex, has a different three-character slice at position 2
                           /// than dataId's. Items that share the slice stay selectable. Both hex
                           /// strings need at least five characters, or Substring throws
                           /// ArgumentOutOfRangeException.
                           /// </summary>
                           public override void AddimpossibleAtDataID(int dataId)
                           {
                               string selectId = dataId.ToString("x").Substring(2,3); 
                               string compareId = string.Empty;
          
                               for (int i = 0; i < items.Count; ++i)
                               {
                                   compareId = items[i].dataId.ToString("x").Substring(2,3);
          
                                   if (!selectId.Equals(compareId))
                                   {
                                       impossibelItems.Add(items[i].instanceId);
                                   }
                               }
                           }

    #endregion

    public void FilterAsAttackTeam(AttackTeamList list)
    {
        attackTeamList = list;
    }

    public void ClearAsFilterAttackTeam()
    {
        attackTeamList = AttackTeamList.All;
    }

    /// <summary>
    /// Must be called after Init, because Init clears the flag.
    /// </summary>
    public void SetOpenAsHeroMenu()
    {
        isOpenAsHeroMenu = true;
    }

    /// <summary>
    /// Back buttons do nothing here. Leaving goes through the LordInfo close button, which
    /// OnBackMenu handles.
    /// </summary>
    protected override void OnBackButtonsPressed(GameObject go)
    {

    }

    /// <summary>
    /// Fired by the LordInfo close button. It closes this window, which also detaches this handler,
    /// resets the illustration atlas and opens the main lobby.
    /// </summary>
    void OnBackMenu()
    {
        this.sortPopup.SetSelectIndex(GetSortIndex(this.sortType));
        this.CloseWindow();
        this.InitIllustAtlas();
        GUIManager.instance.OpenWindow(WindowType.MainLobby);
    }

    /// <summary>
    /// Flips between big and small icons, saves the mode to GameConfig, and rebuilds the list
    /// through ChangeIconMode.
    /// </summary>
    void OnIconModeButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        sortPopup.SetSelectIndex(GetSortIndex(sortType));
        if (iconMode == CreatureInventoryIconMode.BigIconMode)
        {
            iconMode = CreatureInventoryIconMode.SmalliconMode;
        }
        else
        {
            iconMode = CreatureInventoryIconMode.BigIconMode;
        }

        GameConfig.instance.creatureIconMode = iconMode;
        ChangeIconMode();
    }

    /// <summary>
    /// The checks run in order: first the disabled button state used while visiting, then the
    /// dungeon-clear lock with its message. Only after both pass does this window close and the
    /// attack-team inventory open, and OnAttackTeamBack reopens this window on return.
    /// </summary>
    void OnAttackTeamButtonPressed(GameObject go)
    {
        if (uiSetAttackTeam.state != ButtonState.On)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.AttackTeamSet))
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.AttackTeamSet));
            return;
        }

        SoundManager.PlaySFX(UISoundType.Button_MainMenu, this.gameObject);
        CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);

        InventoryAttackTeamGUI invenWindow = (GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI);
        invenWindow.Init(InventoryKind.AttackTeam, AttackTeamManager.instance.maxSelectMemeberCount);
        invenWindow.SetBackMenu(AttackTeamTransferMenuType.AttackTeamToHeroInventory);
        invenWindow.OpenInventory();
    }

    /// <summary>
    /// Only the listed events refresh the single slot of the given instance. Other inventory events
    /// are ignored here.
    /// </summary>
    void OnGameInventory(CreatureInventoryEventType invenEvent, long instanceID, bool isSuccess)
    {
        if (invenEvent == CreatureInventoryEventType.ComposeEXP || invenEvent == CreatureInventoryEventType.Rebirth 
            || invenEvent == CreatureInventoryEventType.PotentialUpgrade || invenEvent == CreatureInventoryEventType.ExpeditionReward
            || invenEvent == CreatureInventoryEventType.UpdateSoulGearEquip) //서버 데이터가 1의 값 증감을 체크하는듯. conpEXP와 진급은 숫자가 증감함..
        {
            UpdateItemAtInstanceId(instanceID);
        }
    }

    /// <summary>
    /// Reopens this window only when the attack-team screen returns to the hero inventory.
    /// </summary>
    void OnAttackTeamBack(AttackTeamTransferMenuType type)
    {
        if (type != AttackTeamTransferMenuType.AttackTeamToHeroInventory)
        {
            return;
        }

        OpenWindow();
    }

    /// <summary>
    /// Flips the toggle and saves it to GameConfig. It then re-runs Init so CreateIcons picks up
    /// the new slot count, and resets and redraws the active view.
    /// </summary>
    void UpdateShowOnlyHave(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        bool isOn = false;
        if (uiShowOnlyHave.state == ButtonState.On)
        {
            isOn = false;
            uiShowOnlyHave.state = ButtonState.Off;
        }
        else
        {
            isOn = true;
            uiShowOnlyHave.state = ButtonState.On;
        }

        GameConfig.instance.showOnlyHaveHero = isOn;

        Init(InventoryKind.Player, 1);
        if (uiItemSlotParent.gameObject.activeSelf)
        {
            uiItemSlotParent.ResetPosition();
            uiItemSlotParent.UpdateItemCallback();
        }
        else
        {
            uiSmallItemSlotParent.ResetPosition();
            uiSmallItemSlotParent.UpdateItemCallback();
        }
    }
    /// <summary>
    /// Tutorial hook: in the hero member phase, it binds the tutorial button to the portrait for
    /// targetId, but only when that portrait exists and is active.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int targetId)
    {
        if (displayItems == null)
            return;

        GameObject targetgo = null;
        switch(uiType)
        {
        case TutorialUIBtnPhase.HeroSelectMemeber:
            {    
                targetgo = this.GetPortraitObject(targetId);
            }
            break;
        }

        if (targetgo != null)
        {   
            if (targetgo.activeSelf == true)
            {    
                evnetbtn.SetEventGameObject(targetgo, targetgo.transform.parent);
            }
        }
    }
}
