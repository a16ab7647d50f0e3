/*
 * Fills a fixed set of list items assigned in the scene with the current product data, matching
 * item and product by index. Items beyond the product count are hidden, products beyond the item
 * count are not shown, and null slots are skipped.
 */
using UnityEngine;

public class PackageShopEmbededGUI : PackageShopBaseGUI
{
    [SerializeField]
    private PackageShopListItem[] packageShopListItems;

    protected override void RefreshPackageProductInfo()
    {
        if (this._packageProductDatas == null || packageShopListItems == null)
            return;

        for (int index = 0; index < packageShopListItems.Length; index++)
        {
            if (packageShopListItems[index] != null)
            {
                if (index < this._packageProductDatas.Count)
                {
                    packageShopListItems[index].gameObject.SetActive(true);
                    packageShopListItems[index].SetItemData(_packageSaleData, this._packageProductDatas[index]);
                }
                else
                {
                    packageShopListItems[index].gameObject.SetActive(false);
                }
            }
        }
    }
}
