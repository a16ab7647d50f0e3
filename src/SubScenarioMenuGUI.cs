using UnityEngine;

/// <summary>
/// Sub scenario menu opened from the main lobby. Leaving it returns to the main lobby.
/// </summary>
public class SubScenarioMenuGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiTitle;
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

	/// <summary>
	/// Opens the menu with its texts refreshed.
	/// </summary>
	public void UpdateDisplay()
	{
		uiTitle.text = StringTableManager.GetString(UIText.SubScenarioProgress);
		OpenWindow();
	}

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
