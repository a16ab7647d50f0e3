using UnityEngine;

/// <summary>
/// The PVP window (WindowType.PVP): the player's own standing (PVPMyInfoGUI) and the tab pages
/// matching, ranking, reward and battle history. Opening it asks for the player's ranking info
/// and for opponents, whom the matching page lists; a claimed season reward shows the reward
/// popup. It makes way for a lord visited from the ranking and comes back when the visit ends, and
/// a check-time reply sends the player back to the PVP lobby.
/// </summary>
public class PVPGUI : WindowGUI
{
	[SerializeField]
	private PVPMyInfoGUI			uiMyInfo;
	[SerializeField]
	private SpriteOnOff[]			uiTabButton = new SpriteOnOff[(int)PVPTabPageType.Max];
	[SerializeField]
	private PVPSubTabPage[]			uiTabPages = new PVPSubTabPage[(int)PVPTabPageType.Max];

	private PVPTabPageType			_selectedTab = PVPTabPageType.Matching;

	protected override void Awake()
	{
		UIText[] texts = { UIText.PVPMatching, UIText.PVPRanking, UIText.PVPReward, UIText.PVPBattleHistory };
		for (int i = 0; i < uiTabButton.Length; i++)
		{
			if (uiTabButton[i] == null)
				continue;

			uiTabButton[i].SetLabel(StringTableManager.GetString(texts[i]));
			UIEventListener listener = UIEventListener.Get(uiTabButton[i].gameObject);
			listener.parameter = i;
			listener.onClick += OnTabPressed;
		}

		// Kept while the window is hidden for a visit, so that the visit's end brings it back.
		EventGenerator.instance.OnPVPPopupGUIClosedEvent += OnPVPPopupGUIClosed;
		EventGenerator.instance.OnAttackTeamBackEvent += OnAttackTeamBack;

		uiMyInfo.InitUI();
	}

	protected override void OnDestroy()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPPopupGUIClosedEvent -= OnPVPPopupGUIClosed;
			EventGenerator.instance.OnAttackTeamBackEvent -= OnAttackTeamBack;
		}
	}

	// The window is hidden (not closed) under the windows it leads to, so the top bar's close is
	// answered only while it shows.
	protected override void OnEnable()
	{
		EventGenerator.instance.OnPVPNetworkEvent += OnPVPNetwork;
		EventGenerator.instance.OnPVPCheckTimeEvent += OnPVPCheckTime;

		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfo != null)
			lordInfo.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPNetworkEvent -= OnPVPNetwork;
			EventGenerator.instance.OnPVPCheckTimeEvent -= OnPVPCheckTime;
		}

		LordInfoGUI lordInfo = (GUIManager.instance != null) ? GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI : null;
		if (lordInfo != null)
			lordInfo.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
	}

	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();

		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfo != null)
		{
			lordInfo.OpenWindow();
			lordInfo.InitAsMenu(MenuType.PVPMain);
			lordInfo.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;
			lordInfo.OnCloseButtonInLordInfoEvent += OnExitButtonPressed;
		}

		for (int i = 0; i < uiTabPages.Length; i++)
		{
			if (uiTabPages[i] != null)
				uiTabPages[i].InitUI();
		}

		UpdateMyInfo();
		SelectTab(_selectedTab);
		NetworkManager.instance.SendGetMyPVPRankingInfo();
		NetworkManager.instance.SendReqPVPMatching(false);

		return isOpened;
	}

	public override bool CloseWindow()
	{
		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		if (lordInfo != null)
			lordInfo.OnCloseButtonInLordInfoEvent -= OnExitButtonPressed;

		uiMyInfo.DisposeUI();
		for (int i = 0; i < uiTabPages.Length; i++)
		{
			if (uiTabPages[i] != null)
				uiTabPages[i].DisposeUI();
		}

		return base.CloseWindow();
	}

	private void SelectTab(PVPTabPageType tab)
	{
		_selectedTab = tab;

		for (int i = 0; i < uiTabPages.Length; i++)
		{
			if (i < uiTabButton.Length && uiTabButton[i] != null)
				uiTabButton[i].state = (i == (int)tab) ? ButtonState.On : ButtonState.Off;

			if (uiTabPages[i] != null)
				uiTabPages[i].gameObject.SetActive(i == (int)tab);
		}
	}

	private void UpdateMyInfo()
	{
		bool isPVPTeamRegistered = PVPManager.instance.myPVPTeam.isValidTeamComposition;

		uiMyInfo.UpdateMyRankInfo(isPVPTeamRegistered);
		uiMyInfo.UpdateMyPVPTeamInfo();
		uiMyInfo.SetEnablePVPTeamComposition(true);
	}

	private void OnTabPressed(GameObject go)
	{
		int index = (int)go.GetComponent<UIEventListener>().parameter;
		if (index == (int)_selectedTab)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SelectTab((PVPTabPageType)index);
	}

	private void OnExitButtonPressed()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
	}

	private void OnPVPNetwork(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		switch (eventType)
		{
		case PVPNetworkEventType.GetMyRankingInfoSucceeded:
			UpdateMyInfo();
			break;

		case PVPNetworkEventType.GetMatchingSucceeded:
			uiTabPages[(int)PVPTabPageType.Matching].RefreshUI();
			break;

		case PVPNetworkEventType.GetMyRewardSucceeded:
			UpdateMyInfo();
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPGetReward);
			GUIManager.instance.OpenWindow(WindowType.PVPGetReward);
			break;

		case PVPNetworkEventType.GetMyRewardFailed:
			UpdateMyInfo();
			AlarmManager.instance.AlarmServerMessage("REQ_MY_REWARD_PVP", errorCode);
			break;
		}
	}

	/// <summary>
	/// The PVP time is being checked: the PVP lobby takes the player back.
	/// </summary>
	private void OnPVPCheckTime()
	{
		AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_PVP_CHECK_TIME, null, false);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
	}

	/// <summary>
	/// The reward popup closed, or a visit to a lord of the ranking ended: the window shows again
	/// with the player's info brought up to date.
	/// </summary>
	private void OnPVPPopupGUIClosed(WindowType windowType)
	{
		if (isOpened)
			UpdateMyInfo();
		else
			OpenWindow();
	}

	/// <summary>
	/// The PVP team setup, entered from this window, closed: the window shows again with the team.
	/// </summary>
	private void OnAttackTeamBack(AttackTeamTransferMenuType type)
	{
		if (type != AttackTeamTransferMenuType.PVPTeamToPVPMenu)
			return;

		gameObject.SetActive(true);
		UpdateMyInfo();
	}
}
