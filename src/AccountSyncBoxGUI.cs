/*
 * Shows a popup that asks the player to link their account, and offers two ways out. Awake wires
 * the two buttons and sets the title text. The description text is only filled when a caller runs
 * InitDesc. OpenWindow registers the close handler with InputController, and CloseWindow removes
 * it again. Both button handlers close the window and then destroy its GameObject, so each popup
 * instance is used once.
 */
using UnityEngine;

public class AccountSyncBoxGUI : WindowGUI
{ 	
	[SerializeField]
    UILabel uiDesc;

	[SerializeField]
	UILabel _uiStartSyncTitle;

    [SerializeField]
    UIButton uiCloseButton;

    [SerializeField]
    UIButton uiConnectButton;

    public UILabel getUIDesc { get { return uiDesc; } }
	public UILabel uiStartSyncTitle { get { return _uiStartSyncTitle; } }

    protected override void Awake()
    {
        // Handlers are attached once here and removed in OnDestroy, so they stay attached while
        // the popup is hidden as well.
        UIEventListener.Get(uiConnectButton.gameObject).onClick += OnConnectAccount;
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
		uiStartSyncTitle.text = StringTableManager.GetString(UIText.StartAccountSyncTitle);
    }

    protected override void OnEnable()
    {
		
    }

    protected override void OnDisable()
    {
    
    }


    protected override void Start()
    {

    }

    protected override void OnDestroy()
    {
        // Null checks allow for buttons whose objects were already destroyed during teardown.
        if (uiConnectButton != null)
        {
            UIEventListener.Get(uiConnectButton.gameObject).onClick -= OnConnectAccount;
        }

        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }
    }

    public override bool OpenWindow()
    {
        // The handler is pushed before the base window opens, and CloseWindow later removes this
        // same delegate.
        InputController.instance.PushPopup(OnCloseButtonPressed, false);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        // The instance can be gone during scene teardown, so the removal is skipped in that case.
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        return base.CloseWindow();
    }

    public void InitDesc()
    {
        uiDesc.text = StringTableManager.GetString(UIText.AccountConnectMessageBox);
    }

    void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
        CloseWindow();
        UtilFunc.Destroy(this.gameObject);
    }

    void OnConnectAccount(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // 옵션창을 띄운다.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.OptionJP);
        // The window is requested through EventGenerator first, so it is expected to exist by the
        // time GetWindow looks it up.
        OptionJPGUI optionJPGUI = GUIManager.instance.GetWindow(WindowType.OptionJP) as OptionJPGUI;
        optionJPGUI.OpenWindow(OptionTabPageType.Misc);

        // The option window is opened before this popup closes and destroys itself.
        CloseWindow();
        UtilFunc.Destroy(this.gameObject);
    }
}
