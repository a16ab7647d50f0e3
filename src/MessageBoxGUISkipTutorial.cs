using UnityEngine;

/// <summary>
/// Confirmation box for skipping the tutorial; it freezes game time while shown and closes the
/// pause window so the two never stack.
/// </summary>
public class MessageBoxGUISkipTutorial : MessageBoxGUI
{
	protected override void Awake()
	{
		// Parented under the message box manager and pushed to z 100 so it sits with the other
		// message boxes; the base Awake is deliberately not called.
		base.transform.parent = MessageBoxManager.instance.transform;
		base.transform.localPosition = new Vector3(0f, 0f, 100f);
	}

	protected override void OnEnable()
	{
		if (uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
			// Each button gets a SkipButtonNotifier once; the null check stops repeated enables
			// from adding duplicates.
			SkipButtonNotifier skipButtonNotifier = uiCancelButton.gameObject.GetComponent<SkipButtonNotifier>();
			if (skipButtonNotifier == null)
			{
				uiCancelButton.gameObject.AddComponent<SkipButtonNotifier>();
			}
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
			SkipButtonNotifier skipButtonNotifier2 = uiOKButton.gameObject.GetComponent<SkipButtonNotifier>();
			if (skipButtonNotifier2 == null)
			{
				uiOKButton.gameObject.AddComponent<SkipButtonNotifier>();
			}
		}
		PauseInGameGUI pauseInGameGUI = GUIManager.instance.GetWindow(WindowType.PauseInGameGUI) as PauseInGameGUI;
		if (pauseInGameGUI != null && pauseInGameGUI.isOpened)
		{
			pauseInGameGUI.CloseWindow();
		}
		// Paired with RestoreTimeScale in OnDisable, so every enable must be matched by a disable
		// or time stays stopped.
		GameConfig.instance.StopTimeScale();
	}

	protected override void OnDisable()
	{
		if (uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}
		// Tutorial button locks are reset only for the single-button form of this box.
		if (TutorialManager.instance != null && currentShoType == MessageBoxShowType.OK)
		{
			TutorialManager.instance.InitializeInstantLockButton();
		}
		GameConfig.instance.RestoreTimeScale();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (InputController.instance != null)
		{
			// Both popup actions are removed because either may still be registered depending on
			// the show type.
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
	}

	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		currentShoType = type;
		// The back action always maps to cancel, whatever the show type.
		InputController.instance.PushPopup(OnCancelButtonPressed, true);
	}

	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		CloseWindow();
		// The result is sent after CloseWindow, so handlers run once time scale has been restored
		// by OnDisable.
		reusltData.resultType = MessageBoxResultType.Cancel;
		_messageBoxData.CallEventResultHandler(reusltData);
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Clear type 13 during the Potential tutorial step opens the guide quest popup on OK.
		if (TutorialManager.instance.curTutorialState == TutorialNumbering.Potential && GuideQuestManager.instance.CurruntQuestSub.currentQuestSubTable.clearType == 13)
		{
			GUIManager.instance.OpenWindow(WindowType.GuideQuestPopupGUI);
		}
		if (currentShoType == MessageBoxShowType.OK)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		CloseWindow();
		reusltData.resultType = MessageBoxResultType.OK;
		// Unlike the cancel path, OK tolerates a missing data holder.
		if (_messageBoxData != null)
		{
			_messageBoxData.CallEventResultHandler(reusltData);
		}
	}
}
