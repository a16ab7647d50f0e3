/*
 * Drives the expedition hero picker, where the player chooses one of their own inventory creatures
 * for an expedition. On enable it preselects the creature already chosen in the expedition
 * organizer window and copies every inventory creature into a local list. It then sorts that list,
 * moves creatures already out on an expedition to the bottom, and pulls any tutorial member to the
 * top. Scroll items report taps through OnSelectItem, which keeps a single selection. The OK
 * button publishes the chosen creature through EventGenerator.UpdateSmallInventory. When
 * expedition auto-select is enabled, it also publishes up to two friend creatures chosen by grade.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmall_ExpeditionCreature : InventoryCreatureSmallComponent
{
    #region Variables

    private InventoryCreatureSmallGUI smallGUI;

    private string titleString;

    /// <summary>
    /// The scroll view binds rows by index into this list. Sort replaces the list object itself,
    /// not just its order.
    /// </summary>
    private List<InventoryCreatureData> invenCreatureForGUI = new List<InventoryCreatureData>();

    /// <summary>
    /// Holds the chosen creature's instanceId, or -1. OnDisable resets it, and OnEnable reloads it
    /// from the organizer window.
    /// </summary>
    private long selectedInstanceID = -1;
    #endregion


    #region Init / Destroy
    void Awake()
    {
        smallGUI = GetComponent<InventoryCreatureSmallGUI>();

        titleString = StringTableManager.GetString(UIText.SmallSelectHero);
    }

    void OnEnable()
    {
        smallGUI.title.text = titleString;

        smallGUI.scrollExpedition.gameObject.SetActive(true);
        smallGUI.sortPopup.gameObject.SetActive(true);
        smallGUI.checkAutoSelectExpeditionMercenaryButton.gameObject.SetActive(true);
        smallGUI.expeditionHeroOKButton.gameObject.SetActive(true);

        ExpeditionOrganizerGUI organizerUI = GUIManager.instance.GetWindow(WindowType.ExpedetionOrganizer) as ExpeditionOrganizerGUI;
        // Only a non-null organizer selection overrides the -1 left by OnDisable.
        InventoryCreatureData currData = organizerUI.GetSelectedMyCreature();
        if ( currData!= null )
            selectedInstanceID = currData.instanceId;

        invenCreatureForGUI.Clear();
        foreach (InventoryCreatureData data in InventoryCreatureManager.instance.items)
        {
            invenCreatureForGUI.Add(data);
        }


        //Sort
        smallGUI.sortPopup.SetSelectIndex(GameConfig.instance.smallInventorySortIndex);
        Sort();

        if (GameConfig.instance.autoSelectExpeditionMercenary)
        {
            smallGUI.checkAutoSelectExpeditionMercenaryButton.state = ButtonState.On;
        }
        else
        {
            smallGUI.checkAutoSelectExpeditionMercenaryButton.state = ButtonState.Off;
        }

        UIEventListener.Get(smallGUI.checkAutoSelectExpeditionMercenaryButton.gameObject).onClick += OnClickAutoSelectExpeditionMercenary;
        UIEventListener.Get(smallGUI.expeditionHeroOKButton.gameObject).onClick += OnClickExpeiditionHeroOKButton;
    }

    void OnDisable()
    {
        selectedInstanceID = -1;
        for (int i = 0; i < scrollItems.Count; ++i)
        {
            scrollItems[i].OnSelectItem -= OnSelectItem;
        }

        if (smallGUI.checkAutoSelectExpeditionMercenaryButton != null)
            UIEventListener.Get(smallGUI.checkAutoSelectExpeditionMercenaryButton.gameObject).onClick -= OnClickAutoSelectExpeditionMercenary;

        if (smallGUI.expeditionHeroOKButton != null)
            UIEventListener.Get(smallGUI.expeditionHeroOKButton.gameObject).onClick -= OnClickExpeiditionHeroOKButton;
    }
    #endregion


    #region Public / Override
    public override void Sort()
    {
        // Both DecreaseGrade and any unlisted sort type use GradeTypes.
        switch (smallGUI.sortType)
        {
            case FriendSortType.DecreaseGrade: invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes()); break;
            case FriendSortType.IncreaseGrade: invenCreatureForGUI.Sort(new InventoryCreatureSort.IncreaseGradeTypes()); break;
            case FriendSortType.Rock: invenCreatureForGUI.Sort(new InventoryCreatureSort.RockType()); break;
            case FriendSortType.Paper: invenCreatureForGUI.Sort(new InventoryCreatureSort.PaperType()); break;
            case FriendSortType.Scissor: invenCreatureForGUI.Sort(new InventoryCreatureSort.ScissorType()); break;
            default:
                invenCreatureForGUI.Sort(new InventoryCreatureSort.GradeTypes());
                break;
        }

        // 소환용병들을 리스트 하단으로 이동 한다.
        List<InventoryCreatureData> inExpedition = new List<InventoryCreatureData>();
        List<InventoryCreatureData> outExpedition = new List<InventoryCreatureData>();

        // This splits the list stably. Creatures with no expedition keep their sorted order at the
        // top, and those already on one follow in their own sorted order. For example, A(in), B,
        // C(in), D becomes B, D, A, C.
        foreach (InventoryCreatureData data in invenCreatureForGUI)
        {
            if (ExpeditionManager.instance.GetExpeditionFromMyMercenary(data.instanceId) == null)
                outExpedition.Add(data);
            else
                inExpedition.Add(data);
        }

        foreach (InventoryCreatureData data in inExpedition)
        {
            outExpedition.Add(data);
        }

        invenCreatureForGUI = outExpedition;

        // 튜토리얼에서 용병을 맨 앞으로 끌어 온다.
        long tutorialInstanceID = TutorialManager.instance.selectedMemeberIntanceID;
        // The tutorial member is removed wherever it sits and reinserted at index 0, so it is
        // never duplicated.
        if (Global.IsValidValue(tutorialInstanceID))
        {
            InventoryCreatureData tutoData = InventoryCreatureManager.instance.GetItem(tutorialInstanceID);
            invenCreatureForGUI.Remove(tutoData);
            invenCreatureForGUI.Insert(0, tutoData);
        }

        // Clears the cached items and resizes the scroll view to the list length. If ResetPosition
        // returns false, the item callback is triggered directly so that the rows are rebound to
        // the new order.
        scrollItems.Clear();
        smallGUI.scrollExpedition.UpdateTotalCount(invenCreatureForGUI.Count);
        if (smallGUI.scrollExpedition.ResetPosition() == false)
            smallGUI.scrollExpedition.UpdateItemCallback();
    }
    
    /// <summary>
    /// Answers whether a given creature is the current pick. It returns false whenever the stored
    /// selection fails Global.IsInvalidValue.
    /// </summary>
    public override bool IsSelectedMercenary(long instanceID)
    {
        if (Global.IsInvalidValue((float)selectedInstanceID))
            return false;

        return selectedInstanceID == instanceID;
    }
    
    public override void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)	// common in scrollView.
    {
        if (listItem == null)
            return;

        // 스크롤 뷰에서 점멸을 방지지 하기 위해 여기에서 먼저 번호를 고정한다.
        listItem.portraitIndex = index;

        // Add된 개체수보다 많은 Index이면 비활성화 하고 종료
        if (index >= invenCreatureForGUI.Count)
        {
            listItem.gameObject.SetActive(false);
            return;
        }

        listItem.invenType = SmallInventoryType.ExpeditionCreature;
        InventoryCreatureData creature = invenCreatureForGUI[index];
        // The row is bound with the GUI's regionID. No selection flag is passed here, unlike the
        // dungeon mercenary picker.
        listItem.SetMyCreature(creature, smallGUI.regionID);
        listItem.gameObject.SetActive(true);
    }
    
    protected override void OnSelectItem(long instanceID, bool isSelect)
    {
        // This keeps a single selection. The tapped item toggles between Selected and Normal, and
        // any other Selected item is reset. selectedInstanceID changes only when the tapped item
        // is found in scrollItems.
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
    #endregion


    #region Event Handler
    void OnClickAutoSelectExpeditionMercenary(GameObject go)
    {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        
        // Turning auto-select off is immediate. Turning it on waits for OK in the confirmation
        // box, and cancelling leaves it Off.
        if (smallGUI.checkAutoSelectExpeditionMercenaryButton.state == ButtonState.On)
        {
            smallGUI.checkAutoSelectExpeditionMercenaryButton.state = ButtonState.Off;
            GameConfig.instance.autoSelectExpeditionMercenary = false;
        }
        else
        {
            MessageBoxData messageData = new MessageBoxData();
            messageData.messageText = StringTableManager.GetString(ClientMessage.ExpeditionAutoSelect);
            messageData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
            messageData.OnResultHandler += OnResultAskAutoSelectExpeditionMercenary;
            MessageBoxManager.instance.RequestOpen(ref messageData);
        }
    }
	
	void OnResultAskAutoSelectExpeditionMercenary(MessageBoxResult result)
	{
		if ( result.resultType == MessageBoxResult.ResultType.Ok)
		{
			smallGUI.checkAutoSelectExpeditionMercenaryButton.state = ButtonState.On;
			GameConfig.instance.autoSelectExpeditionMercenary = true;
		}
	}
    void OnClickExpeiditionHeroOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // With no valid pick, a -1/-1 update is still published, and the friend auto-selection is
        // skipped.
        if (Global.IsInvalidValue((float)selectedInstanceID))
        {
            EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.ExpeditionCreature, -1, -1, true);
            return;
        }

		long autoSelectFriendInstanceIDA = -1;
		long autoSelectFriendInstanceIDB = -1;
		// Friend auto-selection runs only outside the tutorial dungeon list and only while the
		// expedition auto-select setting is on.
		if ( FriendManager.instance.isTutorialDungeonList == false
			&& GameConfig.instance.autoSelectExpeditionMercenary )
		{
			List<FriendInfo> orgList = new List<FriendInfo>();
			List<FriendInfo> friends = FriendManager.instance.GetFriendList(FriendType.Game);
	
			for (int i =0; i<friends.Count; i++)
			{
				FriendInfo friendInfo = friends[i];
				// Candidates exclude friends with an ExpeditionMercenary limit count above zero
				// and friends already tied to an expedition.
				if (LimitCountManager.instance.GetLimitCount(LimitCountType.ExpeditionMercenary, friendInfo.userId) > 0 )
					continue;
				
				if ( ExpeditionManager.instance.GetExpeditionFromFriendID(friendInfo.userId) != null)
					continue;

				orgList.Add(friends[i]);
			}
			// After sorting with DecreaseGradeTypes, the first two friends supply A and B from
			// their firstCreatureData. With one candidate, only A is set and B stays -1.
			orgList.Sort(new FriendSort.DecreaseGradeTypes());
			if ( orgList.Count >0 )
				autoSelectFriendInstanceIDA = orgList[0].firstCreatureData.instanceId;
			if ( orgList.Count >1 )
				autoSelectFriendInstanceIDB = orgList[1].firstCreatureData.instanceId;
		}

        
        // The player's own creature is published first. The friend pair follows only when at least
        // one of A or B is valid.
        EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.ExpeditionCreature, selectedInstanceID, -1, true);
		if (GameConfig.instance.autoSelectExpeditionMercenary)
		{
			if ( Global.IsValidValue(autoSelectFriendInstanceIDA) || Global.IsValidValue(autoSelectFriendInstanceIDB))
				EventGenerator.instance.UpdateSmallInventory(SmallInventoryType.FriendExpeditionMercenary, autoSelectFriendInstanceIDA, autoSelectFriendInstanceIDB, true);
		}
    }
    #endregion

}
