/*
 * Extends the embedded package shop window with monthly-delivery handling. The preview button is
 * wired only while the loaded product list contains a package holding a MonthlyDeliveryData item.
 * When a purchase completes, OnPackageProductBuyComplete remembers that package's monthly-delivery
 * item in _purchasedMDItemShopData. For a Google cash result, it also writes the remaining count,
 * start time and toast flag to the user and refreshes an open main lobby. When OK is later pressed
 * on the completion message, OnNotifyBuyCompleteMessageResult reads the remembered item and opens
 * the monthly-delivery result popup before handing control to the base class.
 */
using UnityEngine;

//====================================================================================
// ¼³¸í : ¸ÞÀÎ·Îºñ ³ëÆ¼ ÆÐÅ°Áö »óÇ° â - ¿ù°£¹èÅÃ»óÇ° ÆÄÆ®
//====================================================================================
public class PackageShopMDGUI : PackageShopEmbededGUI
{
    [SerializeField] private UIButton uiPreviewMDButton;
    
    private ShopData _purchasedMDItemShopData = null;

    //------------------------------------------------------------------------------------
    // ¼³¸í : ÇÊ¿äÇÑ ÀÌº¥Æ® µî·Ï
    // returnValue - void :
    //------------------------------------------------------------------------------------
    protected override void OnEnable()
    {
        base.OnEnable();

        // The handler is attached once at most, at the first package found to contain a
        // monthly-delivery item; without one, the button does nothing.
        if (uiPreviewMDButton != null && _packageProductDatas != null)
        {
            // ÆÐÅ°Áö»óÇ° ¸®½ºÆ®¿¡¼­ ¿ù°£¹èÅÃ »óÇ°ÀÌ ÀÖ´Ù¸é
            foreach (var packageData in _packageProductDatas)
            {
                if (packageData.GetItemShopDataByCategory((int)ShopItemCategory.MonthlyDeliveryData) != null)
                {
                    UIEventListener.Get(uiPreviewMDButton.gameObject).onClick += OnPreviewMDButtonPressed;
                    break;
                }
            }
        }
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : í˜ì´ì§€ì—ì„œ viewê°€ ë¹ ì§ˆ ë•Œ í˜¸ì¶œ
    // returnValue - void :
    //------------------------------------------------------------------------------------
    protected override void OnDisable()
    {
        if (uiPreviewMDButton != null)
        {
            // Removal runs unconditionally; removing a handler that was never added leaves the
            // delegate unchanged.
            UIEventListener.Get(uiPreviewMDButton.gameObject).onClick -= OnPreviewMDButtonPressed;
        }

        base.OnDisable();
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ¸¶±×·¹ÀÌ ¼¼ÆÃ ¹Ì¸®º¸±â ¹öÆ°À» ´­·¶À» ¶§ È£ÃâµÇ´Â ÇÔ¼ö
    //------------------------------------------------------------------------------------
    private void OnPreviewMDButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The window is created through the GUI event first, so the GetWindow lookup below can
        // find it.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonthlyDeliveryBuyGUI);

        MonthlyDeliveryBuyGUI gui = GUIManager.instance.GetWindow<MonthlyDeliveryBuyGUI>(WindowType.MonthlyDeliveryBuyGUI);
        if (gui != null)
        {
            gui.OpenWindowForPreview();
        }
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ÆÐÅ°Áö»óÇ° ±¸¸Å ¿Ï·á ÇÔ¼ö
    // returnValue - void :
    //------------------------------------------------------------------------------------
    protected override void OnPackageProductBuyComplete(int shopId, Result_SHOP_BUY buyResult)
    {
        if (_packageSaleData == null || _packageProductDatas == null)
            return;

        // Finds the bought package by shopId; when no loaded package matches, the base completion
        // isn't called either.
        PackageProductData productData = _packageProductDatas.Find((PackageProductData e) => { return (e.packageShopData.shopId == shopId); });
        if (productData == null)
            return;

        // This field is overwritten on every matched completion, and a package without a
        // monthly-delivery item sets it to null.
        _purchasedMDItemShopData = productData.GetItemShopDataByCategory((int)ShopItemCategory.MonthlyDeliveryData);
        if (_purchasedMDItemShopData != null)
        {
            var result = buyResult as Result_SHOP_BUY_CASH_GOOGLE;
            if (result != null)
            {
                // ¿ù°£¹èÅÃ »óÇ° ±¸¸ÅÈÄ ´Ü¼ø È½¼ö¸¦ ÇÏµå ÄÚµù ÇÔ 
                // Çü: ÀÎÇÁ¶ó,¼­¹ö ÇÏµåÄÚµù È½¼ö°¡ ´Ù¸¥ÀÌ½´ ¹ß»ý½Ã, À¯Àú»óÈ² ¸®ÇÁ·¹½¬ ÇÏÁö ¾Ê°í ÀÎÇÁ¶ó°¡ ¸ÕÀú ½Î¿ö¼­ À¯Àú»óÈ²¸¸ ¸®ÇÁ·¹½Ã
                // À¯Àú°¡ ÀÖÀ¸¸é µ¿½Ã¿¡ ÇÏÁö ½Î¿ö¼­
                LordUser user = LordUserManager.instance.lordUser;
                // Only a Google cash result carries remain_count; other result types leave the
                // user's monthly-delivery values unchanged.
                user.monthlyDeliveryRemainCount = result.remain_count;
                // The start time uses the local device clock at the moment of completion.
                user.monthlyDeliveryStartDate = System.DateTime.Now;
                user.monthlyDeliveryToastRequested = true;

                MainLobbyGUI lobbyGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
                if (lobbyGUI != null && lobbyGUI.isOpened)
                {
                    // The lobby display is refreshed only when the lobby window exists and is
                    // open.
                    lobbyGUI.OnUpdateMonthlyDeliveryRemainCount();
                }
            }
        }

        base.OnPackageProductBuyComplete(shopId, buyResult);
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ±¸¸Å ¿Ï·áµÊ ¸Þ¼¼ÁöÆÐ³Î¿¡¼­ OK ¹öÆ°À» ´­·¶À» ¶§ È£ÃâµÇ´Â ÇÔ¼ö
    // returnValue - void :
    //------------------------------------------------------------------------------------
    protected override void OnNotifyBuyCompleteMessageResult(MessageBoxResult result)
    {
        // Any result other than OK returns here, so neither the monthly-delivery popup nor the
        // base handler runs.
        switch (result.resultType)
        {
            case MessageBoxResult.ResultType.MessageBoxResultOK:
                break;

            default:
                return;
        }

        // ¿ù°£¹èÅÃ »óÇ°ÀÌ ÀÖ´Ù¸é ±¸¸Å ÆÄÆ®¸¦ ¸ÅÄ¡ÇÏ¿© ¸ÞÄ¡¾ø´Â °ËÁõ½Ä ¹Ù²Ù±â
        if (_purchasedMDItemShopData != null)
        {
            MonthlyDeliveryType conceptType = MonthlyDeliveryType.Normal;
            // The Renew concept is chosen only when the bought item's shopId equals the shop data
            // registered for Renew; every other monthly-delivery item shows the Normal concept.
            if (_purchasedMDItemShopData.shopId == ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew).shopId)
            {
                conceptType = MonthlyDeliveryType.Renew;
            }

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MonthlyDeliveryPopupGUI);

            var popupGUI = GUIManager.instance.GetWindow<MonthlyDeliveryPopupGUI>(WindowType.MonthlyDeliveryPopupGUI);
            if (popupGUI != null)
            {
                popupGUI.SetBuyResultPopup(true, conceptType);
                popupGUI.OpenWindow();
            }
        }

        // The base handler runs after the monthly-delivery popup has been opened.
        base.OnNotifyBuyCompleteMessageResult(result);
    }
}
