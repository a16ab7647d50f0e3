/*
 * Models the contents of a package sale: PackageSaleData holds the popup settings, and
 * PackageProductData groups one package's ShopData with the items it contains. Items are fed in
 * through AddItemShopData, which merges repeated entries into one CountInfo per item. Monster and
 * Gacha entries each count as one unit with no bonus. Callers then read the dictionary to fill UI
 * slots, or look up an item by category with GetItemShopDataByCategory.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackageSaleData
{
    // ÆÐÅ°Áö ÆË¾÷ °íÀ¯ ¹øÈ£
    public int popupId = -1;

    // ÆÐÅ°Áö ÆË¾÷ Å¸ÀÌÆ²
    public string popupTitle = string.Empty;

    // ÆÐÅ°Áö ÆË¾÷ ¼³¸í ¹«½ÃÇÑ¹ÙÀÇ ½Ã°£µ¿¾È ³ëÃâÈ½¼ö
    public string[] popupDesc = new string[3] { string.Empty, string.Empty, string.Empty };

    //ÆÐÅ°Áö°¡ ·Îºñ¿¡¼­µµ ³ëÃâµÇ´Â ÄÁÇâÀÎÁö üũ
    public bool canShowAgainInLobby = false;

    //ÆÐÅ°Áö°¡ ·Î¹Ø±Ù¿¡¼­ ¹þ¾î³µÀ»¶§ ½ÃÀÛ, °áÁ¦¿ä±¸µîÀÇ È®ÀÎ¿É¼ÇÀ» »ý·«ÇØ¾ßÇÏ´ÂÁö üũ
    public bool dontShowConfirmWhenClose = false;
}

public class PackageProductData
{
    /// <summary>
    /// Set only by the constructor and exposed read-only, so the package a product describes can't
    /// change after creation.
    /// </summary>
    private ShopData _packageShopData = null;
    private int _mainItemCount = 0;
    private int _subItemCount = 0;
    private string _tableDecoSprite;
    /// <summary>
    /// Maps each contained item to its summed count and bonus; an item that was added twice still
    /// has a single key.
    /// </summary>
    private Dictionary<ShopData, CountInfo> _itemShopDataDic = null;

    //------------------------------------------------------------------------------------
    public PackageProductData(ShopData packageShopData)
    {
        _packageShopData = packageShopData;
        // The initial capacity of six matches the six extended item slots in PackageShopListItem;
        // more entries still fit, because the dictionary grows.
        _itemShopDataDic = new Dictionary<ShopData, CountInfo>(6);
    }

    //------------------------------------------------------------------------------------
    public ShopData packageShopData { get { return _packageShopData; } }
    public int mainItemCount { get; set; }
    public int subItemCount { get; set; }
    public string tableDecoSprite { get; set; }
    public Dictionary<ShopData, CountInfo> itemShopDataDic { get { return _itemShopDataDic; } }

    //------------------------------------------------------------------------------------
    public void AddItemShopData(ShopData itemShopData)
    {
        // A null item is ignored, so callers can pass lookup results without checking them first.
        if (itemShopData == null)
            return;

        // Áßº¹µÈ ¾ÆÀÌÅÛÀº °¹¼ö¸¸ ´Ã¸°´Ù
        CountInfo valueInfo = null;
        // The first time an item is seen it gets a zeroed CountInfo, and later additions of the
        // same key add to it. For example, adding an item with count 10 and bonus 2 twice gives
        // itemCount 20 and bonusCount 4.
        if (!_itemShopDataDic.TryGetValue(itemShopData, out valueInfo))
        {
            _itemShopDataDic[itemShopData] = valueInfo = new CountInfo();
        }

        int itemCount = 0;
        int itemBonusCount = 0;
        switch ((ShopItemCategory)itemShopData.itemCategory)
        {
            case ShopItemCategory.Monster:
            case ShopItemCategory.Gacha:
                {
                    // ±æµéÀº °¹¼ö °íÁ¤
                    itemCount = 1;
                    break;
                }
            default:
                {
                    itemCount = itemShopData.count;
                    // The bonus is added only when Global.IsValidValue accepts it; otherwise this
                    // addition contributes zero bonus.
                    if (Global.IsValidValue(itemShopData.countBonus))
                        itemBonusCount = itemShopData.countBonus;
                    break;
                }
        }

        valueInfo.itemCount += itemCount;
        valueInfo.bonusCount += itemBonusCount;
    }

    //------------------------------------------------------------------------------------
    // ¼³¸í : ÀÎÀÚ·Î µé¾î¿Â ¾ÆÀÌÅÛÄ«Å×°í¸®°¡ ÀÖ´Ù¸é, ÇØ´ç ¾ÆÀÌÅÛÄ«Å×°í¸® ShopData Ã£¾Æ¼­ ¹ÝÈ¯ÇÏ´Â ÇÔ¼ö
    //------------------------------------------------------------------------------------
    public ShopData GetItemShopDataByCategory(int category)
    {
        // Compares the ShopData category field, not itemCategory, and returns the first match in
        // dictionary enumeration order, or null when nothing matches.
        foreach(var data in _itemShopDataDic)
        { 
            // ¾ÆÀÌÅÛÄ«Å×°í¸®°¡ ÀÖÀ¸¸é, ¼º°øÀûÀ¸·Î ¹ÝÈ¯
            if (data.Key.category == category)
                return data.Key;
        }

        return null;
    }

    /// <summary>
    /// Running totals for one item; the list item shows Cache items with the bonus split out and
    /// every other category as itemCount plus bonusCount.
    /// </summary>
    public class CountInfo
    {
        public int itemCount = 0;
        public int bonusCount = 0;
    }
}
