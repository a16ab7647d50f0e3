/*
 * An abstract inventory window that keeps a list of portrait icons and tracks item instance ids as
 * selected, blocked or saved. Subclasses load data in InitByDataTable, build icons in CreateIcons
 * and fill one icon per list index in UpdateItemAtIndex. UpdateItemsAsDraggable registers each
 * icon once and hooks its tap and long-press events. Taps toggle an id through OnSelectItemProc or
 * OnNonSelectItemProc, which raise OnSelectItemEvent and redraw icons through UpdateItemAtData.
 * Init resets selection, blocked state and icons, so it runs before the window is used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class InventoryBaseGUI : WindowGUI 
{
	[SerializeField] private UIScrollView2 _uiItemSlotParent;
	[SerializeField] protected UILabel _uiInventoryCapacity;

	public delegate void OnSelectItemHandler(InventoryDataBase item, bool isSelect);

	public delegate void OnLongTablItemHandler(InventoryDataBase item);

	public event OnSelectItemHandler OnSelectItemEvent;
	public event OnLongTablItemHandler OnLongTablItemEvent;

	protected UIScrollView2 uiItemSlotParent 
	{
		get { return _uiItemSlotParent; }
	}

	protected UILabel uiInventoryCapacity
	{
		get { return _uiInventoryCapacity; }
	}

	/// <summary>
	/// 1 means single selection, where a new pick replaces the old one; -1 means no limit; any
	/// other value caps how many ids can be added.
	/// </summary>
	protected int maxSelectCount { get; set; }
	
	protected List<PortraitIconBase> displayItems = new List<PortraitIconBase>();
	/// <summary>
	/// Kept in the order picked: an id's position plus one is the number drawn on its icon.
	/// </summary>
	protected List<long> selectedItems = new List<long>();
	/// <summary>
	/// A snapshot written by SaveSelectItems and copied back by LoadSelectItems.
	/// </summary>
	protected List<long> saveSelectedItems = new List<long>();
	/// <summary>
	/// Ids whose icons are drawn as not selectable, on top of whatever impossibleFlag marks.
	/// </summary>
	protected List<long> impossibelItems = new List<long>();
	protected InventoryTitle callType;

	private InventoryKind _inventoryKind;
	protected InventoryKind inventoryKind
	{
		get { return _inventoryKind; }
		set { _inventoryKind = value; }
	}
	
	/// <summary>
	/// Bit flags merged with |= in AddImpossibleAsFlag and reset to 0 by Init and ClearImpossible.
	/// </summary>
	protected ImpossibleSelectFlag impossibleFlag;

	protected int maxItemCount;
	/// <summary>
	/// -1 means no priority; OpenInventory sets it from the tutorial before calling Sort.
	/// </summary>
	public long prioritySortID = -1;

	#region virtual_function

	protected abstract void InitByDataTable();
    protected abstract void CreateIcons();
    protected abstract void UpdateItemAtIndex(PortraitIconBase portrait, int index);
	protected abstract InventoryDataBase GetItemAtId(long instanceId);
	protected abstract void OnBackButtonsPressed(GameObject go);

	/// <summary>
	/// Reloads the data and sorts it, then either resets the scroll position or redraws in place.
	/// If ResetPosition returns false, UpdateItemCallback runs instead so the icons still get the
	/// new data.
	/// </summary>
	public virtual void AllUpdateItems(bool isResetPosition = true)
	{
		InitByDataTable();
		Sort();

		if (isResetPosition)
		{
			bool ck = uiItemSlotParent.ResetPosition();
			if (ck == false)
				uiItemSlotParent.UpdateItemCallback();
		}
		else
		{
			uiItemSlotParent.UpdateItemCallback();
		}
	}

	public virtual void AllUpdateItemsNonSort()
	{
		InitByDataTable();	
		
		bool ck = uiItemSlotParent.ResetPosition();
		if (ck == false)
			uiItemSlotParent.UpdateItemCallback();
	}

	/// <summary>
	/// Data is loaded before CreateIcons so the icons are built over fresh data. Selection and
	/// blocked state are cleared in between, so the first draw shows nothing picked.
	/// </summary>
	public virtual void Init(InventoryKind kind, int selectCount)
	{
		inventoryKind = kind;
		maxSelectCount = selectCount;

		isScrollDragging = false;
		prioritySortID = -1;

        displayItems.Clear();

		impossibleFlag = 0;
		impossibelItems.Clear();
		InitByDataTable();
		ClearSelectItems();
		ClearImpossible();
		CreateIcons();
	}

	/// <summary>
	/// A valid tutorial id is stored as prioritySortID and Sort runs again before the window opens.
	/// </summary>
	public virtual void OpenInventory() 
	{
		long TutorialSelectID = TutorialManager.instance.selectedMemeberIntanceID;

		if(Global.IsValidValue(TutorialSelectID))
		{
			prioritySortID = TutorialSelectID;
			Sort();
		}
		
		OpenWindow();
	}

	public virtual void Sort() { }

    #endregion

    #region portrait

    /// <summary>
    /// Fills the icon for a list index. It is added to displayItems only the first time it is seen.
    /// Removing each handler before adding it keeps it attached exactly once.
    /// </summary>
    protected virtual void UpdateItemsAsDraggable(UIListItem item, int index)
    {
        PortraitIconBase p = item.Target.GetComponent<PortraitIconBase>();
        UpdateItemAtIndex(p, index);

        if (!displayItems.Contains(p))
        {
			displayItems.Add(p);
			p.OnSelectPortraitEvent -= OnSelectItem;
			p.OnSelectPortraitEvent += OnSelectItem;
			
			p.OnLongTabPortraitEvent -= OnlongTablItem;
			p.OnLongTabPortraitEvent += OnlongTablItem;
		}
	}

	protected virtual InventoryDataBase GetItemAtIndexAsCallType(int index, InventoryKind kind) 
	{
		return null;
	}

	/// <summary>
	/// Redraws every known icon at the index it already holds, without a new scroll pass.
	/// </summary>
	protected void UpdateAllItemAtCurrentIndex()
	{
		for (int i = 0; i < displayItems.Count; ++i)
		{
			UpdateItemAtIndex(displayItems[i], displayItems[i].portraitIndex);
		}
	}
	

	/// <summary>
	/// Redraws the first icon showing this id and stops there. Ids with no icon on screen are
	/// ignored.
	/// </summary>
	protected void UpdateItemAtInstanceId(long instanceId)
	{
		for(int i=0; i<displayItems.Count; i++)
		{
			if(displayItems[i].curItem == null || displayItems[i].curItem.instanceId != instanceId)
				continue;
				
			UpdateItemAtData(displayItems[i], displayItems[i].curItem);
			break;
		}
	}

	/// <summary>
	/// Draws in layers: the base display, then the flag overlay, then the per-id block, then the
	/// selection mark. Null data gets only the base display. With selectedItems [7, 3, 9] and a cap
	/// of 3, the icon for 3 shows number 2. With a cap of 1 it shows a plain mark.
	/// </summary>
	protected virtual void UpdateItemAtData(PortraitIconBase portrait, InventoryDataBase data)
	{		
		portrait.UpdateDisplay(data);

		if (data == null)
			return;
		
		portrait.UpdateDisplayAtImpssibleFlag(impossibleFlag);
		if (impossibelItems.Contains(data.instanceId))
			portrait.UpdateDisplayAtImpossible(true);
	
		if (selectedItems.Contains(data.instanceId))
		{
			if(maxSelectCount == 1)
			{
				portrait.UpdateDisplayAtSelect(true);
			}
			else
			{
				int selectID = selectedItems.IndexOf(data.instanceId);
				portrait.UpdateDisplayAtSelectWithNumber(true, selectID + 1);
			}
		}
		else
		{
			portrait.UpdateDisplayAtSelect(false);
			portrait.UpdateDisplayAtSelectWithNumber(false, 0);
		}
	}

	/// <summary>
	/// Redraws only those selected ids that currently have an icon.
	/// </summary>
	protected void UpdateItemsAsSelectedAll()
	{
		for (int i = 0; i < selectedItems.Count; i++)
		{
			PortraitIconBase p = GetPortraitAtId(selectedItems[i]);
			
			if (p == null)
				continue;

			UpdateItemAtData(p, p.curItem);
		}
	}

	/// <summary>
	/// Destroys icons that still exist, then empties the list so later lookups find nothing.
	/// </summary>
	protected void DestroyItems()
	{
		for (int i = 0; i < displayItems.Count; i++)
		{
			if (displayItems[i] != null)
				UtilFunc.Destroy(displayItems[i]);
		}
		displayItems.Clear();
	}

	/// <summary>
	/// Linear search over the icons that have an item. Returns null when the id is not drawn.
	/// </summary>
	public PortraitIconBase GetPortraitAtId(long instanceId)
	{
		for (int i = 0; i < displayItems.Count; ++i)
		{
			if (displayItems[i].curItem != null && displayItems[i].curItem.instanceId == instanceId)
				return displayItems[i];
		}

		return null;
	}

	#endregion
	
	#region selectANDimpossible
	
	public void ClearSelectAndImpossible()
	{
		ClearSelectItems();
		ClearImpossible();
	}

	public void UpdateDisplayAllItem()
	{
		UpdateAllItemAtCurrentIndex();
	}

	/// <summary>
	/// Returns -1 when there are no icons. For icons at indices 5, 2 and 8, it returns the dataID
	/// of the icon at 2.
	/// </summary>
	public int GetDataIDInDisplayAtLeastIndex()
	{
		// creature 리스트가 상하로 펼쳐지는 캘린더 ui 떄문에 가장 작은 인덱스가 리스트 상단 위치가 아님, 그래서 리스트를 돌면서 가장 인덱스가 작은 놈의 dataid를 알아내야함
		int minIndex = int.MaxValue;
		int dataID = -1;

		for (int i = 0; i < displayItems.Count; i++)
		{
			if (minIndex > displayItems[i].portraitIndex)
			{
				minIndex = displayItems[i].portraitIndex;
				dataID = displayItems[i].dataID;
			}
		}

		return dataID;
	}


	/// <summary>
	/// In single mode the previous id is deselected without an event and the list is emptied, so
	/// the new pick replaces it. Otherwise the id is added only while under the cap. With a cap of
	/// 2 and two ids picked, a third tap adds nothing and raises no event.
	/// </summary>
	protected void OnSelectItemProc(long instanceID, bool sendEvent = true)
	{
		if (maxSelectCount == 1)
		{
			if (selectedItems.Count > 0)
			{
				long index = selectedItems[0];
				OnNonSelectItemProc(index, false);

				selectedItems.Clear();
			}
		}
		
		if (maxSelectCount == -1 || selectedItems.Count < maxSelectCount)
		{
			selectedItems.Add(instanceID);

			if (sendEvent)
			{
				// The event is copied to a local before the null check and the call.
				OnSelectItemHandler selectEvent = OnSelectItemEvent;
				if (selectEvent != null)
				{
					var dataItem = GetItemAtId(instanceID);
					selectEvent(dataItem, true);
				}
			}
			
            var p = GetPortraitAtId(instanceID);
            if (p != null)
				UpdateItemAtData(p, p.curItem);
		}
	}

	

	/// <summary>
	/// After removing the id and redrawing its icon, the remaining icons are renumbered by their
	/// new positions. Removing 3 from [7, 3, 9] makes 7 show 1 and 9 show 2.
	/// </summary>
	protected void OnNonSelectItemProc(long instanceID, bool sendEvent = true)
	{
		selectedItems.Remove(instanceID);

		if (sendEvent && OnSelectItemEvent != null)
		{
			var dataItem = GetItemAtId(instanceID);
			OnSelectItemEvent(dataItem, false);
		}

		var p = GetPortraitAtId(instanceID);
		if (p != null)
			UpdateItemAtData(p, p.curItem);

		for (int i = 0; i < selectedItems.Count; i++)
		{
			PortraitIconBase portrait = GetPortraitAtId(selectedItems[i]);
			
			if (portrait == null)
				continue;
			
			// selectID가 0 이상일 때만 display 됨. 이 숫자를 넣어서 holer에서 display 하는 방식으로. 근데 indices 개념으로
			int selectID = i;
			portrait.UpdateDisplayAtSelectWithNumber(true, selectID + 1);
		}
	}

	/// <summary>
	/// Tells listeners that nothing is selected by sending a null item with false.
	/// </summary>
	protected void OnEmptySelectItemEvent()
	{
		if (OnSelectItemEvent != null)
			OnSelectItemEvent(null, false);
	}

	/// <summary>
	/// Toggles on the icon's own isSelected state. Icons without an item are ignored.
	/// </summary>
	protected virtual void OnSelectItem(PortraitIconBase portrait)
	{
		if (portrait == null || portrait.curItem == null)
			return;

		long instanceID = portrait.curItem.instanceId;
		if (portrait.isSelected == false)
		{
			OnSelectItemProc(instanceID, true);
		}
		else
		{
			OnNonSelectItemProc(instanceID, true);
		}
	}

	protected virtual void OnlongTablItem(PortraitIconBase portrait)
	{
		if (portrait == null || portrait.curItem == null)
			return;

		if (OnLongTablItemEvent != null)
			OnLongTablItemEvent(portrait.curItem);
	}

	/// <summary>
	/// Set while the list is dragged. It is cleared 0.05 seconds after the drag ends, through
	/// EndDrag.
	/// </summary>
	protected bool isScrollDragging = false;

	protected void OnScrollDragging(float val)
	{
		isScrollDragging = true;
	}

	protected void OnScrollDragEnd()
	{
		StartCoroutine(EndDrag());
	}

	IEnumerator EndDrag()
	{
		yield return new WaitForSeconds(0.05f);
	
		isScrollDragging = false;
	}

	/// <summary>
	/// Raises a deselect event for every selected id, then clears selection and blocked state and
	/// redraws. It does not remove the item data itself.
	/// </summary>
	public void SellItems()
	{
		OnSelectItemHandler evt = OnSelectItemEvent;
		for (int i = 0; i < selectedItems.Count; i++)
		{
			if (evt != null)
				evt(GetItemAtId(selectedItems[i]), false);
		}

		ClearSelectAndImpossible();
		UpdateAllItemAtCurrentIndex();
	}

	/// <summary>
	/// The ids are copied before the clear. UpdateItemAtInstanceId reads selectedItems, so
	/// redrawing after the clear shows those icons as unselected.
	/// </summary>
	public void ClearSelectItems(bool isUpdateDisplay = false)
	{
		List<long> displaySelectedlist = new List<long>();

		if (isUpdateDisplay)
		{
			for (int i = 0; i < selectedItems.Count; i++)
			{
				displaySelectedlist.Add(selectedItems[i]);
			}			
		}
		
		selectedItems.Clear();
		
		if (isUpdateDisplay)
		{
			for (int t = 0; t < displaySelectedlist.Count; t++)
			{
				UpdateItemAtInstanceId(displaySelectedlist[t]);
			}
		}
		
		displaySelectedlist.Clear();
	}

	/// <summary>
	/// Ignores -1 and ids already present. It does not redraw.
	/// </summary>
	public void AddSelectItem(long instanceId)
	{
		if (instanceId == -1)
			return;

		if (selectedItems.Contains(instanceId))
			return;

		selectedItems.Add(instanceId);
	}

	public void RemoveSelectItem(long instanceId)
	{
		if (instanceId == -1)
			return;
		
		selectedItems.Remove(instanceId);
	}

	protected void SaveSelectItems()
	{
		saveSelectedItems.Clear();
		for (int i = 0; i < selectedItems.Count; i++)
		{
			saveSelectedItems.Add(selectedItems[i]);
		}
	}

	/// <summary>
	/// Restores the snapshot without redrawing. Callers refresh the display themselves.
	/// </summary>
	protected void LoadSelectItems()
	{
		selectedItems.Clear();
		for (int i = 0; i < saveSelectedItems.Count; i++)
		{
			selectedItems.Add(saveSelectedItems[i]);
		}
	}

	/// <summary>
	/// The index counts only selectable icons, in displayItems order. For icons [A blocked, B, C],
	/// index 1 picks C. The id is added only when a listener exists.
	/// </summary>
	public void RequestItemAtIndex(int index)
	{
		int currentIndex = 0;
		for (int i = 0; i < displayItems.Count; ++i)
		{
			if (displayItems[i].isImpossibleSelected)
				continue;

			if (currentIndex == index)
			{
				if (OnSelectItemEvent != null)
				{
					OnSelectItemEvent(displayItems[i].curItem, true);

					if (displayItems[i].curItem != null)
					{
						selectedItems.Add(displayItems[i].curItem.instanceId);
						UpdateItemAtData(displayItems[i], displayItems[i].curItem);
					}
				}
				break;
			}

			currentIndex++;
		}
	}

	/// <summary>
	/// Needs a listener. A blocked icon on screen, or an id with no data, is reported with a null
	/// item and nothing is selected.
	/// </summary>
	public void RequestItemAtInstanceID(long instanceId)
	{
		if (OnSelectItemEvent == null)
			return;

		// 지금 portrait이 화면에 있는놈이어야지만 사용 가능
		var p = GetPortraitAtId(instanceId);
		if (p != null && p.isImpossibleSelected)
		{
			OnSelectItemEvent(null, true);
			return;
		}

		var item = GetItemAtId(instanceId);
		if (item == null)
		{
			OnSelectItemEvent(null, true);
			return;
		}
			

		// select는 추가
		OnSelectItemProc(instanceId);
	}

	/// <summary>
	/// Looks the id up in the creature inventory and stops if it is not found. Otherwise the id is
	/// added and its icon redrawn.
	/// </summary>
	public virtual void SelectItemAtInstanceId(long instanceId)
	{
		InventoryCreatureData data = InventoryCreatureManager.instance.GetItem(instanceId);
		if (data == null)
			return;
		
		selectedItems.Add(data.instanceId);

		UpdateItemAtInstanceId(data.instanceId);
	}

	#endregion

	public void ResetPositionAtCurrent()
	{
		uiItemSlotParent.ResetPositionAtCurrent();
	}

	#region impossible

	/// <summary>
	/// Clears both blocking layers. Icons keep their look until the next redraw.
	/// </summary>
	public virtual void ClearImpossible()
	{
		impossibelItems.Clear();
		impossibleFlag = 0;
	}

	public void AddImpossibleAsFlag(ImpossibleSelectFlag flag)
	{
		impossibleFlag |= flag;
	}

	/// <summary>
	/// Duplicates are ignored.
	/// </summary>
	public void AddImpossibleAsId(long instanceId)
	{
		if (impossibelItems.Contains(instanceId))
			return;
		impossibelItems.Add(instanceId);
	}

	public virtual void AddimpossibleAtDataID(int dataId)
	{

	}

    /// <summary>
    /// Returns the object of the first icon whose dataID counts as the same creature under
    /// GameRule.IsSameCreature. Destroyed entries are skipped. Returns null when nothing matches.
    /// </summary>
    public GameObject GetPortraitObject(int creatureId)
    {
        for (int i = 0; i < displayItems.Count; i++)
        {
            if (displayItems[i] == null)
                continue;

            var result = GameRule.IsSameCreature(displayItems[i].dataID, creatureId);
            if (result)
                return displayItems[i].gameObject;
        }
        return null;
    }

    /// <summary>
    /// Does nothing while GUIManager reports isActiveOffDirect.
    /// </summary>
    public void InitIllustAtlas()
    {
        if (GUIManager.instance != null && GUIManager.instance.isActiveOffDirect)
            return;

        for (int i = 0; i < displayItems.Count; ++i)
        {
            displayItems[i].ClearIllust();
        }
    }

    /// <summary>
    /// Only the first icon is checked, as the sign for the whole list.
    /// </summary>
    protected bool IsInitIllustAtlas()
    {
        if (GUIManager.instance != null && GUIManager.instance.isActiveOffDirect)
            return false;

        if (displayItems.Count >= 1 && displayItems[0].isClearIllust())
            return true;

        return false;
    }

    #endregion
}
