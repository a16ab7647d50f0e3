/*
 * Runs a server selection popup in which each button's array index stands for a VALRITOServerNode.
 * A click only records that index. OK closes the popup and, if the choice differs from
 * GameConfig's current node, asks for confirmation before passing the node and logoutType to
 * NetworkManager. Opening the window registers the cancel handler with InputController, and
 * closing it removes the handler. Each enable resets the choice to the current node, so closing
 * without picking another server never prompts.
 */
using UnityEngine;

public class OptionServerPopupGUI : WindowGUI
{
    #region Serialize Variables
    [SerializeField] private UIButton uiButtonOK;
    [SerializeField] private UIButton uiButtonCancel;
    [SerializeField] private UILabel uiTitle;
    /// <summary>
    /// Element index is cast straight to VALRITOServerNode, so the inspector order of these buttons
    /// must match that enum's order.
    /// </summary>
    [SerializeField] private SpriteOnOff[] uiServerButton = new SpriteOnOff[5];
    [SerializeField] protected UIScrollView uiScrollView;
    #endregion

    #region System
    /// <summary>
    /// Listeners are added here once, with no null checks, and removed in OnDestroy, which does
    /// check for null.
    /// </summary>
    protected override void Awake()
    {
        // Labels are set before the listeners are attached. Each button's label comes from casting
        // its index to VALRITOServerNode.
        LocalizeDisplayText();
        
        for (int i = 0; i < uiServerButton.Length; ++i)
        {
            UIEventListener.Get(uiServerButton[i].gameObject).onClick += OnServerButtonPressed;
        }
        UIEventListener.Get(uiButtonOK.gameObject).onClick += OnOKButtonsPressed;
        UIEventListener.Get(uiButtonCancel.gameObject).onClick += OnCancelButtonPressed;
        // The fifth button is deactivated after its listener is attached, so it stays unclickable
        // while inactive.
        uiServerButton[4].gameObject.SetActive(false);
    }

    protected override void OnEnable()
    {
        // Seeding the choice from the configured node makes OK a no-op unless the player picks a
        // different button.
        SelectServer((int)GameConfig.instance.serverNode);
        uiScrollView.ResetPosition();
    }

    protected override void OnDisable()
    {

    }

    protected override void OnDestroy()
    {
        for (int i = 0; i < uiServerButton.Length; ++i)
        {
            if (uiServerButton[i] != null)
            {
                UIEventListener.Get(uiServerButton[i].gameObject).onClick -= OnServerButtonPressed;
            }
        }
        if (uiButtonOK != null)
        {
            UIEventListener.Get(uiButtonOK.gameObject).onClick -= OnOKButtonsPressed;
        }
        if (uiButtonCancel != null)
        {
            UIEventListener.Get(uiButtonCancel.gameObject).onClick -= OnCancelButtonPressed;
        }
    }

    /// <summary>
    /// The cancel handler is pushed so that the input controller's close action runs the same path
    /// as the Cancel button.
    /// </summary>
    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCancelButtonPressed, false);	// 인풋컨트롤러에 닫기 처리.
        return base.OpenWindow();
    }
    public override bool CloseWindow()
    {
        // The controller instance is null-checked here but not in OpenWindow.
        if (InputController.instance != null)
        {
            // The handler is removed so that no popup action outlives this window.
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }
        return base.CloseWindow();
    }
    #endregion

    #region Private Methods
    private void LocalizeDisplayText()
    {
        uiTitle.text = StringTableManager.GetString(UIText.ServerSelectTitle);

        for (int i = 0; i < uiServerButton.Length; ++i)
        {
            if (uiServerButton[i] != null)
            {
                // For example, index 2 gets the name for the enum value 2, whichever node that is.
                uiServerButton[i].SetLabel(GetServerName((VALRITOServerNode)i));
            }
        }

        uiButtonOK.titleText = StringTableManager.GetString(UIText.SortChange);
        uiButtonCancel.titleText = StringTableManager.GetString(UIText.Cancel);
    }


    /// <summary>
    /// Maps a node to its localized name. Any value outside the five listed cases falls back to the
    /// Global text.
    /// </summary>
    public static string GetServerName(VALRITOServerNode serverNode)
    {
        switch (serverNode)
        {
            case VALRITOServerNode.Global:    return StringTableManager.GetString(UIText.ServerGlobal);
            case VALRITOServerNode.Asia:      return StringTableManager.GetString(UIText.ServerAsia);
            case VALRITOServerNode.Korea:     return StringTableManager.GetString(UIText.ServerKorea);
            case VALRITOServerNode.Japan:     return StringTableManager.GetString(UIText.ServerJapan);
            case VALRITOServerNode.Frontier: return StringTableManager.GetString(UIText.ServerFrontier);
            default:                      return StringTableManager.GetString(UIText.ServerGlobal);
        }
    }


    /// <summary>
    /// Starts at -1 and holds a button index cast from VALRITOServerNode. OnEnable replaces it
    /// before any button can report a choice.
    /// </summary>
    private int _selectedServerNode = -1;
    private void SelectServer(int serverIndex)
    {
        _selectedServerNode = serverIndex;
    }
    #endregion

    #region Event Methods
    
    /// <summary>
    /// Finds which server button sent the click by comparing GameObjects, and records that button's
    /// index.
    /// </summary>
    private void OnServerButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        for (int i = 0; i < uiServerButton.Length; ++i)
        {
            if (uiServerButton[i].gameObject == go)
            {
                SelectServer(i);
                break;
            }
        }
    }

    /// <summary>
    /// This class never assigns it. It is read only when the confirmation returns and is passed on
    /// with the node.
    /// </summary>
    [HideInInspector]
    public LogOutType logoutType;

    /// <summary>
    /// The window closes first, so the message box opens after the popup is gone. Whether it
    /// appears depends only on the recorded index.
    /// </summary>
    private void OnOKButtonsPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();

        // For example, with the configured node at 0 and button 1 chosen, 0 != 1, so the
        // confirmation opens. Choosing button 0 again closes with no prompt.
        if ((int)GameConfig.instance.serverNode != _selectedServerNode)		// 만약 변경 되었다면~~
        {
            MessageBoxData md = new MessageBoxData();
            md.messageText = StringTableManager.GetString(MessageBoxType.ChangeServerNode);
            md.messageBoxButtonType = MessageBoxShowType.OK_CANCEL; 
            md.OnResultHandler += ConfirmChangingServerNode;
            MessageBoxManager.instance.RequestOpen(ref md);
        }
    }

    /// <summary>
    /// Runs from the message box result. Any result other than OK leaves the server unchanged.
    /// </summary>
    public void ConfirmChangingServerNode(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        NetworkManager.instance.SelectServerNode((VALRITOServerNode)_selectedServerNode, logoutType);
    }

    private void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        CloseWindow();
    }
    #endregion
}
