/*
 * Builds and refreshes a package shop window that shows one card per product.
 * PreparePackageProductInfo clones cards from a shared prefab into a four-slot or three-slot
 * layout. It also themes the background and illustration from the popup table of the first
 * product's group. RefreshPackageProductInfo then matches cards to products by index, sizing and
 * filling each card or hiding it. Prepare has to run first, because Refresh returns early while
 * the card array is still null.
 */
using UnityEngine;

public class PackageShopNewGUI : PackageShopBaseGUI
{
    [SerializeField]
    private GameObject[] packageShopListItemParentsTriple;
    [SerializeField]
    private GameObject[] packageShopListItemParentsQuad;
    [SerializeField]
    private UISprite singleIllustSprite;
    [SerializeField]
    private UISprite[] doubleIllustSprite;
    [SerializeField]
    private GameObject doubleIllustSpriteObject;
    [SerializeField]
    private UISprite bgSprite;

    /// <summary>
    /// Cards made by PreparePackageProductInfo, indexed like _packageProductDatas. Its length
    /// follows the chosen parent slot array, not the product count.
    /// </summary>
    private PackageShopNewListItem[] _packageShopListItems;

    protected override void PreparePackageProductInfo()
    {
        if(_packageProductDatas == null || packageShopListItemParentsTriple == null || packageShopListItemParentsQuad == null)
            return;

        PackageShopNewListItem[] packageShopListItems;
        // Exactly four products selects the four-slot parents, and any other count uses the
        // three-slot parents. Refresh later hides each card past the product count, and products
        // past the card count get no card.
        if(_packageProductDatas.Count == 4)
        {
            packageShopListItems = new PackageShopNewListItem[packageShopListItemParentsQuad.Length];
        }
        else
        {
            packageShopListItems = new PackageShopNewListItem[packageShopListItemParentsTriple.Length];
        }
        // Only the length of the local array is used here, and it sets how many cards are created.
        _packageShopListItems = new PackageShopNewListItem[packageShopListItems.Length];

        var widgetGUI = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        var source = widgetGUI.packageShopNewListItem;
        for(int index = 0; index < _packageShopListItems.Length; ++index)
        {
            var newListItem = Instantiate(source) as PackageShopNewListItem;
            // The layout test reads the card count, so a four-card array places every card under
            // the quad parents.
            if (_packageShopListItems.Length == 4)
            {
                UtilFunc.SetTransform(newListItem.gameObject, packageShopListItemParentsQuad[index].transform, source.transform);
            }
            else
            {
                UtilFunc.SetTransform(newListItem.gameObject, packageShopListItemParentsTriple[index].transform, source.transform);
            }
            // Reset after SetTransform so each card sits at the origin of its slot anchor.
            newListItem.transform.localPosition = Vector3.zero;
            // The detail popup opened from a card is reparented under this object, so it is set to
            // this window's parent rather than the card's slot.
            newListItem.itemParent = transform.parent.gameObject;
            _packageShopListItems[index] = newListItem;
        }

        // Only the first product's group id is read, so all cards share one background and one
        // illustration.
        PackagePopUpTable packagePopUpTable = PackagePopUpTableManager.GetData(_packageProductDatas[0].packageShopData.packageGroupid);
        if(packagePopUpTable.packagegroupColor != null)
        {
            bgSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(packagePopUpTable.packagegroupColor, string.Empty);
            bgSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(packagePopUpTable.packagegroupColor, string.Empty);
        }

        if(packagePopUpTable.packagegroupImage != null)
        {
            // Three cards use the single illustration, and four cards put the same image into
            // every double sprite. Any other card count shows no illustration.
            if(_packageShopListItems.Length == 3)
            {
                singleIllustSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(packagePopUpTable.packagegroupImage, string.Empty);
                singleIllustSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(packagePopUpTable.packagegroupImage, string.Empty);
                singleIllustSprite.gameObject.SetActive(true);
            }
            else if(_packageShopListItems.Length == 4)
            {
                for(int index = 0; index < doubleIllustSprite.Length; index++)
                {
                    doubleIllustSprite[index].atlas = AtlasManager.GetAtlasAsAtalsTableSprite(packagePopUpTable.packagegroupImage, string.Empty);
                    doubleIllustSprite[index].spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(packagePopUpTable.packagegroupImage, string.Empty);
                    doubleIllustSpriteObject.gameObject.SetActive(true);
                }
            }            
        }
    }

    protected override void RefreshPackageProductInfo()
    {
        if(_packageProductDatas == null || _packageShopListItems == null)
            return;

        for(int i = 0; i < _packageShopListItems.Length; i++)
        {
            if(_packageShopListItems[i] != null)
            {
                // Card i shows product i, and a card with no matching product is hidden.
                if(i < _packageProductDatas.Count)
                {
                    _packageShopListItems[i].gameObject.SetActive(true);
                    // When the dictionary holds fewer entries than main plus sub, every entry
                    // becomes a plain slot with no sub split. With main 2 and sub 3, four entries
                    // give SetItemCount(4, 0, i), while five or more give SetItemCount(2, 3, i).
                    if( _packageProductDatas[i].itemShopDataDic.Count < _packageProductDatas[i].mainItemCount + _packageProductDatas[i].subItemCount)
                    {
                        _packageShopListItems[i].SetItemCount(_packageProductDatas[i].itemShopDataDic.Count, 0, i);
                    }
                    else
                    {
                        _packageShopListItems[i].SetItemCount(_packageProductDatas[i].mainItemCount, _packageProductDatas[i].subItemCount, i);
                    }

                    // SetItemData fills the elements that SetItemCount just created, so these two
                    // calls must stay in this order.
                    _packageShopListItems[i].SetItemData(_packageSaleData, _packageProductDatas[i]);
                }
                else
                {
                    _packageShopListItems[i].gameObject.SetActive(false);
                }                
            }
        }
    }
}
