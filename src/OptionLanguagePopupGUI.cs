using UnityEngine;

/// <summary>
/// Language choice pop-up of the option window's misc page, closed with its close button.
/// </summary>
public class OptionLanguagePopupGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiCloseButton;

	protected override void OnEnable()
	{
		UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;
	}

	protected override void OnDisable()
	{
		if (uiCloseButton != null)
			UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
