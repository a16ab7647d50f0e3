using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One tab of the shop window: the shop rows of the tab, in display order, in a scrolled list of
/// ShopListItem entries. Subclasses add their own conditions (IsEanableSpecificCondition) and list
/// variants.
/// </summary>
public class ShopListGUI : WindowGUI
{
	#region Variable_Member

	[SerializeField]
	protected UIScrollView2			scrollView;

	protected List<ShopData>		shopDataList		= new List<ShopData>();
	protected ShopDataTabMenu		currentShopTab		= ShopDataTabMenu.None;
	protected GameObject			shopListItem		= null;

	private GameObject				_pickUpTutorialItemGo = null;
	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// The entry the shop tutorial points at: the tutorial's shop item when it is in the list,
	/// otherwise the first entry.
	/// </summary>
	public GameObject pickUpTutorialItemGo { get { return _pickUpTutorialItemGo; } }

	public ShopDataTabMenu shopTab { get { return currentShopTab; } }
	#endregion // Property

	protected override void OnEnable()
	{
		base.OnEnable();

		if (scrollView != null && shopDataList.Count > 0)
			scrollView.UpdateItemCallback();
	}

	#region List

	/// <summary>
	/// Lists the shop rows of the tab that pass IsEanableSpecificCondition, in display order.
	/// </summary>
	public virtual void InitShop(ShopDataTabMenu shopTab)
	{
		shopDataList.Clear();
		currentShopTab = shopTab;
		_pickUpTutorialItemGo = null;

		for (int i = 0; i < ShopDataManager.instance.data.Length; i++)
		{
			ShopData shopData = ShopDataManager.instance.data[i];
			if (shopData == null || shopData.tap != (int)shopTab)
				continue;

			if (IsEanableSpecificCondition(shopData) == false)
				continue;

			shopDataList.Add(shopData);
		}

		shopDataList.Sort(new ShopItemDisplaySort());

		WidgetGUIPrefabs widgetPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		shopListItem = widgetPrefab.shopListItem.gameObject;
		EnableListItemVariant(shopListItem, shopTab);

		if (scrollView == null)
			return;

		scrollView.Init(shopDataList.Count, UpdateItemsAsDraggable, shopListItem);
		scrollView.UpdateItemCallback();
	}

	/// <summary>
	/// The coin and equipment tabs use their own entry variant on the shared prefab.
	/// </summary>
	protected virtual void EnableListItemVariant(GameObject prefab, ShopDataTabMenu shopTab)
	{
		ShopCoinListItem coinItem = prefab.GetComponent<ShopCoinListItem>();
		ShopEquipListItem equipItem = prefab.GetComponent<ShopEquipListItem>();
		ShopRecommendListItem recommendItem = prefab.GetComponent<ShopRecommendListItem>();
		ShopListItem listItem = prefab.GetComponent<ShopListItem>();

		bool isCoin = (shopTab == ShopDataTabMenu.Coin) && coinItem != null;
		bool isEquip = (shopTab == ShopDataTabMenu.Equip) && equipItem != null;

		if (coinItem != null) coinItem.enabled = isCoin;
		if (equipItem != null) equipItem.enabled = isEquip;
		if (recommendItem != null) recommendItem.enabled = false;
		if (listItem != null) listItem.enabled = (isCoin == false && isEquip == false);
	}

	/// <summary>
	/// Rows the tab shows beside the tab itself; every row by default.
	/// </summary>
	protected virtual bool IsEanableSpecificCondition(ShopData shopData)
	{
		return true;
	}

	protected virtual void UpdateItemsAsDraggable(UIListItem item, int index)
	{
		if (item == null || item.Target == null)
			return;

		if (index < 0 || index >= shopDataList.Count)
		{
			item.Target.SetActive(false);
			return;
		}

		item.Target.SetActive(true);

		ShopData shopData = shopDataList[index];
		ShopListItem[] listItems = item.Target.GetComponents<ShopListItem>();
		for (int i = 0; i < listItems.Length; ++i)
		{
			if (listItems[i].enabled)
				listItems[i].SetShopData(shopData);
		}

		if (_pickUpTutorialItemGo == null || (ShopManager.instance.isShowTutorialShopData() && index == 0))
			_pickUpTutorialItemGo = item.Target;
	}
	#endregion // List
}
