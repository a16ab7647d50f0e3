/*
 * Hosts the dungeon detail screen. On open it picks one of five child panels from the current
 * dungeon's stage type and scenario flag, fills that panel, and sets the shared lord info bar to
 * the matching menu. Each child panel is created lazily through its property, and OpenWindow,
 * OnDisable and OnDestroy then close or drop only the panels created so far. The lord info bar's
 * back and home buttons are hooked in OpenWindow and unhooked in CloseWindow, so those two calls
 * must stay paired. When a game start completes, the screen closes; returning from team setup
 * rebuilds the last shown dungeon.
 */
using System;

public class DungeonDetailInfoGUI : WindowGUI {

    private DungeonDetailNormalInfoGUI _uiNormalDungeonInfo;
    [UnityEngine.HideInInspector]
    public DungeonDetailNormalInfoGUI uiNormalDungeonInfo {
        get {
            if (_uiNormalDungeonInfo == null) {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfoNormal);
                _uiNormalDungeonInfo = GUIManager.instance.GetWindow(WindowType.DungeonInfoNormal) as DungeonDetailNormalInfoGUI;
                _uiNormalDungeonInfo.transform.parent = this.transform;
                _uiNormalDungeonInfo.transform.localPosition = UnityEngine.Vector3.zero;
            }

            return _uiNormalDungeonInfo;
        }
    }
    private DungeonDetailScenarioGUI _uiScenarioGUI;
    [UnityEngine.HideInInspector]
    private DungeonDetailScenarioGUI uiScenarioGUI {
        get {
            if (_uiScenarioGUI == null) {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfoScenario);
                _uiScenarioGUI = GUIManager.instance.GetWindow(WindowType.DungeonInfoScenario) as DungeonDetailScenarioGUI;
                _uiScenarioGUI.transform.parent = this.transform;
                _uiScenarioGUI.transform.localPosition = UnityEngine.Vector3.zero;
            }

            return _uiScenarioGUI;
        }
    }

    private DimensionDungeonDetailInfoGUI _uiDimensionDungeonDetailInfo;
    private DimensionDungeonDetailInfoGUI uiDimensionDungeonDetailInfo {
        get {
            if (_uiDimensionDungeonDetailInfo == null) {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfoDimension);
                _uiDimensionDungeonDetailInfo = GUIManager.instance.GetWindow(WindowType.DungeonInfoDimension) as DimensionDungeonDetailInfoGUI;
                _uiDimensionDungeonDetailInfo.transform.parent = this.transform;
                _uiDimensionDungeonDetailInfo.transform.localPosition = UnityEngine.Vector3.zero;
            }

            return _uiDimensionDungeonDetailInfo;
        }
    }

    private GuildRaidDungeonDetailInfoGUI _uiGuildRaidDungeonDetailInfo;
    private GuildRaidDungeonDetailInfoGUI uiGuildRaidDungeonDetailInfo {
        get {
            if (_uiGuildRaidDungeonDetailInfo == null) {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonInfoGuildRaid);
                _uiGuildRaidDungeonDetailInfo = GUIManager.instance.GetWindow(WindowType.DungeonInfoGuildRaid) as GuildRaidDungeonDetailInfoGUI;
                _uiGuildRaidDungeonDetailInfo.transform.parent = this.transform;
                _uiGuildRaidDungeonDetailInfo.transform.localPosition = UnityEngine.Vector3.zero;
            }

            return _uiGuildRaidDungeonDetailInfo;
        }
    }

    private DefenseDungeonDetailInfoGUI _uiDefenseDetailInfo;
    private DefenseDungeonDetailInfoGUI uiDefenseDetailInfo {
        get {
            if (_uiDefenseDetailInfo == null) {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DefenseDetailInfoGUI);
                _uiDefenseDetailInfo = GUIManager.instance.GetWindow(WindowType.DefenseDetailInfoGUI) as DefenseDungeonDetailInfoGUI;
                _uiDefenseDetailInfo.transform.parent = this.transform;
                _uiDefenseDetailInfo.transform.localPosition = UnityEngine.Vector3.zero;
            }

            return _uiDefenseDetailInfo;
        }
    }

    /// <summary>
    /// Dungeon last passed to InitDungeonInfo; OnAttackTeamBack reuses it to redraw the screen.
    /// </summary>
    private DungeonData curDungeonData;

    /// <summary>
    /// These subscriptions are made in Awake, not OnEnable, so they stay active while the window is
    /// hidden and are removed only in OnDestroy.
    /// </summary>
    protected override void Awake() {
        EventGenerator.instance.OnNormalStartGameCompletedEvent += OnEventNormalStartGameCompleted;
        EventGenerator.instance.OnAttackTeamBackEvent += OnAttackTeamBack;
    }
    protected override void OnEnable() {
        // Each time this screen becomes active, it clears the dungeon GUI manager's pending
        // direct-open dungeon id and its touch target.
        DungeonGUIManager dginfo = GUIManager.instance.dungeonGUIManager;
        dginfo.openDirectDungeonID = -1;
        dginfo.waitForTouchGameObject = null;

        // Funnel statistics are sent only while the current dungeon is not yet cleared, and only
        // for the five dungeon ids listed; any other id sends nothing.
        if (DungeonManager.instance.isClearDungeon(DungeonManager.instance.curDungeonId) == false) {
            switch (DungeonManager.instance.curDungeonId) {
                case 1048592:
                    GameStatistics.instance.SendFunnel("콧수염섬1 던전 세부정보", true, true);
                    break;
                case 1048608:
                    GameStatistics.instance.SendFunnel("콧수염섬2 던전 세부정보", true, true);
                    break;
                case 1048624:
                    GameStatistics.instance.SendFunnel("콧수염섬3 던전 세부정보", true, true);
                    break;
                case 1048640:
                    GameStatistics.instance.SendFunnel("콧수염섬 스토리 던전 세부정보", true, true);
                    break;
                case 1052688:
                    GameStatistics.instance.SendFunnel("베르나1 던전 세부정보", true, true);
                    break;
            }
        }
    }

    protected override void OnDisable() {
        // Reads the backing fields, not the properties, so disabling never creates a panel just to
        // close it.
        if (_uiNormalDungeonInfo != null)
            _uiNormalDungeonInfo.CloseWindow();
        if (_uiScenarioGUI != null)
            _uiScenarioGUI.CloseWindow();
        if (_uiDimensionDungeonDetailInfo != null)
            _uiDimensionDungeonDetailInfo.CloseWindow();
        if (_uiGuildRaidDungeonDetailInfo != null)
            _uiGuildRaidDungeonDetailInfo.CloseWindow();
        if (_uiDefenseDetailInfo != null)
            _uiDefenseDetailInfo.CloseWindow();

        base.OnDisable();
    }

    /// <summary>
    /// Drops the cached panel references; the EventGenerator null check keeps teardown from
    /// throwing when the generator no longer exists.
    /// </summary>
    protected override void OnDestroy() {
        _uiNormalDungeonInfo = null;
        _uiScenarioGUI = null;
        _uiDimensionDungeonDetailInfo = null;
        _uiGuildRaidDungeonDetailInfo = null;
        _uiDefenseDetailInfo = null;

        if (EventGenerator.instance != null) {
            EventGenerator.instance.OnNormalStartGameCompletedEvent -= OnEventNormalStartGameCompleted;
            EventGenerator.instance.OnAttackTeamBackEvent -= OnAttackTeamBack;
        }
    }

    public override bool OpenWindow() {
        // The base open runs first. Then the lord info bar is hooked and opened, any panel left
        // from an earlier visit is closed, and InitDungeonInfo reopens only the panel that fits
        // the current dungeon.
        bool bRet = base.OpenWindow();
        LordInfoGUI uiLordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        // These handlers are removed in CloseWindow; opening twice without closing in between
        // would add each handler twice.
        uiLordInfo.OnCloseButtonInLordInfoEvent += OnBackButtonPressed;
        uiLordInfo.OnHomeButtonInLordInfoEvent += OnHomeButtonPressed;
        uiLordInfo.OpenWindow();

        if (_uiNormalDungeonInfo != null)
            _uiNormalDungeonInfo.CloseWindow();
        if (_uiScenarioGUI != null)
            _uiScenarioGUI.CloseWindow();
        if (_uiDimensionDungeonDetailInfo != null)
            _uiDimensionDungeonDetailInfo.CloseWindow();
        if (_uiGuildRaidDungeonDetailInfo != null)
            _uiGuildRaidDungeonDetailInfo.CloseWindow();
        if (_uiDefenseDetailInfo != null)
            _uiDefenseDetailInfo.CloseWindow();

        InitDungeonInfo(DungeonManager.instance.curDungeon);

        return bRet;
    }

    public override bool CloseWindow() {
        LordInfoGUI uiLordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
        uiLordInfo.OnCloseButtonInLordInfoEvent -= OnBackButtonPressed;
        uiLordInfo.OnHomeButtonInLordInfoEvent -= OnHomeButtonPressed;
        uiLordInfo.CloseWindow();

        GUIManager.instance.AllMoveParentMemberModel();

        return base.CloseWindow();
    }

    /// <summary>
    /// Sets the background music by region, opens the panel matching the stage type, sets the lord
    /// bar menu to match, and for some region types removes the dungeon from the new-open list.
    /// Example: a Defense stage whose dgType is a scenario type opens the scenario panel with
    /// MenuType.DungeonScenarioDetailInfo; otherwise it opens the defense panel with
    /// MenuType.DefenseDetailInfo.
    /// </summary>
    private void InitDungeonInfo(DungeonData dungeon) {
        curDungeonData = dungeon;

        int regionId = curDungeonData.regionId;

        // The checks run in order, so an infinity region takes precedence over the 1024 and
        // defense checks; anything unmatched gets the world map music.
        if (GameRule.instance.IsInfinityDungeon(regionId)) {
            SoundManager.PlayBGM(SoundSceneType.WorldMapInfinity);
        }
        else if (regionId == 1024) {
            SoundManager.PlayBGM(SoundSceneType.GuildRaid);
        }
        else if (GameRule.instance.IsDefenseDungeon(regionId)) {
            SoundManager.PlayBGM(SoundSceneType.Defense);
        }
        else {
            SoundManager.PlayBGM(SoundSceneType.WorldMap);
        }

        LordInfoGUI uiLordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;

        GameStageType gameStageType = GameRule.GetGameStageTypeFromRegionId(dungeon.regionId);
        // Relies on GameStageType ordering: every value from Normal through Res, inclusive, shares
        // this branch. A stage type that matches none of the branches opens no panel, but it still
        // hides the background and runs the new-dungeon cleanup below.
        if (GameStageType.Normal <= gameStageType && gameStageType <= GameStageType.Res) {
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeon.dgType)) {
                // The scenario panel is keyed by DungeonManager's current id, not by the passed
                // dungeon's id.
                uiScenarioGUI.UpdateDisplay(DungeonManager.instance.curDungeonId);
                uiScenarioGUI.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DungeonScenarioDetailInfo);
            }
            else {
                uiNormalDungeonInfo.InitDungeonDetailInfo(curDungeonData);
                uiNormalDungeonInfo.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DungeonNormalDetailInfo);
            }
        }
        else if (gameStageType == GameStageType.GuildRaidDungeon) {
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeon.dgType)) {
                uiScenarioGUI.UpdateDisplay(DungeonManager.instance.curDungeonId);
                uiScenarioGUI.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DungeonScenarioDetailInfo);
            }
            else {
                uiGuildRaidDungeonDetailInfo.UpdateDisplay(dungeon);
                uiGuildRaidDungeonDetailInfo.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.GuildRaidDetailInfo);
            }
        }
        else if (gameStageType == GameStageType.DimensionBreak) {
            // Dimension break has no scenario check and always uses the dimension panel.
            uiDimensionDungeonDetailInfo.InitDungeonInfo(dungeon);
            uiDimensionDungeonDetailInfo.OpenWindow();
            uiLordInfo.InitAsMenu(MenuType.DimensionDetailInfo);
        }

        else if (gameStageType == GameStageType.Defense) {
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeon.dgType)) {
                uiScenarioGUI.UpdateDisplay(DungeonManager.instance.curDungeonId);
                uiScenarioGUI.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DungeonScenarioDetailInfo);
            }
            else {
                uiDefenseDetailInfo.UpdateDisplay(dungeon);
                uiDefenseDetailInfo.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DefenseDetailInfo);
            }
        }
        else if (gameStageType == GameStageType.DefenseNormal) {
            if (GameRule.instance.IsScenarioDungeonType((DungeonType)dungeon.dgType)) {
                uiScenarioGUI.UpdateDisplay(DungeonManager.instance.curDungeonId);
                uiScenarioGUI.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DungeonScenarioDetailInfo);
            }
            else {
                uiDefenseDetailInfo.UpdateDisplay(dungeon);
                uiDefenseDetailInfo.OpenWindow();
                uiLordInfo.InitAsMenu(MenuType.DefenseDetailInfo);
            }
        }


        uiLordInfo.HideBackground();

        // The region tested here is DungeonManager's current region, not the dungeon's own
        // regionId.
        RegionType curRegionType = (RegionType)DungeonManager.instance.curRegion.regionType;
        if (curRegionType == RegionType.LostIsland ||
            curRegionType == RegionType.DailyDungeon ||
            curRegionType == RegionType.Defense) {
            // For LostIsland, DailyDungeon and Defense regions, the dungeon is removed from the
            // new-open list and the list is saved straight away.
            DungeonManager.instance.RemoveNewOpenDungeonList(dungeon.dgId);
            DungeonManager.instance.SaveNewDungeonCurrent();
        }
    }

    /// <summary>
    /// Closes first, so the lord bar handlers are removed before the lobby is entered.
    /// </summary>
    private void OnHomeButtonPressed() {
        CloseWindow();
        GUIManager.instance.dungeonGUIManager.ReturnMainLobby();
    }

    /// <summary>
    /// RegionType.Count stands for "no current region" and, like DailyDungeon and LostIsland,
    /// returns to the world map. GuildRaid goes to the dungeon list of region 1024, and every other
    /// region goes to the list of the current region id.
    /// </summary>
    private void OnBackButtonPressed() {
        CloseWindow();

        RegionType regionType = RegionType.Count;
        if (DungeonManager.instance.curRegion != null)
            regionType = (RegionType)DungeonManager.instance.curRegion.regionType;

        if (regionType == RegionType.Count) {
            GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
        }
        else if (regionType == RegionType.DailyDungeon ||
                    regionType == RegionType.LostIsland) {
            GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
        }
        else if (regionType == RegionType.GuildRaid) {
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(1024);
        }
        else if (regionType == RegionType.Defense) {
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(DungeonManager.instance.curRegionId);
        }
        else {
            GUIManager.instance.dungeonGUIManager.OnEnterDungeonList(DungeonManager.instance.curRegionId);
        }
    }

    /// <summary>
    /// Starting a game closes this screen, and with it the lord info bar.
    /// </summary>
    private void OnEventNormalStartGameCompleted() {
        CloseWindow();
    }

    /// <summary>
    /// The team setup, entered from this screen's attack team panel, closed: the panel shows the team.
    /// </summary>
    private void OnAttackTeamBack(AttackTeamTransferMenuType type) {
        // Only returns to this detail screen trigger a rebuild; the other transfer menu types are
        // ignored.
        if (type != AttackTeamTransferMenuType.AttackTeamToDungeonDetail)
            return;

        InitDungeonInfo(curDungeonData);
    }

    /// <summary>
    /// Tutorial hook: finds the UI object the given phase points at and hands it to the tutorial
    /// button. SetEnterAttackTeamMember is delegated to the normal panel's attack team view; the
    /// other phases pick a GameObject here. Reading uiNormalDungeonInfo or uiScenarioGUI creates
    /// that panel if it does not exist yet.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, UnityEngine.Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int dataID) {
        UnityEngine.GameObject evnetBtnGo = null;
        switch (uiType) {
            // 공적진입 팀선택
            case TutorialUIBtnPhase.SetEnterAttackTeamMember:
                uiNormalDungeonInfo.uiAttackTeam.OnRegisterEventButton(evnetbtn, tutorialPanelTrans, uiType, dataID);
                break;

            // 공적진입
            case TutorialUIBtnPhase.EnterDungeon:
				if (GameRule.instance.IsScenarioDungeonType((DungeonType)DungeonManager.instance.curDungeon.dgType)) {
                    evnetBtnGo = uiScenarioGUI.uiEnterButton.gameObject;
                }
                else {
                    // The normal enter button is forced On before it is handed to the tutorial;
                    // the scenario enter button is used as it is.
                    uiNormalDungeonInfo.uiEnterButton.state = ButtonState.On;
                    evnetBtnGo = uiNormalDungeonInfo.uiEnterButton.gameObject;
                }

                break;
            // 도전임무(첫번째 임무)
            case TutorialUIBtnPhase.ChallengeMission:
                // Takes slot 1 of the mission buttons; this is null when fewer than two buttons
                // exist.
                evnetBtnGo = uiNormalDungeonInfo.uiMissionInfo.GetChallengeMissionFirstButton();
                break;

            // 우측하단HOME버튼 (공적결과에서에서)
            case TutorialUIBtnPhase.HomeButtonToLobbyInResult:
                LordInfoGUI uiLordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
                evnetBtnGo = uiLordInfo.uiHomeButton.gameObject;
                break;
        }

        // Nothing is registered when no object was found (an unhandled phase or no challenge
        // button) or when the object itself is inactive; the object's transform parent is passed
        // as the event parent.
        if (evnetBtnGo != null) {
            if (evnetBtnGo.activeSelf == true)
                evnetbtn.SetEventGameObject(evnetBtnGo, evnetBtnGo.transform.parent);
        }
    }
}
