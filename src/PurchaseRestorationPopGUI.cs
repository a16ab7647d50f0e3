/*
 * Shows the progress and result of a purchase restore. Labels are localized once in Awake, and the
 * popup subscribes to EventGenerator's restoration event until destroyed. Button listeners are
 * attached only while the window is enabled. Each restoration event received while the window is
 * open activates the state object whose index equals the event's integer value and hides the
 * others. The "found purchases" OK button asks InAppPurchaseManager to continue the restore, and
 * the other three buttons close the window.
 */
using UnityEngine;

public class PurchaseRestorationPopGUI : WindowGUI
{
    [SerializeField] private UILabel titleLabel;

    [SerializeField] private UILabel restorationExplainLabel;
    [SerializeField] private UILabel restorationExplainLabel2;
    [SerializeField] private UILabel workingRestorationLabel;
    [SerializeField] private UILabel completeRestorationLabel;
    [SerializeField] private UILabel notMatchRestorationLabel;
    [SerializeField] private UILabel noHaveRestorationLabel;
    [SerializeField] private UIButton foundPurchasedButton;
    [SerializeField] private UIButton notFoundPurchasedButton;
    [SerializeField] private UIButton completeButton;
    [SerializeField] private UIButton failButton;

    /// <summary>
    /// Indexed by the integer value of PurchaseRestorationEvent. Slot 0 is never toggled by
    /// UpdateState.
    /// </summary>
    [SerializeField] private GameObject[] restorationStateGameObject = new GameObject[6];


    protected override void Awake()
    {
        titleLabel.text = StringTableManager.GetString(ClientMessage.ShopRestoration);
        restorationExplainLabel.text = StringTableManager.GetString(ClientMessage.ShopRestorationFoundPurchased);
        restorationExplainLabel2.text = StringTableManager.GetString(ClientMessage.ShopRestorationFoundPurchased2);
        workingRestorationLabel.text = StringTableManager.GetString(ClientMessage.ProceedRestore);
        completeRestorationLabel.text = StringTableManager.GetString(ClientMessage.ShopRestorationConsume);   
        notMatchRestorationLabel.text = StringTableManager.GetString(ClientMessage.ShopRestorationNotMatch);
        noHaveRestorationLabel.text = StringTableManager.GetString(ClientMessage.ShopNoHaveMissingConsumeProduct);
        foundPurchasedButton.titleText = StringTableManager.GetString(UIText.OK);
        // All four buttons reuse the OK text that was just fetched.
        notFoundPurchasedButton.titleText = foundPurchasedButton.titleText;
        completeButton.titleText = foundPurchasedButton.titleText;
        failButton.titleText = foundPurchasedButton.titleText;
                                                
        // Subscribed for the object's lifetime rather than per enable, so events can arrive while
        // the window is closed. OnPurchaseRestoration filters those out.
        EventGenerator.instance.OnPurchaseRestoration += OnPurchaseRestoration;
    }

    /// <summary>
    /// Button listeners follow enable and disable, so they are detached while the window is
    /// inactive.
    /// </summary>
    protected override void OnEnable()
    {
        UIEventListener.Get(foundPurchasedButton.gameObject).onClick += OnClickFoundPurchaseedOKButton;
        UIEventListener.Get(notFoundPurchasedButton.gameObject).onClick += OnClickNotFoundPurchaseedOKButton;
        UIEventListener.Get(completeButton.gameObject).onClick += OnClickCompleteButton;
        UIEventListener.Get(failButton.gameObject).onClick += OnClickFailButton;
    }

    protected override void OnDisable()
    {
        if (foundPurchasedButton != null)
        {
            UIEventListener.Get(foundPurchasedButton.gameObject).onClick -= OnClickFoundPurchaseedOKButton;
        }

        if (notFoundPurchasedButton != null)
        {
            UIEventListener.Get(notFoundPurchasedButton.gameObject).onClick -= OnClickNotFoundPurchaseedOKButton;
        }

        if (completeButton != null)
        {
            UIEventListener.Get(completeButton.gameObject).onClick -= OnClickCompleteButton;
        }

        if (failButton != null)
        {
            UIEventListener.Get(failButton.gameObject).onClick -= OnClickFailButton;
        }
    }

    protected override void OnDestroy()
    {
        EventGenerator.instance.OnPurchaseRestoration -= OnPurchaseRestoration;
    }

    /// <summary>
    /// Accepts only the six listed events and ignores any other value.
    /// </summary>
    public void UpdateState(PurchaseRestorationEvent restorationEvent)
    {
        // UI 상태 업데이트
        if (restorationEvent != PurchaseRestorationEvent.None
            && restorationEvent != PurchaseRestorationEvent.FoundPurchased
            && restorationEvent != PurchaseRestorationEvent.NotFoundPurchased
            && restorationEvent != PurchaseRestorationEvent.ProceedRestore
            && restorationEvent != PurchaseRestorationEvent.Complete
            && restorationEvent != PurchaseRestorationEvent.Fail)
        {
            return;
        }

        int id = (int)restorationEvent;
        // Walks slots 1 to 5 and activates only the one matching the event. For example, an event
        // worth 3 activates slot 3 and hides slots 1, 2, 4 and 5.
        for (int i = 0; i < 6; ++i)
        {
            if (i == 0)
            {
                continue;
            }

            if (i == id)
            {
                restorationStateGameObject[i].SetActive(true);
            }
            else
            {
                restorationStateGameObject[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// This is the only button that keeps the popup open; later events from the manager move it to
    /// the next state.
    /// </summary>
    private void OnClickFoundPurchaseedOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // 복원 진행
        InAppPurchaseManager.instance.NextRestoration();
    }

    void OnClickNotFoundPurchaseedOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.CloseWindow(WindowType.PurchaseRestoration);
    }

    void OnClickCompleteButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.CloseWindow(WindowType.PurchaseRestoration);
    }

    void OnClickFailButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.CloseWindow(WindowType.PurchaseRestoration);
    }


    void OnPurchaseRestoration(PurchaseRestorationEvent restorationEvent)
    {
        // Events that arrive while the window is closed are dropped, so the shown state is not
        // updated for them.
        if (isOpened == false)
        {
            return;
        }

        UpdateState(restorationEvent);
    }
}
