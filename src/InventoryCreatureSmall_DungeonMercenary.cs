/*
 * Drives the dungeon mercenary picker, where the player chooses one friend to bring into the next
 * dungeon start. On enable it builds two lists. The displayed list holds game friends plus up to
 * three recommended friends, skipping any friend whose DungeonMercenary limit count is above zero.
 * The auto-select pool holds only the game friends. It then sorts the displayed list, resolves a
 * selection, hooks the buttons, and advances repeat play when that is running. Selection is
 * tracked as a friend userId in selectedInstanceID. Both the start button and the repeat-play
 * NextStep event pass it to RequestStartGame2nd, which picks one of three network start calls by
 * dungeon region.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_DungeonMercenary : InventoryCreatureSmallComponent
{
    #region Variables

    private InventoryCreatureSmallGUI smallGUI;

	private string   titleString;
	[SerializeField] 
	public  UILabel  friendWarningLabel;
	
	private int      friendFilterDays;
	

	/// <summary>
	/// friendsForGUI feeds the scroll view. autoSelectFriends is the pool AutoSelect picks from,
	/// and it never receives the recommended friends.
	/// </summary>
	private List<FriendInfo>   friendsForGUI   = new List<FriendInfo>();
	private List<FriendInfo>   autoSelectFriends = new List<FriendInfo>();

	
	
	/// <summary>
	/// Both IDs hold friend userIds. OnDisable resets both to -1, so each time the window opens the
	/// selection is resolved afresh.
	/// </summary>
	private long            selectedInstanceID = -1;
	private long            selectedAutoInstanceID = -1;
	#endregion


	#region Init / Destroy
	
	/// <summary>
	/// These event subscriptions last from Awake to OnDestroy, not from enable to disable. So
	/// OnRepeatPlay and OnInfinityDungeonEvent can fire while the window is hidden.
	/// </summary>
	void Awake()
	{
		smallGUI   = GetComponent<InventoryCreatureSmallGUI>();
		titleString = StringTableManager.GetString(UIText.SmallSelectDungeonMercenary);
		EventGenerator.instance.OnInfinityDungeonEvent += OnInfinityDungeonEvent;
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}


	void OnEnable()
	{
		smallGUI.title.text = titleString;

		smallGUI.scrollDungeon.gameObject.SetActive(true);
		smallGUI.sortPopupInDungeon.gameObject.SetActive(true);
		smallGUI.checkAutoSelectMercenaryButton.gameObject.SetActive(true);
		smallGUI.StartDungeonButton.gameObject.SetActive(true);
		
		friendsForGUI.Clear();
		autoSelectFriends.Clear();

		List<FriendInfo> friends = FriendManager.instance.GetFriendList(FriendType.Game);
		// While the tutorial dungeon list is active, game friends are left out entirely. Only
		// recommended friends can then appear, and the auto-select pool stays empty.
		if ( FriendManager.instance.isTutorialDungeonList == false)
		{
			for (int i =0; i<friends.Count; i++)
			{
				if (LimitCountManager.instance.GetLimitCount(LimitCountType.DungeonMercenary, friends[i].userId) >0 )
					continue;

				friendsForGUI.Add(friends[i]);
                autoSelectFriends.Add(friends[i]);
			}
		}
		
		List<FriendInfo> dungeonRecommendFriend = FriendManager.instance.GetFriendList(FriendType.DungeonRecommendMercenary);
		
		int friendCount = dungeonRecommendFriend.Count;
		// Caps recommended friends at three. For example, with five recommendations only indices 0
		// to 2 are checked, and any of those with a limit count above zero are dropped rather than
		// replaced.
		if ( friendCount > 3)
			friendCount = 3;
		
		for (int i =0; i<friendCount; i++)
		{
			if (LimitCountManager.instance.GetLimitCount(LimitCountType.DungeonMercenary, dungeonRecommendFriend[i].userId) >0 )
				continue;

			friendsForGUI.Add(dungeonRecommendFriend[i]);
		}
		
		//Sort
		smallGUI.sortPopupInDungeon.SetSelectIndex(GameConfig.instance.mercenaryInventorySortIndex);
		// The order matters: the list is sorted, then the toggle is synced to the saved setting,
		// then AutoSelect may fill selectedInstanceID. SelectItem then highlights that ID among
		// the current scroll items.
		Sort();
		UpdateAutoSelectMercenary();
		AutoSelect();
		SelectItem(selectedInstanceID, true);
		
		if (RepeatPlayManager.instance.isRepeating)
		{
			// 첫번째 플레이는 스킵!
			if (RepeatPlayManager.instance.repeatCount >1 )
				EventGenerator.instance.RepeatPlay(RepeatPlayEvent.RegisterBackButtonToTheTop);
			// The next repeat-play step runs on every enable while repeating. Only the back-button
			// registration is held back on the first run.
			RepeatPlayManager.instance.ExcuteNextStep();
		}
		
		// Handlers are added on each enable and removed in OnDisable. Without that removal, each
		// reopen would stack one more handler on every button.
		UIEventListener.Get(smallGUI.exitButton.gameObject).onClick += OnClickExit;
		UIEventListener.Get(smallGUI.StartDungeonButton.gameObject).onClick += OnClickStartDungeon;
		UIEventListener.Get(smallGUI.checkAutoSelectMercenaryButton.gameObject).onClick += OnClickAutoSelectMercenary;
	}

	void OnDisable()
	{
		selectedInstanceID = -1;
		selectedAutoInstanceID = -1;
		// Detaches this component's OnSelectItem from every scroll item so that items kept after
		// disable stop reporting selections here.
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			scrollItems[i].OnSelectItem -= OnSelectItem;
		}

		if (smallGUI.exitButton != null )
			UIEventListener.Get(smallGUI.exitButton.gameObject).onClick -= OnClickExit;

		if (smallGUI.StartDungeonButton!= null )
			UIEventListener.Get(smallGUI.StartDungeonButton.gameObject).onClick -= OnClickStartDungeon;

		if (smallGUI.checkAutoSelectMercenaryButton!= null )
			UIEventListener.Get(smallGUI.checkAutoSelectMercenaryButton.gameObject).onClick -= OnClickAutoSelectMercenary;
	}

	void OnDestroy()
	{	
		EventGenerator.instance.OnInfinityDungeonEvent -= OnInfinityDungeonEvent;
		EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}
	#endregion


	#region Public / Override
	public override void Sort()
	{
		// Sorting uses sortMecenaryType, and any value not listed falls back to level order. Only
		// friendsForGUI is reordered, so the auto-select pool keeps its own order.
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
			case FriendSortType.Power:
				friendsForGUI.Sort(new FriendSort.PowerTypes()); 
				break;
            default:
                friendsForGUI.Sort(new FriendSort.LevelTypes());
                break;
		}


        // Clears the cached scroll items and resizes the scroll view to the new list length. If
        // ResetPosition returns false, the item callback is triggered directly so that the rows
        // are rebound to the reordered list.
        scrollItems.Clear();
        smallGUI.scrollDungeon.UpdateTotalCount(friendsForGUI.Count);
        if (smallGUI.scrollDungeon.ResetPosition() == false)
            smallGUI.scrollDungeon.UpdateItemCallback();
    }

	void UpdateAutoSelectMercenary()
	{
		if ( GameConfig.instance.autoSelectMercenary )
			smallGUI.checkAutoSelectMercenaryButton.state = ButtonState.On;
		else
			smallGUI.checkAutoSelectMercenaryButton.state = ButtonState.Off;
	}

	void AutoSelect()
	{
		// With auto-select on, the pool is sorted by IncreaseGradeTypes and its first friend
		// becomes the auto pick. If the pool is empty, the previous auto pick is kept.
		if ( GameConfig.instance.autoSelectMercenary 
			&& autoSelectFriends.Count > 0 )
		{
            autoSelectFriends.Sort(new FriendSort.IncreaseGradeTypes());
            selectedAutoInstanceID = autoSelectFriends[0].userId;
		}

		// An explicit selection wins. The auto pick is used only when Global.IsInvalidValue
		// rejects the current selection.
		if ( Global.IsInvalidValue((float)selectedInstanceID) )
			selectedInstanceID = selectedAutoInstanceID;
	}
	
	void RequestStartGame2nd(long friendID)
	{
        long realFriendID = friendID;
        // An invalid chosen friend falls back to the auto pick. That fallback may itself still be
        // -1.
        if (Global.IsValidValue(friendID) == false)
            realFriendID = selectedAutoInstanceID;

		DungeonData currDungeon = DungeonManager.instance.curDungeon;

        // The dungeon key is sent as uppercase hex, so dgId 255 becomes "FF". When curDungeonId is
        // -1, the literal "-1" is sent instead.
        string dungeonKeyStr = currDungeon.dgId.ToString("X");
        if (DungeonManager.instance.curDungeonId == -1)
        {
            dungeonKeyStr = (-1).ToString();
        }
			
		// The friendship-point cap is checked against the passed friendID, not realFriendID. A
		// start that relies only on the auto pick therefore skips this check and the alarm.
		if ( Global.IsValidValue(friendID) && LordUserManager.instance.lordUser.friendShipPoint > 10000)
		{
			AlarmManager.instance.AlarmClientMessage(ClientMessage.LordNoticeMaxFriendPointInGet, null, false);
			return;
		}

        // Infinity dungeons take no team combat power. Defense dungeons and all other dungeons
        // send AttackTeamManager's current combat power.
        if (GameRule.instance.IsInfinityDungeon(currDungeon.regionId))
        {
            NetworkManager.instance.SendInfinityDungeonStartGame2nd(dungeonKeyStr, LordUserManager.instance.lordUser.dungeonKey, realFriendID);
        }
        else if (GameRule.instance.IsDefenseDungeon(currDungeon.regionId))
        {
            NetworkManager.instance.SendDefenseStartGame2nd(dungeonKeyStr, LordUserManager.instance.lordUser.dungeonKey, realFriendID, AttackTeamManager.instance.GetTeamCombatPower());
        }
        else
        {
            NetworkManager.instance.SendStartGame2nd(dungeonKeyStr, LordUserManager.instance.lordUser.dungeonKey, realFriendID, AttackTeamManager.instance.GetTeamCombatPower());
        }
	}

	
	void SelectItem(long instanceID, bool isSelect)
	{
		// The ID is stored before the loop, so a selection still sticks when its item is not among
		// the current scrollItems. Deselecting resets to -1 only when the matching item is found.
		selectedInstanceID = instanceID;
		for (int i = 0; i < scrollItems.Count; ++i)
		{
			InventoryCreatureSmallItem.CreatureButtonState state = scrollItems[i].GetButtonState();
			if (scrollItems[i].instanceID == instanceID)
			{
				if (isSelect)
				{
					selectedInstanceID = instanceID;
					scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Selected);
				}
				else
				{
					selectedInstanceID = -1;
					scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
				}
			}
			else if (state == InventoryCreatureSmallItem.CreatureButtonState.Selected)
				scrollItems[i].SetButtonState(InventoryCreatureSmallItem.CreatureButtonState.Normal);
		}
	}

	public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)	// common in scrollView.
	{
        if (listItem == null)
            return;

		// 스크롤 뷰에서 점멸을 방지지 하기 위해 여기에서 먼저 번호를 고정한다.
		listItem.portraitIndex = index;
	
		// Add된 개체수보다 많은 Index이면 비활성화 하고 종료
		if (index >= friendsForGUI.Count)
		{
			listItem.gameObject.SetActive(false);
			return;
		}
	
		listItem.invenType = SmallInventoryType.DungeonMercenary;
		FriendInfo creature = friendsForGUI[index];
		
		// The stored selection is a userId, so a row is drawn as selected when its friend's userId
		// matches.
		if ( Global.IsValidValue(selectedInstanceID) && selectedInstanceID == creature.userId)
		{
			listItem.SetFriendCreature(creature, true);
		}
		else
		{
			listItem.SetFriendCreature(creature, false);
		}
		
		listItem.gameObject.SetActive(true);
	}
	
	protected override void OnSelectItem(long instanceID, bool isSelect)
	{
		SelectItem(instanceID, isSelect);
	}


	void OnClickExit(GameObject go)
	{
		// Clears the lord's dungeon key before the window returns to dungeon info.
		LordUserManager.instance.lordUser.dungeonKey = 0;

		GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
	}
	
	void OnClickAutoSelectMercenary(GameObject go) 
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// Turning auto-select off takes effect at once. Turning it on needs confirmation in a
		// message box, and until OK is pressed the button and config stay Off.
		if (smallGUI.checkAutoSelectMercenaryButton.state == ButtonState.On)
		{
			smallGUI.checkAutoSelectMercenaryButton.state = ButtonState.Off;
			GameConfig.instance.autoSelectMercenary = false;
		}
		else
		{
			MessageBoxData messageData = new MessageBoxData();
			messageData.messageText = StringTableManager.GetString(ClientMessage.RepeatPlayAskAutoSelectMercenary);
			messageData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
			messageData.OnResultHandler += OnResultAskAutoSelectMercenary;
			MessageBoxManager.instance.RequestOpen(ref messageData);
		}
	}
	void OnResultAskAutoSelectMercenary(MessageBoxResult result)
	{
		if ( result.resultType == MessageBoxResult.ResultType.Ok)
		{
			smallGUI.checkAutoSelectMercenaryButton.state = ButtonState.On;
			GameConfig.instance.autoSelectMercenary = true;
		}
	}

	void OnInfinityDungeonEvent(InfinityDungeonEvent dungeonEvent, bool isShowAlram)
	{
		// Only EnterPreventByNotUpdate is handled. With an alarm, the return to the world map and
		// the window close wait for OnCloseAlarm; without one, they happen immediately.
		if ( dungeonEvent == InfinityDungeonEvent.EnterPreventByNotUpdate)
		{
			if (isShowAlram)
			{
				AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonInfinityReturnWorldMapByInit, OnCloseAlarm, false);
			}
			else
			{
				GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
				GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);
			}
			
		}
	}

	void OnCloseAlarm(MessageBoxResult result)
	{
		GUIManager.instance.dungeonGUIManager.OnEnterWorldMap();
		GUIManager.instance.CloseWindow(WindowType.InventoryCreatureSmall);		
	}

	void OnClickStartDungeon(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		RequestStartGame2nd(selectedInstanceID);
	}



	void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if ( repeatPlayEvent == RepeatPlayEvent.NextStep)
		{
			// Guards the NextStep event, which keeps arriving while this component is disabled
			// because the subscription lasts until OnDestroy.
			if (gameObject.activeSelf == false )
				return;
				
			RequestStartGame2nd(selectedInstanceID);
		}
		else if ( repeatPlayEvent == RepeatPlayEvent.ChangeAutoSelectMercenary)
		{
			// Re-syncs the toggle when repeat play changes the auto-select setting elsewhere.
			UpdateAutoSelectMercenary();
		}
	}
	#endregion

}
