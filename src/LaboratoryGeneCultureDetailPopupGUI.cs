/*
 * Shows, for one gene item, the creatures that culturing it can yield, laid out five per row in a
 * recycling scroll view. OpenWindow opens the base popup and titles it with the item name. It then
 * filters the shared culture reward table by the item's type value into cultureRewardList and
 * works out the row count. The scroll view calls UpdateItemsAsDraggable for each visible row,
 * which takes that row's slice of the list. cultureRewardList and totalRow must both be filled
 * before Init runs, because the callback reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LaboratoryGeneCultureDetailPopupGUI : LaboratoryGeneCulturePopupGUIBase
{
    /// <summary>
    /// One entry copied out of the LaboratoryCultureRewardManager table; only creatureId and
    /// valueOpen are passed on to the row elements.
    /// </summary>
    public class CultureReward
    {
        public int creatureId
        {
            get;
            set;
        }

        public int valueOpen
        {
            get;
            set;
        }

        public int valueNo
        {
            get;
            set;
        }

        public int valueMin
        {
            get;
            set;
        }

        public int valueMax
        {
            get;
            set;
        }

        public CultureReward(int creatureId, int valueOpen, int valueNo, int valueMin, int valueMax)
        {
            this.creatureId = creatureId;
            this.valueOpen = valueOpen;
            this.valueNo = valueNo;
            this.valueMin = valueMin;
            this.valueMax = valueMax;
        }
    }

    [SerializeField]
    private UIScrollView2 uiScrollView;

    [SerializeField]
    private UILabel uiWindowSubName;

    [SerializeField]
    private LaboratoryGeneDetailElement laboratoryGeneDetailElement;

    private int itemId;

    /// <summary>
    /// Number of scroll rows, the ceiling of cultureRewardList.Count / colsInRow. It is set in
    /// OpenWindow, and the row callback uses it to reject indexes past the end.
    /// </summary>
    private int totalRow;

    private readonly int colsInRow = 5;

    private List<LaboratoryGeneCultureDetailPopupGUI.CultureReward> cultureRewardList = new List<LaboratoryGeneCultureDetailPopupGUI.CultureReward>();

    public void Awake()
    {
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        if (this.uiScrollView != null)
        {
            // The scroll view is torn down whenever this is disabled; OpenWindow calls Init again
            // on the next open.
            this.uiScrollView.Destory();
        }
    }

    public bool OpenWindow(GeneCultureType type, int itemId)
    {
        this.OpenWindow();
        Item dataWithValue = ItemManager.GetDataWithValue(0, itemId);
        this.uiWindowNames.text = string.Format("{0} - {1}", dataWithValue.name, StringTableManager.GetString(UIText.LaboratoryGeneCultureAcquirableGene));
        this.itemId = itemId;
        this.uiRoot.SetActive(true);
        // Rewards are matched on the item type's value. If the item has no type entry, value stays
        // 0 and only rewards whose valueNo is 0 are listed.
        int num = LaboratoryCultureRewardManager.instance.data.Length;
        ItemType dataWithValue2 = ItemTypeManager.GetDataWithValue(0, itemId);
        int value = 0;
        if (dataWithValue2 != null)
        {
            value = (int)dataWithValue2.value;
        }
        // Cleared first so that reopening for another item does not append to the previous item's
        // rewards.
        this.cultureRewardList.Clear();
        for (int i = 0; i < num; i++)
        {
            if (LaboratoryCultureRewardManager.instance.data[i].valueNo == value)
            {
                this.cultureRewardList.Add(new LaboratoryGeneCultureDetailPopupGUI.CultureReward(LaboratoryCultureRewardManager.instance.data[i].creatureId, LaboratoryCultureRewardManager.instance.data[i].valueOpen, LaboratoryCultureRewardManager.instance.data[i].valueNo, LaboratoryCultureRewardManager.instance.data[i].valueMin, LaboratoryCultureRewardManager.instance.data[i].valueMax));
            }
        }
        // Ceiling division: for example, 12 rewards give 12 / 5 = 2 with remainder 2, so totalRow
        // becomes 3.
        this.totalRow = this.cultureRewardList.Count / this.colsInRow;
        if (this.cultureRewardList.Count % this.colsInRow != 0)
        {
            this.totalRow++;
        }
        this.uiScrollView.Init(this.totalRow, new UIScrollView2.ChangeIndexDelegate(this.UpdateItemsAsDraggable), this.laboratoryGeneDetailElement.gameObject, -1);
        this.uiScrollView.UpdateItemCallback();
        this.uiScrollView.UpdateCurrentPosition();
        // Moves back to the first row so a reopened popup does not keep its old scroll position.
        this.uiScrollView.ScrollMoveFirstAtIndex(0);
        return true;
    }

    private void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        LaboratoryGeneDetailElement component = item.Target.GetComponent<LaboratoryGeneDetailElement>() as LaboratoryGeneDetailElement;
        // An invalid index hides the recycled element.
        if (Global.IsInvalidValue(index))
        {
            component.gameObject.SetActive(false);
            return;
        }
        if (index < this.totalRow)
        {
            int count = this.cultureRewardList.Count;
            // num is the first reward of this row and num2 its width. With 12 rewards, row 2
            // starts at 10, and 12 - 10 = 2 < 5, so only two creatures are passed.
            int num = index * this.colsInRow;
            int num2 = this.colsInRow;
            if (count - num < this.colsInRow)
            {
                num2 = count - num;
            }
            int[] array = new int[num2];
            int[] array2 = new int[num2];
            for (int i = 0; i < num2; i++)
            {
                array[i] = this.cultureRewardList[num + i].creatureId;
                array2[i] = this.cultureRewardList[num + i].valueOpen;
            }
            component.isSelectionMode = false;
            component.SetCreaturesData(index, num2, array, array2);
            component.SetDragParent(this.uiScrollView);
        }
        else
        {
            component.gameObject.SetActive(false);
            return;
        }
        component.gameObject.SetActive(true);
    }

    /// <summary>
    /// This hides the base CloseWindow rather than overriding it, so the base close-button handler
    /// calls the base version directly and does not run this clearing. OpenWindow clears and
    /// rebuilds the list anyway.
    /// </summary>
    public new bool CloseWindow()
    {
        if (this.cultureRewardList != null)
        {
            this.cultureRewardList.Clear();
        }
        return base.CloseWindow();
    }
}
