/*
 * Serves as the base for small creature lists. The scroll view calls UpdateItemsAsDraggable for
 * each recycled row, which fills the row through the overridable UpdateItemAtIndex. It also
 * registers the row once in scrollItems, so UpdateAllItemAtCurrentIndex can redraw every known row
 * at its stored index.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryCreatureSmallComponent : MonoBehaviour
{
    [HideInInspector]
	public List<InventoryCreatureSmallItem> scrollItems = new List<InventoryCreatureSmallItem>();

	public virtual void Sort()
	{	
	}

	public void UpdateAllItemAtCurrentIndex()
	{
        for (int i = 0; i < scrollItems.Count; ++i)
        {
            UpdateItemAtIndex(scrollItems[i], scrollItems[i].portraitIndex);
        }
	}

	public virtual bool IsSelectedMercenary(long instanceID)
    {
		return false;
	}

	public void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		InventoryCreatureSmallItem smallItem = item.Target.GetComponent<InventoryCreatureSmallItem>();
		
		// An invalid index hides the row instead of filling it.
		if (Global.IsInvalidValue(index))
		{
			smallItem.gameObject.SetActive(false);
			return;
		}
		
		UpdateItemAtIndex(smallItem, index);
		
		if (!scrollItems.Contains(smallItem))
		{
			// Removing the handler before adding it keeps a single OnSelectItem subscription per
			// row, even if a row is registered again.
			smallItem.OnSelectItem -= OnSelectItem;
			smallItem.OnSelectItem += OnSelectItem;
			
			scrollItems.Add(smallItem);
		}
	}

	public virtual void UpdateItemAtIndex(InventoryCreatureSmallItem listItem, int index)
	{	
	}

	protected virtual void OnSelectItem(long instanceID, bool isSelect)
	{
	}
}
