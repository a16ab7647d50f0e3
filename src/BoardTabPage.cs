using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One tab of a board window: the posts of one board code, with a button that reads the next
/// page.
/// </summary>
public class BoardTabPage : MonoBehaviour
{
	[SerializeField]
	private UILabel			uiEmptyLabel;
	[SerializeField]
	private GameObject		uiReadMoreButton;
	[SerializeField]
	private UILabel			uiReadMoreLabel;
	[SerializeField]
	private UIScrollView2	uiBoardScroll;

	private BoardBaseGUI	_owner;
	private string			_boardCode		= string.Empty;
	private bool			_isInitScroll	= false;

	public string boardCode { get { return _boardCode; } }

	public BoardBaseGUI owner { get { return _owner; } }

	/// <summary>
	/// Shown posts of this board, best posts first.
	/// </summary>
	public List<BoardBaseContent> contents
	{
		get
		{
			if (_owner == null || _owner.boardContentManager == null)
				return new List<BoardBaseContent>();

			return _owner.boardContentManager.GetBoardContents(_boardCode);
		}
	}

	void Awake()
	{
		if (uiReadMoreButton != null)
			UIEventListener.Get(uiReadMoreButton).onClick += OnReadMoreButtonPressed;

		if (uiReadMoreLabel != null)
			uiReadMoreLabel.text = StringTableManager.GetString(UIText.BoardReadMore);
	}

	public void SetTabPageData(BoardBaseGUI owner, string boardCode)
	{
		_owner = owner;
		_boardCode = boardCode ?? string.Empty;
	}

	/// <summary>
	/// Reads the first page when nothing of this board is held yet, otherwise shows what is held.
	/// </summary>
	public void OnSelectTabPage()
	{
		if (_owner != null && _owner.boardContentManager != null && _owner.boardContentManager.HasBoardContents(_boardCode) == false)
		{
			ReadBoardContents(true);
		}
		UpdateDisplay();
	}

	/// <summary>
	/// fromFirst reads the newest page; otherwise the page after the last one read, if any.
	/// </summary>
	public void ReadBoardContents(bool fromFirst)
	{
		if (_owner == null || string.IsNullOrEmpty(_boardCode))
			return;

		long nextId = 0;
		if (fromFirst == false && _owner.boardContentManager != null)
		{
			nextId = _owner.boardContentManager.GetNextBoardContentId(_boardCode);
			if (Global.IsInvalidValue(nextId))
				return;
		}

		_owner.SendReadBoardContents(_boardCode, nextId);
	}

	/// <summary>
	/// Shows the held posts in the list (BoardListItem rows), the empty label when there are none,
	/// and the read-more button while a next page is there.
	/// </summary>
	public void UpdateDisplay()
	{
		int count = contents.Count;

		InitScroll();
		if (_isInitScroll)
		{
			uiBoardScroll.UpdateTotalCount(count);
			uiBoardScroll.ResetPosition();
		}

		if (uiEmptyLabel != null)
			uiEmptyLabel.gameObject.SetActive(count == 0);

		if (uiReadMoreButton != null)
		{
			bool hasMore = _owner != null && _owner.boardContentManager != null
				&& _owner.boardContentManager.HasBoardContents(_boardCode)
				&& Global.IsValidValue(_owner.boardContentManager.GetNextBoardContentId(_boardCode));
			uiReadMoreButton.SetActive(hasMore);
		}
	}

	private void InitScroll()
	{
		if (_isInitScroll || uiBoardScroll == null)
			return;

		WidgetGUIPrefabs prefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		if (prefabs == null)
			return;

		uiBoardScroll.Init(0, UpdateItemsAsDraggable, prefabs.boardListItem.gameObject);
		_isInitScroll = true;
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		List<BoardBaseContent> shown = contents;
		if (index < 0 || index >= shown.Count)
		{
			item.Target.SetActive(false);
			return;
		}

		item.Target.SetActive(true);
		item.Target.GetComponent<BoardListItem>().SetItemData(this, shown[index]);
	}

	private void OnReadMoreButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		ReadBoardContents(false);
	}
}
