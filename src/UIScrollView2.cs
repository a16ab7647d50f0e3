using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list of rows made from one prefab. The owner gives the number of rows and a
/// callback that fills a row for a data index; the list makes the row objects, lays them out
/// every cellHeight and calls the callback whenever the rows must show their data again.
/// </summary>
public class UIScrollView2 : UIScrollView
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);
	public delegate void OnDragNotification();

	#region Variable_Member

	public float cellHeight = 100f;

	/// <summary>
	/// Set while a tutorial points at a row, so the row stays visible.
	/// </summary>
	public bool isNeedHelpScroll = false;

	public OnDragNotification onDragFinished;

	private List<UIListItem> _listItems = new List<UIListItem>();
	private ChangeIndexDelegate _callback = null;
	private GameObject _prefab = null;
	private int _totalCount = 0;
	private int _maxRowCount = -1;
	private int _firstIndex = 0;

	#endregion // Variable_Member

	#region Property

	public List<UIListItem> listItems
	{
		get { return _listItems; }
	}

	public int totalCount
	{
		get { return _totalCount; }
	}

	public int firstIndex
	{
		get { return _firstIndex; }
	}

	#endregion // Property

	#region Function

	/// <summary>
	/// Sets up the list. maxRowCount limits the row objects made (-1: one per data row).
	/// </summary>
	public void Init(int totalCount, ChangeIndexDelegate callback, GameObject prefab, int maxRowCount = -1)
	{
		_callback = callback;
		_prefab = prefab;
		_maxRowCount = maxRowCount;
		_firstIndex = 0;
		UpdateTotalCount(totalCount);
	}

	/// <summary>
	/// Makes or hides row objects so that every data row (up to the limit) has one, and lays
	/// them out.
	/// </summary>
	public void UpdateTotalCount(int totalCount)
	{
		_totalCount = Mathf.Max(0, totalCount);
		int rowCount = _maxRowCount > 0 ? Mathf.Min(_maxRowCount, _totalCount) : _totalCount;

		while (_listItems.Count < rowCount && _prefab != null)
		{
			GameObject go = Object.Instantiate(_prefab) as GameObject;
			go.name = _prefab.name;
			UtilFunc.SetTransform(go, transform, _prefab.transform);
			UIListItem item = new UIListItem(go, _listItems.Count);
			cUIScrollListBase row = go.GetComponent<cUIScrollListBase>();
			if (row != null)
			{
				row.ListItem = item;
			}
			_listItems.Add(item);
		}

		for (int i = 0; i < _listItems.Count; ++i)
		{
			if (_listItems[i].Target != null)
			{
				_listItems[i].Target.SetActive(i < rowCount);
			}
		}
		UpdatePosition2();
	}

	/// <summary>
	/// Places row i at its height below the first row.
	/// </summary>
	public void UpdatePosition2()
	{
		for (int i = 0; i < _listItems.Count; ++i)
		{
			UIListItem item = _listItems[i];
			item.Index = _firstIndex + i;
			if (item.Target != null)
			{
				item.Target.transform.localPosition = new Vector3(0f, -cellHeight * item.Index, 0f);
			}
		}
	}

	/// <summary>
	/// Calls the fill callback for every shown row.
	/// </summary>
	public void UpdateItemCallback()
	{
		if (_callback == null)
		{
			return;
		}

		for (int i = 0; i < _listItems.Count; ++i)
		{
			UIListItem item = _listItems[i];
			if (item.Target != null && item.Target.activeSelf && item.Index < _totalCount)
			{
				_callback(item, item.Index);
			}
		}
	}

	public void InitCallBack()
	{
		UpdateItemCallback();
	}

	/// <summary>
	/// Back to the first row. Returns true when the rows were filled again here, so the caller
	/// need not call UpdateItemCallback.
	/// </summary>
	public new bool ResetPosition()
	{
		base.ResetPosition();
		_firstIndex = 0;
		UpdatePosition2();
		UpdateItemCallback();
		return true;
	}

	/// <summary>
	/// Keeps the current scroll position and fills the rows again; same result as ResetPosition.
	/// </summary>
	public bool ResetPositionAtCurrent()
	{
		UpdateCurrentPosition();
		return true;
	}

	public void UpdateCurrentPosition()
	{
		UpdatePosition2();
		UpdateItemCallback();
		UpdateScrollbars();
	}

	/// <summary>
	/// Scrolls so that the row of the index is the first one shown.
	/// </summary>
	public void ScrollMoveFirstAtIndex(int index)
	{
		ScrollTo(index);
	}

	/// <summary>
	/// Scrolls so that the row of the index is in the middle of the view.
	/// </summary>
	public void ScrollMoveMiddleAtIndex(int index)
	{
		int visibleRows = 1;
		if (panel != null && cellHeight > 0f)
		{
			visibleRows = Mathf.Max(1, (int)(panel.baseClipRegion.w / cellHeight));
		}
		ScrollTo(index - visibleRows / 2);
	}

	private void ScrollTo(int index)
	{
		int clamped = Mathf.Clamp(index, 0, Mathf.Max(0, _totalCount - 1));
		base.ResetPosition();
		MoveRelative(new Vector3(0f, cellHeight * clamped, 0f));
		UpdateItemCallback();
		if (onDragFinished != null)
		{
			onDragFinished();
		}
	}

	/// <summary>
	/// Removes the row objects made by the list.
	/// </summary>
	public void Destory()
	{
		foreach (UIListItem item in _listItems)
		{
			if (item.Target != null)
			{
				Object.Destroy(item.Target);
			}
		}
		_listItems.Clear();
		_totalCount = 0;
		_firstIndex = 0;
	}

	#endregion // Function
}
