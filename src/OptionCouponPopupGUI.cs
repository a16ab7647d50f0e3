/*
 * Popup for entering a coupon code. It clears the input each time it is enabled. Start localizes
 * its labels and hooks up its two buttons. On OK it sends the code to the server through
 * NetworkManager, choosing the coupon type from the code length. OpenWindow registers the cancel
 * handler with InputController's popup stack; CloseWindow removes it and then raises a Destory
 * event for the coupon window type.
 */
using UnityEngine;

public class OptionCouponPopupGUI : WindowGUI {

    [SerializeField]
    UIInput uiInputCoupon = null;
    [SerializeField]
    UIButton uiOKButton = null;
    [SerializeField]
    UIButton uiCancelButton = null;
    [SerializeField]
    UILabel uiTitle = null;
    [SerializeField]
    UILabel uiDesc = null;
	
    protected override void Awake()
    {

    }

    protected override void OnEnable()
    {
        // Clearing here means a code typed before the popup was last hidden is not shown again.
        uiInputCoupon.value = string.Empty;
    }

    protected override void OnDisable()
    {
       
    }

	// Use this for initialization
	protected override void Start () {
       
        uiTitle.text = StringTableManager.GetString(UIText.CouponTitle);
        uiDesc.text = StringTableManager.GetString(UIText.CouponDesc);
        uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
        uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);

        UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
	}

    protected override void OnDestroy()
    {
        if (uiOKButton != null)
        {
            UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
        }
        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
        }
    }

    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCancelButtonPressed);
        return base.OpenWindow();
    }

    public override bool CloseWindow()
    {
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }

        bool result = base.CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.CouponGUI);
        return result;
    }



    void OnOKButtonPressed(GameObject go)
    {
        string value = uiInputCoupon.value;
        // A null or empty code raises the not-found client message and returns before any sound or
        // network call.
        if (string.IsNullOrEmpty(value))
        {
            AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_COUPON_NOT_FOUND);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Exactly 12 characters means a group coupon and any other length means personal, so a
        // 12-character code is sent as Group and a 10-character one as Personal.
        CouponType cType = value.Length == 12 ? CouponType.Group : CouponType.Personal;
        NetworkManager.instance.SendUseCoupon(cType, value);
        // The field is cleared as soon as the request is sent, without waiting for any reply.
        uiInputCoupon.value = string.Empty;
    }

    void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        CloseWindow();
    }

}
