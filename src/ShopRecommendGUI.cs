/*
 * Recommended shop tab. InitShop collects the shop table entries of the given tab that pass the
 * base class's condition check and IsVisibleCondition, then sorts them. It then switches the
 * shared list item prefab to use only its recommend component and initializes the scroll view with
 * that count.
 */
using UnityEngine;


public class ShopRecommendGUI : ShopListGUI
{
	private const int expeditionLevelLimit	= 10;
	private const int gameFriendLimit		= 100;

	#region Base mono

	void Awake() 
	{
	}

	void OnEnable() 
	{
	}

	void OnDisable() 
	{
	}

	void Start() 
	{
	}

	void OnDestroy()
	{	
	}

	#endregion

	#region Draggable
	public override void InitShop(ShopDataTabMenu shopTab)
	{
		// The list is rebuilt from scratch on each InitShop, so switching tabs does not mix
		// entries.
		shopDataList.Clear();
		currentShopTab = shopTab;

		for (int i = 0; i < ShopDataManager.instance.data.Length; i++)
		{
			ShopData shopData = ShopDataManager.instance.data[i];

			if(shopData.tap != (int)shopTab)
				continue;

			if (IsEanableSpecificCondition(shopData) == false)
				continue;			

			if(IsVisibleCondition(shopData.shopId) == false)
				continue;

			shopDataList.Add(shopData);
		}

		shopDataList.Sort(new ShopItemDisplaySort());
		
		WidgetGUIPrefabs widgetPrefab	= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		
		shopListItem 						= widgetPrefab.shopListItem.gameObject;		
		// The components are toggled on the shared prefab itself, so the rows the scroll view
		// creates from it use the recommend item and have the other item types disabled.
		shopListItem.GetComponent<ShopListItem>().enabled			= false;
		shopListItem.GetComponent<ShopCoinListItem>().enabled		= false;
		shopListItem.GetComponent<ShopEquipListItem>().enabled		= false;
		shopListItem.GetComponent<ShopRecommendListItem>().enabled	= true;

		scrollView.Init(shopDataList.Count, UpdateItemsAsDraggable, shopListItem);

		scrollView.UpdateItemCallback();
	}

	#endregion
	
	bool IsVisibleCondition(int shopID)
	{
		// If the conversion throws, decShopID stays -1 and the lookup below runs with -1.
		int decShopID = -1;

		try
		{
			decShopID = DataFunc.ConvertDecToHex(shopID);
		}
		catch { }

		OpenPopup openData = OpenPopupManager.instance.GetDataDungeonIndex(decShopID, 1);

		if (openData == null)
			return false;

		// Example: an entry placed at ExpeditionLevel is hidden once the expedition level reaches
		// 10, and one at FriendAddShop is hidden once maxGameFriend reaches 100. Any other place
		// stays visible whenever an open-popup entry exists.
		if (openData.place == (int)ShopRecommendMoveMenu.ExpeditionLevel)
		{
			if (ExpeditionManager.instance.expeditionLevel >= expeditionLevelLimit) 
				return false;
		}
		else if (openData.place == (int)ShopRecommendMoveMenu.FriendAddShop)
		{
			if (FriendManager.instance.maxGameFriend >= gameFriendLimit) 
				return false;
		}

		return true;
	}

}
