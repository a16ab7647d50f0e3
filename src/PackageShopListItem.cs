/*
 * Drives one row of the package shop list: SetItemData fills the price, icon, frame and item slots
 * from a PackageProductData, and the buy buttons start the purchase chain. A press goes through
 * OnBuyButtonPressed, then ConfirmPurchaseProcess, which checks purchasability and the age limit
 * for cash prices, then OnContinuePurchaseProcess, which builds a confirmation message. The choice
 * of message box routes OK to an in-app purchase for cash-only packages or to a server shop-buy
 * request for game-cash-only packages. _packageProductData is the shared state every handler
 * reads, so it must be set by SetItemData before any button is used. Subclasses override
 * ConfirmPurchaseProcess and CheckPurchasability to change the icon source and add purchase rules.
 */
using System.Collections.Generic;
using UnityEngine;

//====================================================================================
// ¼³¸í : ÆÐÅ°Áö »óÇ° ¸®½ºÆ® ¾ÆÀÌÅÛ ½ºÅ©¸³Æ®
//====================================================================================
public class PackageShopListItem : MonoBehaviour
{
    // ÆÐÅ°Áö ÀÌ¸§ Ç¥½ÃÇÏ´Â ¶óº§
    [SerializeField] protected UILabel uiPackageName;

    // ÆÐÅ°Áö¿¡ Æ÷ÇÔµÈ Ä¹¼æ ÀÌ¹ÌÁö¸¦ Ç¥½ÃÇÏ´Â ½ºÇÁ¶óÀÌÆ®
    [SerializeField] private UISprite uiPackageIcon;

    // ÆÐÅ°Áö ÇÒÀÎ ON/OFF
    [SerializeField] private SpriteOnOff uiPackageOnSaleOnOff;
    /// <summary>
    /// The sale labels are filled only when the sale state is chosen; the normal and game-cash
    /// labels are filled only otherwise.
    /// </summary>
    [SerializeField] private UILabel uiPackageSalePrice;            // ÆÐÅ°Áö ÇÒÀÎ µÈ °¡°Ý
    [SerializeField] private UILabel uiPackageBeforeSalePrice;      // ÆÐÅ°Áö ÇÒÀÎ Àü °¡°Ý
    [SerializeField] protected UILabel uiPackageNormalPrice;        // ÆÐÅ°Áö ÀÏ¹Ý °¡°Ý
    [SerializeField] protected UILabel uiPackageGameCashPrice;      // ÆÐÅ°Áö °ÔÀÓ ¸Óµ¹ °¡°Ý

    // Áö±Þ ¾ÆÀÌÅÛ ON/OFF
    [SerializeField] private SpriteOnOff uiExtItemsOnOff;

    // ´ÙÀÌ¾ó¸óµå
    [SerializeField] private GameObject extDiamondParent;
    [SerializeField] private UILabel extDiamondCountLabel;
    [SerializeField] private GameObject diamondParent;
    [SerializeField] private UILabel diamondCountLabel;

    // Ãß°¡ º¸³Ê½º
    [SerializeField] private GameObject bonusCacheParent;
    [SerializeField] private UILabel uiBonusCacheCount;

    // ±¸¸Å °¡´É ¿©ºÎ Ç¥½Ã (¼ºÀå¼®Àº »óÇ°ÀÌ 1°³À̹ǷΠ2°³ÀÌ»óÀÏ °æ¿ì UI¿¡ È¿°ú¸¦ ÁÙ Àû¿ë)
    [SerializeField] protected SpriteOnOff uiPackagePurchasable;
    [SerializeField] private UIButton uiDetailButton;
    [SerializeField] private UIButton uiBuyButton;
    [SerializeField] private UIButton uiBuyWithGameCashButton;

    /// <summary>
    /// Frame backgrounds indexed by ShopData.frame; SetItemData shows exactly the one whose index
    /// matches.
    /// </summary>
    [SerializeField] protected GameObject[] uiPackageBGs = new GameObject[4];

    /// <summary>
    /// The six-slot extended arrays are used when a package holds more than four distinct items,
    /// and the four-slot arrays otherwise.
    /// </summary>
    [SerializeField] private UILabel[] uiExtItemNames = new UILabel[6];
    [SerializeField] private UILabel[] uiExtItemCounts = new UILabel[6];
    [SerializeField] private UILabel[] uiItemNames = new UILabel[4];
    [SerializeField] private UILabel[] uiItemCounts = new UILabel[4];

    /// <summary>
    /// Set together with _packageProductData in SetItemData; its popupId is forwarded to the in-app
    /// purchase and to the soul gear preview.
    /// </summary>
    protected PackageSaleData _packageSaleData = null;
    protected PackageProductData _packageProductData = null;

    /// <summary>
    /// Holds the item id of the last SoulGearData item found in SetItemData, and is read when the
    /// detail button is pressed; it stays -1 until such an item is seen.
    /// </summary>
    private int soulGearId = -1;

    //------------------------------------------------------------------------------------
    private void Awake()
    {
        // Button titles are set once per instance, before any data arrives.
        LocalizeDisplayText();
    }

    //------------------------------------------------------------------------------------
    private void OnEnable()
    {
        if (uiBuyButton != null)
        {
            // Both buttons share one handler; which one the player sees is decided below, so at
            // most one of them can fire.
            UIEventListener.Get(uiBuyButton.gameObject).onClick += OnBuyButtonPressed;
        }
        if (uiBuyWithGameCashButton != null)
        {
            UIEventListener.Get(uiBuyWithGameCashButton.gameObject).onClick += OnBuyButtonPressed;
        }

        // Button visibility depends on data already present when the object is enabled;
        // SetItemData doesn't toggle these buttons itself, so the choice is refreshed only on the
        // next enable.
        if (_packageProductData == null || _packageProductData.packageShopData == null)
            return;

        // »óÇ°°ú °ÔÀÓ ¸Ó´Ï»óÇ° µ¿½Ã°¡°ÝÀÌ ¾Æ´Ñ °æ¿ì¿¡¸¸ °áÁ¦¹öÆ°À» ASÀ¸·Î È°¼ºÈ­ ½ÃÄÑ ÁØ´Ù
        if (_packageProductData.packageShopData.cashPrice > 0 && _packageProductData.packageShopData.gamecashPrice <= 0)
        {
            if (uiBuyButton != null)
                uiBuyButton.gameObject.SetActive(true);
            if (uiBuyWithGameCashButton != null)
                uiBuyWithGameCashButton.gameObject.SetActive(false);
        }
        else
        {
            if (uiBuyButton != null)
                uiBuyButton.gameObject.SetActive(false);
            if (uiBuyWithGameCashButton != null)
                uiBuyWithGameCashButton.gameObject.SetActive(true);
        }
    }

    //------------------------------------------------------------------------------------
    private void OnDisable()
    {
        if (uiBuyButton != null)
        {
            // Removes exactly what OnEnable added, so repeated enable and disable cycles don't
            // stack handlers.
            UIEventListener.Get(uiBuyButton.gameObject).onClick -= OnBuyButtonPressed;
        }
        if (uiBuyWithGameCashButton != null)
        {
            UIEventListener.Get(uiBuyWithGameCashButton.gameObject).onClick -= OnBuyButtonPressed;
        }
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ÆÐÅ°Áö »óÇ° ¸®½ºÆ®°¡ ¿­ÀÏ¶§ ¸®½ºÆ® ¾ÆÀÌÅÛÀ» ¾÷µ¥ÀÌÆ® ÇØÁÖ±â À§ÇÑ ÇÔ¼ö
    // returnValue - void :
    //------------------------------------------------------------------------------------
    public virtual void SetItemData(PackageSaleData packageSaleData, PackageProductData packageProductData)
    {
        // The sale data is stored before validation, so it is kept even when the row then hides
        // itself.
        _packageSaleData = packageSaleData;
        _packageProductData = packageProductData;

        // »óÇ°¹é¾÷ÀÌ ¾Ú µÈ´Ù¸é ±²ÀÌ ÆÇ¸ÅÇÏÁö ¾Ê´Â´Ù
        if (_packageProductData == null || _packageProductData.packageShopData == null ||
            _packageProductData.itemShopDataDic == null || _packageProductData.itemShopDataDic.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        var shopData = _packageProductData.packageShopData;

        // Activate only selected frame this item uses.
        for (int i = 0; i < uiPackageBGs.Length; ++i)
        {
            // A frame value outside the array range leaves every background inactive.
            if (uiPackageBGs[i] != null)
                uiPackageBGs[i].SetActive(i == shopData.frame);
        }

        // ÆÐÅ°Áö ÀÌ¸§
        if (uiPackageName != null)
        {
            // Without a valid name the label is hidden rather than left showing earlier text.
            if (Global.IsValidValue(shopData.name))
                uiPackageName.text = shopData.name;
            else
                uiPackageName.gameObject.SetActive(false);
        }

        // ÆÐÅ°Áö ¾ÆÀÌÄÜ ÀÌ¹ÌÁö ¼³Á¤
        if (uiPackageIcon != null)
        {
            uiPackageIcon.atlas = AtlasManager.GetAtlasAsShopData(shopData);
            uiPackageIcon.spriteName = SpriteManager.GetSpriteAsShopData(shopData);
        }

        // ÆÐÅ°Áö °¡°Ý ¼³Á¤
        if (GameConfig.instance.GetCountryOnGUI() != VALRITOCountry.Japan &&
            shopData.cashPrice < shopData.cashPriceSale)
        {
            if (uiPackageOnSaleOnOff != null)
                uiPackageOnSaleOnOff.state = ButtonState.On;
            if (uiPackageSalePrice != null)
                uiPackageSalePrice.text = ShopManager.instance.GetRealPriceString(shopData.cashPrice);
            if (uiPackageBeforeSalePrice != null)
                uiPackageBeforeSalePrice.text = ShopManager.instance.GetRealPriceString(shopData.cashPriceSale);
        }
        else
        {
            if (uiPackageOnSaleOnOff != null)
                uiPackageOnSaleOnOff.state = ButtonState.Off;
            if (uiPackageNormalPrice != null)
                uiPackageNormalPrice.text = ShopManager.instance.GetRealPriceString(shopData.cashPrice);
            if (uiPackageGameCashPrice != null)
                uiPackageGameCashPrice.text = string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.gamecashPrice);
        }

        // Áö±Þ»óÇ° ¾Æ¾ÆÅÛ ON/OFF ¼³Á¤ _ 5°³ ÀÌ»ó ¾ÆÀÌÅÛ¿¡ ´ëÇÑ UI Ãß°¡
        bool useExtItemUI = false;
        UILabel[] itemNames = uiItemNames;
        UILabel[] itemCounts = uiItemCounts;
        if (uiExtItemsOnOff != null)
        {
            // With five or more distinct items the extended layout is switched on. For example, 5
            // entries select the six-slot arrays and 4 entries keep the four-slot ones. If
            // uiExtItemsOnOff isn't assigned, the four-slot arrays are always used.
            uiExtItemsOnOff.state = (_packageProductData.itemShopDataDic.Count > 4) ? ButtonState.On : ButtonState.Off;
            if (uiExtItemsOnOff.state == ButtonState.On)
            {
                itemNames = uiExtItemNames;
                itemCounts = uiExtItemCounts;
                useExtItemUI = true;
            }
        }

        // ´ë²® ¾ÆÀÌÅÛ ¼³Á¤
        if (bonusCacheParent != null)
            bonusCacheParent.SetActive(false);

        // ÆÐÅ°Áö»óÇ° ¾ÆÀÌÅÛ ¸®½ºÆ® ¿Àºê Á¨ ¼Â
        int index = 0;
        bool usedDiamondImage = false;
        bool soulGearDetailUsed = false;
        foreach (KeyValuePair<ShopData, PackageProductData.CountInfo> data in _packageProductData.itemShopDataDic)
        {
            ShopData itemShopData = data.Key;
            
            // Items with this one item id go to a dedicated diamond block instead of a slot,
            // placed in the extended or the normal position to match the chosen layout. The count
            // shown is the item's ShopData count, not the merged CountInfo total.
            if (diamondParent != null && itemShopData.itemId == 1048577)
            {
                usedDiamondImage = true;
                if (useExtItemUI)
                {
                    extDiamondCountLabel.text = string.Format("+{0}{1}", itemShopData.count, StringTableManager.GetString(ShopPopupMessage.ItemNationalCount));
                    extDiamondParent.SetActive(true);
                    diamondParent.SetActive(false);
                }
                else
                {
                    diamondCountLabel.text = string.Format("+{0}{1}", itemShopData.count, StringTableManager.GetString(ShopPopupMessage.ItemNationalCount));
                    extDiamondParent.SetActive(false);
                    diamondParent.SetActive(true);
                }
            }
            else
            {
                if (uiDetailButton != null)
                {
                    // Soul gear is detected only when a detail button exists; if several
                    // SoulGearData items are present, the last one seen sets soulGearId.
                    if (itemShopData.itemCategory == (int)ShopItemCategory.SoulGearData)
                    {
                        soulGearDetailUsed = true;
                        soulGearId = itemShopData.itemId;
                    }
                }

                // ¹ø¿ªÅ×ÀÌºí°É Ã£¾Æ¼­ ¼¼ÆÃ
                if (itemNames != null && index < itemNames.Length)
                {
                    if (itemNames[index] != null)
                    {
                        itemNames[index].text = itemShopData.name;
                        itemNames[index].gameObject.SetActive(true);
                    }
                }

                // °¹¼ö ¼¼ÆÃ
                if (itemCounts != null && index < itemCounts.Length)
                {
                    if (itemCounts[index] != null)
                    {
                        itemCounts[index].gameObject.SetActive(true);
                        // Cache items show only the base amount here, and the bonus goes to the
                        // separate bonus block. For example, itemCount 100 with bonusCount 20
                        // shows 100 and "+20", while any other category would show 120.
                        if (data.Key.itemCategory == (int)ShopItemCategory.Cache)
                        {
                            itemCounts[index].text = string.Format(StringTableManager.GetString(UIText.StatInteger), data.Value.itemCount);
                            if (data.Value.bonusCount > 0)
                            {
                                if (bonusCacheParent != null)
                                    bonusCacheParent.SetActive(true);
                                if (uiBonusCacheCount != null)
                                    uiBonusCacheCount.text = string.Format("+" + StringTableManager.GetString(UIText.StatInteger), data.Value.bonusCount);
                            }
                        }
                        else
                        {
                            itemCounts[index].text = string.Format(StringTableManager.GetString(UIText.StatInteger), data.Value.itemCount + data.Value.bonusCount);
                        }
                    }
                }

                index++;
            }
        }

        // ¿ÀÈÄÈ¿°ú Àû¿ëÀ» À§ÇÑ ºóÄ·¿¡ ´ëÇÑ ¿¹¿Ü Ã³¸®
        if (diamondParent != null && !usedDiamondImage)
        {
            if (extDiamondParent != null)
                extDiamondParent.SetActive(false);
            if (diamondParent != null)
                diamondParent.SetActive(false);
        }

        // ¼ÒÀ¯ÀÚ 
        if (uiDetailButton != null)
        {
            if (soulGearDetailUsed)
            {
                uiDetailButton.gameObject.SetActive(true);
                // The detail handler is attached only when a soul gear item exists and detached
                // otherwise, so a reused row without soul gear doesn't open a preview.
                UIEventListener.Get(uiDetailButton.gameObject).onClick += OnSoulGearDetailButtonPressed;
            }
            else
            {
                uiDetailButton.gameObject.SetActive(false);
                UIEventListener.Get(uiDetailButton.gameObject).onClick -= OnSoulGearDetailButtonPressed;
            }
        }

        // »ç¿ëÇÏÁö ¾Ê´Â ¿ÀºêÁ§Æ® ºñÈ°¼ºÈ­
        if (itemNames != null)
        {
            // Hides slots from index onward; slots below index were set active above.
            for (int i = index; i < itemNames.Length; ++i)
            {
                if (itemNames[i] != null)
                    itemNames[i].gameObject.SetActive(false);
            }
        }
        // Same trimming as for the names: count labels from index onward are hidden.
        if (itemCounts != null)
        {
            for (int i = index; i < itemCounts.Length; ++i)
            {
                if (itemCounts[i] != null)
                    itemCounts[i].gameObject.SetActive(false);
            }
        }

        // ±¸¸Å °¡´É ¿©ºÎ Ç¥½Ã
        if (uiPackagePurchasable != null)
            uiPackagePurchasable.state = CheckPurchasability(false) ? ButtonState.On : ButtonState.Off;
    }


    //------------------------------------------------------------------------------------
    // ¼³¸í : ÆÐÅ°Áö »óÇ°¿¡ Æ÷ÇÔµÈ ¾ÆÀÌÅÛ ¸®½ºÆ®¸¦ »èÁ¦µÈ¶© È£Ãâ
    //------------------------------------------------------------------------------------
    public void UnsetItemData()
    {
        // Only the product is cleared; the sale data and soulGearId keep their values until the
        // next SetItemData.
        _packageProductData = null;
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ÆÐÅ°Áö¸¦ ±¸¸ÅÇϱâ À§ÇÑ ¹öÆ°À» ´­·ÈÀ» ¶§ È£Ãâµµ ÇÔ¼ö
    // returnValue - void :
    //------------------------------------------------------------------------------------
    private void OnBuyButtonPressed(GameObject go)
    {
        // Ignores presses while no usable product is set, for example after UnsetItemData.
        if (_packageProductData == null || _packageProductData.packageShopData == null ||
            _packageProductData.itemShopDataDic == null || _packageProductData.itemShopDataDic.Count == 0)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        ConfirmPurchaseProcess();
    }

    //------------------------------------------------------------------------------------
    protected virtual void ConfirmPurchaseProcess()
    {
        // A failed check stops here; with the default argument, the overriding or base check may
        // show its own alarm to the player.
        if (!CheckPurchasability())
            return;

        string buyName = _packageProductData.packageShopData.name;
        string buyPrice = ShopManager.instance.GetRealPriceString(_packageProductData.packageShopData.cashPrice);
        // The icon shown in the age-limit dialog is copied from whatever the row currently
        // displays.
        UIAtlas buyIconAtlas = uiPackageIcon != null ? uiPackageIcon.atlas : null;
        string buyIconName = uiPackageIcon != null ? uiPackageIcon.spriteName : string.Empty;

        // Only real-money packages go through the age-limit check, which receives
        // OnContinuePurchaseProcess as its callback. Free or game-cash packages skip straight to
        // the confirmation message.
        if (_packageProductData.packageShopData.cashPrice > 0)
        {
            InAppPurchaseManager.instance.CheckAgeLimit(OnContinuePurchaseProcess,
                buyName, buyPrice, buyIconAtlas, buyIconName,
                _packageProductData.packageShopData.count,
                _packageProductData.packageShopData.countBonus,
                _packageProductData.packageShopData.packageId,
                OnContinuePurchaseProcess);
        }
        else
        {
            OnContinuePurchaseProcess();
        }
    }

    //------------------------------------------------------------------------------------
    protected virtual bool CheckPurchasability(bool isShowAlarm = true)
    {
        // Delegates to the shop manager's daily-purchase rule for this shopId; isShowAlarm lets
        // that call decide whether to show a notice.
        if (!ShopManager.instance.IsEnableDailyPurchase(_packageProductData.packageShopData.shopId, isShowAlarm))
        {
            return false;
        }

        return true;
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ±¸¸Å³»¿ªÀ» È®ÀÎÇÏ´Â ÆË¾÷¿¡¼­ ±¸¸Å¸¦ ´­·¶À» ¶§ È£ÃâµÇ´Â ÇÔ¼ö
    //------------------------------------------------------------------------------------
    protected void OnContinuePurchaseProcess()
    {
        // The confirmation text starts from the BuyItem pattern with the package name and may get
        // a limit line appended below.
        string msg = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), _packageProductData.packageShopData.name);

        // ±¸¸Å ÈÄ ³²Àº È½¼ö¸é¼­ »óÇ°ÀÇ ±¸¸Å °¡´É °³¼ö ¼³¸íÇÏ±â
        bool hideLimitCount = Global.IsInvalidValue(_packageProductData.packageShopData.purchaselimithide);
        // The limit line is added only when the package has a valid limit type and its
        // purchaselimithide value is invalid, meaning hiding isn't requested.
        if (Global.IsValidValue(_packageProductData.packageShopData.purchaselimittype) && hideLimitCount)
        {
            int usedCount = 0;
            // With no recorded limit info, usedCount stays 0, so the message reads as nothing used
            // yet.
            LimitCountInfo limitInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, _packageProductData.packageShopData.shopId);
            if (limitInfo != null)
            {
                usedCount = limitInfo.usedCount;
            }

            switch ((LimitCountPeriodType)_packageProductData.packageShopData.purchaselimittype)
            {
                case LimitCountPeriodType.Daily:
                    msg += "\n";
                    // While under the limit, the used and maximum counts are formatted in; for
                    // example, 1 of 3 today fills the daily pattern with 1 and 3. At or above the
                    // maximum, the over-limit message replaces it.
                    if (usedCount < _packageProductData.packageShopData.purchasecountperlimit)
                        msg += string.Format(StringTableManager.GetString(UIText.PurchaseLimitDaily), usedCount, _packageProductData.packageShopData.purchasecountperlimit);
                    else
                        msg += StringTableManager.GetString(ClientMessage.PurchaseLimitOverDaily);
                    break;

                case LimitCountPeriodType.Monthly:
                    msg += "\n";
                    if (usedCount < _packageProductData.packageShopData.purchasecountperlimit)
                        msg += string.Format(StringTableManager.GetString(UIText.PurchaseLimitMonthly), usedCount, _packageProductData.packageShopData.purchasecountperlimit);
                    else
                        msg += StringTableManager.GetString(ClientMessage.PurchaseLimitOverMonthly);
                    break;

                case LimitCountPeriodType.Lifely:
                    msg += "\n";
                    if (usedCount < _packageProductData.packageShopData.purchasecountperlimit)
                        msg += string.Format(StringTableManager.GetString(UIText.PurchaseLimitLifely), usedCount, _packageProductData.packageShopData.purchasecountperlimit);
                    else
                        msg += StringTableManager.GetString(ClientMessage.PurchaseLimitOverLifely);
                    break;
            }
        }

        // The price combination picks the OK handler: cash-only leads to the in-app purchase, and
        // game-cash-only leads to the server shop-buy request.
        if (_packageProductData.packageShopData.cashPrice > 0 && _packageProductData.packageShopData.gamecashPrice <= 0)
        {
            string buyPrice = ShopManager.instance.GetRealPriceString(_packageProductData.packageShopData.cashPrice);
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnConfirmPurchaseMessageResult, msg, buyPrice, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RealCash), 0, string.Empty, MessageBoxShowType.OK);
        }
        else if (_packageProductData.packageShopData.cashPrice <= 0 && _packageProductData.packageShopData.gamecashPrice > 0)
        {
            string gamecashPrice = string.Format(StringTableManager.GetString(UIText.StatInteger), _packageProductData.packageShopData.gamecashPrice);
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnShopBuyWithGameCash, msg, gamecashPrice, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), 0, string.Empty, MessageBoxShowType.OK);
        }
        else
            return;

        // Records the product choice with a fixed event label and the shopId in uppercase
        // hexadecimal; for example, shopId 255 is sent as "FF".
        GameStatistics.instance.PackageShop("퍼널_02_상품선택", _packageProductData.packageShopData.shopId.ToString("X"));
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ¸Þ½ÃÁö¹Ú½º¿¡¼­ OK¹öÆ°À» ´­·¶À» ¶§ È£ÃâµÇ´Â ÇÔ¼ö
    //------------------------------------------------------------------------------------
    private void OnConfirmPurchaseMessageResult(MessageBoxResult result)
    {
        switch (result.resultType)
        {
            // ÆÐÅ°Áö »óÇ° ±¸¸¯
            case MessageBoxResult.ResultType.MessageBoxResultOK:
                {
                    // Needs _packageSaleData to be set, because its popupId goes along with the
                    // purchase request.
                    InAppPurchaseManager.instance.Purchase(_packageProductData.packageShopData.shopId, _packageSaleData.popupId);
                }
                break;
        }
    }

    //------------------------------------------------------------------------------------
    private void OnShopBuyWithGameCash(MessageBoxResult result)
    {
        switch (result.resultType)
        {
            // ÆÐÅ°Áö »óÇ° ±¸¸Å ( ½Çµ¥ÀÌÅ¸ »ç¿ë)
            case MessageBoxResult.ResultType.MessageBoxResultOK:
                {
                    // Sends the shopId as an uppercase hex string with a quantity of one; other
                    // results, such as a cancel, send nothing.
                    NetworkManager.instance.SendShopBuy(_packageProductData.packageShopData.shopId.ToString("X"), 1);
                }
                break;

            default:
                break;
        }
    }

    //------------------------------------------------------------------------------------
    private void OnSoulGearDetailButtonPressed(GameObject go)
    {
        // Same guard as the buy handler, so the preview doesn't run without product data.
        if (_packageProductData == null || _packageProductData.packageShopData == null ||
            _packageProductData.itemShopDataDic == null || _packageProductData.itemShopDataDic.Count == 0)
        {
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The popup id is stored on the GUI manager before the soul gear window opens.
        GUIManager.instance.packagePopupID = _packageSaleData.popupId;

        SoulGearGUI gui = GUIManager.instance.OpenAndReturnWindow(WindowType.SoulGearGUI) as SoulGearGUI;
        SoulGearTable soulGearData = SoulGearTableManager.GetData(soulGearId);
        // If the player already owns the soul gear's creature, the owned inventory data is
        // previewed; otherwise the base creature data is used.
        InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItemAsSameCreature(soulGearData.creatureId);

        // ÆÐÅ°Áö »óÇ° ±â¾î ÇÁ¸®ºä ¸ðµåÀÓ
        gui.isPackageShopPreview = true;
        if (invenData == null)
        {
            CreatureData crtData = CreatureDataManager.GetData(soulGearData.creatureId);
            gui.SetCreatureSoulGear(crtData);
        }
        else
        {
            gui.SetCreatureSoulGear(invenData);
        }
    }

    //------------------------------------------------------------------------------------
    private void OnDestroy()
    {
        if (uiPackageIcon != null)
        {
            // Clears the icon sprite when the row is destroyed.
            uiPackageIcon.Clear();
        }
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : UI »óÀÇ ¹öÆ° ÅØ½ºÆ®µéÀ» ¾ðľîÅ¸ÀÔ¿¡ µû¶ó ·ÎÄÃ¶óÀÌÂ¡ Ã³¸® ÇÔ¼ö
    //------------------------------------------------------------------------------------
    private void LocalizeDisplayText()
    {
        if (uiBuyButton != null)
        {
            uiBuyButton.titleText = StringTableManager.GetString(UIText.BuyImmediately);
        }
    }
}
