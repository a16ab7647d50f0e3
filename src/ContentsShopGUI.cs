using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A contents shop window (honor, event coin, guild and gold shops): the rows of its content in
/// ShopContentsDataManager, one ContentsShopListItem each. The content is the one
/// ContentsShopManager names on opening, kept for a reopening that names none.
/// </summary>
public class ContentsShopGUI : WindowGUI
{
	[SerializeField] private UIScrollView2 scrollView;

	private ShopContentMenuType contentMenu = ShopContentMenuType.None;
	private List<ShopContentsData> shopContentsList = new List<ShopContentsData>();

	public override bool OpenWindow()
	{
		if (ContentsShopManager.instance.openTabMenu != ShopContentMenuType.None)
		{
			contentMenu = ContentsShopManager.instance.openTabMenu;
			ContentsShopManager.instance.SetOpenUITab(ShopContentMenuType.None, 0);
		}

		shopContentsList.Clear();
		foreach (ShopContentsData data in ShopContentsDataManager.instance.data)
		{
			if (data.content == (int)contentMenu)
				shopContentsList.Add(data);
		}

		GameObject listItem = ResourceManager.LoadGUIPrefab("WidgetGroup/ContentsShopListItem");
		scrollView.Init(shopContentsList.Count, UpdateItemsAsDraggable, listItem);
		scrollView.UpdateItemCallback();

		return base.OpenWindow();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		item.Target.GetComponent<ContentsShopListItem>().SetShopContentsData(shopContentsList[index]);
	}
}
