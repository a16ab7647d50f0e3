/*
 * Runs the friend-search tab. The player types a name or asks for a refresh, and a search request
 * goes to the server. The list redraws when EventGenerator reports UpdateSearchList. Results live
 * in FriendManager under FriendType.Search, and the recycling scroll view calls
 * UpdateItemsAsDraggable to fill each row from that store by index. Each list update swaps the
 * real Search and Refresh buttons for disabled copies, and two seconds later
 * DisableUpdateJustMoment swaps them back. Button listeners follow enable and disable, while the
 * friend event subscription lasts from Awake to OnDestroy.
 */
using UnityEngine;

public class FriendFindGUI : WindowGUI
{
	#region define
	[SerializeField]
	private UILabel				uiSearchName;

	[SerializeField]
	private UIInput				uiSearchNameInput;

	[SerializeField]
	private UIButton			uiSearchButton;

	[SerializeField]
	private UIButton			disableSearchButton;

	[SerializeField]
	private UIButton			uiUpdateButton;

	[SerializeField]
	private UIButton			disableUpdateButton;

	[SerializeField]
	private UIScrollView2		uiFriendScroll;

	/// <summary>
	/// Rows the scroll view has filled since the last UpdateList; each item is added once, and the
	/// list is cleared on every redraw.
	/// </summary>
	private System.Collections.Generic.List<UIListItem> scrollItems = new System.Collections.Generic.List<UIListItem>();
	#endregion

	#region  mono
	protected override void Awake()
	{
		WidgetGUIPrefabs widget = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		// The scroll is first sized from whatever search results are stored now; OnEnable clears
		// them right after and UpdateList resizes it.
		uiFriendScroll.Init(FriendManager.instance.GetCount(FriendType.Search), this.UpdateItemsAsDraggable, widget.friendListItem.gameObject, -1);

		this.SetDefaultSearchName();
		uiSearchNameInput.defaultText    = StringTableManager.GetString(UIText.FriendFindDefaultText);
		uiSearchButton.titleText         = StringTableManager.GetString(UIText.CommonFind);
		disableSearchButton.titleText    = uiSearchButton.titleText;
		uiUpdateButton.titleText         = StringTableManager.GetString(UIText.CommonRefresh);
		disableUpdateButton.titleText    = uiUpdateButton.titleText;

		// Only the real buttons are visible at first; UpdateList is what switches to the disabled
		// copies.
		disableSearchButton.gameObject.SetActive(false);
		disableUpdateButton.gameObject.SetActive(false);

		EventGenerator.instance.OnFriend += this.UpdateFriend;
	}

	protected override void OnEnable()
	{
		UIEventListener.Get(uiSearchButton.gameObject).onClick += this.OnClickSearch;
		UIEventListener.Get(uiUpdateButton.gameObject).onClick += this.OnClickUpdate;
		UIEventListener.Get(uiSearchNameInput.gameObject).onPress += OnPressInput;

		// Old results are dropped before the redraw, so the list starts empty until the reply to
		// the empty-name request below raises the friend event.
		FriendManager.instance.Clear(FriendType.Search);

		this.UpdateList();

		NetworkManager.instance.SendSearchFriend(string.Empty);
	}

	protected override void OnDisable()
	{
		if(uiSearchButton != null)
		{
			UIEventListener.Get(uiSearchButton.gameObject).onClick -= this.OnClickSearch;
		}

		if(uiUpdateButton != null)
		{
			UIEventListener.Get(uiUpdateButton.gameObject).onClick -= this.OnClickUpdate;
		}

		if(uiSearchNameInput != null)
		{
			UIEventListener.Get(uiSearchNameInput.gameObject).onPress -= OnPressInput;
		}
	}

	protected override void OnDestroy()
	{
		if(EventGenerator.instance != null)
		{
			EventGenerator.instance.OnFriend -= this.UpdateFriend;
		}
	}
	#endregion

	#region private method
	private void SetDefaultSearchName()
	{
		uiSearchName.text       = uiSearchNameInput.defaultText;
		uiSearchNameInput.value = string.Empty;
	}

	private void UpdateList()
	{
		// Does nothing while the window is not open, so search events that arrive then leave the
		// scroll and buttons untouched.
		if(this.isOpened == false)
		{
			return;
		}

		this.scrollItems.Clear();
		uiFriendScroll.UpdateTotalCount(FriendManager.instance.GetCount(FriendType.Search));
		
		// If ResetPosition reports false, UpdateItemCallback is called so the visible rows are
		// still refilled against the new count.
		if(uiFriendScroll.ResetPosition() == false)
		{
			uiFriendScroll.UpdateItemCallback();
		}

		// Every redraw clears the typed value and puts the placeholder back into the label.
		SetDefaultSearchName();

		this.disableSearchButton.gameObject.SetActive(true);
		this.disableUpdateButton.gameObject.SetActive(true);

		this.uiSearchButton.gameObject.SetActive(false);
		this.uiUpdateButton.gameObject.SetActive(false);
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		FriendListItem target = item.Target.GetComponent<FriendListItem>();
		// The scroll can hand out more rows than there are results, and those extra rows are
		// hidden; with 3 results, indexes 3 and above are switched off.
		if(index >= FriendManager.instance.GetCount(FriendType.Search))
		{
			target.gameObject.SetActive(false);
			return;
		}

		target.SetListItemType(FriendListItem.ListItemType.SearchFriend, index);
		target.gameObject.SetActive(true);
		if(this.scrollItems.Contains(item) == false)
		{
			this.scrollItems.Add(item);
		}
	}
	#endregion

	#region event listner
	public void OnClickSearch(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Searching for the player's own nickname is refused with a client message instead of a
		// request; CompareTo returns 0 for equal text.
		if(uiSearchName.text.CompareTo(LordUserManager.instance.lordUser.nickName) == 0)
		{
            AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotSearchMySelf);
			return;
		}

		// When the label still shows the placeholder nothing was typed, so no request is sent.
		if(uiSearchName.text.CompareTo(uiSearchNameInput.defaultText) == 0)
		{
			return;
		}

		NetworkManager.instance.SendSearchFriend(uiSearchName.text);
	}

	private void OnClickUpdate(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Sends the same empty-name request that OnEnable sends.
		NetworkManager.instance.SendSearchFriend(string.Empty);
	}

	private void OnPressInput(GameObject go, bool state)
	{
		// The state argument is ignored, so each press event plays the sound and clears the input
		// value.
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiSearchNameInput.value = string.Empty;
	}

	private void DisableUpdateJustMoment()
	{
		this.disableSearchButton.gameObject.SetActive(false);
		this.disableUpdateButton.gameObject.SetActive(false);

		this.uiSearchButton.gameObject.SetActive(true);
		this.uiUpdateButton.gameObject.SetActive(true);
	}

	private void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
	{
		if(friendEventType != FriendEventType.UpdateSearchList)
		{
			return;
		}

		this.UpdateList();
		// Invoke looks the method up by name, so renaming DisableUpdateJustMoment would leave the
		// disabled buttons showing.
		base.Invoke("DisableUpdateJustMoment", 2f);
	}
	#endregion
}
