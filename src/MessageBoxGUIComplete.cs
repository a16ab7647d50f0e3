/*
 * Shows a plain message popup with an OK button and, optionally, a Cancel button. Show fills the
 * texts, lets ChangeButtonState lay out the buttons and register the back-button action, and then
 * opens the window. Each press handler removes the back-button action that ChangeButtonState
 * pushed, closes the window, stores the result type, and then calls and detaches the shown data's
 * result handlers. While the popup is enabled, the tutorial's instant lock button is unlocked, and
 * it is reinitialised on disable.
 */
using UnityEngine;

public class MessageBoxGUIComplete : MessageBoxGUI
{
	// Use this for initialization
	protected override void Awake()
	{
        base.Awake();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Clicks are hooked on every enable and unhooked in OnDisable, so repeated enable and disable
	/// cycles do not stack subscriptions on the same button.
	/// </summary>
	protected override void OnEnable()
	{
		InitPosition();

		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;

		TutorialManager.instance.UnLockInstantLockButton();
    }

	protected override void OnDisable()
	{
		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;

		if( TutorialManager.instance != null )
			TutorialManager.instance.InitializeInstantLockButton();
	}

	protected override void OnDestroy()
	{
	}

	public void Show(MessageBoxData data)
	{
		uiDesc.text = data.messageText;
		reusltData.expandParams = data.expandParams;
		messageBoxData = data;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		if (uiOKButton != null)
		{
			// A null or empty OKButtonText falls back to the manager's default OK string, and the
			// cancel text below follows the same rule.
			if (string.IsNullOrEmpty(data.OKButtonText))
				uiOKButton.titleText = MessageBoxManager.OKString;                      //"확인"
			else
				uiOKButton.titleText = data.OKButtonText;
		}

		if (uiCancelButton != null)
		{
			if (string.IsNullOrEmpty(data.cancelButtonText))
				uiCancelButton.titleText = MessageBoxManager.cancelString;
			else
				uiCancelButton.titleText = data.cancelButtonText;
		}


		ChangeButtonState(data.messageBoxButtonType);
		SwitchParent();

		OpenWindow();
	}

	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		currentShoType = type;

		// OK-only centres the OK button horizontally (x set to 0, with y and z kept from
		// originPosition), while OK_CANCEL puts it back at originPosition. The press handlers
		// later remove whichever handler is pushed here, and other show types register no
		// back-button action.
		Vector3 Localpos = originPosition;
		if (type == MessageBoxShowType.OK)
		{
			Localpos.x = 0.0f;
			uiOKButton.transform.localPosition = Localpos;

			if (uiCancelButton != null)
				uiCancelButton.gameObject.SetActive(false);

			//Push back button...
			InputController.instance.PushPopup(OnOKButtonPressed, false);

		}
		else if (type == MessageBoxShowType.OK_CANCEL)
		{
			uiOKButton.transform.localPosition = Localpos;
			if (uiCancelButton != null)
				uiCancelButton.gameObject.SetActive(true);

			//Push back button...
			InputController.instance.PushPopup(OnCancelButtonPressed, false);
		}
	}

	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// Only OK_CANCEL pushed OnCancelButtonPressed, so it is removed from the back-button stack
		// only in that case.
		if (currentShoType == MessageBoxShowType.OK_CANCEL)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		CloseWindow();
		reusltData.resultType = MessageBoxResultType.Cancel;
		// Holding the data in a local keeps the handler call and the removal on the same object
		// even if the handler reassigns messageBoxData, for example by showing another box on this
		// window.
		MessageBoxData data = messageBoxData;
		data.CallEventResultHandler(reusltData);
		data.RemoveResultHander();
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (currentShoType == MessageBoxShowType.OK)
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		CloseWindow();
		reusltData.resultType = MessageBoxResultType.OK;
		MessageBoxData data = messageBoxData;
		data.CallEventResultHandler(reusltData);
		data.RemoveResultHander();
	}
}
