/*
 * Shows the bingo event's reward tables for one chosen level, in two tabs: rewards per checked
 * cell and rewards per completed line. Enabling the window resets the level to the player's
 * current bingo level and opens the check tab. SelectTab shows the matching tab group and calls
 * InitDataTable, which filters the manager data by event code and level into that tab's list and
 * rebuilds the tab's scroll view. The scroll view then calls UpdateItemsAsDraggable for each row,
 * and that method reads the same list. The level can be changed with the combo box or with the
 * up/down buttons, and each change rebuilds the current tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventBingoRewardGUI : WindowGUI
{
    [SerializeField] private SpriteOnOff[] uiTabButton;
    [SerializeField] private GameObject[] uiTabGroupParent;
    [SerializeField] private UIScrollView2[] uiScrollParent;
    [SerializeField] private UIButton uiCloseButton;
    [SerializeField] private UILabel uiPopupTitle;
    [SerializeField] private UILabel uiPopupDesc;
    [SerializeField] private ComboBox setRewardLevel;
    [SerializeField] private UIButton setRewardLevelUp;
    [SerializeField] private UIButton setRewardLevelDown;
    [SerializeField] private UILabel setRewardLevelLabel;
    /// <summary>
    /// Cast to int, this indexes uiTabButton, uiTabGroupParent and uiScrollParent, so the enum
    /// values of the tabs must match the order of those arrays. None means no tab is selected yet.
    /// </summary>
    private BingoTabState tabNum = BingoTabState.None;
    private int selectedLevel = -1;
    private List<BingoCheckReward> checkItems = new List<BingoCheckReward>();
    /// <summary>
    /// For the line tab, this holds unclaimed lines first and then the claimed ones copied from
    /// getLineItems.
    /// </summary>
    private List<BingoLineReward> lineItems = new List<BingoLineReward>();
    private List<BingoCheckReward> getCheckItems = new List<BingoCheckReward>();
    private List<BingoLineReward> getLineItems = new List<BingoLineReward>();

    protected override void Awake()
	{
		// The close handler is added once for the object's lifetime and removed in OnDestroy.
		UIEventListener.Get(this.uiCloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCloseButtonPressed);
		if (this.uiPopupTitle != null)
		{
			this.uiPopupTitle.text = StringTableManager.GetString(UIText.BingoRewardListTitle);
		}
        // Tab labels are only set when at least two tab buttons are assigned.
        if(uiTabButton != null && uiTabButton.Length >= 2)
        {
            if(uiTabButton[0] != null)
            {
                uiTabButton[0].SetLabel(StringTableManager.GetString(UIText.BingoRewardListCheckTapTitle));
            }
            if(uiTabButton[1] != null)
            {
                uiTabButton[1].SetLabel(StringTableManager.GetString(UIText.BingoRewardListLineTapTitle));
            }
        }

        // Combo entries 0 to 5 are named Lv. 1 to Lv. 6, and OnSelectSetRewardLevelButton turns an
        // entry index into a level by adding 1.
        setRewardLevel.SetPopupButtonName(0, "Lv. 1");
        setRewardLevel.SetPopupButtonName(1, "Lv. 2");
        setRewardLevel.SetPopupButtonName(2, "Lv. 3");
        setRewardLevel.SetPopupButtonName(3, "Lv. 4");
        setRewardLevel.SetPopupButtonName(4, "Lv. 5");
        setRewardLevel.SetPopupButtonName(5, "Lv. 6");
        setRewardLevel.OnOpenPopupEvent += OnOpenPopupEvent;

        if (Global.IsInvalidValue(selectedLevel))
        {
            selectedLevel = BingoEventManager.instance.level;
        }
    }

	protected override void OnEnable()
	{
	    // Tab click handlers are added on each enable and removed in OnDisable, so each tab button
	    // holds only one handler at a time.
	    for (int i = 0; i < uiTabButton.Length; ++i)
		{
            UIEventListener.Get(uiTabButton[i].gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickTab);
		}

        selectedLevel = BingoEventManager.instance.level;

        UIEventListener.Get(setRewardLevelUp.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickSetRewardLevel);
        UIEventListener.Get(setRewardLevelDown.gameObject).onClick += new UIEventListener.VoidDelegate(OnClickSetRewardLevel);
        setRewardLevel.OnSelectPopupButtonEvent += OnSelectSetRewardLevelButton;

        // Resetting to None stops SelectTab from returning early when the window reopens while
        // still on the check tab, so the table is always rebuilt.
        tabNum = BingoTabState.None;

        this.SelectTab(BingoTabState.CheckTap);
    }

	protected override void OnDisable()
	{
        for (int i = 0; i < uiTabButton.Length; ++i)
        {
            UIEventListener.Get(uiTabButton[i].gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickTab);
        }
        // OnSelectSetRewardLevelButton is added in OnEnable and removed here, so the combo
        // selection drives this handler while the window is enabled.
        setRewardLevel.OnSelectPopupButtonEvent -= OnSelectSetRewardLevelButton;
        UIEventListener.Get(setRewardLevelUp.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickSetRewardLevel);
        UIEventListener.Get(setRewardLevelDown.gameObject).onClick -= new UIEventListener.VoidDelegate(OnClickSetRewardLevel);
    }

    protected override void Start()
	{
    }

	protected override void OnDestroy()
	{
		if (this.uiCloseButton != null)
		{
			UIEventListener.Get(this.uiCloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnCloseButtonPressed);
		}

		if(setRewardLevel != null)
		{
			setRewardLevel.OnOpenPopupEvent -= OnOpenPopupEvent;
		}
	}

	public override bool OpenWindow()
	{
		// Registers the close handler with InputController so back input closes this window.
		// CloseWindow removes it again.
		InputController.instance.PushPopup(OnCloseButtonPressed);

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		if (InputController.instance != null)
		{
            InputController.instance.RemoveAtPopupAction(OnCloseButtonPressed);
		}

		return base.CloseWindow();
	}

    public void UpdateDisplay()
    {
        switch(tabNum)
        {
            case BingoTabState.CheckTap:
                uiPopupDesc.text = StringTableManager.GetString(UIText.BingoRewardListCheckDesc);
                break;
            case BingoTabState.LineTap:
            // Any tab other than CheckTap, including None, shows the line description.
            default:
                uiPopupDesc.text = StringTableManager.GetString(UIText.BingoRewardListLineDesc);
                break;
        }
    }

    /// <summary>
    /// When selectLevel is -1 (the default, as SelectTab passes it), the current selectedLevel is
    /// kept and only the active tab's list is refilled.
    /// </summary>
    public void InitDataTable(int selectLevel = -1)
    {
        int count = -1;
        if (Global.IsValidValue(selectLevel))
        {
            selectedLevel = selectLevel;
        }

        setRewardLevelLabel.text = selectedLevel.ToString();

        // For the default case count stays -1, so the scroll view is left untouched.
        switch (tabNum) {
        case BingoTabState.CheckTap:
            checkItems.Clear();
            foreach (BingoCheckReward item in BingoCheckRewardManager.instance.data)
            {
                if (item.eventCode == BingoEventManager.instance.eventCode && item.eventLevel == selectedLevel)
                {
                    checkItems.Add(item);
                }
            }
            count = checkItems.Count;
            break;
        case BingoTabState.LineTap:
            lineItems.Clear();
            getLineItems.Clear();
            foreach (BingoLineReward item in BingoLineRewardManager.instance.data)
            {
                if (item.eventCode == BingoEventManager.instance.eventCode && item.eventLevel == selectedLevel)
                {
                    if (BingoEventManager.instance.level == selectedLevel && item.lineNo <= BingoEventManager.instance.line)
                    {
                        getLineItems.Add(item);
                    }
                    else
                    {
                        lineItems.Add(item);
                    }
                }
            }
            foreach (BingoLineReward item in getLineItems)
            {
                lineItems.Add(item);
            }
            count = lineItems.Count;
            break;
        default:
            break;
        }

        // With no matching rows, the scroll view is rebuilt empty, so it does not show the
        // previous level's entries.
        if (count < 0) return;

        WidgetGUIPrefabs uiWidgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // The row prefab comes from the WidgetGUIPrefabs window. ResetPosition and
        // UpdateItemCallback then scroll back to the top and refill the visible rows.
        uiScrollParent[(int)tabNum].Init(count, new UIScrollView2.ChangeIndexDelegate(this.UpdateItemsAsDraggable), uiWidgetGUIPrefabs.eventBingoRewardElement.gameObject);
        uiScrollParent[(int)tabNum].ResetPosition();
        uiScrollParent[(int)tabNum].UpdateItemCallback();
    }

    /// <summary>
    /// Called by the scroll view for each row index. It reads whichever list matches the current
    /// tab, so tabNum must not change between InitDataTable and these callbacks.
    /// </summary>
    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        EventBingoRewardElement target = item.Target.GetComponent<EventBingoRewardElement>();
        if (target == null)
        {
            return;
        }

        switch (tabNum)
        {
            case BingoTabState.CheckTap:
                // Rows at or past the end of the list are hidden instead of filled.
                if (index >= checkItems.Count)
                {
                    target.gameObject.SetActive(false);
                    return;
                }
                target.UpdateDisplay(selectedLevel, (ServerResourceType)checkItems[index].rewardType, checkItems[index].rewardValue01, checkItems[index].rewardValue02);
                // Check rewards of a level below the player's current level are switched off. For
                // other levels SetOnOff is not called.
                if (checkItems[index].eventLevel < BingoEventManager.instance.level)
                {
                    target.SetOnOff(false);
                }
                break;
            case BingoTabState.LineTap:
                if (index >= lineItems.Count)
                {
                    target.gameObject.SetActive(false);
                    return;
                }
                target.UpdateDisplay(selectedLevel, (ServerResourceType)lineItems[index].rewardType, lineItems[index].rewardValue01, lineItems[index].rewardValue02, lineItems[index].lineNo);
                if (lineItems[index].eventLevel <= BingoEventManager.instance.level)
                {
                    target.SetOnOff(false);
                    if (lineItems[index].eventLevel == BingoEventManager.instance.level && lineItems[index].lineNo > BingoEventManager.instance.line)
                    {
                        target.SetOnOff(true);
                    }
                }
                break;
            default:
                break;
        }

        target.gameObject.SetActive(true);
    }

	private void SelectTab(BingoTabState index)
	{
		// Selecting the tab that is already active does nothing, so the table is not rebuilt.
		if (this.tabNum == index)
		{
			return;
		}

        this.tabNum = index;

		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (this.tabNum == (BingoTabState)i)
			{
                uiTabButton[i].state = ButtonState.On;
                uiTabGroupParent[i].gameObject.SetActive(true);
            }
			else
			{
                uiTabButton[i].state = ButtonState.Off;
				uiTabGroupParent[i].gameObject.SetActive(false);
			}
		}
        InitDataTable();
        this.UpdateDisplay();
    }

	public void OnClickTab(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// The touch sound plays even when the clicked tab is already active, because SelectTab
		// only returns afterwards.
		for (int i = 0; i < uiTabButton.Length; ++i)
		{
			if (uiTabButton[i].gameObject == go)
			{
				this.SelectTab((BingoTabState)i);
			}
		}
    }

	private void OnCloseButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		this.CloseWindow();
	}

    private void OnSelectSetRewardLevelButton(int index)
    {
        // Combo index 0 becomes level 1.
        InitDataTable(index + 1);
    }

    private void OnOpenPopupEvent()
	{
		setRewardLevel.SetTitleLabel(StringTableManager.GetString(UIText.SelectItem));
		// The handler removes itself, so the title is only set on the first popup open after
		// Awake.
		setRewardLevel.OnOpenPopupEvent -= OnOpenPopupEvent;
	}

    private void OnClickSetRewardLevel(GameObject go)
    {
        // Any sender other than the up button counts as down.
        if (go == setRewardLevelUp.gameObject)
        {
            // Levels wrap within 1 to 12: up from 12 goes to 1, and down from 1 goes to 12.
            if (selectedLevel + 1 <= 12)
            {
                ++selectedLevel;
            }
            else
            {
                selectedLevel = 1;
            }
        }
        else
        {
            if (selectedLevel - 1 > 0)
            {
                --selectedLevel;
            }
            else
            {
                selectedLevel = 12;
            }
        }

        InitDataTable(selectedLevel);
    }
}
