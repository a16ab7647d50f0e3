using UnityEngine;

/// <summary>
/// Costume page of the shop. Lord costumes come first in the list, hero costumes after them.
/// </summary>
public class ShopCostumeGUI : ShopListGUI
{
	/// <summary>
	/// Scrolls back to the lord costumes at the head of the list.
	/// </summary>
	public void SelectLordCostume()
	{
		if (shopDataList == null || shopDataList.Count == 0)
			return;

		scrollView.ScrollMoveFirstAtIndex(0);
	}
}
