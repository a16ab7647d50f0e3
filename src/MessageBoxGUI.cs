/*
 * Runs a reusable message box. Show applies the texts from MessageBoxData, picks a button layout,
 * registers the matching handler with InputController and opens the window. Button presses remove
 * that registered handler, close the window and then pass a MessageBoxResult to the data's result
 * handler. The box persists across scene loads and sits under MessageBoxManager while closed.
 * Before opening, it is moved under the title scene or GUI anchor. An optional timer can press a
 * visible button automatically, and the box unlocks or relocks tutorial buttons around
 * single-button layouts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;






public class MessageBoxGUI : WindowGUI
{
    [SerializeField] protected UILabel uiMessageBoxTitle;

    [SerializeField] protected UILabel warningLabel;

    [SerializeField] protected UILabel uiDesc;

    [SerializeField] protected UIButton uiOKButton;
    [SerializeField] protected UIButton uiCancelButton;
    [SerializeField] protected UIButton uiCloseButton;

    [SerializeField] protected UIInput messageInput;

    [SerializeField] protected UIButton uiButtonCheckBox;

    protected MessageBoxData _messageBoxData;

    /// <summary>
    /// This is the layout last applied by ChangeButtonState. Enable, disable, the press handlers
    /// and SetButtonEvent all branch on it.
    /// </summary>
    protected MessageBoxShowType currentShoType;

    /// <summary>
    /// OK button position for the two- and three-button layouts. Single-button layouts reuse it
    /// with x set to 0.
    /// </summary>
    public Vector3 originPosition = new Vector3(139.9955f, 38.97794f, 0f);

    public delegate void OnEventCheckMark();

    public event OnEventCheckMark onCheckMarkEvent;

    /// <summary>
    /// A single result object is reused for every show of this box. Show resets its message only
    /// for input layouts.
    /// </summary>
    protected MessageBoxResult reusltData = new MessageBoxResult();

    public MessageBoxData messageBoxData
    {
        get { return _messageBoxData; }
        set
        {
            _messageBoxData = value;
        }
    }

    protected override void Awake()
    {
        // The box survives scene loads and is parked under MessageBoxManager until Show moves it.
        DontDestroyOnLoad(gameObject);

        this.transform.parent = MessageBoxManager.instance.transform;
        this.transform.localPosition = new Vector3(0, 0, 100f);
    }

    protected override void OnEnable()
    {
        if (GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert))
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.OpenMessageBox, -1);
        }

        // The auto-close coroutine starts only for a positive time. OnDisable stops it again.
        if (_messageBoxData.autoCloseTime > 0)
        {
            StartCoroutine(OnAutoClose());
        }

        // Each present button gets its handler on enable, and OnDisable removes the same ones.
        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
        }

		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		}

        if (uiButtonCheckBox != null)
        {
            UIEventListener.Get(uiButtonCheckBox.gameObject).onClick += OnCheckButtonPressed;
        }

        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
        }


        //튜토리얼 중에 친절함의 갯수 변경 이후 자동 UI팝업시 잠궈진 버튼때문에
        // 튜토리얼이 진행이 안되는 문제가 있어서 팝업창이 켜질때 UI버튼을 풀어주고
        // 꺼지는 타이밍에 다시 락을 걸어준다.
        if (TutorialManager.instance != null)
        {
            // The unlock happens only for the OK layout, outside any tutorial, while buttons are
            // locked.
            if (currentShoType == MessageBoxShowType.OK
                && TutorialManager.instance.curTutorialState == TutorialNumbering.None
                && TutorialManager.instance.IsLockPushButton)
            {
                TutorialManager.instance.UnLockInstantLockButton();
            }
        }
    }

    protected override void OnDisable()
    {
		if(GUIManager.instance != null && GUIManager.instance.IsOpen(WindowType.EquipmentDivert) && EventGenerator.instance != null)
        {
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.CloseMessageBox, -1);
        }

        // Stopping coroutines cancels a pending auto-close, so a hidden box does not press a
        // button later.
        StopAllCoroutines();

        if (uiCancelButton != null)
        {
            UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
        }

		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

        if (uiButtonCheckBox != null)
        {
            UIEventListener.Get(uiButtonCheckBox.gameObject).onClick -= OnCheckButtonPressed;
        }

        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }


        //튜토리얼이 해당 팝업창이 꺼지는 시점에 다시 UI를 잠궈준다.
        if (TutorialManager.instance != null)
        {
            // The relock covers both the OK and INPUT layouts, while the unlock in OnEnable covers
            // only OK.
            if (currentShoType == MessageBoxShowType.OK 
                || currentShoType == MessageBoxShowType.INPUT)
            {
                TutorialManager.instance.InitializeInstantLockButton();
            }
        }
    }

    protected override void OnDestroy()
    {

    }
    public override bool CloseWindow()
    {
        if (MessageBoxManager.instance != null)
        {
            // The box returns under MessageBoxManager before the base close, which undoes the move
            // made by SwitchParent.
            this.transform.parent = MessageBoxManager.instance.transform;
        }

        return base.CloseWindow();
    }
    protected void SwitchParent()
    {
        // This moves the box under the title scene anchor when one exists and otherwise under the
        // GUI anchor. It resets position and scale and ends in the original active state after
        // toggling through both states. For an active box, the steps are true, reparent, false and
        // then true, so OnDisable and then OnEnable run. For an inactive box, the steps are true,
        // reparent and then false.
        bool isActive = this.gameObject.activeSelf;

        Vector3 vPos = Vector3.zero;
        Vector3 vScale = Vector3.one;

        gameObject.SetActive(true);
        if (TitleSceneManager.instance != null)
        { 
            transform.parent = TitleSceneManager.instance.uiAnchor.transform;
        }
        else
        {
             transform.parent = GUIManager.instance.uiAnchor.transform;
        }
        
        // Only z comes from PopupPosition. The box is centered at x and y of 0.
        vPos.z = GameDefs.PopupPosition.z;
        this.transform.localPosition = vPos;
        this.transform.localScale = vScale;

        if (isActive == true)
        {
            this.gameObject.SetActive(false);
        }
        gameObject.SetActive(isActive);
    }

    protected void InitPosition()
    {
        this.transform.localPosition = new Vector3(0, 0, 100f);
    }

    public virtual void Show(ref MessageBoxData data)
    {
        if (uiOKButton != null)
        {
            // Each text field falls back to the manager's default string when
            // Global.IsInvalidValue rejects the given value.
            if (Global.IsInvalidValue(data.OKButtonText))
            {
                uiOKButton.titleText = MessageBoxManager.OKString;
            }
            else
            {
                uiOKButton.titleText = data.OKButtonText;
            }

            // Both branches apply the data's button state and label to the SpriteOnOff component
            // when one is present.
            if (data.OKButtonState == ButtonState.Off)
            {
                var spriteButton = uiOKButton.GetComponent<SpriteOnOff>();
                if (spriteButton != null)
                {
                    spriteButton.state = data.OKButtonState;

                    if (Global.IsInvalidValue(data.OKButtonText))
                    {
                        spriteButton.SetLabel(MessageBoxManager.OKString);
                    }
                    else
                    {
                        spriteButton.SetLabel(data.OKButtonText);
                    }
                }
            }
            else
            {
                var spriteButton = uiOKButton.GetComponent<SpriteOnOff>();
                if (spriteButton != null)
                {
                    spriteButton.state = data.OKButtonState;

                    if (Global.IsInvalidValue(data.OKButtonText))
                    {
                        spriteButton.SetLabel(MessageBoxManager.OKString);
                    }
                    else
                    {
                        spriteButton.SetLabel(data.OKButtonText);
                    }
                }
            }
        }

        if (uiCancelButton != null)
        {
            if (Global.IsInvalidValue(data.cancelButtonText))
            {
                uiCancelButton.titleText = MessageBoxManager.cancelString;
            }
            else
            {
                uiCancelButton.titleText = data.cancelButtonText;
            }
        }

        if (uiButtonCheckBox != null)
        {
            // The checkbox appears only when checkbox text is supplied.
            if (Global.IsInvalidValue(data.checkBoxText))
            {
                uiButtonCheckBox.gameObject.SetActive(false);
            }
            else
            {
                uiButtonCheckBox.titleText = data.checkBoxText;
                uiButtonCheckBox.gameObject.SetActive(true);
            }

        }

        if (uiMessageBoxTitle != null)
        {
            if (Global.IsInvalidValue(data.titleMessage))
            {
                uiMessageBoxTitle.text = MessageBoxManager.noticeString;
            }
            else
            {
                uiMessageBoxTitle.text = data.titleMessage;
            }
        }

        if (warningLabel != null)
        {
            warningLabel.text = data.warningMessage;
            // An empty warning hides its label.
            if (string.IsNullOrEmpty(warningLabel.text) == true)
            {
                warningLabel.gameObject.SetActive(false);
            }
            else
            {
                warningLabel.gameObject.SetActive(true);
            }
        }

        if (uiDesc != null)
        {
            uiDesc.text = data.messageText;
        }

        // Input layouts clear any earlier typed message and show the input field. Other layouts
        // hide it.
        if (data.messageBoxButtonType == MessageBoxShowType.INPUT ||
            data.messageBoxButtonType == MessageBoxShowType.INPUT_CANCEL)
        {
            reusltData.message = string.Empty;

            if (messageInput != null)
            {
                messageInput.value = string.Empty;
                messageInput.gameObject.SetActive(true);
            }
        }
        else
        {
            if (messageInput != null)
                messageInput.gameObject.SetActive(false);
        }

        // This sets currentShoType and registers the InputController handler before the box is
        // enabled.
        this.ChangeButtonState(data.messageBoxButtonType);


		reusltData.expandParams = data.expandParams;

		// The data has to be stored before SwitchParent, because the enable that SwitchParent
		// triggers reads autoCloseTime and currentShoType.
		_messageBoxData = data;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		this.SwitchParent();
        OpenWindow();
    }

    protected virtual void SetButtonEvent()
    {
        // Each layout registers one handler: OK for OK and INPUT, cancel for the two cancel
        // layouts, and close for OK_CANCEL_CLOSE. The press handlers remove that same handler.
        if (currentShoType == MessageBoxShowType.OK 
            || currentShoType == MessageBoxShowType.INPUT)
        {
            InputController.instance.PushPopup(OnOKButtonPressed);
        }
        else if (currentShoType == MessageBoxShowType.OK_CANCEL 
            || currentShoType == MessageBoxShowType.INPUT_CANCEL)
        {
            InputController.instance.PushPopup(OnCancelButtonPressed);
        }
        else if (currentShoType == MessageBoxShowType.OK_CANCEL_CLOSE)
        {
            InputController.instance.PushPopup(OnCloseButtonPressed);
        }
    }

    protected virtual void ChangeButtonState(MessageBoxShowType type)
    {
        currentShoType = type;
        if (type == MessageBoxShowType.OK 
            || type == MessageBoxShowType.INPUT)
        {
            // The OK button is centered for single-button layouts. For example, (139.9955,
            // 38.97794, 0) becomes (0, 38.97794, 0).
            Vector3 pos = originPosition;
            pos.x = 0;
            uiOKButton.transform.localPosition = pos;

            if (uiCancelButton != null)
                uiCancelButton.gameObject.SetActive(false);
            if (uiCloseButton != null)
                uiCloseButton.gameObject.SetActive(false);
            // This call has no null check on TutorialManager.instance, unlike the checks in
            // OnEnable.
            TutorialManager.instance.UnLockInstantLockButton();
        }
        else if (type == MessageBoxShowType.OK_CANCEL 
            || type == MessageBoxShowType.INPUT_CANCEL)
        {
            uiOKButton.transform.localPosition = originPosition;
            if (uiCancelButton != null)
                uiCancelButton.gameObject.SetActive(true);
            if (uiCloseButton != null)
                uiCloseButton.gameObject.SetActive(false);
        }
        else if (type == MessageBoxShowType.OK_CANCEL_CLOSE)
        {
            uiOKButton.transform.localPosition = originPosition;
            if (uiCancelButton != null)
                uiCancelButton.gameObject.SetActive(true);

            if (uiCloseButton != null)
            {
                uiCloseButton.gameObject.SetActive(true);
            }
        }

        SetButtonEvent();
    }

    protected virtual void OnCancelButtonPressed(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        // While a tutorial runs, cancel only plays its sound and leaves the box open.
        if (TutorialManager.instance.curTutorialState != TutorialNumbering.None)
            return;

        if (currentShoType == MessageBoxShowType.OK_CANCEL
            || currentShoType == MessageBoxShowType.INPUT_CANCEL)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }
        else if (currentShoType == MessageBoxShowType.OK_CANCEL_CLOSE)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        // The window closes before the result is set and reported, so the handler runs with the
        // box already closed.
        InputController.instance.isErrorCodeAlarm = false;
        CloseWindow();

        reusltData.resultType = MessageBoxResultType.Cancel;

        _messageBoxData.CallEventResultHandler(reusltData);
    }

    protected virtual void OnOKButtonPressed(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
        // A disabled OK button plays its sound but does nothing else.
        if (_messageBoxData.OKButtonState == ButtonState.Off)
            return;

        if (currentShoType == MessageBoxShowType.OK
            || currentShoType == MessageBoxShowType.INPUT)
        {
            InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
        }
        else if (currentShoType == MessageBoxShowType.OK_CANCEL
            || currentShoType == MessageBoxShowType.INPUT_CANCEL)
        {
            InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
        }
        else if (currentShoType == MessageBoxShowType.OK_CANCEL_CLOSE)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
        }

        // The typed text is copied into the result for every layout whenever an input field
        // exists.
        if(messageInput != null)
        {
            reusltData.message = messageInput.value;
        }

        InputController.instance.isErrorCodeAlarm = false;
        CloseWindow();

        reusltData.resultType = MessageBoxResultType.OK;
        if (_messageBoxData != null)
        {
            _messageBoxData.CallEventResultHandler(reusltData);
        }
    }
    protected virtual void OnCheckButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        SpriteOnOff spriteCheckBox = uiButtonCheckBox.gameObject.GetComponent<SpriteOnOff>();

        // Each press flips the checkbox sprite, and its new state is copied into the result's
        // isCheck.
        if (spriteCheckBox.state == ButtonState.On)
            spriteCheckBox.state = ButtonState.Off;
        else
            spriteCheckBox.state = ButtonState.On;

        if (spriteCheckBox.state == ButtonState.On)
        {
            this.reusltData.isCheck = true;
        }
        else
        {
            this.reusltData.isCheck = false;
        }
    }

    

    protected virtual void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Only the close handler is removed, matching what SetButtonEvent registers for
        // OK_CANCEL_CLOSE.
        InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);

        if (messageInput != null)
        {
            reusltData.message = messageInput.value;
        }

        InputController.instance.isErrorCodeAlarm = false;
        CloseWindow();

        reusltData.resultType = MessageBoxResultType.Close;

        if (_messageBoxData != null)
        {
            _messageBoxData.CallEventResultHandler(reusltData);
        }
    }

    IEnumerator OnAutoClose()
    {
        // After the delay, the first visible button is pressed, checked in the order cancel, OK,
        // close. An OK_CANCEL box therefore auto-cancels.
        yield return new WaitForSeconds(this._messageBoxData.autoCloseTime);

        if (uiCancelButton != null && uiCancelButton.gameObject.activeSelf == true)
        {
            OnCancelButtonPressed(null);
        }
        else if (uiOKButton != null && uiOKButton.gameObject.activeSelf == true)
        {
            OnOKButtonPressed(null);
        }
        else if (uiCloseButton != null && uiCloseButton.gameObject.activeSelf == true)
        {
            OnCloseButtonPressed(null);
        }
    }


    /// <summary>
    /// Only the MessageBoxOkButton phase is handled. While the box is open and the OK button is
    /// active, that button goes to the tutorial event button along with its parent and the fixed
    /// arguments shown.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {

        GameObject obj = null;
        TutorialUIBtnPhase type = uiType;
        switch (type)
        {
            case TutorialUIBtnPhase.MessageBoxOkButton:
                {
                    if (isOpened == true)
                    {
                        obj = uiOKButton.gameObject;
                    }
                    
                }
                break;
        }

        if (obj != null && obj.activeSelf == true)
            evnetbtn.SetEventGameObject(obj, obj.transform.parent, 9975, true, true);
    }
}
