/*
 * Specializes the package list row for monthly-delivery packages. ConfirmPurchaseProcess takes the
 * confirmation icon from the small icon sprite and calls the age-limit check without the package
 * id or second callback that the base version passes. CheckPurchasability first refuses the
 * purchase while the user still has monthly-delivery rewards remaining, and only then applies the
 * base daily-purchase rule.
 */
using UnityEngine;

//====================================================================================
// ¼³¸í : ÆÐÅ°Áö »óÇ° ¸®½ºÆ® ¼¼ºÎ¸ðµâ - ¿ù°£¹èÅÃ »óÇ°
//====================================================================================
public class PackageShopMDListItem : PackageShopListItem
{
    [SerializeField] private UISprite uiPackageSmallIcon;

    //------------------------------------------------------------------------------------
    protected override void ConfirmPurchaseProcess()
    {
        if (!CheckPurchasability())
            return;

        string buyName = _packageProductData.packageShopData.name;
        string buyPrice = ShopManager.instance.GetRealPriceString(_packageProductData.packageShopData.cashPrice);
        // The small icon, not the main package icon, is what the age-limit dialog shows.
        UIAtlas buyIconAtlas = uiPackageSmallIcon != null ? uiPackageSmallIcon.atlas : null;
        string buyIconName = uiPackageSmallIcon != null ? uiPackageSmallIcon.spriteName : string.Empty;

        if (_packageProductData.packageShopData.cashPrice > 0)
        {
            InAppPurchaseManager.instance.CheckAgeLimit(OnContinuePurchaseProcess,
                buyName, buyPrice, buyIconAtlas, buyIconName,
                _packageProductData.packageShopData.count,
                _packageProductData.packageShopData.countBonus);
        }
        else
        {
            OnContinuePurchaseProcess();
        }
    }

    //------------------------------------------------------------------------------------
    // ¿ù°£¹èÅÃ »óÇ°ÀÌ ÀÖÀ¸¸é ±¸¸ÅÇÒ·Á°í ÇÒ ¶§ ÀÌ¹Ì ¹Þ°í ÀÖ´ÂÁö Ã¼Å©ÇÒ ¼ö ÀÖµµ·Ï ÄÄÆÑ¼ÇÀ¸·Î ´Þ¾ÆÁÜ
    //------------------------------------------------------------------------------------
    protected override bool CheckPurchasability(bool isShowAlarm = true)
    {
        // The extra rule applies only when this package contains a monthly-delivery item; other
        // packages go straight to the base check.
        var mdItemShopData = _packageProductData.GetItemShopDataByCategory((int)ShopItemCategory.MonthlyDeliveryData);
        if (mdItemShopData != null)
        {
            // ÀÌ¹Ì ¹ÞÀº ³²Àºº¸»óÀÌ ÀÖ´Ù¸é
            if (LordUserManager.instance.lordUser.monthlyDeliveryRemainCount > 0)
            {
                // With isShowAlarm false, as when SetItemData draws the row, the purchase is
                // refused silently and only the purchasable state changes.
                if (isShowAlarm)
                {
                    MessageBoxData msgData = new MessageBoxData();
                    msgData.messageText = StringTableManager.GetString(MessageBoxType.PackageShopMonthlyDeliveryAlreadyApplied);
                    msgData.messageBoxButtonType = MessageBoxShowType.OK;
                    MessageBoxManager.instance.RequestOpen(ref msgData);
                }

                return false;
            }
        }

        return base.CheckPurchasability(isShowAlarm);
    }
}
