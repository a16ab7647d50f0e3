/*
 * Shows the player's game friends as expedition mercenary candidates, lets the player fill up to
 * two mercenary slots, and reports the choice when OK is pressed. OnEnable copies the friend list,
 * reads the two slots from the expedition organizer window, calls Sort and hooks the OK and
 * find-friend buttons, which OnDisable unhooks. Sort reorders friendsForGUI and makes the scroll
 * view rebuild its rows through UpdateItemAtIndex. OnSelectItem edits the mercenaryInstanceID
 * slots, and the OK handler turns them into the friends' first creature instance IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_FriendExpeditionMercenary : InventoryCreatureSmallComponent
{
	private InventoryCreatureSmallGUI		smallGUI;

	private string titleString;

	[SerializeField]
	public UILabel			friendWarningLabel;

	private int				friendFilterDays;

	private List<FriendInfo>	friendsForGUI		= new List<FriendInfo>();

	/// <summary>
	/// Holds friend user IDs, with -1 marking an empty slot; its length fixes the number of picks
	/// at two, and slots 0 and 1 map to the two creature IDs sent by the OK handler.
	/// </summary>
	private long[]				mercenaryInstanceID		= new long[2];

	void Awake()
	{
		smallGUI = GetComponent<InventoryCreatureSmallGUI>();

		titleString = StringTableManager.GetString(UIText.SmallSelectFriendMercenary);
	}

	void OnEnable()
	{
		smallGUI.title.text = titleString;

		smallGUI.scrollExpedition.gameObject.SetActive(true);
		smallGUI.friendCountLabel.gameObject.SetActive(true);
		smallGUI.sortPopupInDungeon.gameObject.SetActive(true);
		smallGUI.expeditionHeroOKButton.gameObject.SetActive(true);

		// Rebuilt from FriendManager on every enable, so Sort reorders this copy and never the
		// manager's list.
		friendsForGUI.Clear();
		foreach (FriendInfo fInfo in FriendManager.instance.GetFriendList(FriendType.Game))
		{
			friendsForGUI.Add(fInfo);
		}

		smallGUI.sortPopupInDungeon.SetSelectIndex(GameConfig.instance.mercenaryInventorySortIndex);

		ExpeditionOrganizerGUI expGUI		= GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer) as ExpeditionOrganizerGUI;
		// Seeds the slots from the organizer window's current picks, so reopening starts from what
		// is already organized; an empty organizer slot becomes -1.
		for (int i = 0; i < mercenaryInstanceID.Length; ++i)
		{
			FriendInfo fInfo	= expGUI.GetOriganizingFriend(i);
			if (fInfo == null)
			{
				mercenaryInstanceID[i] = -1;
			}
			else
			{
				mercenaryInstanceID[i] = expGUI.GetOriganizingFriend(i).userId;
			}
		}

		Sort();

		// With no game friends the find-friend panel is shown; its texts are filled only while the
		// label is still empty, so the lookup runs once.
		if (friendsForGUI.Count <= 0)
		{
			if (smallGUI.findFriendLabel.text.CompareTo(string.Empty) == 0)
			{
				smallGUI.findFriendLabel.text	= StringTableManager.GetString(UIText.PVPFindFriend);
				smallGUI.findFriendButton.titleText	= StringTableManager.GetString(UIText.FriendFindFriend);
			}
			smallGUI.findFriendParent.SetActive(true);
		}

		UpdateFriendMercenaryCount();

		// Added on each enable and removed in OnDisable; without the removal one click would run
		// the handler once per past enable.
		UIEventListener.Get(smallGUI.expeditionHeroOKButton.gameObject).onClick	+= OnClickExpeiditionHeroOKButton;
		UIEventListener.Get(smallGUI.findFriendButton.gameObject).onClick	+= OnClickFindFriend;
	}

	void OnDisable()
	{
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			scrollItems[i].OnSelectItem		-= OnSelectItem;
		}

		if (smallGUI.expeditionHeroOKButton != null)
			UIEventListener.Get(smallGUI.expeditionHeroOKButton.gameObject).onClick	-= OnClickExpeiditionHeroOKButton;
		if (smallGUI.findFriendButton != null)
			UIEventListener.Get(smallGUI.findFriendButton.gameObject).onClick	-= OnClickFindFriend;
	}

	private void UpdateFriendMercenaryCount()
	{
		int		count	= 0;
		for (int i = 0; i < mercenaryInstanceID.Length; ++i)
		{
			if (Global.IsValidValue(mercenaryInstanceID[i]))
			{
				++count;
			}
		}

		smallGUI.friendCountLabel.text = string.Format(StringTableManager.GetString(UIText.ExpeditionOrganizeMercenaryCount), count);
	}

	/// <summary>
	/// Sorts by the chosen comparer, then regroups into three bands: organizer picks first, other
	/// available friends next, friends on an expedition or with a nonzero ExpeditionMercenary limit
	/// count last. Each band keeps the comparer's order because friendsForGUI is walked in sorted
	/// order. Example: after a level sort A, B, C, D, with C picked in the organizer and A on
	/// expedition, the result is C, B, D, A.
	/// </summary>
	public override void Sort()
	{
		switch (smallGUI.sortMecenaryType)
		{
		case FriendSortType.DecreaseGrade:
			friendsForGUI.Sort(new FriendSort.DecreaseGradeTypes());
			break;
		case FriendSortType.IncreaseGrade:
			friendsForGUI.Sort(new FriendSort.IncreaseGradeTypes());
			break;
		case FriendSortType.Rock:
			friendsForGUI.Sort(new FriendSort.RockJobTypes());
			break;
		case FriendSortType.Paper:
			friendsForGUI.Sort(new FriendSort.PaperJobTypes());
			break;
		case FriendSortType.Scissor:
			friendsForGUI.Sort(new FriendSort.ScissorJobTypes());
			break;
		// Level sort is the default and goes on to the regrouping and scroll refresh like the
		// other sort types.
		default:
			friendsForGUI.Sort(new FriendSort.LevelTypes());
			break;
		}

		// 선택된 마스터를 앞쪽으로 옮긴다
		List<FriendInfo>	froBack		= new List<FriendInfo>();
		List<FriendInfo>	froSelect	= new List<FriendInfo>();
		List<FriendInfo>	froLimit	= new List<FriendInfo>();
		// Filled from the organizer window, not from mercenaryInstanceID, so picks made in this
		// window do not move rows until the organizer holds them.
		long[]				selected	= new long[] {-1, -1};

		// 선택된 마스터들
		ExpeditionOrganizerGUI expGUI		= GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer) as ExpeditionOrganizerGUI;
		for (int i = 0; i < 2; ++i)
		{
			FriendInfo		friInfo		= expGUI.GetOriganizingFriend(i);
			if (friInfo == null)
				continue;
			selected[i]				= friInfo.userId;
		}

		foreach (FriendInfo friInfo in friendsForGUI)
		{
			// 이미 원정중이거나 쿨타임인 사람은 무조건 맨뒤.
			if (ExpeditionManager.instance.GetExpeditionFromFriendID(friInfo.userId) != null)
			{
				froLimit.Add(friInfo);
			}
			else if (LimitCountManager.instance.GetLimitCount(LimitCountType.ExpeditionMercenary, friInfo.userId) > 0)
			{
				froLimit.Add(friInfo);
			}
			else
			{
				bool	selectedValue	= false;

				for (int i = 0; i < selected.Length; ++i)
				{
					if (selected[i] == friInfo.userId)
					{
						selectedValue	= true;
						froSelect.Add(friInfo);
						break;
					}
				}

				if (selectedValue == true)
					continue;

				froBack.Add(friInfo);
			}
		}

		friendsForGUI.Clear();
		for (int i = 0; i < froSelect.Count; ++i)
		{
			friendsForGUI.Add(froSelect[i]);
		}

		for (int i = 0; i < froBack.Count; ++i)
		{
			friendsForGUI.Add(froBack[i]);
		}

		for (int i = 0; i < froLimit.Count; ++i)
		{
			friendsForGUI.Add(froLimit[i]);
		}

		// scrollItems is cleared before the total count changes; when ResetPosition returns false
		// the rows are refreshed through UpdateItemCallback instead.
		scrollItems.Clear();
		smallGUI.scrollExpedition.UpdateTotalCount(friendsForGUI.Count);
		if (false == smallGUI.scrollExpedition.ResetPosition())
		{
			smallGUI.scrollExpedition.UpdateItemCallback();
		}
	}

	/// <summary>
	/// An ID that Global.IsInvalidValue rejects is never reported as selected, so it cannot match
	/// an empty slot holding the same value.
	/// </summary>
	public override bool IsSelectedMercenary(long instanceID)
	{
		if (Global.IsInvalidValue((float)instanceID))
			return false;

		for (int i = 0; i < mercenaryInstanceID.Length; ++i)
		{
			if (mercenaryInstanceID[i] == instanceID)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Indexes past the list end hide the pooled row instead of reading out of range; portraitIndex
	/// is set first, so hidden rows carry their index too.
	/// </summary>
	public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)
	{
		if (listItem == null)
			return;

		listItem.portraitIndex = index;

		if (index >= friendsForGUI.Count)
		{
			listItem.gameObject.SetActive(false);
			return;
		}

		listItem.invenType = SmallInventoryType.FriendExpeditionMercenary;

		FriendInfo	fInfo = friendsForGUI[index];

		listItem.SetFriendCreature(fInfo, false);

		listItem.gameObject.SetActive(true);
	}

	/// <summary>
	/// Selecting puts the friend who owns the creature into the first empty slot; if no slot was
	/// filled, because both are taken or the friend lookup returned null, the max-mercenary alarm
	/// is shown and nothing else changes. Deselecting clears the slot with that friend's user ID.
	/// Afterward the matching visible row gets its button state and the count label is refreshed.
	/// </summary>
	protected override void OnSelectItem(long instanceID, bool isSelect)
	{
		if (isSelect == true)
		{
			bool	res	= false;
			for (int i = 0; i < mercenaryInstanceID.Length; ++i)
			{
				if (Global.IsValidValue(mercenaryInstanceID[i]))
					continue;

				FriendInfo fInfo	= FriendManager.instance.GetFriendFromMercenary(FriendType.Game, instanceID);
				if (fInfo == null)
					continue;

				mercenaryInstanceID[i]	= fInfo.userId;
				res						= true;
				break;
			}

			if (res == false)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.ExpeditionMaxMercenary, null, false);
				return;
			}

			for (int i = 0; i < scrollItems.Count; ++i)
			{
				if (scrollItems[i].instanceID != instanceID)
					continue;

				scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
				break;
			}
		}
		else
		{
			FriendInfo	fInfo			= FriendManager.instance.GetFriendFromMercenary(FriendType.Game, instanceID);
			if (fInfo == null)
				return;

			for (int i = 0; i < mercenaryInstanceID.Length; ++i)
			{
				if (mercenaryInstanceID[i] != fInfo.userId)
					continue;

				mercenaryInstanceID[i]	= -1;
				break;
			}

			for (int i = 0; i < scrollItems.Count; ++i)
			{
				if (scrollItems[i].instanceID != instanceID)
					continue;

				scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
				break;
			}
		}

		UpdateFriendMercenaryCount();
	}

	/// <summary>
	/// Each slot becomes its friend's first creature instance ID, staying -1 when the slot is empty
	/// or the friend is not found; both go out with isSelect false.
	/// </summary>
	public void OnClickExpeiditionHeroOKButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		long	wormsInstnaceID				= -1;
		long	garmIDInstanceID			= -1;

		FriendInfo friInfo	= FriendManager.instance.GetFriend(FriendType.Game, mercenaryInstanceID[0]);
		if (friInfo != null)
		{
			wormsInstnaceID	= friInfo.firstCreatureData.instanceId;
		}

		friInfo	= FriendManager.instance.GetFriend(FriendType.Game, mercenaryInstanceID[1]);
		if (friInfo != null)
		{
			garmIDInstanceID	= friInfo.firstCreatureData.instanceId;
		}

		EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.FriendExpeditionMercenary, wormsInstnaceID, garmIDInstanceID, false);
	}

	/// <summary>
	/// The back menu is set to the expedition organizer so leaving the friend window returns there
	/// after both windows were closed.
	/// </summary>
	private void OnClickFindFriend(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
		GUIManager.instance.CloseWindow(WindowType.ExpedetionOrganizer);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.FriendInfo);
		FriendGUI friendGUI = GUIManager.instance.GetWindow(WindowType.FriendInfo) as FriendGUI;
		friendGUI.SetBackMenu(FriendMenuTransferType.ExpeditionOrganizer);
		friendGUI.OpenWindow();
	}
}
