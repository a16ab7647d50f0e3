/*
 * Tabbed options window. _tabOrders maps each tab button index to a page type, while pages in
 * uiTabPages are opened or closed by matching their tabPageType rather than their array position.
 * OpenWindow(OptionTabPageType) records the tab to show in _defaultTabIndex. OnEnable resets all
 * tabs and selects that index, and OnDisable clears it so the next enable falls back to the first
 * tab. OpenWindow and CloseWindow add and remove the exit handler on InputController's popup
 * stack, and exiting also reapplies the configured graphics quality to the main lobby.
 */
using UnityEngine;

public class OptionGUI : WindowGUI {

    [SerializeField]
    UIButton uiExitButton = null;
    [SerializeField]
    UILabel uiOptionTitle = null;

    [SerializeField]
    SpriteOnOff[] uiTabButton = new SpriteOnOff[4];
    [SerializeField]
    OptionSubTabPage[] uiTabPages = new OptionSubTabPage[4];

    OptionTabPageType[] _tabOrders = null;
    int _defaultTabIndex = -1;
    int _selectedTabIndex = -1;

    // Use this for initialization
    protected override void Awake()
    {
        // Tab orders must exist before LocalizeDisplayText, which labels the buttons by reading
        // _tabOrders.
        EnsureTabOrders();
        LocalizeDisplayText();

        EventGenerator.instance.OnOptionEvent += UpdateOption;
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnClickExit;

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            UIEventListener.Get(uiTabButton[i].gameObject).onClick += OnTabPressed;
        }
    }

    protected override void OnEnable()
    {
        // InitTabs must run first: it turns a -1 default into 0, sets every button off and closes
        // every page before SelectTab opens one.
        InitTabs();
        SelectTab((int)_defaultTabIndex);

        // Each time the window is enabled, the current banner is ended and the Contact banner is
        // requested in advance.
        BannerManager.instance.FinishBanner();
        BannerManager.instance.PreRequestBanner(BannerPlace.Contact);
    }

    protected override void OnDisable()
    {
        _defaultTabIndex = -1;
    }

    protected override void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnOptionEvent -= UpdateOption;
        }

        if (uiExitButton != null)
        {
            UIEventListener.Get(uiExitButton.gameObject).onClick -= OnClickExit;
        }

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            if (uiTabButton[i] != null)
            {
                UIEventListener.Get(uiTabButton[i].gameObject).onClick -= OnTabPressed;
            }
        }
    }

    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnClickExit);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnClickExit);
        }

        return base.CloseWindow();
    }

    void LocalizeDisplayText()
    {
        uiOptionTitle.text = StringTableManager.GetString(UIText.OptionTitle);

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            // Buttons past the end of _tabOrders keep their label; with three orders and four
            // buttons, the fourth is skipped.
            if (uiTabButton[i] != null && i < _tabOrders.Length)
            {
                switch (_tabOrders[i])
                {
                    case OptionTabPageType.General:
                        uiTabButton[i].SetLabel(StringTableManager.GetString(UIText.OptionBasicTableTitle));
                        break;

                    case OptionTabPageType.Notification:
                        uiTabButton[i].SetLabel(StringTableManager.GetString(UIText.OptionPushTitle));
                        break;

                    // Voice is not in the list built by EnsureTabOrders, so this case is not
                    // reached with that list.
                    case OptionTabPageType.Voice:
                        uiTabButton[i].SetLabel(StringTableManager.GetString(UIText.HeroVoiceTitle));
                        break;

                    case OptionTabPageType.Misc:
                        uiTabButton[i].SetLabel(StringTableManager.GetString(UIText.OptionETCTableTitle));
                        break;
                }
            }
        }
    }

    public bool OpenWindow(OptionTabPageType tabPageType)
    {
        EnsureTabOrders();
        // Resetting first means a page type missing from _tabOrders, such as Voice, leaves -1, and
        // InitTabs then falls back to tab 0, General.
        _defaultTabIndex = -1;

        for (int i = 0; i < _tabOrders.Length; ++i)
        {
            if (_tabOrders[i] == tabPageType)
            {
                _defaultTabIndex = i;
                break;
            }
        }

        return OpenWindow();
    }

    void EnsureTabOrders()
    {
        // Built lazily so that either caller can rely on the list existing.
        if (_tabOrders == null)
        {
            _tabOrders = new OptionTabPageType[] { 
                OptionTabPageType.General,
                OptionTabPageType.Notification,
                OptionTabPageType.Misc,
            };
        }
    }

    void InitTabs()
    {
        if (_defaultTabIndex == -1)
        {
            _defaultTabIndex = 0;
        }

        _selectedTabIndex = -1;

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            // Only buttons with an entry in _tabOrders are shown; with four buttons and three
            // orders, index 3 is hidden.
            if (i < _tabOrders.Length)
            {
                uiTabButton[i].gameObject.SetActive(true);
            }
            else
            {
                uiTabButton[i].gameObject.SetActive(false);
            }

            uiTabButton[i].state = ButtonState.Off;
            // Indexes uiTabPages with the button index, so there must be at least as many pages as
            // buttons.
            uiTabPages[i].CloseWindow();
        }
    }

    void SelectTab(int index)
    {
        _selectedTabIndex = index;

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            if (i == _selectedTabIndex)
            {
                uiTabButton[i].state = ButtonState.On;
            }
            else
            {
                uiTabButton[i].state = ButtonState.Off;
            }
        }

        for (int i = 0; i < uiTabPages.Length; ++i)
        {
            // index must lie within _tabOrders. For example, index 2 gives Misc, so the page whose
            // tabPageType is Misc opens and every other page closes.
            if (uiTabPages[i].tabPageType == _tabOrders[_selectedTabIndex])
            {
                uiTabPages[i].OpenWindow();
            }
            else
            {
                uiTabPages[i].CloseWindow();
            }
        }
    }

    public void UpdateConnected()
    {
        for (int i = 0; i < uiTabPages.Length; ++i)
        {
            // Only a Misc page that is an OptionMiscTabPage gets the connection update; other
            // pages, and a Misc page of another class, are skipped.
            if (uiTabPages[i].tabPageType == OptionTabPageType.Misc)
            {
                OptionMiscTabPage miscTabPage = uiTabPages[i] as OptionMiscTabPage;
                if (miscTabPage != null)
                {
                    miscTabPage.UpdateConnected();
                }
            }
        }
    }

    void UpdateOption(OptionFlag optionFlag)
    {

    }
    void OnClickExit(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		// CloseWindow also removes this handler from InputController's popup stack.
		CloseWindow();

        MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
        if (mainLobbyGUI != null)
        {
            mainLobbyGUI.ChangeAsGraphicsOption(GameConfig.instance.optionGraphicQuality);
        }
    }

    void OnTabPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            // The clicked button is found by comparing GameObjects, and its array index becomes
            // the selected tab.
            if (uiTabButton[i].gameObject == go)
            {
                SelectTab(i);
                break;
            }
        }
    }
}
