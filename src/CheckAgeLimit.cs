/*
 * Shows a birth-date form, classifies the entered year and month, and asks the player to confirm
 * before the age check finishes. Awake fills the labels and subscribes to the game-agreement event
 * for the whole life of the object. OnEnable clears the stored date and hooks the buttons and the
 * popup action, and OnDisable removes those hooks again. OK parses the inputs, lets GameRule
 * classify them and opens an OK/Cancel message box. On OK, a stored adult flag sends the date to
 * the server and waits for ConfirmAdultAge, while anything else finishes at once by closing the
 * window and raising OnAgeLimitAgreementEvent.
 */
using UnityEngine;

public class CheckAgeLimit : WindowGUI
{
    /// <summary>
    /// Receives the year and month as they were parsed from the inputs.
    /// </summary>
    public delegate void OnAgeLimitAgreementHandler(int birthYear, int birthMonth);
    
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel ageLimitExplainLabel;
    [SerializeField]
    private UILabel birthYearLabel;
    [SerializeField]
    private UILabel birthMonthLabel;
    [SerializeField]
    private UIInput birthYearInput;
    [SerializeField]
    private UIInput birthMonthInput;
    [SerializeField]
    private UIButton OKButton;
    [SerializeField]
    private UIButton cancelButton;

    /// <summary>
    /// Both values are parsed on each OK press and reset to 0 on each enable. TryParse writes 0
    /// when the text is not an integer.
    /// </summary>
    private int birthYear = 0;
    private int birthMonth = 0;
    
    /// <summary>
    /// Raised only from CompleteAgeCheck, after the close request.
    /// </summary>
    public OnAgeLimitAgreementHandler OnAgeLimitAgreementEvent;

    protected override void Awake()
    {
        base.Awake();
        titleLabel.text = StringTableManager.GetString(UIText.BirthConfirm);
        birthYearLabel.text = StringTableManager.GetString(UIText.BirthYear);
        birthMonthLabel.text = StringTableManager.GetString(UIText.BirthMonth);
        ageLimitExplainLabel.text = StringTableManager.GetString(UIText.AgeLimitGuide);
        OKButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Ok);
        cancelButton.titleText = StringTableDefineManager.GetString(ClientMessageDefine.Cancel);
        
        // Subscribed here rather than in OnEnable, so a server confirmation still arrives while
        // the window is disabled. It is removed only in OnDestroy.
        EventGenerator.instance.OnGameAgreementEvent += OnGameAgreement;
    }

    protected override void OnEnable()
    {
        // Registers cancel as the popup action. OnDisable removes it, so enable and disable must
        // stay paired.
        InputController.instance.PushPopup(OnClickCancelButton);
        birthYear = 0;
        birthMonth = 0;

        UIEventListener.Get(OKButton.gameObject).onClick += OnClickOKButton;
        UIEventListener.Get(cancelButton.gameObject).onClick += OnClickCancelButton;
    }

    protected override void OnDisable()
    {
        InputController.instance.RemoveAtPopupAction(OnClickCancelButton);

        // Guards the unhook in case the serialized buttons are already destroyed.
        if (OKButton != null)
            UIEventListener.Get(OKButton.gameObject).onClick -= OnClickOKButton;

        if (cancelButton != null)
            UIEventListener.Get(cancelButton.gameObject).onClick -= OnClickCancelButton;
    }

    protected override void OnDestroy()
    {
        EventGenerator.instance.OnGameAgreementEvent -= OnGameAgreement;
    }

    private void CompleteAgeCheck()
    {
        // The window is closed before the event is raised, so handlers run after the close
        // request.
        GUIManager.instance.CloseWindow(WindowType.CheckAgeLimit);

        if (OnAgeLimitAgreementEvent != null)
            OnAgeLimitAgreementEvent(birthYear, birthMonth);
    }

    public void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Empty or non-numeric text leaves 0 here. For example, "abc" becomes year 0, and GameRule
        // judges that value.
        int.TryParse(birthYearInput.text, out birthYear);
        int.TryParse(birthMonthInput.text, out birthMonth);

        AgeLimitAgreementType ageLimitAgreement = GameRule.instance.IsEnableAgeLimit(birthYear, birthMonth, true);
        switch(ageLimitAgreement)
        {
            // Returns with no dialog and leaves the window open, so the player can correct the
            // input.
            case AgeLimitAgreementType.InputFail:
            {
                // 입력 값 실패
                return;
            }
            // Kid leaves GameConfig.ageLimitAgreement as it was.
            case AgeLimitAgreementType.Kid:
            {
                // 아동
            }
            break;
            // Sets the flag before the player confirms. OnResultConfirmAgeLimit later chooses its
            // branch from this value.
            case AgeLimitAgreementType.Adult:
            {
                // 밸류를 true로.
                GameConfig.instance.ageLimitAgreement = 1;
            }
            break;
        }

        // The year fills the first placeholder of the string-table text and the month fills the
        // second.
        string confirmText = string.Format(StringTableManager.GetString(ClientMessage.ConfirmAgeLimit), birthYear, birthMonth);
        MessageBoxData msgData = new MessageBoxData();
        msgData.messageText = confirmText;
        msgData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        msgData.OnResultHandler += OnResultConfirmAgeLimit;
        MessageBoxManager.instance.RequestOpen(ref msgData);
    }

    public void OnClickCancelButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        GUIManager.instance.CloseWindow(WindowType.CheckAgeLimit);
    }

    private void OnResultConfirmAgeLimit(MessageBoxResult result)
    {
        // Cancel or any other non-OK result does nothing, and the form stays open.
        if (result.resultType != MessageBoxResultType.OK)
            return;

        // When the flag is above 0, completion waits for ConfirmAdultAge to arrive through
        // OnGameAgreement.
        if (GameConfig.instance.ageLimitAgreement > 0)
        {
            NetworkManager.instance.SendAdultLogShopBirthDay(birthYear, birthMonth);
        }
        else
        {
            CompleteAgeCheck();
        }
    }

    private void OnGameAgreement(GameAgreementEvent agreementEvent)
    {
        // Every other agreement event is ignored.
        if (agreementEvent != GameAgreementEvent.ConfirmAdultAge)
            return;
        
        CompleteAgeCheck();
    }
}
