/*
 * Shows the new-user event window as a vertical list of up to four tabs, each button paired with a
 * selection marker and a page at the same array index. Each time the window is enabled,
 * UpdateTabButtonPosition shows only the tabs GameRule allows, stacks them downward and records
 * the first visible one, which is then selected. After a gacha requested from this window or a
 * daily data update, DecideKeepOpen repeats that check and closes the window when no tab is left;
 * otherwise a suitable tab is selected again.
 */
using UnityEngine;

/// <summary>
/// 신규 유저 이벤트
/// </summary>
public class NewbieEventGUI : WindowGUI
{
    /// <summary>
    /// Values are positions in tabButtons, tabButtonSelect and tabPages; the levelup package tab
    /// has no member and is addressed as StarterPackage + 1, so tabButtons needs at least four
    /// entries and the other two arrays at least as many as tabButtons.
    /// </summary>
    public enum TabIndex : int
    {
        Attendance = 0,
        SpecialShop = 1,
        StarterPackage = 2,
    }

    #region Inspector
    [SerializeField]
    private UIButton uiCloseButton = null;

    [SerializeField]
    private UIButton[] tabButtons = null;    // 순서는 TabIndex

    [SerializeField]
    private GameObject[] tabButtonSelect = null;

    [SerializeField]
    private GameObject[] tabPages = null;    // 순서는 TabIndex 

    #endregion

    /// <summary>
    /// Index of the tab whose page is shown; OnUpdateDailyData reads it to restore the selection.
    /// </summary>
    private int selectedTabIndex = 0;
    /// <summary>
    /// Index of the topmost visible tab button, or -1 when UpdateTabButtonPosition finds none.
    /// </summary>
    private int visibleFirstTabIndex = -1;


    #region UnityLifeCycle

    private void Awake()
    {
        tabButtons[(int)TabIndex.Attendance].titleText = StringTableManager.GetString(UIText.NewbieAttendenceTitle);
        tabButtons[(int)TabIndex.SpecialShop].titleText = StringTableManager.GetString(UIText.NewbieSpecialShopTitle);
        tabButtons[(int)TabIndex.StarterPackage].titleText = StringTableManager.GetString(UIText.NewbieStarterPackageTitle);
        tabButtons[(int)TabIndex.StarterPackage + 1].titleText = StringTableManager.GetString(UIText.LevelupPackage);
    }

    protected override void OnEnable()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        // 활성화 시, 버튼정렬을 다시한다.
        UpdateTabButtonPosition();

        SelectTab(visibleFirstTabIndex);


        for (int i = 0; i < tabButtons.Length; i++)
        {
            UIEventListener.Get(tabButtons[i].gameObject).onClick += OnClickTab;
        }

        // Registers OnClickClose with InputController as a popup action; OnDisable removes it
        // again with RemoveAtPopupAction.
        InputController.instance.PushPopup(OnClickClose, false);

        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnClickClose;

        EventGenerator.instance.OnUpdateGacha += OnUpdateGacha;
        EventGenerator.instance.OnUpdateDailyData += OnUpdateDailyData;
    }

    protected override void OnDisable()
    {
        for (int i = 0; i < tabButtons.Length; i++)
        {
            if (tabButtons[i] != null)
            {
                UIEventListener.Get(tabButtons[i].gameObject).onClick -= OnClickTab;
            }
        }

        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnClickClose;
        }

        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickClose);
        }

        EventGenerator.instance.OnUpdateGacha -= OnUpdateGacha;
        EventGenerator.instance.OnUpdateDailyData -= OnUpdateDailyData;
    }

    #endregion

    #region Functions

    private void UpdateTabButtonPosition()
    {
        // The Attendance button's position is read before any button is hidden and serves as the
        // top slot even when that button itself ends up hidden.
        Vector3 pos = tabButtons[(int)TabIndex.Attendance].transform.localPosition;
        float posX = pos.x;
        float posY = pos.y;

        visibleFirstTabIndex = -1;


        tabButtons[(int)TabIndex.Attendance].gameObject.SetActive(GameRule.instance.IsShowNewbieTabAttendancePackageTab());
        tabButtons[(int)TabIndex.SpecialShop].gameObject.SetActive(GameRule.instance.IsShowNewbieSpecialShopTab());
        tabButtons[(int)TabIndex.StarterPackage].gameObject.SetActive(GameRule.instance.IsShowNewbieTabStarterPackageTab());
        tabButtons[(int)TabIndex.StarterPackage + 1].gameObject.SetActive(GameRule.instance.IsShowNewbieTabLevelupPackageTab());

        // Visible buttons are stacked downward by each one's BoxCollider height: with Attendance
        // hidden, heights of 100 and a start at y = 0, SpecialShop goes to 0, StarterPackage to
        // -100 and the levelup tab to -200, and visibleFirstTabIndex becomes 1.
        for (int i = 0; i < tabButtons.Length; ++i)
        {
            if (tabButtons[i].gameObject.activeSelf == false)
            {
                continue;
            }

            tabButtons[i].transform.localPosition = new Vector3(posX, posY, 0.0f);
            posY -= tabButtons[i].GetComponent<BoxCollider>().size.y;

            // visibleFirstTabIndex was reset to -1 above, so only the first visible button is
            // recorded.
            if (Global.IsInvalidValue(visibleFirstTabIndex) == true)
            {
                visibleFirstTabIndex = i;
            }
        }
    }

    public void SelectTab(int index)
    {
        // A hidden tab cannot be selected, and the current selection then stays unchanged.
        if (tabButtons[index].gameObject.activeSelf == false)
        {
            return;
        }

        selectedTabIndex = index;
        for (int i = 0; i < tabButtons.Length; i++)
        {
            if (selectedTabIndex == i)
            {
                tabButtonSelect[i].SetActive(true);
                tabPages[i].SetActive(true);
            }
            else
            {
                tabButtonSelect[i].SetActive(false);
                tabPages[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 활성화 가능한(열린) 탭이 있는지 체크한다.
    /// 만일 없을 경우, 창을 닫는다.
    /// </summary>
    public void DecideKeepOpen()
    {
        // 버튼 가시성 갱신
        UpdateTabButtonPosition();

        // 보이는 탭이 있을 경우
        if (Global.IsValidValue(visibleFirstTabIndex) == true)
        {
            return;
        }

        // 모든 탭이 잠겨서 전체 닫을경우 창을 닫아준다.
        GUIManager.instance.CloseWindow(WindowType.NewbieEvent);
        // This lobby reposition update is sent only when the window closes for lack of visible
        // tabs, not on a normal close through OnClickClose.
        EventGenerator.instance.UpdateGUI(GUIEventType.MainLobbyScrollButtonReposition, WindowType.None);
    }

    #endregion

    #region Event Handler

    private void OnClickClose(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.NewbieEvent);
    }

    public void OnClickTab(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < tabButtons.Length; ++i)
        {
            if (tabButtons[i].gameObject == go)
            {
                SelectTab(i);
            }
        }
    }

    private void OnUpdateGacha(GachaEvent gachaEvent, WindowType callerWindowType)
    {
        if (gachaEvent != GachaEvent.UpdateGacha)
        {
            return;
        }

        // 뉴비이벤트창에서 요청한 뽑기가 맞는지 체크.
        if (callerWindowType != WindowType.NewbieEvent)
        {
            return;
        }

        DecideKeepOpen();
        // isOpened is checked because DecideKeepOpen may just have closed the window; after a
        // gacha the special shop tab is preferred while it is still visible, otherwise the first
        // visible tab is shown.
        if (this.isOpened == true)
        {
            SelectTab(tabButtons[(int)TabIndex.SpecialShop].gameObject.activeSelf ? (int)TabIndex.SpecialShop : visibleFirstTabIndex);
        }
    }

    private void OnUpdateDailyData()
    {
        // The index is saved first because DecideKeepOpen can move or hide tabs; the old tab is
        // then restored if it is still visible, else the first visible tab is selected.
        int selectedIndex = selectedTabIndex;

        DecideKeepOpen();

        if (this.isOpened == true)
        {
            SelectTab(tabButtons[selectedIndex].gameObject.activeSelf ? selectedIndex : visibleFirstTabIndex);
        }
    }


    #endregion
}
