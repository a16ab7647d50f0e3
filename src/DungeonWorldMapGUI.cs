/*
 * Drives the dungeon world map window. On open it refreshes every regular region widget and sets
 * the on/off state, new marks and event-coin icons of the daily, lost island, infinity and defense
 * buttons. It then shows either the dungeon list popup for the current region or the region clear
 * direction. OnEnable and OpenWindow each set the red ocean effect from clear progress, and
 * OnEnable also decides the hidden moon-island dungeon marker. Button clicks check the unlock
 * rules again before opening the shared DailyDungeonPopupGUI or asking dungeonGUIManager to enter
 * a list. Handlers added in Awake, OnEnable and OpenWindow are removed in OnDestroy, OnDisable and
 * CloseWindow respectively.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonWorldMapGUI : WindowGUI
{
    //==================================
    // const define
    //==================================
    private const float coocooDungeonInfoUpdateTime = 10.0f;

    //==================================
    // member
    //==================================
    // 기본 지역 정보
    [SerializeField] private DungeonRegionGUI[] uiRegions;

    // 일일 던전 지역
    [SerializeField] private MenuButton uiLostIslandRegionButton;
    /// <summary>
    /// Each of the four group buttons gets its label and click handler in Awake and its On/Off
    /// state in InitAtRegion; the daily and lost island click handlers read that state back.
    /// </summary>
    [SerializeField] private MenuButton uiEventRegionButton;
    [SerializeField] private MenuButton uiInfinityRegionButton;
    [SerializeField] private MenuButton uiDefenseRegionButton;

    /// <summary>
    /// These info panels are only ever hidden by this class, each time InitAtRegion runs.
    /// </summary>
    [SerializeField] private EventRegionInfoUI uiEventLostIsland;
    [SerializeField] private EventRegionInfoUI uiEventDailyRegion;
    [SerializeField] private EventRegionInfoUI uiEventInfinity;

    /// <summary>
    /// PlayEventDisplay runs on every successful OpenWindow.
    /// </summary>
    [SerializeField] private EventDisplayUI uiEventDisplay;

    // 특수 지역    
    [SerializeField] private EventRegionInfoUI uiEventDefense;

    // 지역 이벤트 코인
    [SerializeField] private UISprite[] uiEventCoinDailyRegion;
    /// <summary>
    /// Like the daily array above, each array holds the coin icons of one group button; every
    /// sprite in an array shows the same coin or is hidden, as set by UpdateCoinEvent.
    /// </summary>
    [SerializeField] private UISprite[] uiEventCoinLostRegion;
    [SerializeField] private UISprite[] uiEventCoinDefenseRegion;

    /// <summary>
    /// Set in both OnEnable and OpenWindow from different clear checks, so whichever of the two
    /// runs last decides whether it shows.
    /// </summary>
    [SerializeField] public GameObject redOcean = null;
    [SerializeField] public GameObject redOceanDisappear = null;

    // 달 섬 숨겨진 던전 더 표시 판단
    [SerializeField] private GameObject _pointHideDungeon = null;
    /// <summary>
    /// Read-only access to the hidden dungeon marker, which OnEnable may show and OnDisable hides.
    /// </summary>
    public GameObject pointHideDungeon { get { return this._pointHideDungeon; } }
    private float elapsedCoocooDungeonInfo = 0.0f;

    /// <summary>
    /// Created and subscribed once, on the first OpenWindow, then kept for later opens; OnDestroy
    /// removes its close handler.
    /// </summary>
    DailyDungeonPopupGUI dungeonListPopup;

    //===================================
	// Base
	//===================================
	protected override void Awake()
	{
        // Labels come from the string table in Awake, which Unity runs before OnEnable.
        uiEventRegionButton.SetLabel(StringTableManager.GetString(MenuType.DailyDungeon));
        uiLostIslandRegionButton.SetLabel(StringTableManager.GetString(UIText.LostIslandTitle));
        uiInfinityRegionButton.SetLabel(StringTableManager.GetString(UIText.CommonInfinityDungeon));
        uiDefenseRegionButton.SetLabel(StringTableManager.GetString(UIText.DefenseMode));

        // These click subscriptions last for the object's lifetime and are removed one by one in
        // OnDestroy.
        UIEventListener.Get(uiEventRegionButton.gameObject).onClick += this.OnClickDailyDungeonButton;
        UIEventListener.Get(uiLostIslandRegionButton.gameObject).onClick += this.OnClickLostIslandButton;
        UIEventListener.Get(uiInfinityRegionButton.gameObject).onClick += this.OnClickInfinityDungeonButton;
        UIEventListener.Get(uiDefenseRegionButton.gameObject).onClick += this.OnClickDefenseButton;
	}

    // inherited.
    protected override void OnEnable()
    {
        // 흑마도 클리어시 바다를 다르게 표현        
        if (DungeonManager.instance.isClearDungeon(1114448, false) == true)
        {
            // Inside the first-clear branch the red ocean shows only until the second dungeon is
            // cleared: first cleared and second not gives active, both cleared gives hidden, and
            // first not cleared falls to the else branch and hides it.
            if (DungeonManager.instance.isClearDungeon(1118272, false) == true)
            {
                redOcean.SetActive(false);
            }
            else
            {
                redOcean.SetActive(true);
            }

            // 달 섬 숨겨진 던전 더 표시 판단
            // 군단장 1회 위크는 즉시 표시 한다.
            if (ClearDirectRegionGUI.isMoonIslandClearDirecting == false &&
                DungeonManager.instance.isClearDungeon(RouteDataManager.instance.preHideHighHumandRouteData.predgId, false) == true &&
                DungeonManager.instance.isClearDungeon(1081696, false) == false)
            {
                // The marker shows only when no moon island clear direction is playing, the
                // route's predecessor dungeon is cleared and the other fixed dungeon is not;
                // nothing here hides it again, which is left to OnDisable.
                _pointHideDungeon.SetActive(true);
            }
        }
        else
        {
            redOcean.SetActive(false);
        }

        // Reports a funnel step each time the map becomes enabled.
        GameStatistics.instance.SendFunnel("월드맵", true, true);

        // Added on every enable and removed in OnDisable, so these handlers run only while the map
        // is active.
        EventGenerator.instance.OnInfinityDungeonEvent += this.OnInfinityDungeonEvent;
        EventGenerator.instance.OnChangeEventCoin += this.OnChangeEventCoin;
    }
    
    // inherited.
    protected override void OnDisable()
    {
        // Reset so the next OnEnable starts from a hidden marker and shows it only if its
        // conditions still hold.
        if (_pointHideDungeon != null && _pointHideDungeon.activeSelf)
        {
            _pointHideDungeon.SetActive(false);
        }

        // This object is only ever switched off in this class, here on disable.
        if (this.redOceanDisappear != null)
        {
            this.redOceanDisappear.SetActive(false);
        }

        // The null checks here and below let OnDisable finish even when a manager instance does
        // not exist.
        if(GUIManager.instance != null)
        {
            GUIManager.instance.CloseWindow(WindowType.InputBreaker);
        }

        if (EventGenerator.instance != null) 
        {
            EventGenerator.instance.OnInfinityDungeonEvent -= this.OnInfinityDungeonEvent;
            EventGenerator.instance.OnChangeEventCoin -= this.OnChangeEventCoin;
        }
    }

    // inherited.
    protected override void OnDestroy()
    {
        // The close handler exists only if OpenWindow created the popup, hence the null check.
        if(dungeonListPopup != null)
        {
            dungeonListPopup.OnCloseEvent -= this.OnCloseDungeonListPopup;
        }

        if(uiEventRegionButton != null)
        {
            UIEventListener.Get(uiEventRegionButton.gameObject).onClick -= this.OnClickDailyDungeonButton;
        }

        if(uiLostIslandRegionButton != null)
        {
            UIEventListener.Get(uiLostIslandRegionButton.gameObject).onClick -= this.OnClickLostIslandButton;
        }

        if(uiInfinityRegionButton != null)
        {
            UIEventListener.Get(uiInfinityRegionButton.gameObject).onClick -= this.OnClickInfinityDungeonButton;
        }
        if(uiDefenseRegionButton != null)
        {
            UIEventListener.Get(uiDefenseRegionButton.gameObject).onClick -= this.OnClickDefenseButton;
        }
    }

    /// <summary>
    /// No per-frame work is done for this window.
    /// </summary>
    protected override void Update ()
	{
	}
	
	// inherited.
	public override bool OpenWindow()
	{
		// If the base class refuses to open, none of the setup below runs.
		if (false == base.OpenWindow())
		{
			return false;
		}

        // 월드맵 나가면 선택된 던전 초기화
        DungeonManager.instance.recentDungeonDetail = -1;

        // 게임의 시작시 리스트 만들기
        DungeonManager.instance.MakeNewOpenDungeonList();

        SoundManager.PlayBGM(SoundSceneType.WorldMap);

        // Sets button states and clears the lost island and infinity new marks; UpdateDungeonNew
        // further down then sets the marks again.
        InitAtRegion();

        LordInfoGUI lordInfoGui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		// The lord info bar opens with this map and gets home and close handlers; each OpenWindow
		// adds them again, so each open needs a matching CloseWindow to remove them.
		lordInfoGui.OpenWindow();
		lordInfoGui.OnHomeButtonInLordInfoEvent += this.OnHomeButton;
        lordInfoGui.InitAsMenu(MenuType.WorldMap);

        lordInfoGui.OnCloseButtonInLordInfoEvent += new LordInfoGUI.OnCloseButtonInLordInfoHandler(this.OnBackLobbyInNormal);

        // Only on the first open: the Create event for DungeonDaily is raised before the window is
        // fetched and its close event subscribed.
        if(this.dungeonListPopup == null)
        {
            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonDaily);
            dungeonListPopup = GUIManager.instance.GetWindow(WindowType.DungeonDaily) as DailyDungeonPopupGUI;
            dungeonListPopup.OnCloseEvent += OnCloseDungeonListPopup;
        }

        // Either the list popup opens on the current region, or, for regions that do not qualify,
        // the region clear direction plays now; in the first case OnCloseDungeonListPopup plays it
        // once the popup closes.
        if(GameRule.IsPopupDungeonListRegiond((int)DungeonManager.instance.curRegionId) == true)
        {
            RegionType regionType = (RegionType)DungeonManager.instance.curRegion.regionType;
            dungeonListPopup.UpdateDisplay(regionType, DungeonManager.instance.curRegionId);
        }
        else
        {
            GUIManager.instance.dungeonGUIManager.DoRegionClearDirection();
        }

        // 레드 바다 처리
        bool isActiveRedOceanRegion = false;
        // The red ocean is on only after region 272's main mission is cleared and before region
        // 273's is, and not while the Ashan clear direction plays; this replaces whatever state
        // OnEnable set.
        isActiveRedOceanRegion = DungeonManager.instance.IsClearRegion(272, DungeonMissionType.Main) == true &&
                                 DungeonManager.instance.IsClearRegion(273, DungeonMissionType.Main) == false &&
                                 ClearDirectRegionGUI.isAshanClearDirecting == false;
        redOcean.gameObject.SetActive(isActiveRedOceanRegion);

        // 월드맵 진입 시 이벤트 코인 연출
        uiEventDisplay.PlayEventDisplay();

        // 지역 전체의 뉴 표시
        UpdateDungeonNew();
        
        // 로스트 아일랜드 팝업 토출
        ShowLostIslandPopup();

        return true;
    }

    // inherited.
    public override bool CloseWindow()
    {
        // Teardown order: stop the region clear direction, detach and close the lord info bar,
        // close the list popup, then run the base close.
        GUIManager.instance.dungeonGUIManager.DestroyRegionClearDirection();

        LordInfoGUI lordInfoGui = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        if (lordInfoGui != null)
        {
            // Removing OnBackWorldMapInEvent as well has no effect when it was never added, since
            // removing a delegate that is not in the list does nothing.
            lordInfoGui.OnCloseButtonInLordInfoEvent -= this.OnBackLobbyInNormal;
            lordInfoGui.OnCloseButtonInLordInfoEvent -= this.OnBackWorldMapInEvent;
            lordInfoGui.OnHomeButtonInLordInfoEvent -= this.OnHomeButton;
            lordInfoGui.CloseWindow();
        }

        // Closes the list popup window; the dungeonListPopup reference itself is kept for the next
        // open.
        GUIManager.instance.CloseWindow(WindowType.DungeonDaily);

        return base.CloseWindow();
    }

    //===================================
    // method
    //===================================
    private void InitAtRegion()
    {
        // 기본 지역 최신으로 갱신
        for (int i = 0; i < uiRegions.Length; i++)
        {
            // Every regular region widget refreshes itself; the same loop runs in
            // OnChangeEventCoin.
            uiRegions[i].InitRegion();
        }

        // 특수 지역 갱신
        // 1. 일일 머니 사냥스
        uiEventDailyRegion.gameObject.SetActive(false);
        // The daily button state follows only the unlock rule; OnClickDailyDungeonButton reads
        // this state instead of asking GameRule again.
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == true)
        {
            this.uiEventRegionButton.state = ButtonState.On;
        }
        else
        {
            this.uiEventRegionButton.state = ButtonState.Off;
        }

        // 2. 로스트 아일랜드
        this.uiEventLostIsland.gameObject.SetActive(false);
        // Lost island needs both the unlock and at least one region in its group, so unlocked with
        // an empty group still gives Off.
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == true)
        {
            // 의뢰소 중 한곳이라도 열려있으면 활성화 상태
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland);
            if (listLostIsland.Count > 0)
            {
                this.uiLostIslandRegionButton.state = ButtonState.On;
            }
            else
            {
                this.uiLostIslandRegionButton.state = ButtonState.Off;
            }
        }
        else
        {
            this.uiLostIslandRegionButton.state = ButtonState.Off;
        }

        uiLostIslandRegionButton.SetNew(false);

        // Refreshes the lost island, daily and defense coin icons from the current coin events.
        UpdateEventCoinAnotherRegion();
        // 3. 무한의회랑
        this.uiEventInfinity.gameObject.SetActive(false);
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon) == true)
        {
            this.uiInfinityRegionButton.state = ButtonState.On;
        }
        else
        {
            this.uiInfinityRegionButton.state = ButtonState.Off;
        }

        // The infinity new mark is cleared here, and nothing in this class sets it again.
        uiInfinityRegionButton.SetNew(false);
                
        // 4. 방어
        this.uiEventDefense.gameObject.SetActive(false);
        // The defense button is made visible every time, locked or not; locking only changes its
        // state.
        this.uiDefenseRegionButton.gameObject.SetActive(true);

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Defense) == true)
        {
            this.uiDefenseRegionButton.state = ButtonState.On;
        }
        else
        {
            this.uiDefenseRegionButton.state = ButtonState.Off;
        }
    }

    /// <summary>
    /// All three groups follow one rule: when unlocked, walk the group's regions in list order and
    /// take the coin sprite of the first region with a dungeon coin event; when locked, or when no
    /// region has one, pass "-1" to UpdateCoinEvent. Example: regions A, B, C where only B and C
    /// have events gives B's sprite.
    /// </summary>
    private void UpdateEventCoinAnotherRegion()
    {
        // 로스트 .. ;
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == true)
        {
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland);

            bool hasEvent = false;
            foreach (RegionData r in listLostIsland)
            {
                EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, r.regionId, -1);
                if (eventInfo != null)
                {
                    UpdateCoinEvent(uiEventCoinLostRegion, eventInfo.coinSpriteName);
                    hasEvent = true;
                    break;
                }
            }
            
            if(hasEvent == false)
            {
                UpdateCoinEvent(uiEventCoinLostRegion, "-1");
            }
        }
        else
        {
            UpdateCoinEvent(uiEventCoinLostRegion, "-1");
        }
        
        // Daily..
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == true)
        {
            // The variable name is reused here, but it holds the daily dungeon group.
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.DailyDungeon);

            bool hasEvent = false;
            foreach (RegionData r in listLostIsland)
            {
                EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, r.regionId, -1);
                if (eventInfo != null)
                {
                    UpdateCoinEvent(uiEventCoinDailyRegion, eventInfo.coinSpriteName);
                    hasEvent = true;
                    break;
                }
            }

            if(hasEvent == false)
            {
                UpdateCoinEvent(uiEventCoinDailyRegion, "-1");
            }
        }
        else
        {
            UpdateCoinEvent(uiEventCoinDailyRegion, "-1");
        }

        // Defense
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Defense) == true)
        {
            List<RegionData> listDefense = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense);

            bool hasEvent = false;
            foreach (RegionData r in listDefense)
            {
                EventCoinEventInfo eventInfo = EventManager.instance.GetCoinEventInfo(CoinEventGetType.CoinRewardInDungeon, r.regionId, -1);
                if (eventInfo != null)
                {
                    UpdateCoinEvent(uiEventCoinDefenseRegion, eventInfo.coinSpriteName);
                    hasEvent = true;
                    break;
                }
            }

            if(hasEvent == false)
            {
                UpdateCoinEvent(uiEventCoinDefenseRegion, "-1");
            }
        }
        else
        {
            UpdateCoinEvent(uiEventCoinDefenseRegion, "-1");
        }
    }

    /// <summary>
    /// Applies one coin sprite name to every sprite in the array: when Global.IsInvalidValue
    /// accepts the name each sprite is hidden, otherwise it is shown with the atlas and sprite
    /// looked up from that same name. An empty array changes nothing.
    /// </summary>
    private void UpdateCoinEvent(UISprite[] sprites, string coinSprite)
    {
        for (int i = 0; i < sprites.Length; i++) 
        {
            UISprite uiEventCoin = sprites[i];
            if (Global.IsInvalidValue(coinSprite) == true) 
            {
                uiEventCoin.gameObject.SetActive(false);
            } 
            else 
            {
                uiEventCoin.gameObject.SetActive(true);
                uiEventCoin.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(coinSprite);
                uiEventCoin.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(coinSprite);
        }

        }
    }

    /// <summary>
    /// Recomputes the new marks of the daily, lost island and defense buttons: a button is marked
    /// if any region in its group is new by GameRule.isNewRegion, and the scan stops at the first
    /// hit. In this class it runs from OpenWindow, OnCloseDungeonListPopup and
    /// OnClickLostIslandButton.
    /// </summary>
    public void UpdateDungeonNew()
    {
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == true)
        {
            // Reset first, so a group with no new region ends unmarked; for example, three regions
            // with none new leaves the mark false.
            uiEventRegionButton.SetNew(false);
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.DailyDungeon);
            for(int i = 0; i < listLostIsland.Count; i++)
            {
                if(GameRule.isNewRegion((RegionType)listLostIsland[i].regionType, listLostIsland[i].regionId))
                {
                    uiEventRegionButton.SetNew(true);
                    break;
                }
            }
        }
        else
        {
            uiEventRegionButton.SetNew(false);
        }

        // While unlocked the mark is only turned on here; no reset comes first, so it relies on
        // InitAtRegion having cleared it. While locked it is cleared.
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == true)
        {
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland);

            for (int i = 0; i < listLostIsland.Count; i++)
            {
                if (GameRule.isNewRegion((RegionType)listLostIsland[i].regionType, listLostIsland[i].regionId))
                {
                    uiLostIslandRegionButton.SetNew(true);                    
                    break;
                }
            }
        }
        else
        {
            uiLostIslandRegionButton.SetNew(false);
        }

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Defense) == true)
        {
            uiDefenseRegionButton.SetNew(false);
            List<RegionData> listLostIsland = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense);
            for (int i = 0; i < listLostIsland.Count; i++)
            {
                if (GameRule.isNewRegion((RegionType)listLostIsland[i].regionType, listLostIsland[i].regionId))
                {
                    uiDefenseRegionButton.SetNew(true);
                    break;
                }
            }
        }
        else
        {
            uiDefenseRegionButton.SetNew(false);
        }
    }

    /// <summary>
    /// Opens the lost island alarm popup only while no world map direction plays, no content alarm
    /// is up and the target material dungeon id counts as invalid.
    /// </summary>
    void ShowLostIslandPopup()
    {
        if (GUIManager.instance.dungeonGUIManager.isPlayingWorldMapDirect == false &&
            GUIManager.instance.isContentAlram == false &&
            Global.IsInvalidValue(DungeonManager.instance.targetMaterialDungeonID) == true)
        {
            DungeonManager.instance.OpenLostIslandAlramPopup();
        }
    }

    //============================================
    // callback
    //============================================
    public void MoveLordCharacterToNextRegion(int prevRegionId, int nextRegionId)
    {
        // Both ids must match entries in uiRegions; a missing one gives null, and the transform
        // access below needs a real widget.
        DungeonRegionGUI prevRegionGui = this.GetDungeonRegionAtId(prevRegionId);
        DungeonRegionGUI nextRegionGui = this.GetDungeonRegionAtId(nextRegionId);
        Transform prevRegionTransform = prevRegionGui.transform;
        Transform nextRegionTransform = nextRegionGui.transform;
        Transform regionContainer = prevRegionTransform.parent;

        // Each region is briefly parented under dungeonGUIManager so that its localPosition is
        // read in that manager's space.
        prevRegionTransform.parent = GUIManager.instance.dungeonGUIManager.transform;
        Vector3 prevRegionPos = prevRegionTransform.localPosition;
        nextRegionTransform.parent = GUIManager.instance.dungeonGUIManager.transform;
        Vector3 nextRegionPos = nextRegionTransform.localPosition;

        // Both are returned to the first region's original parent, so the two regions are expected
        // to share that container.
        prevRegionTransform.parent = regionContainer;
        nextRegionTransform.parent = regionContainer;

        GUIManager.instance.dungeonGUIManager.MoveLordCharacterToNextRegion(prevRegionPos, nextRegionPos);
    }

    /// <summary>
    /// Linear scan that returns the first widget with a matching regionID, or null when none
    /// matches.
    /// </summary>
    DungeonRegionGUI GetDungeonRegionAtId(int regionID)
    {
        for (int k = 0; k < this.uiRegions.Length; k++)
        {
            if (this.uiRegions[k].regionID == regionID)
            {
                return this.uiRegions[k];
            }
        }

        return null;
    }

	/// <summary>
	/// Close handler of the lord info bar, added in OpenWindow.
	/// </summary>
	void OnBackLobbyInNormal()
	{
		GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
	}

	void OnBackWorldMapInEvent()
	{
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
	}

    /// <summary>
    /// Relies on the button state from InitAtRegion rather than checking the unlock rule again; a
    /// null go skips the touch sound but still shows the alarm.
    /// </summary>
    public void OnClickDailyDungeonButton(GameObject go)
    {        
        if (this.uiEventRegionButton.state != ButtonState.On)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.DailyDungeon));
            return;
        }
        
        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        dungeonListPopup.UpdateDisplay(RegionType.DailyDungeon);
    }

    /// <summary>
    /// Checks run in order: lock, then empty group, then a button still Off. The list is fetched
    /// before the lock check but used only after it.
    /// </summary>
    public void OnClickLostIslandButton(GameObject go)
    {
        // 리스트 체크
        List<RegionData> listRegion = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.LostIsland);

        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == false)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.LostIsland));
            return;
        }

        if(listRegion.Count == 0)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(ClientMessage.NonePossibleDungeonInLostIsland);

            // Refreshes the buttons so the lost island button shows Off for the empty group.
            InitAtRegion();

            return;
        }

        // 로스트 죽어있는 상태는 팝업 안 띄움.
        if (uiLostIslandRegionButton.state == ButtonState.Off &&
            listRegion.Count > 0)
        {
            // The group has regions but the button was still Off from an earlier refresh: refresh
            // states, marks and the alarm popup, and leave opening the list to the next click.
            InitAtRegion();
            UpdateDungeonNew();
            ShowLostIslandPopup();
            return;
        }

        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        dungeonListPopup.UpdateDisplay(RegionType.LostIsland);
    }

    public void OnClickDefenseButton(GameObject go)
    {
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.Defense) == false)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Defense));
            return;
        }

        // 리스트 체크
        List<RegionData> listRegion = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.Defense);

        if(listRegion.Count == 0)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }
            AlarmManager.instance.AlarmClientMessage(ClientMessage.NonePossibleDungeonDefense);

            InitAtRegion();

            return;
        }
        
        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        // Enters the dungeon list for a fixed region id rather than for a region from the fetched
        // group.
        GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1056);
    }
    /// <summary>
    /// This click only asks for a schedule update; entering is left to EnterInfinityDungeon, which
    /// OnInfinityDungeonEvent calls on EnterInfinityDungeonRegion.
    /// </summary>
    public void OnClickInfinityDungeonButton(GameObject go)
    {
        if (GameRule.CanOpenMenuByDungeonClear(MenuLockType.InfinityDungeon) == false)
        {
            if (go != null)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            } 
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.InfinityDungeon));
            return;
        }

        if (go != null)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        DungeonInfinityManager.instance.UpdateInfinityDungeonSchedule();
    }

    /// <summary>
    /// Does nothing when canEnter is false or the group is empty; otherwise the first region of the
    /// group is entered.
    /// </summary>
    public void EnterInfinityDungeon()
    {
        if(DungeonInfinityManager.instance.canEnter == false)
        {
            return;
        }

        // 인피니티 지역 가져옴.
        List<RegionData> listRegion = DungeonManager.instance.GetRegionAsRegionGroup(RegionType.InfinityDungeon);

        // 인피니티 던전은 던전 리스트가 지역이므로 지역이 있을 때만 입장
        if (listRegion.Count > 0)
        {
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(listRegion[0].regionId);
        }
    }

    private void OnHomeButton()
    {
        GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
    }

    /// <summary>
    /// Mirrors OpenWindow's other branch: the clear direction that was not played while the popup
    /// was open plays once it closes, after the marks are refreshed.
    /// </summary>
    private void OnCloseDungeonListPopup()
    {
        UpdateDungeonNew();
        GUIManager.instance.dungeonGUIManager.DoRegionClearDirection();
    }

    /// <summary>
    /// Other events are ignored; the cannot-update alarm shows only when isShowAlram is true.
    /// </summary>
    void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
    {
        if (dungeonEvent == InfinityDungeonEvent.EnterInfinityDungeonRegion)
        {
            this.EnterInfinityDungeon();
        }
        // 업데이트 알림에 의해서 입장 불가일 때.
        else if (dungeonEvent == InfinityDungeonEvent.EnterPreventByNotUpdate)
        {
            if (isShowAlram == true)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityCannotUpdate);
            }
        }
    }

    /// <summary>
    /// Every state first refreshes all region widgets; NotExistEvent then hides the lost island and
    /// daily coin icons, NewExistEvent recomputes the group coins, and any other state stops after
    /// the regions.
    /// </summary>
    void OnChangeEventCoin(CoinEventStateType stateType)
    {
        for (int i = 0; i < this.uiRegions.Length; i++)
        {
            this.uiRegions[i].InitRegion();
        }

        // 이벤트 코인 전부 가림.
        if (stateType == CoinEventStateType.NotExistEvent)
        {
            UpdateCoinEvent(uiEventCoinLostRegion, "-1");
            UpdateCoinEvent(uiEventCoinDailyRegion, "-1");
        }
        else if (stateType == CoinEventStateType.NewExistEvent)
        {
            UpdateEventCoinAnotherRegion();
        }
    }

    /// <summary>
    /// The region id must exist in uiRegions, since the result is used without a null check.
    /// </summary>
    public void OnAniFlicByNewRegion(int regionID)
    {
        DungeonRegionGUI region = GetDungeonRegionAtId(regionID);
        region.OnAniFlicByNewRegion();
    }

    /// <summary>
    /// Maps a tutorial phase to the object the tutorial points at. Region phases look up fixed
    /// region ids, and the event dungeon phase uses the daily button. The two menu phases hand off
    /// to the list popup and leave registerbtn null, so nothing is registered here. Unlisted phases
    /// register nothing.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject registerbtn = null;
        DungeonRegionGUI targetRegionGUI = null;

        switch (uiType)
        {
            case TutorialUIBtnPhase.Region00:
                targetRegionGUI = GetDungeonRegionAtId(256);
                registerbtn = targetRegionGUI.gameObject;
                break;
            case TutorialUIBtnPhase.Region01:
                targetRegionGUI = GetDungeonRegionAtId(257);
                registerbtn = targetRegionGUI.gameObject;
                break;
            case TutorialUIBtnPhase.DimensionIconButton:
                targetRegionGUI = GetDungeonRegionAtId(0x500);
                registerbtn = targetRegionGUI.gameObject;
                break;
            case TutorialUIBtnPhase.LostIslandButton:
                targetRegionGUI = GetDungeonRegionAtId(0x800);
                registerbtn = targetRegionGUI.gameObject;
                break;
            case TutorialUIBtnPhase.NeptisEventDungeonButton:
                registerbtn = uiEventRegionButton.gameObject;
                break;
            case TutorialUIBtnPhase.NeptisRegionInMenuButton:
            case TutorialUIBtnPhase.NeptisDungeonInMenuButton:
                dungeonListPopup.OnRegisterEventButton(evnetbtn, tutorialPanelTrans, uiType);
                break;
        }

        // Only an active target is registered, together with its parent transform; an inactive one
        // is skipped without notice.
        if (registerbtn != null && registerbtn.activeSelf == true)
        {
            evnetbtn.SetEventGameObject(registerbtn, registerbtn.transform.parent, -1, true, true);
        }
    }
}
