/*
 * Shop list row for the recommended tab. SetShopData shows the name, the sprite for that shop
 * data, the frame color and a New or Hot tag, hides every price, count and portrait group, then
 * shows the recommend button. Clicking the row opens the result alarm message box for that shop ID
 * unless it is already open.
 */
using UnityEngine;

public class ShopRecommendListItem : ShopListItem
{
	[SerializeField]
	private GameObject uiCashGroup;

	protected override void Awake()
	{
		uiRecommendButton.SetLabel(StringTableManager.GetString(UIText.RecommendButotnTitle));
	}

	protected override void OnEnable()
	{
		// The click handler is bound on each enable and removed on disable, so re-enabling does
		// not add it twice.
		UIEventListener.Get(selectButton.gameObject).onClick += OnClickSelect;
	}
	
	protected override void OnDisable()
	{
		if (selectButton != null) 
			UIEventListener.Get(selectButton.gameObject).onClick -= OnClickSelect;
	}

	protected override void Start() {}

	protected override void OnDestroy()
	{
		shopItemSpriteRecommend.Clear();
	}

	public override void SetShopData(ShopData shopData)
	{
		currentShopData			= shopData;
		titleLabel.text			= shopData.name;

		UIAtlas savedAtlas		= AtlasManager.GetAtlasAsShopData(shopData);
		string savedSprite		= SpriteManager.GetSpriteAsShopData(shopData);
		
		// The sprite is only applied when the recommend sprite reference is assigned.
		if (shopItemSpriteRecommend != null)
		{
			shopItemSpriteRecommend.atlas		= savedAtlas;
			shopItemSpriteRecommend.spriteName	= savedSprite;

			shopItemSpriteRecommend.gameObject.SetActive(true);
		}

		SetColor(shopData.frame);

		newShopProduct.SetActive(false);
		hotShopProduct.SetActive(false);
		cashParentGameObject.SetActive(false);
		friendPointParentGameObject.SetActive(false);
		coinPriceParentGameObject.SetActive(false);
		realMoneyGameObject.SetActive(false);
		geneImageParent.SetActive(false);
		portraitParentObject.SetActive(false);
		goldCountLabelParentGo.SetActive(false);
		manastoneCountLabelParentGo.SetActive(false);
		currentMonsterCountParent.SetActive(false);
		firstPurchaseLabelParent.SetActive(false);
		// The parent of the gene image group is hidden as well as the group itself.
		geneImageParent.transform.parent.gameObject.SetActive(false);
		disablePurchase.SetActive(false);
		uiCashGroup.SetActive(false);

		int iconTag = shopData.iconTag;

		// Tags other than None, New and Hot keep both markers hidden, as reset above.
		switch (iconTag)
		{
			case (int)ShopIconTag.None:					newShopProduct.SetActive(false);	hotShopProduct.SetActive(false); break;
			case (int)ShopIconTag.New:					newShopProduct.SetActive(true);		hotShopProduct.SetActive(false); break;
			case (int)ShopIconTag.Hot:					newShopProduct.SetActive(false);	hotShopProduct.SetActive(true); break;
		}

		uiRecommendButton.gameObject.SetActive(true);
	}

	protected override void OnClickSelect(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Raises the create event for the alarm window before looking it up and showing it.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIResultAlram);

		MessageBoxGUIResultAlram msgWindow		= GUIManager.instance.GetWindow(WindowType.MessageBoxGUIResultAlram) as MessageBoxGUIResultAlram;

		// If the alarm window is already open, the click is ignored and the open message stays as
		// it is.
		if (msgWindow.isOpened)	
			return;
				
		MessageAlramBoxData messageBoxData		= new MessageAlramBoxData();

		messageBoxData.SetMessageBoxAsShop(currentShopData.shopId);

		msgWindow.Show(messageBoxData);
	}
}
