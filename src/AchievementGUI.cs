using UnityEngine;

/// <summary>
/// The achievement window, with one page per tab. Opened from another menu it returns there when
/// it closes (reservedReturnMenu); otherwise it returns to the main lobby.
/// </summary>
public class AchievementGUI : WindowGUI
{
	[SerializeField]
	private GameObject[] uiTabPages = new GameObject[0];
	
	private WindowType _reservedReturnMenu = WindowType.None;
	public WindowType reservedReturnMenu { get { return _reservedReturnMenu; } set { _reservedReturnMenu = value; } }
	
	public int currentTab { get; private set; }
	
	/// <summary>
	/// Opens the window on the given tab.
	/// </summary>
	public bool OpenWindow(int tabIndex)
	{
		bool opened = OpenWindow();
		SelectTab(tabIndex);
		return opened;
	}
	
	public void SelectTab(int tabIndex)
	{
		currentTab = (uiTabPages.Length > 0) ? Mathf.Clamp(tabIndex, 0, uiTabPages.Length - 1) : tabIndex;
		for (int i = 0; i < uiTabPages.Length; i++)
		{
			if (uiTabPages[i] != null) uiTabPages[i].SetActive(i == currentTab);
		}
	}
	
	/// <summary>
	/// Closes the window and opens the menu it was opened from.
	/// </summary>
	public void OnExitButtonPressed()
	{
		CloseWindow();
		
		WindowType returnMenu = (_reservedReturnMenu != WindowType.None) ? _reservedReturnMenu : WindowType.MainLobby;
		_reservedReturnMenu = WindowType.None;
		GUIManager.instance.OpenWindow(returnMenu);
	}
}
