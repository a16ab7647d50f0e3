/*
 * Battle-history tab with an offense page, a defense page and a revenge-only checkbox. The
 * selected tab and the checkbox together choose the PVPBattleType each page shows. On enable it
 * listens for PVP network events. When the history manager holds no records, it closes both pages
 * and requests the history from the server, reopening the selected tab once the success event
 * arrives. With records already cached, it opens the selected tab at once.
 */
using UnityEngine;

public class PVPBattleHistoryTabPage : PVPSubTabPage
{
	[SerializeField]
	private SpriteOnOff uiShowOnlyRevengeCheckBox;
	[SerializeField]
	private SpriteOnOff[] uiTabButton = new SpriteOnOff[2];
	[SerializeField]
	private PVPBattleHistoryListTabPage[] uiTabPages = new PVPBattleHistoryListTabPage[2];
	/// <summary>
	/// Index of the open tab. It is -1 while SelectTab(-1) keeps both pages closed, which also
	/// makes GetTabPageViewType return Max.
	/// </summary>
	private int _selectedTabIndex = -1;

	public override PVPTabPageType tabPageType
	{
		get
		{
			return PVPTabPageType.BattleHistory;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		InitTabs();
		for (int i = 0; i < uiTabButton.Length; i++)
		{
			UIEventListener.Get(uiTabButton[i].gameObject).onClick += OnTabPressed;
		}
		UIEventListener.Get(uiShowOnlyRevengeCheckBox.gameObject).onClick += OnShowOnlyRevengeCheckBoxPressed;
	}

	protected override void OnEnable()
	{
		// Subscribing before the request is sent lets the reply event reach this handler.
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetBattleHistory;
		if (PVPBattleHistoryManager.instance.GetCount() == 0)
		{
			// SelectTab(-1) closes both pages, and the previous index is then put back so the
			// success event reopens the same tab.
			int selectedTabIndex = _selectedTabIndex;
			SelectTab(-1);
			_selectedTabIndex = selectedTabIndex;
			NetworkManager.instance.SendGetPVPBattleHistory();
		}
		else
		{
			// Cached records are shown by calling the handler directly with a success event.
			OnEventGetBattleHistory(PVPNetworkEventType.GetBattleHistorySucceeded, ErrorCodes.SUCCESS);
		}
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetBattleHistory;
		}
	}

	protected override void OnDestroy()
	{
		for (int i = 0; i < uiTabButton.Length; i++)
		{
			if (uiTabButton[i] != null)
			{
				UIEventListener.Get(uiTabButton[i].gameObject).onClick -= OnTabPressed;
			}
		}
		if (uiShowOnlyRevengeCheckBox != null)
		{
			UIEventListener.Get(uiShowOnlyRevengeCheckBox.gameObject).onClick -= OnShowOnlyRevengeCheckBoxPressed;
		}
	}

	protected override void LocalizeDisplayText()
	{
		uiTabButton[0].SetLabel(StringTableManager.GetString(UIText.PVPOffense));
		uiTabButton[1].SetLabel(StringTableManager.GetString(UIText.PVPDefense));
		uiShowOnlyRevengeCheckBox.SetLabel(StringTableManager.GetString(UIText.PVPShowOnlyRevenge));
	}

	public override void DisposeUI()
	{
		for (int i = 0; i < uiTabPages.Length; i++)
		{
			if (uiTabPages[i] != null)
			{
				uiTabPages[i].ClearViewData();
			}
		}
		if (uiShowOnlyRevengeCheckBox != null)
		{
			// None is the unchecked state, and GetTabPageViewType treats any other state as
			// revenge-only.
			uiShowOnlyRevengeCheckBox.state = ButtonState.None;
		}
		// The next open starts on the offense tab.
		_selectedTabIndex = 0;
	}

	public override void RefreshUI()
	{
		for (int i = 0; i < uiTabPages.Length; i++)
		{
			uiTabPages[i].ResetScrollPosition();
		}
	}

	private void InitTabs()
	{
		if (uiShowOnlyRevengeCheckBox != null)
		{
			uiShowOnlyRevengeCheckBox.state = ButtonState.None;
		}
		_selectedTabIndex = 0;
	}

	/// <summary>
	/// Only the matching page is opened, with the view type derived from the current tab and
	/// checkbox. Every other page is closed, so -1 closes them all.
	/// </summary>
	private void SelectTab(int index)
	{
		_selectedTabIndex = index;
		for (int i = 0; i < uiTabButton.Length; i++)
		{
			if (i == _selectedTabIndex)
			{
				uiTabButton[i].state = ButtonState.On;
				uiTabPages[i].OpenWindow(GetTabPageViewType());
			}
			else
			{
				uiTabButton[i].state = ButtonState.Off;
				uiTabPages[i].CloseWindow();
			}
		}
	}

	private PVPBattleType GetTabPageViewType()
	{
		if (_selectedTabIndex == 0)
		{
			// Tab 0 maps to All or OnlyRevengeOffense, and tab 1 to OnlyDeffense or
			// OnlyRevengeDefence, depending on the checkbox.
			return (uiShowOnlyRevengeCheckBox.state == ButtonState.None) ? PVPBattleType.All : PVPBattleType.OnlyRevengeOffense;
		}
		if (_selectedTabIndex == 1)
		{
			return (uiShowOnlyRevengeCheckBox.state == ButtonState.None) ? PVPBattleType.OnlyDeffense : PVPBattleType.OnlyRevengeDefence;
		}
		return PVPBattleType.Max;
	}

	private void OnTabPressed(UnityEngine.GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		for (int i = 0; i < uiTabButton.Length; i++)
		{
			if (uiTabButton[i].gameObject == go)
			{
				SelectTab(i);
				break;
			}
		}
	}

	public void OnShowOnlyRevengeCheckBoxPressed(UnityEngine.GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Toggles between None and On.
		uiShowOnlyRevengeCheckBox.state = ((uiShowOnlyRevengeCheckBox.state != ButtonState.None) ? ButtonState.None : ButtonState.On);
		if (_selectedTabIndex >= 0 && _selectedTabIndex < uiTabButton.Length)
		{
			// The open page is closed and reopened so it picks up the new view type. With no tab
			// selected, no page is reopened.
			uiTabPages[_selectedTabIndex].CloseWindow();
			uiTabPages[_selectedTabIndex].OpenWindow(GetTabPageViewType());
		}
		// Both pages are flagged to reset scrolling, including the closed one, which applies the
		// reset on its next enable.
		for (int i = 0; i < uiTabPages.Length; i++)
		{
			uiTabPages[i].ResetScrollPosition();
		}
	}

	private void OnEventGetBattleHistory(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Other PVP network events are ignored.
		if (eventType != PVPNetworkEventType.GetBattleHistorySucceeded && eventType != PVPNetworkEventType.GetBattleHistoryFailed)
		{
			return;
		}
		if (eventType == PVPNetworkEventType.GetBattleHistorySucceeded)
		{
			SelectTab(_selectedTabIndex);
		}
		else if (errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
		{
			EventGenerator.instance.UpdatePVPCheckTime();
		}
		else
		{
			AlarmManager.instance.AlarmServerMessage("GET_MATCHING_HISTORY_PVP", errorCode, string.Empty, null, false);
		}
	}
}
