using UnityEngine;

/// <summary>
/// Lobby pop-up with tips on how to make the team stronger; opened from the main lobby and closed
/// with its close button.
/// </summary>
public class GrowStrongHelpTipGUI : WindowGUI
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
