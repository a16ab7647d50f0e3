using UnityEngine;

/// <summary>
/// Equipment page of the shop. The equipment capsules are listed by grade, lowest first.
/// </summary>
public class ShopEquipGUI : ShopListGUI
{
	private int _selectedGrade = -1;
	public int selectedGrade { get { return _selectedGrade; } }

	/// <summary>
	/// Brings the capsule of one grade to the top of the list.
	/// </summary>
	public void ClickEquipShopAtGrade(int grade)
	{
		if (shopDataList == null || shopDataList.Count == 0)
			return;

		_selectedGrade = Mathf.Clamp(grade, 0, shopDataList.Count - 1);
		scrollView.ScrollMoveFirstAtIndex(_selectedGrade);
	}
}
