/*
 * Drives one package card: it lays out item elements, shows the name and prices, and takes the
 * player through the purchase flow. SetItemCount must run before SetItemData, because the first
 * creates the item elements and the second fills them from the product's item dictionary. A buy
 * click passes through ConfirmPurchaseProcess, an age check for real-money products, and
 * OnContinuePurchaseProcess, which builds a message and opens a confirm box. An OK result either
 * starts an in-app purchase or sends a game-cash buy request. Click handlers are attached in
 * OnEnable and detached in OnDisable, so the subscriptions follow the card's active state.
 */
using UnityEngine;

public class PackageShopNewListItem : PackageShopListItem
{    
    [SerializeField]
    private UIButton uiDetail;
    [SerializeField]
    private UIButton buyButton;
    [SerializeField]
    private UIButton buyWithGameCashButton;
    [SerializeField]
    private UILabel uiLabelBunus;
    
    [SerializeField]    
    private GameObject mainItemParents;
    [SerializeField]
    private GameObject subItemParents;
    /// <summary>
    /// Layout roots for 2 to 6 items. SetItemCount activates entry itemCount - 2, so three items
    /// turn on element 1.
    /// </summary>
    [SerializeField]
    private GameObject[] ItemsParents = new GameObject[5];
    
    PackageShopNewMainElement[] mainItems;
    PackageShopNewSubElement[] subItems;

    /// <summary>
    /// Slot anchors for each item count, used by SetItemCount to place elements. items6 serves
    /// every count of six or more.
    /// </summary>
    [SerializeField]
    private GameObject[] items2;
    [SerializeField]
    private GameObject[] items3;
    [SerializeField]
    private GameObject[] items4;
    [SerializeField]
    private GameObject[] items5;
    [SerializeField]
    private GameObject[] items6;
    public float mainInterval = 75.0f;
    public float subInterval = 36.3f;
    int mainItemCount;
    int subItemCount;

    private GameObject _itemParent;
    /// <summary>
    /// Object the detail popup is reparented under. PackageShopNewGUI sets it to its own parent
    /// when it creates the card.
    /// </summary>
    public GameObject itemParent
    {
        get
        {
            return _itemParent;
        }
        set
        {
            _itemParent = value;
        }
    }

    /// <summary>
    /// Button visibility reads _packageProductData here; a card enabled before SetItemData has run
    /// leaves its buttons as they are.
    /// </summary>
    private void OnEnable()
    {
        if(uiDetail != null)
        {
            // Added on every enable and removed in OnDisable, so each button holds one
            // subscription while the card is active.
            UIEventListener.Get(uiDetail.gameObject).onClick += OnDetailButtonPressed;
        }

        if(buyButton != null)
        {
            // Both buy buttons route to the same handler, so the visible button only changes what
            // is displayed.
            UIEventListener.Get(buyButton.gameObject).onClick += OnBuyButtonPressed;    
        }
        if(buyWithGameCashButton != null)
        {
            UIEventListener.Get(buyWithGameCashButton.gameObject).onClick += OnBuyButtonPressed;
        }

        if(_packageProductData == null || _packageProductData.packageShopData == null)
            return;

        //유료, 게임캐쉬 상품 체크.
        //(true, true) = 티어 상품 (유료+게임캐쉬)
        //(true, false) = 유료 상품
        //(false, true) = 게임캐쉬 상품
        if(_packageProductData.packageShopData.cashPrice > 0 && _packageProductData.packageShopData.gamecashPrice <= 0)
        {
            if(buyButton != null)
            {
                buyButton.gameObject.SetActive(true);
            }            
            if(buyWithGameCashButton != null)
            {
                buyWithGameCashButton.gameObject.SetActive(false);
            }

        }
        else
        {
            if(buyButton != null)
            {
                buyButton.gameObject.SetActive(false);
            }            
            if(buyWithGameCashButton != null)
            {
                buyWithGameCashButton.gameObject.SetActive(true);
            }            
        }
    }

    private void OnDisable()
    {        
        if(uiDetail != null)
        {
            UIEventListener.Get(uiDetail.gameObject).onClick -= OnDetailButtonPressed;
        }

        if(buyButton != null)
        {
            UIEventListener.Get(buyButton.gameObject).onClick -= OnBuyButtonPressed;
        }
        if(buyWithGameCashButton != null)
        {
            UIEventListener.Get(buyWithGameCashButton.gameObject).onClick -= OnBuyButtonPressed;
        }
    }

    public void SetItemCount(int mainCount, int subCount, int index)
    {
        // Stored for the detail popup, which sizes its grid from main plus sub.
        mainItemCount = mainCount;
        subItemCount = subCount;
        indexOfItem = index;

        // The bonus label is hidden on every card, whatever the data.
        uiLabelBunus.gameObject.SetActive(false);

        int itemCount = mainCount + subCount;

        // With fewer than two items no elements are made, and items keeps whatever an earlier call
        // left. On a fresh card that is null, so SetItemData then fills nothing.
        if (itemCount >= 2)
        {
            // Every slot, main or sub, gets a sub-element; the main/sub split only reaches the
            // detail popup.
            items = new PackageShopNewSubElement[itemCount];

            GameObject[] itemSlots = null;

            // Picks the anchor set by count: four items use items4, and six or more share items6.
            if (itemCount == 2) { itemSlots = items2; }
            else if (itemCount == 3) { itemSlots = items3; }
            else if (itemCount == 4) { itemSlots = items4; }
            else if (itemCount == 5) { itemSlots = items5; }
            else if (itemCount >= 6) { itemSlots = items6; }

            for (int i = 0; i < itemCount; i++)
            {
                // The prefab is fetched from the widget prefab window on each pass and cloned
                // under slot i.
                var widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
                var source = widgetGUI.packageShopNewSubElement;
                this.items[i] = Instantiate(source) as PackageShopNewSubElement;
                UtilFunc.SetTransform(this.items[i].gameObject, itemSlots[i].transform, source.transform);
                this.items[i].transform.localPosition = new Vector3(0, 0, 0);
            }

            // Shows the layout root for this count, for example index 2 for four items.
            ItemsParents[itemCount - 2].SetActive(true);
        }
    }

    public override void SetItemData(PackageSaleData packageSaleData, PackageProductData packageProductData)
    {
        _packageSaleData = packageSaleData;
        _packageProductData = packageProductData;

        // A card with no shop data or an empty item dictionary hides itself and fills nothing.
        if(_packageProductData == null || _packageProductData.packageShopData == null || _packageProductData.itemShopDataDic == null || _packageProductData.itemShopDataDic.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        var packageShopData = _packageProductData.packageShopData;
        SetDecoSprite();
        if(uiPackageName != null )
        {
            if(Global.IsValidValue(packageShopData.name))
            {
                // A bracketed name shows only the text inside the brackets; see ParseNameString.
                uiPackageName.text = ParseNameString(packageShopData.name);
            }
            else
            {
                uiPackageName.gameObject.SetActive(false);
            }
        }

        // The real-money price string comes from ShopManager, and the game-cash price is the
        // integer formatted with StatInteger.
        if(uiPackageNormalPrice != null )
        {
            uiPackageNormalPrice.text = ShopManager.instance.GetRealPriceString(packageShopData.cashPrice);
        }

        if(uiPackageGameCashPrice != null)
        {
            uiPackageGameCashPrice.text = string.Format(StringTableManager.GetString(UIText.StatInteger), packageShopData.gamecashPrice);
        }

        int subItemIndex = 0;

        // Elements are filled in dictionary enumeration order. Each shows item count plus bonus
        // count, and the shop data's count is passed as the element's level. For example,
        // itemCount 10 with bonusCount 2 shows 12.
        foreach(var item in _packageProductData.itemShopDataDic)
        {
            var shopData = item.Key;
            int shopDataItemCount = item.Value.itemCount + item.Value.bonusCount;

            // Dictionary entries beyond the created elements are dropped.
            if(items == null || subItemIndex >= items.Length)
                break;

            items[subItemIndex].SetUI(shopData, shopDataItemCount, shopData.count);

            subItemIndex ++;
        }

        uiPackagePurchasable.gameObject.SetActive(true);
        if (uiPackagePurchasable != null)
        {
            // Checked with isShowAlarm false while drawing the card; the buy path checks again
            // with the default of true.
            uiPackagePurchasable.state = CheckPurchasability(isShowAlarm: false) ? ButtonState.Enabled : ButtonState.Disabled;
        }
    }

    /// <summary>
    /// Fills the four background sprites from tableDecoSprite, deriving each next name by replacing
    /// 00, then 10, then 20. For example, Deco_00 becomes Deco_10, Deco_20 and Deco_30. Each step
    /// rewrites every match in the whole string. A null name leaves all four backgrounds unchanged.
    /// </summary>
    public void SetDecoSprite()
    {
        UISprite bgSprite = uiPackageBGs[0].GetComponent<UISprite>();
        string name = _packageProductData.tableDecoSprite;
        if (name == null)
            return;
        bgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(name, string.Empty);
        bgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(name, string.Empty);
        bgSprite = uiPackageBGs[1].GetComponent<UISprite>();
        name = name.Replace("00", "10");
        bgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(name, string.Empty);
        bgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(name, string.Empty);
        bgSprite = uiPackageBGs[2].GetComponent<UISprite>();
        name = name.Replace("10", "20");
        bgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(name, string.Empty);
        bgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(name, string.Empty);
        bgSprite = uiPackageBGs[3].GetComponent<UISprite>();
        name = name.Replace("20", "30");
        bgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(name, string.Empty);
        bgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(name, string.Empty);
    }

    //Parse string between [ ]
    string ParseNameString(string name)
    {
        string[] separator;
        string[] parsedString;

        separator = new string[] { "[" };
        parsedString = name.Split(separator, System.StringSplitOptions.None);
        if (parsedString.Length <= 1)
            return name;

        separator = new string[]{ "]"};
        parsedString = parsedString[1].Split(separator, System.StringSplitOptions.None);
        if (parsedString.Length <= 1)
            return name;

        return parsedString[0];
    }

    void OnDetailButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);
        // Creates the detail window, moves it under itemParent, opens it, and then builds its grid
        // from this card's product.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PackageItemDetailGUI);
        var packageItemDetailGUI = GUIManager.instance.GetWindow(WindowType.PackageItemDetailGUI) as PackageItemDetailGUI;
        packageItemDetailGUI.transform.parent = itemParent.transform;        
        packageItemDetailGUI.OpenWindow();

        //mainItemCount + subItemCount을 할 시 기존 상품 그리드 박스의 총 개수가 나온다.
        packageItemDetailGUI.CreateElements((mainItemCount + subItemCount), _packageProductData);
    }

    void OnBuyButtonPressed(GameObject go)
    {
        // Same guard as SetItemData, so a card whose data was never set, or is empty, ignores
        // clicks.
        if(_packageProductData == null || _packageProductData.packageShopData == null || _packageProductData.itemShopDataDic == null || _packageProductData.itemShopDataDic.Count == 0)
            return;

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        ConfirmPurchaseProcess();
    }

    protected override void ConfirmPurchaseProcess()
    {
        // The default isShowAlarm of true is passed through to the daily-purchase check.
        if(!CheckPurchasability())
            return;

        string strShopItemName = _packageProductData.packageShopData.name;
        string strPrice = ShopManager.instance.GetRealPriceString(_packageProductData.packageShopData.cashPrice);

        UIAtlas imageAtlas = null; string spriteName = string.Empty;

        // Real-money products go through the age check, which receives OnContinuePurchaseProcess
        // in both callback positions, along with no atlas. Game-cash products skip the age check.
        if (_packageProductData.packageShopData.cashPrice > 0)
        {
            InAppPurchaseManager.instance.CheckAgeLimit(OnContinuePurchaseProcess, strShopItemName, strPrice, imageAtlas, spriteName, _packageProductData.packageShopData.count, _packageProductData.packageShopData.countBonus, _packageProductData.packageShopData.packageId, OnContinuePurchaseProcess);
        }
        else
        {
            OnContinuePurchaseProcess();
        }
	}

    /// <summary>
    /// Only the shop's daily purchase allowance decides purchasability.
    /// </summary>
    protected override bool CheckPurchasability(bool isShowAlarm = true)
    {
        if (!ShopManager.instance.IsEnableDailyPurchase(_packageProductData.packageShopData.shopId, isShowAlarm))
        {
            return false;
        }

        return true;
    }

    protected void OnContinuePurchaseProcess()
    {
        string strMessage = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), _packageProductData.packageShopData.name);

        // Limit text is added only when a limit type is set and the hide flag is not.
        if (Global.IsValidValue(_packageProductData.packageShopData.purchaselimittype) &&
            Global.IsInvalidValue(_packageProductData.packageShopData.purchaselimithide))
        {
            int purchaseCount = 0;
            // With no limit record, the used count stays 0.
            var limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, _packageProductData.packageShopData.shopId);
            if (limitCountInfo != null)
            {
                purchaseCount = limitCountInfo.usedCount;
            }

            // Example: a daily limit of 3 with 1 used appends PurchaseLimitDaily formatted with 1
            // and 3, while 3 used appends the over-limit text. A type outside these three cases
            // appends nothing, not even the line break.
            switch ((LimitCountPeriodType)_packageProductData.packageShopData.purchaselimittype)
            {
                case LimitCountPeriodType.Daily:
                {
                    strMessage += "\n";
                    if (purchaseCount < _packageProductData.packageShopData.purchasecountperlimit)
                    {
                        strMessage += string.Format(StringTableManager.GetString(UIText.PurchaseLimitDaily), purchaseCount, _packageProductData.packageShopData.purchasecountperlimit);
                    }
                    else
                    {
                        strMessage += StringTableManager.GetString(ClientMessage.PurchaseLimitOverDaily);
                    }
                }
                break;

                case LimitCountPeriodType.Monthly:
                {
                    strMessage += "\n";
                    if (purchaseCount < _packageProductData.packageShopData.purchasecountperlimit)
                    {
                        strMessage += string.Format(StringTableManager.GetString(UIText.PurchaseLimitMonthly), purchaseCount, _packageProductData.packageShopData.purchasecountperlimit);
                    }
                    else
                    {
                        strMessage += StringTableManager.GetString(ClientMessage.PurchaseLimitOverMonthly);
                    }
                }
                break;

                case LimitCountPeriodType.Lifely:
                {
                    strMessage += "\n";
                    if (purchaseCount < _packageProductData.packageShopData.purchasecountperlimit)
                    {
                        strMessage += string.Format(StringTableManager.GetString(UIText.PurchaseLimitLifely), purchaseCount, _packageProductData.packageShopData.purchasecountperlimit);
                    }
                    else
                    {
                        strMessage += StringTableManager.GetString(ClientMessage.PurchaseLimitOverLifely);
                    }
                }
                break;
            }
        }


        // Cash-only opens a real-money confirm box and game-cash-only opens a game-cash box. A
        // product with both prices, or neither, returns here, so no box opens and no statistic is
        // logged.
        if (_packageProductData.packageShopData.cashPrice > 0 && _packageProductData.packageShopData.gamecashPrice <= 0)
        {
            string strPrice = ShopManager.instance.GetRealPriceString(_packageProductData.packageShopData.cashPrice);
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnConfirmPurchaseMessageResult, strMessage, strPrice, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RealCash));
        }
        else if (_packageProductData.packageShopData.cashPrice <= 0 && _packageProductData.packageShopData.gamecashPrice > 0)
        {
            string strPrice = string.Format(StringTableManager.GetString(UIText.StatInteger), _packageProductData.packageShopData.gamecashPrice);
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnShopBuyWithGameCash, strMessage, strPrice, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
        }
        else
            return;

        // Logged only after a box has opened. The shop id is sent in hex, so 255 becomes FF.
        GameStatistics.instance.PackageShop("퍼널_02_상품선택", _packageProductData.packageShopData.shopId.ToString("X"));
    }

	private void OnConfirmPurchaseMessageResult(MessageBoxResult result)
    {
        // Any result other than OK cancels. OK starts the in-app purchase tied to this sale's
        // popup id.
        if(result.resultType != MessageBoxResultType.OK)
            return;

        InAppPurchaseManager.instance.Purchase(_packageProductData.packageShopData.shopId, _packageSaleData.popupId);
    }

    private void OnShopBuyWithGameCash(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;
        
        // Sends the shop id in hex with a quantity of 1.
        NetworkManager.instance.SendShopBuy(_packageProductData.packageShopData.shopId.ToString("X"), 1);
    }

    /// <summary>
    /// This card's position in the window's card array, set by SetItemCount.
    /// </summary>
    public int indexOfItem;

    /// <summary>
    /// Elements created by SetItemCount and filled by SetItemData. Each SetItemCount call with two
    /// or more items replaces the array.
    /// </summary>
    PackageShopNewSubElement[] items;
}
