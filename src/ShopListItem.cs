/*
 * Fills one shop list entry from a ShopData row and turns a tap on its select button into a
 * purchase request. ShopListGUI calls SetShopData on each visible scroll slot, which stores the
 * row in currentShopData. OnClickSelect later reads that stored row, so a tap before any row is
 * set does nothing. The click handler is attached in OnEnable and detached in OnDisable, so only
 * an active entry reacts to taps.
 */
using UnityEngine;

/// <summary>
/// One entry of a shop list: the item's picture and name, its price and tags. Tapping it asks to
/// buy it through ShopManager, which checks the price and the limits first. The coin, equipment
/// and recommend entries are variants on the same prefab.
/// </summary>
public class ShopListItem : WindowGUI
{
	#region Variable_Member

	[SerializeField]	protected UILabel			titleLabel;
	[SerializeField]	protected UISprite			shopItemSpriteRecommend;
	[SerializeField]	protected UISprite[]		uiFrameSprites			= new UISprite[0];
	[SerializeField]	protected UIButton			selectButton;
	[SerializeField]	protected SpriteOnOff		uiRecommendButton;
	/// <summary>
	/// Colour lists indexed by the row's frame value; SetColor reads them, and a null reference
	/// leaves every prefab colour unchanged.
	/// </summary>
	[SerializeField]	protected ShopListColors	uiListColors;

	[SerializeField]	protected UILabel			uiCashPriceLabel;
	[SerializeField]	protected UILabel			uiGoldPriceLabel;
	[SerializeField]	protected UILabel			uiRealMoneyLabel;
	[SerializeField]	protected UILabel			uiCountLabel;

	[SerializeField]	protected GameObject		newShopProduct;
	[SerializeField]	protected GameObject		hotShopProduct;
	[SerializeField]	protected GameObject		cashParentGameObject;
	[SerializeField]	protected GameObject		friendPointParentGameObject;
	[SerializeField]	protected GameObject		coinPriceParentGameObject;
	[SerializeField]	protected GameObject		realMoneyGameObject;
	[SerializeField]	protected GameObject		geneImageParent;
	[SerializeField]	protected GameObject		portraitParentObject;
	[SerializeField]	protected GameObject		goldCountLabelParentGo;
	[SerializeField]	protected GameObject		manastoneCountLabelParentGo;
	[SerializeField]	protected GameObject		currentMonsterCountParent;
	[SerializeField]	protected GameObject		firstPurchaseLabelParent;
	[SerializeField]	protected GameObject		disablePurchase;

	/// <summary>
	/// Set on every SetShopData call, null included, and read by OnClickSelect to decide what to
	/// buy.
	/// </summary>
	protected ShopData								currentShopData			= null;
	#endregion // Variable_Member

	#region Property

	public ShopData shopData { get { return currentShopData; } }
	#endregion // Property

	#region MonoBehaviour

	protected override void OnEnable()
	{
		base.OnEnable();

		// Pairing this with the removal in OnDisable keeps one handler per active period, so a
		// re-enabled entry does not fire OnClickSelect twice.
		if (selectButton != null)
			UIEventListener.Get(selectButton.gameObject).onClick += OnClickSelect;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (selectButton != null)
			UIEventListener.Get(selectButton.gameObject).onClick -= OnClickSelect;
	}
	#endregion // MonoBehaviour

	#region Display

	public virtual void SetShopData(ShopData shopData)
	{
		// Stored before the null check, so a null row makes later taps do nothing while the labels
		// keep their previous text.
		currentShopData = shopData;
		if (shopData == null)
			return;

		if (titleLabel != null)
			titleLabel.text = shopData.name;

		if (shopItemSpriteRecommend != null)
		{
			shopItemSpriteRecommend.atlas = AtlasManager.GetAtlasAsShopData(shopData);
			shopItemSpriteRecommend.spriteName = SpriteManager.GetSpriteAsShopData(shopData);
			shopItemSpriteRecommend.gameObject.SetActive(true);
		}

		SetColor(shopData.frame);

		SetActive(newShopProduct, shopData.iconTag == (int)ShopIconTag.New);
		SetActive(hotShopProduct, shopData.iconTag == (int)ShopIconTag.Hot);
		// The first-purchase label shows only while the row has a bonus above zero and the shop id
		// has not yet been bought.
		SetActive(firstPurchaseLabelParent, shopData.firstBonus > 0 && ShopManager.instance.IsHaveFirstPurchase(shopData.shopId) == false);

		// A price counts only when it is a valid value and above zero, and each counted price
		// turns on its own group. For example, goldPrice 0 hides the gold group even if other
		// prices show.
		bool isCash = Global.IsValidValue(shopData.cashPrice) && shopData.cashPrice > 0;
		bool isGameCash = Global.IsValidValue(shopData.gamecashPrice) && shopData.gamecashPrice > 0;
		bool isGold = Global.IsValidValue(shopData.goldPrice) && shopData.goldPrice > 0;
		bool isFriendPoint = Global.IsValidValue(shopData.friendPrice) && shopData.friendPrice > 0;
		bool isCoin = Global.IsValidValue(shopData.coinPrice) && shopData.coinPrice > 0;

		SetActive(realMoneyGameObject, isCash);
		SetActive(cashParentGameObject, isGameCash);
		SetActive(goldCountLabelParentGo, isGold);
		SetActive(friendPointParentGameObject, isFriendPoint);
		SetActive(coinPriceParentGameObject, isCoin);

		if (uiRealMoneyLabel != null && isCash)
			uiRealMoneyLabel.text = ShopManager.instance.GetRealPriceString(shopData.cashPrice);

		if (uiCashPriceLabel != null && isGameCash)
			uiCashPriceLabel.text = ShopManager.instance.StrShopPrice(shopData.gamecashPrice, shopData.sale);

		if (uiGoldPriceLabel != null && isGold)
			uiGoldPriceLabel.text = ShopManager.instance.StrShopPrice(shopData.goldPrice, shopData.sale);

		// The shown count adds the bonus, so count 100 with countBonus 20 shows 120.
		if (uiCountLabel != null)
			uiCountLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count + shopData.countBonus);

		SetActive(disablePurchase, ShopManager.instance.IsEnableDailyPurchase(shopData.shopId, false) == false);
	}

	/// <summary>
	/// Colours of the entry by the frame column of the shop row; frames past the colour lists keep
	/// the prefab colours.
	/// </summary>
	protected void SetColor(byte frame)
	{
		if (uiListColors == null)
			return;

		if (titleLabel != null && uiListColors.titleColor != null && frame < uiListColors.titleColor.Length)
			titleLabel.color = uiListColors.titleColor[frame];

		// Frame sprite i takes colour list i, so sprites after the fourth keep their prefab
		// colours.
		Color[][] spriteColors = new Color[][] { uiListColors.spriteColor1, uiListColors.spriteColor2, uiListColors.spriteColor3, uiListColors.spriteColor4 };
		for (int i = 0; i < uiFrameSprites.Length && i < spriteColors.Length; ++i)
		{
			if (uiFrameSprites[i] == null || spriteColors[i] == null || frame >= spriteColors[i].Length)
				continue;

			uiFrameSprites[i].color = spriteColors[i][frame];
		}
	}

	private static void SetActive(GameObject go, bool isActive)
	{
		if (go != null)
			go.SetActive(isActive);
	}
	#endregion // Display

	#region Event

	/// <summary>
	/// Asks to buy the entry: a real-money entry goes to the store, a gold entry is checked against
	/// the lord's gold, a jewel entry goes to ShopManager, which checks its price.
	/// </summary>
	protected virtual void OnClickSelect(GameObject go)
	{
		if (currentShopData == null)
			return;

		if (ShopManager.instance.IsEnableDailyPurchase(currentShopData.shopId) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Checked in this order: a row with both a cash and a gold price goes to the store. Unlike
		// the display, these checks test only for a value above zero.
		if (currentShopData.cashPrice > 0)
			InAppPurchaseManager.instance.Purchase(currentShopData.shopId);
		else if (currentShopData.goldPrice > 0)
		{
			// The buy request goes out only when the gold check passes, with the shop id as
			// uppercase hex and no prefix. For example, id 6699 is sent as "1A2B".
			if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Gold, currentShopData.goldPrice))
				NetworkManager.instance.SendShopBuy(currentShopData.shopId.ToString("X"));
		}
		else
			ShopManager.instance.PurchaseShopData(currentShopData.shopId);
	}
	#endregion // Event
}
