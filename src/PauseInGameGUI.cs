/*
 * Drives the in-game pause window: it labels and wires two alternative rows of tab buttons, pauses
 * the dungeon game and hides its main GUI while open, and routes tab clicks to sub-panels.
 * StartGame picks which tab row is visible from the stage type and the current dungeon's mission
 * type, then selects that row's first tab. Each tab handler sets its row's On/Off sprite states,
 * hides every sub-panel through AllCloseMenu, then shows its own panel. The quit button raises an
 * OK/Cancel message box, and only a Yes result closes the window, resets time scale and exits the
 * stage.
 */
using UnityEngine;

public class PauseInGameGUI : WindowGUI
{
    #region at Main GUI
    /// <summary>
    /// Awake and the tab handlers index this row directly as 0 = mission, 1 = strategy, 2 =
    /// options, so the inspector must supply at least three entries.
    /// </summary>
    [SerializeField]
    private SpriteOnOff[] uiTabButtonInMission; // 일반 Mission(Dungeon)
    /// <summary>
    /// Indexed as 0 = map info, 1 = options, so at least two entries are required.
    /// </summary>
    [SerializeField]
    private SpriteOnOff[] uiTabButtonInOther;   // 미션 목록 (User Mission, Daily Mission, By Level)
    [SerializeField]
    private UIButton uiGameQuitButton;
    [SerializeField]
    private UIButton uiCloseButton;
    #endregion

    #region Mission
    [SerializeField]
    private PauseMissionInfo uiMissionInfo;
    #endregion

    #region Map Info
    [SerializeField]
    private PauseMapInfo uiMapInfo;
    #endregion

    #region OPTION
    [SerializeField]
    private PauseInOption uiGraphcis = null;
    #endregion

    [SerializeField]
    private UILabel uiTitle;

    [SerializeField]
    private GameObject uiTaticsParentGo = null;

    [SerializeField]
    private UILabel uiPriorityLabel;
    [SerializeField]
    private UILabel uiTileStrategyLabel;
    [SerializeField]
    private UILabel uiDirectionLabe;
    [SerializeField]
    private UILabel uiCoopLabel;

    /// <summary>
    /// Filled by StartGame from the current dungeon id; None makes StartGame show the
    /// uiTabButtonInOther row instead of the mission row.
    /// </summary>
    private DungeonMissionType missionType = DungeonMissionType.None;

    /// <summary>
    /// Labels and click handlers are attached once here. The options tab of both rows shares
    /// OnSettingButtonPressed, which is why that handler updates the states of both rows.
    /// </summary>
    protected override void Awake()
    {
        uiTabButtonInMission[0].SetLabel(StringTableManager.GetString(UIText.CommonMission));
        uiTabButtonInMission[1].SetLabel(StringTableManager.GetString(UIText.SettingStrategy));
        uiTabButtonInMission[2].SetLabel(StringTableManager.GetString(UIText.OptionTitle));

        uiTabButtonInOther[0].SetLabel(StringTableManager.GetString(UIText.CommonMission));
        uiTabButtonInOther[1].SetLabel(StringTableManager.GetString(UIText.OptionTitle));

        uiGameQuitButton.titleText = StringTableManager.GetString(UIText.GameQuit);
        uiCloseButton.titleText = StringTableManager.GetString(UIText.CommonContinue);

        uiTitle.text = StringTableManager.GetString(UIText.CommonPhase);

        UIEventListener.Get(uiTabButtonInMission[0].gameObject).onClick += OnMissionButtonPressed;
        UIEventListener.Get(uiTabButtonInMission[1].gameObject).onClick += OnStrategyButtonPressed;
        UIEventListener.Get(uiTabButtonInMission[2].gameObject).onClick += OnSettingButtonPressed;

        UIEventListener.Get(uiTabButtonInOther[0].gameObject).onClick += OnMapInfoButtonPressed;
        UIEventListener.Get(uiTabButtonInOther[1].gameObject).onClick += OnSettingButtonPressed;

        UIEventListener.Get(uiGameQuitButton.gameObject).onClick += OnGameQuitButtonPressed;
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClosePressed;
    } // Awake.

    protected override void OnEnable()
    {

    } // OnEnable.

    protected override void OnDisable()
    {

    } // OnDisable.

    /// <summary>
    /// The four tip labels are optional and skipped when unassigned; each tip string is split on
    /// '@' into separate lines by GetUILabelText.
    /// </summary>
    protected override void Start()
    {
        if (uiPriorityLabel != null) // 진형 항상 사용할 수 있다.
        {
            uiPriorityLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyType));
        }

        if (uiTileStrategyLabel != null)
        {
            uiTileStrategyLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyTile));
        }

        if (uiDirectionLabe != null)
        {
            uiDirectionLabe.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyDirection));
        }

        if (uiCoopLabel != null)
        {
            uiCoopLabel.text = GetUILabelText(StringTableManager.GetString(TipMessage.StrategyCoop));
        }
    } // Start.

    /// <summary>
    /// Each unsubscription is guarded by a Unity null check, so a button already destroyed during
    /// teardown is skipped.
    /// </summary>
    protected override void OnDestroy()
    {
        if (uiTabButtonInMission[0] != null)
            UIEventListener.Get(uiTabButtonInMission[0].gameObject).onClick -= OnMissionButtonPressed;

        if (uiTabButtonInMission[1] != null)
            UIEventListener.Get(uiTabButtonInMission[1].gameObject).onClick -= OnStrategyButtonPressed;

        if (uiTabButtonInMission[2] != null)
            UIEventListener.Get(uiTabButtonInMission[2].gameObject).onClick -= OnSettingButtonPressed;

        if (uiTabButtonInOther[0] != null)
            UIEventListener.Get(uiTabButtonInOther[0].gameObject).onClick -= OnMapInfoButtonPressed;

        if (uiTabButtonInOther[1] != null)
            UIEventListener.Get(uiTabButtonInOther[1].gameObject).onClick -= OnSettingButtonPressed;
        
        if (uiGameQuitButton != null)
            UIEventListener.Get(uiGameQuitButton.gameObject).onClick -= OnGameQuitButtonPressed;

        if (uiCloseButton != null)
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClosePressed;
    } // OnDestroy.

    /// <summary>
    /// Extra work is done only in the Dungeon scene: subject missions are verified, the main game
    /// GUI is flagged as showing a popup and closed, and time is stopped. Other scenes get only the
    /// base behaviour.
    /// </summary>
    public override bool OpenWindow()
    {
        if(GameApp.instance.gameSceneType == GameSceneType.Dungeon)
        {
            if(GameStage.instance.missionMgr != null)
            {
                GameStage.instance.missionMgr.OnVerifySubjectMission();
            }

            GameGUI gameUi = GUIManager.instance.uiGameGUI;
            gameUi.isShowPopup = true;
            gameUi.CloseWindow();

            // Registers OnClosePressed on the input controller's popup stack; CloseWindow removes
            // the same delegate, so the two calls must stay paired.
            InputController.instance.PushPopup(OnClosePressed, false);
            GameConfig.instance.StopTimeScale();
        }
        return base.OpenWindow();
    } // OpenWindow.

    /// <summary>
    /// Undoes OpenWindow in the Dungeon scene: time scale is restored, the main game GUI is
    /// reopened with its popup flag cleared, and the popup action is removed.
    /// </summary>
    public override bool CloseWindow()
    {
        if (GameApp.instance.gameSceneType == GameSceneType.Dungeon)
        {
            GameConfig.instance.RestoreTimeScale();
            GameGUI gameUi = GUIManager.instance.uiGameGUI;
            gameUi.isShowPopup = false;
            gameUi.OpenWindow();

            InputController.instance.RemoveAtPopupAction(OnClosePressed);
            GameConfig.instance.RestoreTimeScale();
        }

        return base.CloseWindow();
    } // CloseWindow.

    /// <summary>
    /// Must run before the tabs are used, since it decides which row is active and selects the
    /// first tab.
    /// </summary>
    public void StartGame()
    {
        int dungeonid = DungeonManager.instance.curDungeon.dgId;
        missionType = GameRule.GetDungeonMissionType(dungeonid);
        // The range test relies on the enum order from Dungeon to GuildRaidDungeon. For example, a
        // Dungeon stage whose dungeon has a mission type other than None shows the three mission
        // tabs and opens the mission panel; a PVP stage falls to the else branch.
        if (GameStage.instance != null && GameStage.instance.stageType >= GameStageType.Dungeon  && GameStage.instance.stageType <= GameStageType.GuildRaidDungeon && 
            missionType != DungeonMissionType.None)
        {
            for (int i = 0; i < uiTabButtonInMission.Length; i++)
            {
                uiTabButtonInMission[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < uiTabButtonInOther.Length; i++)
            {
                uiTabButtonInOther[i].gameObject.SetActive(false);
            }
            uiMissionInfo.StartGame();
            // Passing null makes the handler skip the touch sound, because this selection is not a
            // user click.
            OnMissionButtonPressed(null);
        }
        else
        {
            for (int i = 0; i < uiTabButtonInMission.Length; i++)
            {
                uiTabButtonInMission[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < uiTabButtonInOther.Length; i++)
            {
                uiTabButtonInOther[i].gameObject.SetActive(true);
            }
            uiMissionInfo.StartGame();
            OnMapInfoButtonPressed(null);
        }
    } // StartGame.

    /// <summary>
    /// Hides all four sub-panels so that after a handler opens one, only that panel is visible.
    /// </summary>
    private void AllCloseMenu()
    {
        uiTaticsParentGo.SetActive(false);
        uiMissionInfo.CloseWindow();
        uiMapInfo.CloseWindow();
        uiGraphcis.CloseWindow();
    } // AllCloseMenu.

    /// <summary>
    /// Forwards the count unchanged to the mission info panel.
    /// </summary>
    public void InitMission(int count)
    {
        uiMissionInfo.Init(count);
    } // InitMission.

    /// <summary>
    /// A null go means a call from StartGame, so the touch sound plays only for real clicks.
    /// </summary>
    private void OnMissionButtonPressed(GameObject go)
    {
        if (go != null)
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiTabButtonInMission.Length; i++)
        {
            if (i == 0)
                uiTabButtonInMission[i].state = ButtonState.On;
            else
                uiTabButtonInMission[i].state = ButtonState.Off;
        }

        AllCloseMenu();
        uiMissionInfo.OpenWindow();
    } // OnMissionButtonPressed.

    /// <summary>
    /// Loops over the three mission tabs and, in the same pass, updates the shorter other row. With
    /// i = 0, 1, 2 the mission row ends Off, Off, On and the other row ends Off, On.
    /// </summary>
    private void OnSettingButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiTabButtonInMission.Length; i++)
        {
            if (i == 2)
                uiTabButtonInMission[i].state = ButtonState.On;
            else
                uiTabButtonInMission[i].state = ButtonState.Off;

            // Guards the other row, which has fewer entries than the loop's bound.
            if (uiTabButtonInOther.Length > i)
            {
                if (i == 1)
                    uiTabButtonInOther[i].state = ButtonState.On;
                else
                    uiTabButtonInOther[i].state = ButtonState.Off;
            }
        }

        AllCloseMenu();
        uiGraphcis.OpenWindow();
    } // OnSettingButtonPressed.

    // Strategy Handler
    /**
    * @desc 진형 설정 창으로 넘어간다.
    */
    private void OnStrategyButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiTabButtonInMission.Length; i++)
        {
            if (i == 1)
                uiTabButtonInMission[i].state = ButtonState.On;
            else
                uiTabButtonInMission[i].state = ButtonState.Off;
        }

        AllCloseMenu();
        // The strategy panel is a plain GameObject, so it is shown by activating it rather than by
        // an OpenWindow call.
        uiTaticsParentGo.SetActive(true);
    } // Strategy Handler.

    /// <summary>
    /// A null go means a call from StartGame, so the touch sound plays only for real clicks.
    /// </summary>
    private void OnMapInfoButtonPressed(GameObject go)
    {
        if(go != null)
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiTabButtonInOther.Length; i++)
        {
            if (i == 0)
                uiTabButtonInOther[i].state = ButtonState.On;
            else
                uiTabButtonInOther[i].state = ButtonState.Off;
        }

        AllCloseMenu();
        // The selected tab is the map info tab of the other row, and the panel opened here is
        // uiMissionInfo.
        uiMissionInfo.OpenWindow();
    } // OnMapInfoButtonPressed.

    #region Exit
    private void OnGameQuitButtonPressed(GameObject go)
    {
        MessageBoxData msg = new MessageBoxData();

        GameStageType type = GameStage.instance.stageType;
        string message = string.Empty;
        message = StringTableManager.GetString(MessageBoxType.GiveUp);
        // PVP, DimensionBreak, GuildRaidDungeon and Defense stages each get their own confirmation
        // text; every other stage type falls back to the GiveUp text.
        if(type == GameStageType.PVP)
        {
            message = StringTableManager.GetString(MessageBoxType.PVPConfirmGiveUP);
        }
        else if (type == GameStageType.DimensionBreak)
        {
            message = StringTableManager.GetString(MessageBoxType.DimensionConfirmGiveUp);
        }
        else if (type == GameStageType.GuildRaidDungeon)
        {
            message = StringTableManager.GetString(MessageBoxType.GuildRaidGiveUp);
        }
        else if (type == GameStageType.Defense)
        {
            message = StringTableManager.GetString(MessageBoxType.DefenseQuitMessage);
        }
        else
        {
            message = StringTableManager.GetString(MessageBoxType.GiveUp);
        }

        msg.messageText = message;
        msg.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        msg.OKButtonText = StringTableManager.GetString(UIText.OK);
        // Only a Yes result quits; any other result leaves the pause window open.
        msg.OnResultHandler += OnCloseMessageBox;
        MessageBoxManager.instance.RequestOpen(ref msg);

        // The main game GUI is closed while the confirmation box is shown.
        GUIManager.instance.CloseWindow(WindowType.GameGUI);
    } // OnGameQuitButtonPressed.

    private void OnCloseMessageBox(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.Yes)
        {
            OnGameQuit();
        }
    } // OnCloseMessageBox.

    private void OnGameQuit()
    {
        // CloseWindow runs first so the main GUI and popup stack are restored before the stage
        // exits; time scale is then forced to 1 regardless of what was stored.
        this.CloseWindow();
        GameConfig.instance.timeScale = 1.0f;

        GameStage.instance.MenuExit();
        GUIManager.instance.CloseWindow(WindowType.GameGUI);
    } // OnGameQuit.
    #endregion
    
    /// <summary>
    /// Runs both from the close button and from the input controller's popup stack. On resume the
    /// stage applies the graphics quality that may have been changed in the options panel.
    /// </summary>
    private void OnClosePressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        this.CloseWindow();

        if (GameStage.instance != null)
        {
            GameStage.instance.ChangeAsGraphicsOption(GameConfig.instance.optionGraphicQuality);
        }
    } // OnClosePressed.

    /// <summary>
    /// Splits on '@' and joins the parts with a newline after each one. For example, "A@B" becomes
    /// ["A", "B"] and returns "A\nB\n", while "A" has one part and is returned unchanged with no
    /// newline.
    /// </summary>
    string GetUILabelText(string data)
    {
        string[] array = data.Split('@');
        if (array.Length > 0 && array.Length <= 1)
        {
            return array[0];
        }
        else
        {
            string returnString = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                returnString += array[i];
                returnString += "\n";
                if (i == array.Length - 1)
                {
                    break;
                }
            }

            return returnString;
        }
    }
} // PauseInGameGUI.
