using UnityEngine;

/// <summary>
/// Expedition window: one page per ExpeditionTabType, picked with the tab buttons. Only the page of
/// the current tab is open.
/// </summary>
public class ExpeditionGUI : WindowGUI
{
	[SerializeField]
	private WindowGUI[] _uiExpeditionGUI = new WindowGUI[(int)ExpeditionTabType.Max];
	[SerializeField]
	private UIButton[] uiTabButtons = new UIButton[(int)ExpeditionTabType.Max];
	[SerializeField]
	private UIButton uiExitButton;

	private ExpeditionTabType _currentTab = ExpeditionTabType.ExpeditionList;

	/// <summary>
	/// The pages, indexed by ExpeditionTabType.
	/// </summary>
	public WindowGUI[] uiExpeditionGUI { get { return _uiExpeditionGUI; } }
	public ExpeditionTabType currentTab { get { return _currentTab; } }

	protected override void OnEnable()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonPressed;
		}
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButtonPressed;

		OnClickTab(_currentTab);
	}

	protected override void OnDisable()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick -= OnTabButtonPressed;
		}
		if (uiExitButton != null)
			UIEventListener.Get(uiExitButton.gameObject).onClick -= OnExitButtonPressed;
	}

	public void OnClickTab(ExpeditionTabType tab)
	{
		_currentTab = tab;

		for (int i = 0; i < _uiExpeditionGUI.Length; ++i)
		{
			if (_uiExpeditionGUI[i] == null)
				continue;

			if (i == (int)tab)
				_uiExpeditionGUI[i].OpenWindow();
			else
				_uiExpeditionGUI[i].CloseWindow();
		}
	}

	/// <summary>
	/// Leaves the expedition for the main lobby.
	/// </summary>
	public void OnClickExit()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	private void OnTabButtonPressed(GameObject go)
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null && uiTabButtons[i].gameObject == go)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
				OnClickTab((ExpeditionTabType)i);
				return;
			}
		}
	}

	private void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		OnClickExit();
	}
}
