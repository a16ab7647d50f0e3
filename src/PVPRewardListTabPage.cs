/*
 * Scrollable list of PVP rewards for a single reward type, filled by a recycled scroll view that
 * calls OnScrollViewChanged for each visible item. The owning page sets the type through
 * SetViewType before the list is enabled. The RankConst and RankRate types are shown together in
 * one list, fixed rewards first and rate rewards after them. The scroll position is reset only
 * after ClearViewData has been called.
 */
using UnityEngine;

public class PVPRewardListTabPage : WindowGUI
{
    [SerializeField]
    UIScrollView2 uiRewardScroll;

    /// <summary>
    /// Total number of rows in the list. For the rank types this is the fixed count plus the rate
    /// count.
    /// </summary>
    int _rewardDataCount = 0;

    /// <summary>
    /// Number of fixed-rank rows at the start of a combined rank list, used to split each row index
    /// between the two types.
    /// </summary>
    int _rankConstRewardDataCount = 0;
    
    PVPRewardType _viewType = PVPRewardType.Max;
    /// <summary>
    /// Starts true, so the first time the list is enabled its position is reset. Later enables keep
    /// the scroll position until ClearViewData sets this again.
    /// </summary>
    bool _isNeedToResetScrollPosition = true;

    public PVPRewardType viewType
    {
        get
        {
            return _viewType;
        }
    }

    protected override void Awake()
    {
        WidgetGUIPrefabs itemPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        // The item count starts at 0. The real count is set in OnEnable with UpdateTotalCount.
        uiRewardScroll.Init(0, OnScrollViewChanged, (itemPrefab.pvpRewardListItem).gameObject, -1);
    }
    
    protected override void OnEnable()
    {
        // 보상 데이터 갯수
        if(_viewType == PVPRewardType.RankConst || _viewType == PVPRewardType.RankRate)
        {
            // Example: 3 fixed and 5 rate rewards give 8 rows in total.
            _rankConstRewardDataCount = PvpRewardManager.instance.GetDataCount(PVPRewardType.RankConst);
            _rewardDataCount = _rankConstRewardDataCount + PvpRewardManager.instance.GetDataCount(PVPRewardType.RankRate);
        }
        else
        {
            _rewardDataCount = PvpRewardManager.instance.GetDataCount(_viewType);
        }

        uiRewardScroll.UpdateTotalCount(_rewardDataCount);

        // 위치 리셋
        // 윈도우의 데이터가 바뀌지 않았다면 ScrollView의 Position을 움직이지 않음
        bool isNeedToReposition = true;
        if (_isNeedToResetScrollPosition == true)
        {
            // When ResetPosition returns true, no further refresh is made here. When it returns
            // false, the visible items are refreshed explicitly below.
            isNeedToReposition = !uiRewardScroll.ResetPosition();
            _isNeedToResetScrollPosition = false;
        }

        if (isNeedToReposition)
        {
            uiRewardScroll.UpdateItemCallback();
        }

        uiRewardScroll.UpdateScrollbars();
    }

    protected override void OnDisable()
    {

    }

    protected override void OnDestroy()
    {

    }

    public void SetViewType(PVPRewardType type)
    {
        _viewType = type;
    }

    public void ClearViewData()
    {
        _isNeedToResetScrollPosition = true;
    }

    private void OnScrollViewChanged(UIListItem item, int index)
    {
        PVPRewardListItem newItem = item.Target.GetComponent<PVPRewardListItem>();

        // Indexes beyond the data count, or invalid ones, hide the recycled item so no stale data
        // stays visible.
        if (Global.IsInvalidValue(index) || index >= _rewardDataCount)
        {
            newItem.gameObject.SetActive(false);
            return;
        }

        // target index 변환
		PVPRewardType viewType = _viewType;
        // With 3 fixed rewards, row 4 maps to RankRate entry 1, while row 2 stays RankConst entry
        // 2.
        if (_viewType == PVPRewardType.RankConst || _viewType == PVPRewardType.RankRate)
        {
            // Rank 보상 (고정 보상 > 가변 보상 순서)
            if (index < _rankConstRewardDataCount)
            {
                viewType = PVPRewardType.RankConst;
            }
            else
            {
                viewType = PVPRewardType.RankRate;
                index -= _rankConstRewardDataCount;
            }
        }

        newItem.gameObject.SetActive(true);
		newItem.SetItemData(viewType, index);
    }
}
