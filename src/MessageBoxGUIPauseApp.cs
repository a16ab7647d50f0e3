/*
 * Shows a message popup with only an OK button, unlocks the tutorial's instant lock button while
 * enabled, and reinitialises that button on disable. Show sets the text and the OK label, then
 * positions the button and registers OK as the back-button action before opening the window.
 * Pressing OK removes that action, closes the window and reports OK to the data's result handlers.
 */
using UnityEngine;

public class MessageBoxGUIPauseApp : MessageBoxGUI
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

	protected override void OnEnable()
	{
		InitPosition();

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;

		TutorialManager.instance.UnLockInstantLockButton();
	}

	protected override void OnDisable()
	{
		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;

		if (TutorialManager.instance != null)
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

		if (uiOKButton != null)
		{
			if (string.IsNullOrEmpty(data.OKButtonText))
				uiOKButton.titleText = MessageBoxManager.OKString;                      //"확인"
			else
				uiOKButton.titleText = data.OKButtonText;
		}

		ChangeButtonState(data.messageBoxButtonType);
		SwitchParent();

		OpenWindow();
	}

	/// <summary>
	/// Only OK is handled here. Any other type is stored but leaves the button at its current
	/// position and pushes no back-button action, so OnOKButtonPressed removes nothing for it.
	/// </summary>
	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		currentShoType = type;

		Vector3 Localpos = originPosition;
		if (type == MessageBoxShowType.OK)
		{
			Localpos.x = 0.0f;
			uiOKButton.transform.localPosition = Localpos;

			//Push back button...
			InputController.instance.PushPopup(OnOKButtonPressed, false);
		}
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (currentShoType == MessageBoxShowType.OK)
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);

		CloseWindow();
		reusltData.resultType = MessageBoxResultType.OK;
		messageBoxData.CallEventResultHandler(reusltData);
		messageBoxData.RemoveResultHander();
	}
}
