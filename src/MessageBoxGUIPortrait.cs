/*
 * Shows the base message box together with a reward icon, which is created from the shared widget
 * prefab on the first show and reused after that.
 */
using UnityEngine;

public class MessageBoxGUIPortrait : MessageBoxGUI
{
	[SerializeField]private Transform iconParent;
	private RewardIcon rewardIcon;

	public override void Show(ref MessageBoxData data)
	{
		base.Show(ref data);

		if (rewardIcon == null)
		{
			WidgetGUIPrefabs prefabsGUI = (WidgetGUIPrefabs)GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs);

			rewardIcon = Instantiate(prefabsGUI.rewardIconPrefab) as RewardIcon;
			UtilFunc.SetTransform(rewardIcon.gameObject, iconParent, prefabsGUI.rewardIconPrefab.transform);
			rewardIcon.transform.localPosition = Vector3.zero;
			rewardIcon.transform.localScale = Vector3.one;
			rewardIcon.gameObject.SetActive(true);
		}

		// Only the Item icon type fills the icon, using the inventory entry with data.instanceID
		// and its count; other types keep whatever the icon last showed.
		switch (data.messageBoxIconType)
		{
			case MessageBoxIconType.Item:
				{
					InventoryItemData itemdata = InventoryItemManager.instance.GetItem(data.instanceID);
					rewardIcon.ShowIconAsItem(itemdata.data, itemdata.count, false);
				}
				break;
		}
	}

	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		// originPosition takes the OK button's current y and keeps its own x and z. For example,
		// an origin of (100, 0, 0) with the button at y -50 becomes (100, -50, 0) before the base
		// layout uses it.
		originPosition = new Vector3(originPosition.x, uiOKButton.transform.localPosition.y, originPosition.z);

		base.ChangeButtonState(type);
	}
}
