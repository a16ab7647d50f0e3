using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mail box window: one tab per mail kind (friend points, mail, event, reward), each with a new
/// mark. The selected tab's mail is asked of the server a page at a time and listed from the box
/// MailManager holds; a row receives its mail, the receive-all button every mail of the box.
/// </summary>
public class MailGUI : WindowGUI
{
	[SerializeField]
	private GameObject[] uiNewMarks = new GameObject[(int)MailKind.Count];

	[SerializeField]
	private UIButton[] uiTabButtons = new UIButton[(int)MailKind.Count];

	[SerializeField]
	private UIScrollView2 uiMailScroll;

	/// <summary>
	/// The row the list copies for each mail.
	/// </summary>
	[SerializeField]
	private GameObject uiMailItem;

	[SerializeField]
	private UIButton uiGetAllButton;

	/// <summary>
	/// Mails asked for at a time; the next page is asked for when the list is dragged to a full
	/// page's end.
	/// </summary>
	private const int MailPageCount = 20;

	private MailKind _selectedKind = MailKind.Friendpoint;

	protected override void Awake()
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null)
				UIEventListener.Get(uiTabButtons[i].gameObject).onClick += OnTabButtonClick;
		}
		UIEventListener.Get(uiGetAllButton.gameObject).onClick += OnGetAllButtonClick;

		uiMailScroll.Init(0, OnMailItemChanged, uiMailItem);
		uiMailScroll.onDragFinished += OnMailScrollDragFinished;
	}

	protected override void OnEnable()
	{
		for (int i = 0; i < (int)MailKind.Count; ++i)
		{
			ShowNewMark((MailKind)i, MailManager.instance.GetMailBox((MailKind)i).isShowNewMailMark);
		}

		EventGenerator.instance.OnMailEvent += OnMailEvent;
		SelectTab(_selectedKind);
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnMailEvent -= OnMailEvent;
	}

	public void ShowNewMark(MailKind kind, bool isNew)
	{
		int index = (int)kind;
		if (index < 0 || index >= uiNewMarks.Length || uiNewMarks[index] == null)
			return;

		uiNewMarks[index].SetActive(isNew);
	}

	/// <summary>
	/// Shows the tab's box as it is and asks the server for its first page.
	/// </summary>
	public void SelectTab(MailKind kind)
	{
		_selectedKind = kind;
		UpdateMailList();
		NetworkManager.instance.SendGetMailList(kind, -1, MailPageCount);
	}

	private void UpdateMailList()
	{
		uiMailScroll.UpdateTotalCount(MailManager.instance.GetMailBox(_selectedKind).count);
		uiMailScroll.UpdateItemCallback();
	}

	private void OnMailItemChanged(UIListItem item, int index)
	{
		UIEventListener.Get(item.Target).onClick = OnMailItemClick;
	}

	private void OnTabButtonClick(GameObject go)
	{
		for (int i = 0; i < uiTabButtons.Length; ++i)
		{
			if (uiTabButtons[i] != null && uiTabButtons[i].gameObject == go)
				SelectTab((MailKind)i);
		}
	}

	private void OnMailItemClick(GameObject go)
	{
		List<Mail> mails = MailManager.instance.GetMailBox(_selectedKind).mails;
		foreach (UIListItem item in uiMailScroll.listItems)
		{
			if (item.Target == go && item.Index < mails.Count)
				NetworkManager.instance.SendReadMail(mails[item.Index].mail_idx);
		}
	}

	private void OnGetAllButtonClick(GameObject go)
	{
		List<Mail> mails = MailManager.instance.GetMailBox(_selectedKind).mails;
		if (mails.Count == 0)
			return;

		NetworkManager.instance.SendReadMailAll(mails.ConvertAll(mail => mail.mail_idx));
	}

	/// <summary>
	/// A box holding whole pages may have more: the page after its last mail is asked for.
	/// </summary>
	private void OnMailScrollDragFinished()
	{
		List<Mail> mails = MailManager.instance.GetMailBox(_selectedKind).mails;
		if (mails.Count > 0 && mails.Count % MailPageCount == 0)
			NetworkManager.instance.SendGetMailList(_selectedKind, mails[mails.Count - 1].mail_idx, MailPageCount);
	}

	private void OnMailEvent(MailEventType eventType)
	{
		UpdateMailList();
	}
}
