/*
 * Popup that changes the nickname through a shop purchase. Ticking the checkbox switches the OK
 * button on or off together with it. OK then verifies the name with GameRule, checks the cash
 * price of a fixed shop entry, and sends the change request to the server. Submitted input longer
 * than the maximum is trimmed and a warning is shown, and isBlockEvent suppresses further trimming
 * and warnings until that warning is closed. Button handlers are added in Awake and removed in
 * OnDestroy, while the back action and the purchase-complete handler follow OnEnable and
 * OnDisable.
 */
using UnityEngine;

public class ShopNickNamePopup : WindowGUI 
{
    [SerializeField]
    private UILabel uiTitle;
    [SerializeField]
    private UILabel uiDesc;
    [SerializeField]
    private UILabel uiNicknameTitle;
    [SerializeField]
    private UILabel uiWarning;
    [SerializeField]
    private SpriteOnOff uiCheckBox;
    [SerializeField]
    private SpriteOnOff uiOKButton;
    [SerializeField]
    private UIButton uiCancelButton;
    [SerializeField]
    private UIInput uiInput;
    /// <summary>
    /// True while the length warning is on screen; CloseAlarm and OnEnable reset it.
    /// </summary>
    private bool isBlockEvent = false;

    /// <summary>
    /// Maximum nickname length; longer submitted input is cut to this many characters.
    /// </summary>
    private const int nickNameMaxLength             = 12;
    /// <summary>
    /// The same ID string is sent to the server as it stands and is converted by
    /// DataFunc.ConvertHexU32 for the local shop table lookup.
    /// </summary>
    private const string changeNickNameShopID       = "380001";

    protected override void Awake()
    {
        uiTitle.text                    = StringTableManager.GetString(UIText.ChangeNickNamePopupTitle);
        uiDesc.text                     = StringTableManager.GetString(UIText.ChangeNickNameDesc);
        uiNicknameTitle.text            = StringTableManager.GetString(UIText.LogginNickName);
        uiWarning.text                  = StringTableManager.GetString(UIText.ChangeNickNameWarning);

        uiOKButton.SetLabel(StringTableManager.GetString(UIText.OK));
        uiCancelButton.titleText        = StringTableManager.GetString(UIText.Cancel);

        UIEventListener.Get(uiOKButton.gameObject).onClick      += OnOKButtonPressed;
        UIEventListener.Get(uiCancelButton.gameObject).onClick  += OnCancelButtonPressed;
        UIEventListener.Get(uiCheckBox.gameObject).onClick      += OnCheckButtonPressed;

        // The submit handler is bound by method name, so OnNickNameInput has to keep exactly that
        // name.
        EventDelegate targetEvent   = new EventDelegate();
        targetEvent.target          = this;
        targetEvent.methodName      = "OnNickNameInput";
        EventDelegate.Add(uiInput.onSubmit, targetEvent);
    }

    protected override void OnEnable()
    {
        // Each opening starts unchecked, with OK off and an empty field, so state from an earlier
        // attempt does not carry over.
        uiCheckBox.state    = ButtonState.Off;
        uiOKButton.state    = ButtonState.Off;
        uiInput.value       = string.Empty;
        isBlockEvent        = false;

        InputController.instance.PushPopup(OnCancelButtonPressed);
        // Subscribed on each enable and removed in OnDisable, so the completion handler runs only
        // while the popup is active.
        EventGenerator.instance.OnShopBuyComplete += OnShopBuyReadyComplete;
    }

    protected override void OnDisable()
    {
        if (InputController.instance != null)
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

        if (EventGenerator.instance != null)
            EventGenerator.instance.OnShopBuyComplete -= OnShopBuyReadyComplete;
    }

    protected override void Start()     
    {
    }

    protected override void OnDestroy() 
    {
        if (uiOKButton != null)
            UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;

        if (uiCancelButton != null)
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;

        if (uiCheckBox != null)
            UIEventListener.Get(uiCheckBox.gameObject).onClick -= OnCheckButtonPressed;
    }

    private void OnNickNameInput()
    {
        if (uiInput.value.Length > nickNameMaxLength)
        {
            // While a warning is already up, the input is left as it is: there is no trimming and
            // no second warning.
            if (isBlockEvent == true)
                return;

            isBlockEvent        = true;

            // Example: a 15-character value with a maximum of 12 removes 3 characters starting at
            // index 12, keeping the first 12.
            uiInput.value       = uiInput.value.Remove(nickNameMaxLength, uiInput.value.Length - nickNameMaxLength);

            string alamText     = string.Format(StringTableManager.GetString(ClientMessage.MaxNickNameLength), nickNameMaxLength);

            AlarmManager.instance.AlarmClientMessage(alamText, CloseAlarm);

            return;
        }
    }

    private void CloseAlarm(MessageBoxResult result)
    {
        isBlockEvent = false;
    }

    private void OnCheckButtonPressed(GameObject go)
    {
        // The checkbox and the OK button always share one state; OK only acts when that state is
        // On.
        if (uiCheckBox.state == ButtonState.Off)
        {
            uiCheckBox.state    = ButtonState.On;
            uiOKButton.state    = ButtonState.On;
        }
        else
        {
            uiCheckBox.state    = ButtonState.Off;
            uiOKButton.state    = ButtonState.Off;
        }
    }

    private void OnOKButtonPressed(GameObject go)
    {
        // Pressing OK while it is off only plays the cancel sound.
        if (uiOKButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

            return;
        }

        // If the name fails verification, the popup stays open and only the cancel sound plays.
        if (GameRule.instance.VerifyNickName(uiInput.value, true) == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        ShopData data = ShopDataManager.GetData(DataFunc.ConvertHexU32(changeNickNameShopID));

        // The request is sent only if the shop entry exists and CheckCostAndGuidanceShop accepts
        // its cash price; otherwise the popup closes without sending anything.
        if (data != null && true == ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, data.gamecashPrice))
        {
            NetworkManager.instance.SendChangeNickName(changeNickNameShopID, uiInput.value);
        }
        else
        {
            this.CloseWindow();
        }
    }

    private void OnCancelButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

        this.CloseWindow();
    }

    /// <summary>
    /// Runs on any shop purchase completion while enabled. The shopID and buyResult are not read;
    /// the name shown comes from the current lord user.
    /// </summary>
    private void OnShopBuyReadyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        string name = LordUserManager.instance.lordUser.nickName;

        string alarmText = string.Format(StringTableManager.GetString(UIText.ChangeNickNameComplete), name);

        AlarmManager.instance.AlarmClientMessage(alarmText, null);

        this.CloseWindow();
    }

}
