/*
 * Common frame shared by the gene culture popups: a root object, a close button and a title label.
 * OpenWindow and CloseWindow must be called in pairs, because OpenWindow pushes the close handler
 * onto InputController's popup stack and CloseWindow removes it. A close press runs
 * OnCloseButtonPressed, which hides the popup and raises OnPressedCloseButtonEvent.
 */
using System;
using UnityEngine;

[Serializable]
public class LaboratoryGeneCulturePopupGUIBase
{
    public delegate void OnPressedCloseButtonHandler(GeneCultureType type);

    [SerializeField]
    protected GameObject uiRoot;

    [SerializeField]
    protected UIButton uiCloseButton;

    [SerializeField]
    protected UILabel uiWindowNames;

    public event OnPressedCloseButtonHandler OnPressedCloseButtonEvent;

    public void Start()
    {
        UIEventListener.Get(this.uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCloseButtonPressed);
    }

    public void OnDestroy()
    {
        if (this.uiCloseButton != null)
        {
            UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnCloseButtonPressed);
        }
    }

    public bool OpenWindow()
    {
        InputController.instance.PushPopup(this.OnCloseButtonPressed, false);
        this.uiRoot.SetActive(true);
        return true;
    }

    public bool CloseWindow()
    {
        InputController.instance.RemoveAtPopupAction(this.OnCloseButtonPressed);
        this.uiRoot.SetActive(false);
        return true;
    }

    protected void OnCloseButtonPressed(GameObject go)
    {
        // GetType returns the runtime type, so this check applies only when the instance is the
        // culture popup and a culture is running.
        if (base.GetType() == typeof(LaboratoryGeneCulturePopupGUI) && GeneCultureManager.instance.isGeneCulturing)
        {
            return;
        }
        // This calls the base CloseWindow, because the derived versions hide it rather than
        // override it.
        this.CloseWindow();
        if (this.OnPressedCloseButtonEvent != null)
        {
            // The event always reports GeneCultureType.Gene, whichever popup closed.
            this.OnPressedCloseButtonEvent(GeneCultureType.Gene);
        }
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
    }
}
