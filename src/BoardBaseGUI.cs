/*
 * Opening the window clears the comment input and, through InitUI, hides every tab and page and
 * clears the selection, so nothing is selected until a subclass calls SelectTab. Each tab button
 * carries its index in its listener. A press on an unselected tab goes through SelectTab, which
 * switches the button states and pages and lets the shown page read its board through
 * boardContentManager and SendReadBoardContents. Board replies come through the dungeon board
 * event while the window is enabled. An opened window passes register results to
 * OnEventRegisterBoardContent and redraws the selected page for every other reply.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the comment board windows (dungeon board, hero board): tabs that each show one board,
/// a comment input with a send button, and an exit button. Subclasses name the content manager
/// and the network calls of their board.
/// </summary>
public class BoardBaseGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	protected UILabel				uiGUITitle;
	[SerializeField]
	protected SpriteOnOff[]			uiTabButton			= new SpriteOnOff[0];
	[SerializeField]
	protected BoardTabPage[]		uiTabPages			= new BoardTabPage[0];
	[SerializeField]
	protected UIInput				uiCommentInput;
	[SerializeField]
	protected SpriteOnOff			uiCommentSendButton;
	[SerializeField]
	protected GameObject			uiExitButton;

	/// <summary>
	/// -1 means no tab is selected: GetSelectedTabPage then returns null and the send button is
	/// Off.
	/// </summary>
	protected int					_selectedTabIndex	= -1;
	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// Null in the base, so a tab page shows an empty list and finds no next page; subclasses
	/// return the manager that holds their board's posts.
	/// </summary>
	public virtual BoardContentBaseManager boardContentManager { get { return null; } }

	public int selectedTabIndex { get { return _selectedTabIndex; } }
	#endregion // Property

	#region Window

	protected override void Awake()
	{
		base.Awake();

		if (uiExitButton != null)
			UIEventListener.Get(uiExitButton).onClick += OnExitButtonPressed;

		if (uiCommentSendButton != null)
			UIEventListener.Get(uiCommentSendButton.gameObject).onClick += OnCommentSendButtonPressed;

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (uiTabButton[i] == null)
				continue;

			UIEventListener listener = UIEventListener.Get(uiTabButton[i].gameObject);
			// The index is kept on the listener so that OnTabButtonPressed can tell which tab was
			// pressed; a press on button 2 selects page 2.
			listener.parameter = i;
			listener.onClick += OnTabButtonPressed;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		EventGenerator.instance.OnDungeonBoardNetworkEvent += OnBoardNetworkEvent;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (EventGenerator.instance != null)
			EventGenerator.instance.OnDungeonBoardNetworkEvent -= OnBoardNetworkEvent;
	}

	/// <summary>
	/// Opens with every tab hidden; InitUI of the subclass shows the tabs its board has.
	/// </summary>
	public override bool OpenWindow()
	{
		bool isOpened = base.OpenWindow();

		LocalizeDisplayText();
		InitUI();

		return isOpened;
	}
	#endregion // Window

	#region UI

	protected virtual void LocalizeDisplayText()
	{
		if (uiCommentInput != null)
			uiCommentInput.value = string.Empty;
	}

	protected virtual void InitUI()
	{
		// Cleared first so that UpdateCommentSendButton at the end of this method turns the send
		// button Off.
		_selectedTabIndex = -1;

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (uiTabButton[i] != null)
			{
				uiTabButton[i].state = ButtonState.Off;
				uiTabButton[i].gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < uiTabPages.Length; ++i)
		{
			if (uiTabPages[i] != null)
				uiTabPages[i].gameObject.SetActive(false);
		}

		UpdateCommentSendButton();
	}

	/// <summary>
	/// Shows the page of the tab and hides the others; the shown page reads its board when it has
	/// nothing yet.
	/// </summary>
	protected void SelectTab(int index)
	{
		// An index out of range leaves the current selection, buttons and pages unchanged.
		if (index < 0 || index >= uiTabPages.Length)
			return;

		_selectedTabIndex = index;

		for (int i = 0; i < uiTabPages.Length; ++i)
		{
			bool isSelected = (i == index);

			// Only buttons that have a matching page are switched; a button beyond the page count
			// keeps its state.
			if (i < uiTabButton.Length && uiTabButton[i] != null)
				uiTabButton[i].state = isSelected ? ButtonState.On : ButtonState.Off;

			if (uiTabPages[i] != null)
			{
				uiTabPages[i].gameObject.SetActive(isSelected);
				if (isSelected)
					uiTabPages[i].OnSelectTabPage();
			}
		}

		UpdateCommentSendButton();
	}

	protected void UpdateCommentSendButton()
	{
		if (uiCommentSendButton == null)
			return;

		bool isEnable = _selectedTabIndex >= 0 && _selectedTabIndex < uiTabPages.Length;
		uiCommentSendButton.state = isEnable ? ButtonState.On : ButtonState.Off;
	}

	public BoardTabPage GetSelectedTabPage()
	{
		if (_selectedTabIndex < 0 || _selectedTabIndex >= uiTabPages.Length)
			return null;

		return uiTabPages[_selectedTabIndex];
	}
	#endregion // UI

	#region Event

	private void OnTabButtonPressed(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null || (listener.parameter is int) == false)
			return;

		int index = (int)listener.parameter;
		// Pressing the tab already shown does nothing, so its page is neither read again nor
		// redrawn.
		if (index == _selectedTabIndex)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		SelectTab(index);
	}

	protected virtual void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	protected virtual void OnCommentSendButtonPressed(GameObject go)
	{
	}

	/// <summary>
	/// A posted comment clears the input and reads the board again so that it shows.
	/// </summary>
	protected virtual void OnEventRegisterBoardContent(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		// A failed post returns here and leaves the typed text in the input.
		if (eventType != BoardNetworkEventType.RegisterBoardContentSucceeded)
			return;

		if (uiCommentInput != null)
			uiCommentInput.value = string.Empty;

		BoardTabPage tabPage = GetSelectedTabPage();
		// Reads from the first page, since a new post would be the newest one.
		if (tabPage != null)
			tabPage.ReadBoardContents(true);
	}

	private void OnBoardNetworkEvent(BoardNetworkEventType eventType, ErrorCodes errorCode)
	{
		// Replies that arrive while the window is closed are dropped.
		if (isOpened == false)
			return;

		switch (eventType)
		{
		case BoardNetworkEventType.RegisterBoardContentSucceeded:
		case BoardNetworkEventType.RegisterBoardContentFailed:
			OnEventRegisterBoardContent(eventType, errorCode);
			break;

		default:
			{
				// Any other reply only redraws the selected page from what the manager holds now.
				BoardTabPage tabPage = GetSelectedTabPage();
				if (tabPage != null)
					tabPage.UpdateDisplay();
			}
			break;
		}
	}
	#endregion // Event

	#region Network

	/// <summary>
	/// BoardTabPage calls this with 0 for the first page or with the stored next id; the base sends
	/// nothing.
	/// </summary>
	public virtual void SendReadBoardContents(string boardCode, long nextBoardContentId)
	{
	}

	public virtual void SendLikeBoardContent(string boardCode, long boardContentId)
	{
	}

	public virtual void SendReportBoardContent(string boardCode, long boardContentId, BoardLike reportType)
	{
	}

	public virtual void SendDeleteBoardContent(string boardCode, long boardContentId)
	{
	}
	#endregion // Network
}
