using UnityEngine;

/// <summary>
/// The achievement window, with one tab per achievement type listed on its page. Opening asks the
/// server for every achievement and a tab for its own; a taken reward shows in its reward popup.
/// Opened from another menu it returns there when it closes (reservedReturnMenu); otherwise it
/// returns to the main lobby.
/// </summary>
public class AchievementGUI : WindowGUI
{
	[SerializeField]
	private UIButton[] uiTabButtons = new UIButton[(int)AchievementType.Max];

	/// <summary>
	/// The list page, showing the achievements of the selected tab.
	/// </summary>
	[SerializeField]
	private AchievementTabPage uiTabPage;

	/// <summary>
	/// Shows a received reward; its OK plays the reward direction.
	/// </summary>
	[SerializeField]
	private AchievementRewardPopup uiRewardPopup;
	
	private WindowType _reservedReturnMenu = WindowType.None;
	public WindowType reservedReturnMenu { get { return _reservedReturnMenu; } set { _reservedReturnMenu = value; } }
	
	public int currentTab { get; private set; }

	protected override void Awake()
	{
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonClick;
		}

		// The page reads its view type when it is enabled, so it has one before the window opens.
		uiTabPage.SetViewType((AchievementType)currentTab);
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnAchievementReward += OnAchievementReward;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnAchievementReward -= OnAchievementReward;
	}

	public override bool OpenWindow()
	{
		return OpenWindow(currentTab);
	}
	
	/// <summary>
	/// Opens the window on the given tab.
	/// </summary>
	public bool OpenWindow(int tabIndex)
	{
		bool opened = base.OpenWindow();
		ShowTab(tabIndex);
		NetworkManager.instance.SendGetAllAchievements();
		return opened;
	}
	
	public void SelectTab(int tabIndex)
	{
		ShowTab(tabIndex);
		NetworkManager.instance.SendGetAchievements((AchievementType)currentTab);
	}

	/// <summary>
	/// The page takes the tab's type and, enabled again, lists what AchievementManager holds; the
	/// server's reply refreshes it.
	/// </summary>
	private void ShowTab(int tabIndex)
	{
		currentTab = Mathf.Clamp(tabIndex, 0, (int)AchievementType.Max - 1);
		uiTabPage.SetViewType((AchievementType)currentTab);
		uiTabPage.InitViewData();
		uiTabPage.CloseWindow();
		uiTabPage.OpenWindow();
	}

	private void OnTabButtonClick(GameObject go)
	{
		for (int i = 0; i < uiTabButtons.Length; i++)
		{
			if (uiTabButtons[i] != null && uiTabButtons[i].gameObject == go)
				SelectTab(i);
		}
	}
	
	/// <summary>
	/// The reward of an achievement of the selected tab was taken: its popup shows it.
	/// </summary>
	private void OnAchievementReward(int managedAchievementId)
	{
		Achievement achievement = AchievementManager.instance.GetAchievement((AchievementType)currentTab, managedAchievementId);
		if (achievement != null)
			uiRewardPopup.OpenPopup(achievement.desc);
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
