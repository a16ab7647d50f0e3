/*
 * Shows the infinity ranking for one level type in a recycling scroll list. The list has one extra
 * trailing row that loads the next page. Opening takes the current level type, clears its cached
 * ranking, and requests a page on a first open with nothing loaded. Each RankingRequest event
 * re-reads the count, resizes the list to count + 1, and advances the page number when the count
 * grew. The popup registers with InputController's popup stack while open and closes on the close
 * button or on a friend Visit event.
 */
using UnityEngine;

/// <summary> Infinity Dungeon Ranking Popup 클래스 </summary>
public class DungeonInfinityRankingPopupUI : WindowGUI
{
    [SerializeField] UILabel uiPopupTitle;
    [SerializeField] UIButton uiCloseButton;
    [SerializeField] UIScrollView2 uiRankingScroll;

    public DungeonInfinityLevelType viewType { get { return _viewType; } }
    int _rankItemCount;
    /// <summary>
    /// Stays Max until OpenWindow or SetViewType picks a level type.
    /// </summary>
    DungeonInfinityLevelType _viewType = DungeonInfinityLevelType.Max;
    /// <summary>
    /// Starts at 1 and is raised only when a response grows the list;
    /// UpdateNextPageWholeRankingAsync stops requesting after page 200.
    /// </summary>
    int rankPageNum = 1;

    protected override void Awake()
    {
        uiPopupTitle.text = StringTableManager.GetString(UIText.InfinityDungeonRankingPopupTitle);
        UIEventListener.Get(uiCloseButton.gameObject).onClick += OnCloseButtonPressed;

        WidgetGUIPrefabs proto = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        uiRankingScroll.Init(0, OnScrollViewChanged, proto.dungeonInfinityRakingElement.gameObject);
    }

    protected override void OnEnable()
    {
        EventGenerator.instance.OnInfinityDungeonEvent += OnEventUpdateRanking;
        EventGenerator.instance.OnFriend += UpdateFriend;

        // With no rows loaded, the list is sized to 1. Index 0 is then not below the count of 0,
        // so OnScrollViewChanged draws it as the read-more row.
        _rankItemCount = DungeonInfinityRankingManager.instance.GetCount(_viewType); // if exist first data 
        if (_rankItemCount == 0)
        {
            uiRankingScroll.UpdateTotalCount(1);
            uiRankingScroll.UpdateItemCallback();
            uiRankingScroll.UpdateScrollbars();
        }

    }

    protected override void OnDisable()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnInfinityDungeonEvent -= OnEventUpdateRanking;
            EventGenerator.instance.OnFriend -= UpdateFriend;
        }
    }

    protected override void OnDestroy()
    {
        if (uiCloseButton != null)
        {
            UIEventListener.Get(uiCloseButton.gameObject).onClick -= OnCloseButtonPressed;
        }
    }

    public override bool OpenWindow()
    {
        InputController.instance.PushPopup(OnCloseButtonPressed);

        _viewType = DungeonInfinityManager.instance.currentInfinityLevelType;
        DungeonInfinityRankingManager.instance.Clear(_viewType);

        // Read before base.OpenWindow runs, so a page is requested only when the popup was not
        // already open.
        bool wasOpened = isOpened;
        base.OpenWindow();

        if (wasOpened == false && _rankItemCount == 0)
        {
            rankPageNum = 1;
            UpdateNextPageWholeRankingAsync();
        }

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

    public void SetViewType(DungeonInfinityLevelType type)
    {
        _viewType = type;
    }

    public void ClearViewData()
    {
        // Rows whose target has no DungeonInfinityRankingElement are skipped.
        foreach (UIListItem listItem in uiRankingScroll.listItems)
        {
            DungeonInfinityRankingElement element = listItem.Target.GetComponent<DungeonInfinityRankingElement>();
            if (element != null) element.UnsetItemData();
        }
    }

    void UpdateNextPageWholeRankingAsync()
    {
        if (rankPageNum > 200)
            return;

        NetworkManager.instance.SendInfinityDungeonRankingRequest();
    }

    void OnScrollViewChanged(UIListItem item, int index)
    {
        // Rows 0..count-1 show ranking data, row count is the read-more row, and any later or
        // invalid index is hidden. Example: with 20 ranks the list has 21 rows, and index 20 is
        // read-more.
        DungeonInfinityRankingElement element = item.Target.GetComponent<DungeonInfinityRankingElement>();

        if (Global.IsInvalidValue(index) || index >= _rankItemCount + 1)
        {
            element.gameObject.SetActive(false);
        }
        else
        {
            element.gameObject.SetActive(true);
            if (index < _rankItemCount) { element.SetItemData(_viewType, index); ; }
            else { element.SetItemDataAsReadMore(UpdateNextPageWholeRankingAsync); }
        }
    }

    void OnEventUpdateRanking(InfinityDungeonEvent eventType, bool isShowAlram)
    {
        // Only RankingRequest events matter here.
        if (eventType != InfinityDungeonEvent.RankingRequest) return;

        int curRankCount = _rankItemCount;
        _rankItemCount = DungeonInfinityRankingManager.instance.GetCount(_viewType);

        // If the count did not change, the list is left as is and the page is not advanced, so the
        // next read-more asks for the same page again.
        if (_rankItemCount != curRankCount)
        {
            uiRankingScroll.UpdateTotalCount(_rankItemCount + 1);
            uiRankingScroll.UpdateCurrentPosition();
            uiRankingScroll.UpdateItemCallback();
            uiRankingScroll.UpdateScrollbars();

            if (_rankItemCount > curRankCount) 
                rankPageNum++;
        }
    }


    void OnCloseButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        CloseWindow();
    }

    void UpdateFriend(FriendEventType friendEventType, long instanceID = -1)
    {
        if (friendEventType == FriendEventType.Visit)
        {
            CloseWindow();
        }
    }
}
