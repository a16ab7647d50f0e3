/*
 * The page shows one rank type at a time and keeps the lists in PVPUserRankManager, which InitUI
 * empties. OnEnable subscribes to the PVP network event and reselects the stored tab.
 * SelectRankType asks the server for the first page only when that list is empty, then redraws at
 * once. A successful ranking answer redraws again. The scroll view is built once, on first redraw,
 * from the widget prefab, and a row index equal to the list count is the read-more row.
 */
using UnityEngine;

/// <summary>
/// Ranking tab: the whole, friend and past rankings, each read from the server the first time its
/// tab is shown in a PVP window's opening, listed in PVPRankingListItem rows. The whole and past
/// lists end in a read-more row while the last page read was full (ranks come ten at a time).
/// </summary>
public class PVPRankingTabPage : PVPSubTabPage
{
	/// <summary>
	/// Used both as the size of the first request and as the step of each read-more request.
	/// </summary>
	private const int					RankPageSize = 10;

	/// <summary>
	/// Indexed by PVPRankType value; that index is stored as the listener parameter in Awake and
	/// read back in OnRankTabPressed.
	/// </summary>
	[SerializeField]
	private SpriteOnOff[]				uiRankTabButton = new SpriteOnOff[(int)PVPRankType.Max];
	[SerializeField]
	private UIScrollView2				uiRankingScroll;

	/// <summary>
	/// Kept across disable and enable, so reopening the page shows the tab chosen last.
	/// </summary>
	private PVPRankType					_rankType = PVPRankType.WholeRanking;
	/// <summary>
	/// Set once the scroll view has its row prefab and callback; until then UpdateRankingList does
	/// nothing further.
	/// </summary>
	private bool						_isInitScroll = false;

	public override PVPTabPageType tabPageType
	{
		get
		{
			return PVPTabPageType.Ranking;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		for (int i = 0; i < uiRankTabButton.Length; i++)
		{
			if (uiRankTabButton[i] == null)
				continue;

			UIEventListener listener = UIEventListener.Get(uiRankTabButton[i].gameObject);
			listener.parameter = i;
			listener.onClick += OnRankTabPressed;
		}
	}

	protected override void OnEnable()
	{
		// Subscribed before SelectRankType so that the answer to a request it sends reaches
		// OnEventGetRanking.
		EventGenerator.instance.OnPVPNetworkEvent += OnEventGetRanking;
		SelectRankType(_rankType);
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
		{
			EventGenerator.instance.OnPVPNetworkEvent -= OnEventGetRanking;
		}
	}

	protected override void LocalizeDisplayText()
	{
		UIText[] texts = { UIText.PVPWholeRanking, UIText.PVPFriendRanking, UIText.PVPPastRanking };
		// Both bounds are checked, so a mismatch between buttons and texts leaves extra buttons
		// unlabelled.
		for (int i = 0; i < uiRankTabButton.Length && i < texts.Length; i++)
		{
			if (uiRankTabButton[i] != null)
			{
				uiRankTabButton[i].SetLabel(StringTableManager.GetString(texts[i]));
			}
		}
	}

	/// <summary>
	/// A PVP window's opening reads the rankings anew.
	/// </summary>
	public override void InitUI()
	{
		PVPUserRankManager.instance.Clear();
	}

	public override void DisposeUI()
	{
		if (uiRankingScroll == null)
		{
			return;
		}

		foreach (UIListItem item in uiRankingScroll.listItems)
		{
			PVPRankingListItem rankingListItem = item.Target.GetComponent<PVPRankingListItem>();
			if (rankingListItem != null)
			{
				rankingListItem.UnsetItemData();
			}
		}
	}

	private void SelectRankType(PVPRankType rankType)
	{
		_rankType = rankType;

		for (int i = 0; i < uiRankTabButton.Length; i++)
		{
			if (uiRankTabButton[i] != null)
			{
				uiRankTabButton[i].state = (i == (int)rankType) ? ButtonState.On : ButtonState.Off;
			}
		}

		// An empty list means this tab has not been read since the last InitUI; the redraw below
		// runs either way and shows what is held until the answer arrives.
		if (PVPUserRankManager.instance.GetCount(rankType) == 0)
		{
			RequestRanking(RankPageSize);
		}

		UpdateRankingList();
	}

	// rankPage: the last rank asked for, in steps of ten
	private void RequestRanking(int rankPage)
	{
		// The friend ranking is asked for whole, with no rank argument.
		switch (_rankType)
		{
		case PVPRankType.WholeRanking:
			NetworkManager.instance.SendGetPVPWholeRanking(rankPage);
			break;
		case PVPRankType.FriendRanking:
			NetworkManager.instance.SendGetPVPFriendRanking();
			break;
		case PVPRankType.PastRanking:
			NetworkManager.instance.SendGetPVPPastRanking(rankPage);
			break;
		}
	}

	private bool HasReadMore(int count)
	{
		// Example: a count of 20 fills two pages, so a read-more row is added (21 rows); 17 means
		// the last page was short and adds none. Zero adds none.
		return _rankType != PVPRankType.FriendRanking && count > 0 && count % RankPageSize == 0;
	}

	private void UpdateRankingList()
	{
		if (_isInitScroll == false && uiRankingScroll != null)
		{
			WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			uiRankingScroll.Init(0, OnScrollViewChanged, widgets.pvpRankingListItem.gameObject);
			_isInitScroll = true;
		}

		if (_isInitScroll == false)
		{
			return;
		}

		int count = PVPUserRankManager.instance.GetCount(_rankType);
		// One extra row for read-more when HasReadMore holds.
		uiRankingScroll.UpdateTotalCount(count + (HasReadMore(count) ? 1 : 0));
		uiRankingScroll.ResetPosition();
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		PVPRankingListItem rankingListItem = item.Target.GetComponent<PVPRankingListItem>();
		item.Target.SetActive(true);

		// Only the extra row past the real entries reaches this branch.
		if (index >= PVPUserRankManager.instance.GetCount(_rankType))
		{
			rankingListItem.SetItemDataAsReadMore(OnReadMore);
		}
		else
		{
			rankingListItem.SetItemData(_rankType, index);
		}
	}

	private void OnReadMore()
	{
		// Asks up to the next page: with 20 ranks held, the last rank asked for is 30.
		RequestRanking(PVPUserRankManager.instance.GetCount(_rankType) + RankPageSize);
	}

	private void OnRankTabPressed(GameObject go)
	{
		int index = (int)go.GetComponent<UIEventListener>().parameter;
		// Pressing the tab already shown plays no sound and sends nothing.
		if (index == (int)_rankType)
		{
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SelectRankType((PVPRankType)index);
	}

	private void OnEventGetRanking(PVPNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Any successful ranking answer redraws the list of the tab now selected.
		if (eventType == PVPNetworkEventType.GetRankingSucceeded)
		{
			UpdateRankingList();
		}
		else if (eventType == PVPNetworkEventType.GetRankingFailed && errorCode == ErrorCodes.ERROR_PVP_CHECK_TIME)
		{
			EventGenerator.instance.UpdatePVPCheckTime();
		}
	}
}
