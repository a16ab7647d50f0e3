/*
 * Popup that lets the player choose a left- or right-handed controller layout. Awake sets the
 * localized texts and attaches the button handlers, and OnDestroy detaches them. Either button
 * closes the window first and then raises OnSelectModeEvent, passing true for left and false for
 * right.
 */
using UnityEngine;

public class ChangeControllerGUI : WindowGUI
{
    public delegate void OnSelectModeHandler(bool isLeft);
    /// <summary>
    /// Subscribers receive the choice only after the window has closed. If nobody is subscribed,
    /// the choice is dropped without any effect.
    /// </summary>
    public event OnSelectModeHandler OnSelectModeEvent;

    [SerializeField]
    private UIButton uiButtonLeft;

    [SerializeField]
    private UIButton uiButtonRight;

    [SerializeField]
    private UILabel uiPopupDesc;

    [SerializeField]
    private UILabel uiPopupDesc2;

    protected override void Awake()
    {
        UIEventListener.Get(uiButtonLeft.gameObject).onClick += OnLeftButtonPressed;
        UIEventListener.Get(uiButtonRight.gameObject).onClick += OnRightButtonPressed;

        uiButtonLeft.titleText = StringTableManager.GetString(UIText.ChangeControllerLeftButton);
        uiButtonRight.titleText = StringTableManager.GetString(UIText.ChangeConterollerRightButton);
        uiPopupDesc.text = StringTableManager.GetString(UIText.ChangeControllerDesc);
        uiPopupDesc2.text = StringTableManager.GetString(UIText.ChangeControllerDesc2);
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
        // Null checks allow for button objects that were already destroyed during teardown.
        if (uiButtonLeft != null)
        {
            UIEventListener.Get(uiButtonLeft.gameObject).onClick -= OnLeftButtonPressed;
        }

        if (uiButtonRight != null)
        {
            UIEventListener.Get(uiButtonRight.gameObject).onClick -= OnRightButtonPressed;
        }
    }

    private void OnLeftButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();
        // The delegate is copied to a local first, so the null check and the call use the same
        // subscriber list.
        OnSelectModeHandler handler = OnSelectModeEvent;

        if(handler != null)
        {
            handler(true);
        }
    }

    private void OnRightButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        CloseWindow();
        OnSelectModeHandler handler = OnSelectModeEvent;

        if (handler != null)
        {
            handler(false);
        }
    }
}
