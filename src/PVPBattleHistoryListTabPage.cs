/*
 * Scrolling list page that shows battle-history rows for one PVPBattleType, which OpenWindow(type)
 * sets before opening. Each enable re-reads the record count, shows an empty-list message when
 * there are no records and refreshes the recycled scroll items. Rows are filled in two stages:
 * OnScrollViewChanged sets their text at once, and a coroutine then fills one row's creature icons
 * per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPBattleHistoryListTabPage : WindowGUI
{
	[SerializeField]
	private UIScrollView2 uiBattleHistoryScroll;
	[SerializeField]
	private UILabel uiBattleHistoryEmpty;
	private int _battleHistoryItemCount;
	/// <summary>
	/// Stays Max until OpenWindow(type) sets a real view type.
	/// </summary>
	private PVPBattleType _viewType = PVPBattleType.Max;
	/// <summary>
	/// Rows waiting for their icons, in the order they were last filled. OnEnable empties this
	/// queue.
	/// </summary>
	private List<PVPBattleHistoryListItem> _battleHistoryListItems = new List<PVPBattleHistoryListItem>();
	/// <summary>
	/// Set by ClearViewData or by ResetScrollPosition while inactive, so the next enable resets the
	/// scroll position.
	/// </summary>
	private bool _isNeedToResetScrollPosition = true;

	public PVPBattleType viewType
	{
		get
		{
			return _viewType;
		}
	}

	protected override void Awake()
	{
		WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		uiBattleHistoryScroll.Init(0, OnScrollViewChanged, widgetGUIPrefabs.pvpBattleHistoryListItem.gameObject, -1);
	}

	protected override void OnEnable()
	{
		_battleHistoryItemCount = PVPBattleHistoryManager.instance.GetCount(_viewType);
		_battleHistoryListItems.Clear();
		if (_battleHistoryItemCount == 0)
		{
			uiBattleHistoryEmpty.gameObject.SetActive(true);
			// All and OnlyRevengeOffense use the offense empty text; every other type uses the
			// defense text.
			if (_viewType == PVPBattleType.All || _viewType == PVPBattleType.OnlyRevengeOffense)
			{
				uiBattleHistoryEmpty.text = StringTableManager.GetString(UIText.PVPOffenseHistoryEmpty);
			}
			else
			{
				uiBattleHistoryEmpty.text = StringTableManager.GetString(UIText.PVPDefenseHistoryEmpty);
			}
		}
		else
		{
			uiBattleHistoryEmpty.gameObject.SetActive(false);
		}
		uiBattleHistoryScroll.UpdateTotalCount(_battleHistoryItemCount);
		bool flag = true;
		if (_isNeedToResetScrollPosition)
		{
			// A true result from ResetPosition skips the explicit item refresh below; otherwise
			// the visible items are refreshed directly.
			flag = !uiBattleHistoryScroll.ResetPosition();
			_isNeedToResetScrollPosition = false;
		}
		if (flag)
		{
			uiBattleHistoryScroll.UpdateItemCallback();
		}
		uiBattleHistoryScroll.UpdateScrollbars();
	}

	protected override void OnDisable()
	{
	}

	protected override void OnDestroy()
	{
	}

	public void OpenWindow(PVPBattleType type)
	{
		_viewType = type;
		OpenWindow();
	}

	public void ResetScrollPosition()
	{
		_isNeedToResetScrollPosition = true;
		if (uiBattleHistoryScroll.gameObject.activeInHierarchy)
		{
			if (!uiBattleHistoryScroll.ResetPosition())
			{
				uiBattleHistoryScroll.UpdateItemCallback();
			}
			_isNeedToResetScrollPosition = false;
		}
	}

	public void ClearViewData()
	{
		foreach (UIListItem listItem in uiBattleHistoryScroll.listItems)
		{
			PVPBattleHistoryListItem component = listItem.Target.GetComponent<PVPBattleHistoryListItem>();
			if (component != null)
			{
				component.UnsetItemData();
			}
		}
		_isNeedToResetScrollPosition = true;
	}

	private void OnScrollViewChanged(UIListItem item, int index)
	{
		PVPBattleHistoryListItem component = item.Target.GetComponent<PVPBattleHistoryListItem>();
		// An invalid index, or one past the current count, hides the recycled row.
		if (Global.IsInvalidValue(index) || index >= _battleHistoryItemCount)
		{
			component.gameObject.SetActive(false);
			return;
		}
		component.gameObject.SetActive(true);
		component.SetItemData(_viewType, index, false);
		// Remove followed by Add moves an already queued row to the end instead of queueing it
		// twice.
		_battleHistoryListItems.Remove(component);
		_battleHistoryListItems.Add(component);
		// Stopping and restarting by name means the icon pass begins only after a frame with no
		// further scroll callbacks. The string form of StartCoroutine is what lets StopCoroutine
		// find it.
		StopCoroutine("CoScrollViewChanged");
		StartCoroutine("CoScrollViewChanged");
	}

	private IEnumerator CoScrollViewChanged()
	{
		// Waits one frame, then fills one queued row per frame, spreading the portrait updates
		// across frames.
		yield return null;
		while (_battleHistoryListItems.Count > 0)
		{
			_battleHistoryListItems[0].UpdateCreatureIcons();
			_battleHistoryListItems.RemoveAt(0);
			yield return null;
		}
	}
}
