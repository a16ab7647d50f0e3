/*
 * Full-screen banner backdrop whose close button tells BannerManager to close the current banner;
 * the click handler is attached only while the object is enabled.
 */
using UnityEngine;

public class BannerBackground : WindowGUI
{
    [SerializeField]
    protected UIButton closeButton;

    protected override void OnEnable()
    {
        // Actions
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler from being
            // added twice when the object is re-enabled.
            UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
        }
    }

    protected override void OnDisable()
    {
        // Actions
        {
            if (closeButton != null)
            {
                UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
            }
        }
    }

    protected void OnClickCloseButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        BannerManager.instance.CloseBanner();
    }
}
