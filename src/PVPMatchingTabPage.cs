/*
 * Matching tab of the PvP screen. It shows opponent rows in a recycled scroll view, a
 * reset-matching button with a countdown, and a quest reward value. Awake sets up the scroll view
 * with zero items and subscribes the reset button. Each enable refreshes the reset info, the quest
 * reward and the list. Pressing the enabled reset button opens an OK/Cancel box, and OK resets the
 * local reset info and sends a new matching request. DisposeUI and RefreshUI set the scroll-reset
 * flag, which the next list update uses once and then clears.
 */
using System.Collections;
using UnityEngine;

public class PVPMatchingTabPage : PVPSubTabPage
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// serialized value

	[SerializeField]
	SpriteOnOff                         uiResetMatchingButton;
	[SerializeField]
    UILabel                             uiRemainTimeForNextResetMatchingEnable;
    [SerializeField]
    UILabel                             uiQuest;
    [SerializeField]
    UILabel                             uiQuestRewardValue;

	[SerializeField]
	public UIScrollView2				uiMatchingScroll;

    
    /// <summary>
    /// Starts true, so the first fill scrolls to the top. After that it is set only by DisposeUI
    /// and RefreshUI, and it is cleared once used.
    /// </summary>
    private bool _isNeedToResetScrollPosition = true;
    /// <summary>
    /// Team count at the last list update. Row callbacks compare against this copy, not the live
    /// list.
    /// </summary>
    int _matchingItemCount;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// override from PVPSubTabPage

    public override PVPTabPageType tabPageType
    { 
        get
        {
            return PVPTabPageType.Matching;
        }
    }


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// override from MonoBehaviour
	
    protected override void Awake()
    {
        base.Awake();
        WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // Begins with zero items. The real count arrives through UpdateTotalCount on enable.
        uiMatchingScroll.Init(0, OnScrollViewChanged, widgets.pvpMatchingListItem.gameObject);
        UIEventListener.Get(uiResetMatchingButton.gameObject).onClick  += OnResetMatchingButtonPressed;
    }

    /// <summary>
    /// Order: reset button and countdown first, then the quest reward, then the list rows.
    /// </summary>
    protected override void OnEnable()
    {
        UpdateMyPVPResetMatchingInfoAsync();
		UpdateQuestInfo();
        UpdateMatchingListView();
    }

    protected override void OnDisable()
    {
    }
    
    protected override void OnDestroy()
    {
        if (uiResetMatchingButton != null)
        {
            UIEventListener.Get(uiResetMatchingButton.gameObject).onClick  -= OnResetMatchingButtonPressed;
        }
    }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// string

    protected override void LocalizeDisplayText()
    {
		uiResetMatchingButton.SetLabel(StringTableManager.GetString(UIText.PVPResetMatching));
        uiQuest.text = string.Format("{0} : {1}", StringTableManager.GetString(UIText.PVPQuest), StringTableManager.GetString(UIText.PVPQuestObjective));
    }
    
    public override void DisposeUI()
    {
        // Each pooled item's opponent data is released. Items without a PVPMatchingListItem are
        // skipped.
        foreach(UIListItem item in uiMatchingScroll.listItems)
        {
            PVPMatchingListItem matchingListItem = item.Target.GetComponent<PVPMatchingListItem>();
            if (matchingListItem != null)
            {
                matchingListItem.UnsetItemData();
            }
        }
        // The next list update after a dispose scrolls back to the top.
        _isNeedToResetScrollPosition = true;
	}
	
	public override void RefreshUI()
	{
        _isNeedToResetScrollPosition = true;
		base.RefreshUI();
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// server

    void UpdateMyPVPResetMatchingInfoAsync()
    {
		UpdateMyPVPResetMatchingInfo();

        if (PVPManager.instance.myPVPResetMatchingInfo.syncTimeWithServer >= 0) // refresh limited.
        {
            // The countdown is stopped by name before starting, so one enable never leaves two
            // countdowns running.
            StopCoroutine("CoUpdateRemainTimeForResetMatchingEnable");
            StartCoroutine("CoUpdateRemainTimeForResetMatchingEnable");
        }
    }

    void UpdateMyPVPResetMatchingInfo()
    {
		// set button
        if (PVPManager.instance.myPVPResetMatchingInfo.syncTimeWithServer < 0) // refresh unlimited.
        {
            uiResetMatchingButton.state = ButtonState.Off;
            uiRemainTimeForNextResetMatchingEnable.gameObject.SetActive(false);
        }
        else  // refresh limited.
        { 
            // With limited resets, the button is On only while at least one reset is available.
            if (PVPManager.instance.myPVPResetMatchingInfo.IsEnough(1))
            { 
                uiResetMatchingButton.state = ButtonState.On;
            }
            else
            { 
                uiResetMatchingButton.state = ButtonState.Off;
            }

            UpdateRemainTimeInfoAndCheckResetMatchingEnable();
        }
    }

	private bool UpdateRemainTimeInfoAndCheckResetMatchingEnable()
    {
		int remainSeconds = (int)PVPManager.instance.myPVPResetMatchingInfo.GetUpdateRemainTime();
        if (remainSeconds > 0)
        { 
			// Shows minutes:seconds, e.g. 125 s gives "02:05". Minutes are not capped, so 6000 s
			// shows "100:00". Zero or less hides the label.
			uiRemainTimeForNextResetMatchingEnable.text = string.Format("{0:00}:{1:00}", remainSeconds / 60, remainSeconds % 60);
            uiRemainTimeForNextResetMatchingEnable.gameObject.SetActive(true);
        }
        else
        {
            uiRemainTimeForNextResetMatchingEnable.gameObject.SetActive(false);
        }

        // The returned value comes from IsRequireSyncWithServer, not from remainSeconds.
        return PVPManager.instance.myPVPResetMatchingInfo.IsRequireSyncWithServer();
    }

	private IEnumerator CoUpdateRemainTimeForResetMatchingEnable()
    {
        // The countdown label is refreshed once a second until the reset info reports that a sync
        // is required.
        while (!UpdateRemainTimeInfoAndCheckResetMatchingEnable())
        {
            yield return new WaitForSeconds (1f);
        }

        // When the countdown ends, one reset is made available and the button is turned On.
        PVPManager.instance.myPVPResetMatchingInfo.SetCurValue(1);
        uiResetMatchingButton.state = ButtonState.On;
    }
    
    void UpdateQuestInfo()
    { 
        // The reward is looked up by how many opponents are in the matching list. No match shows
        // "--".
        QuestReward questReward = QuestRewardManager.instance.GetDataByMatchingCount(PVPManager.instance.myMatchingPVPTeams.Count);
        uiQuestRewardValue.text = string.Format("{0}", questReward != null ? questReward.pvpPlayPoint.ToString() : "--");
    }

	private void UpdateMatchingListView()
    {
		// The count is refreshed before the scroll view's total, so the row callbacks see the new
		// value.
		_matchingItemCount = PVPManager.instance.myMatchingPVPTeams.Count;
		uiMatchingScroll.UpdateTotalCount(_matchingItemCount);
        
		if (_isNeedToResetScrollPosition == true)
        { 
			// When ResetPosition returns false, UpdateItemCallback is called directly so the rows
			// are still refilled.
			if (uiMatchingScroll.ResetPosition() == false)
				uiMatchingScroll.UpdateItemCallback();
			
			_isNeedToResetScrollPosition = false;
		}

		// Scrollbars are updated on every call, with or without a position reset.
		uiMatchingScroll.UpdateScrollbars();
    }

	void OnScrollViewChanged(UIListItem item, int index)
    {
        PVPMatchingListItem listItem = item.Target.GetComponent<PVPMatchingListItem>();
		// Indexes that Global.IsInvalidValue rejects, or that are at or past the stored count,
		// hide the row.
		if (Global.IsInvalidValue(index) || index >= _matchingItemCount)
        {
			listItem.gameObject.SetActive(false);
			return;
		}
        
		listItem.gameObject.SetActive(true);
		listItem.SetItemData(index);
	}

    void OnResetMatchingButtonPressed(GameObject go)
    {
        // Only the On state acts. Any other state returns with no sound.
        if (uiResetMatchingButton.state != ButtonState.On)
        {
            return;
        }

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        MessageBoxData messageBoxData   = new MessageBoxData();
        messageBoxData.messageText = StringTableManager.GetString(MessageBoxType.PVPConfirmResetMatching);
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL;
        messageBoxData.OnResultHandler += OnConfirmResetMatchingMessageResult;
        // A new message box data with its own result handler is made for each press.
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);
    }

    void OnConfirmResetMatchingMessageResult(MessageBoxResult result)
    {
        // Any result other than OK leaves the matching untouched.
        if (result.resultType != MessageBoxResult.CallBackType.OK)
        {
            return;
        }

		// The local reset info is reset before the new matching request goes out.
		PVPManager.instance.ResetMyPVPResetMatchingInfo();
		
		NetworkManager.instance.SendReqPVPMatching();
    }
}
