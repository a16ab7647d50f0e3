/*
 * Coin shop list that, when enabled, scrolls to the entry matching ShopManager's start item before
 * running the base setup. It also hides gene items without a valid needCount unless the same
 * creature is already owned.
 */
using UnityEngine;

public class ShopCoinGUI : ShopListGUI
{
	protected override void OnEnable()
	{
		int targetItemID = ShopManager.instance.startItemID;

		if(Global.IsValidValue(targetItemID))
		{
			for(int i=0 ; i<shopDataList.Count ; ++i)
			{
				if(shopDataList[i].itemId == targetItemID)
				{
					scrollView.ScrollMoveFirstAtIndex(i);
					break;
				}
			}
		}

		base.OnEnable();
	}

	protected override bool IsEanableSpecificCondition(ShopData shopData)
	{
		GeneData geneData = GeneDataManager.instance.GetGeneData(shopData.itemId);
		if(geneData != null)
		{
			if(Global.IsInvalidValue(geneData.needCount))
			{
				if(InventoryCreatureManager.instance.GetItemAsSameCreature(geneData.geneID) == null)
				{
					return false;
				}
			}
		}

		return true;
	}
}
