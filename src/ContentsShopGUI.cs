using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A contents shop window (honor, event coin, guild and gold shops): the rows of its content in
/// ShopContentsDataManager, one ContentsShopListItem each. The content is the one
/// ContentsShopManager names on opening, kept for a reopening that names none. The top bar shows
/// the shop's coins and its close goes back to the window the shop was opened from; a purchase
/// refreshes the rows.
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

		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfo.OpenWindow();
		lordInfo.InitAsMenu(GetMenuType());
		lordInfo.OnCloseButtonInLordInfoEvent += OnCloseButtonPressed;
		EventGenerator.instance.OnContentsShopEvent += OnContentsShopEvent;

		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		LordInfoGUI lordInfo = GUIManager.instance.GetWindow(WindowType.LordInfo) as LordInfoGUI;
		lordInfo.CloseWindow();
		lordInfo.OnCloseButtonInLordInfoEvent -= OnCloseButtonPressed;
		EventGenerator.instance.OnContentsShopEvent -= OnContentsShopEvent;

		return base.CloseWindow();
	}

	private MenuType GetMenuType()
	{
		switch (contentMenu)
		{
		case ShopContentMenuType.Honor:
			return MenuType.PVPHonorShop;
		case ShopContentMenuType.CoinEvent:
			return MenuType.CoinEventShop;
		case ShopContentMenuType.Guild:
			return MenuType.GuildShop;
		default:
			return MenuType.GoldShopTab1;
		}
	}

	private void OnCloseButtonPressed()
	{
		CloseWindow();

		switch (contentMenu)
		{
		case ShopContentMenuType.Honor:
			EventGenerator.instance.UpdatePVPPopupGUIClosed(WindowType.ContentsShop);
			break;
		case ShopContentMenuType.CoinEvent:
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
			break;
		case ShopContentMenuType.Guild:
			GUIManager.instance.OpenWindow(WindowType.GuildLobbyGUI);
			break;
		case ShopContentMenuType.Gold:
			GUIManager.instance.OpenWindow(WindowType.DefenseList);
			break;
		}
	}

	private void OnContentsShopEvent(ContentsShopEvent contentsShopEvent, int shopID, int itemID)
	{
		if (contentsShopEvent == ContentsShopEvent.PurchaseComplete)
			scrollView.UpdateItemCallback();
	}

	private void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		item.Target.GetComponent<ContentsShopListItem>().SetShopContentsData(shopContentsList[index]);
	}
}
