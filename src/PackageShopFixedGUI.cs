/*
 * Creates list items at runtime from the shared WidgetGUIPrefabs template, one under each
 * scene-assigned parent slot, and then fills them with product data by index.
 * RefreshPackageProductInfo does nothing until PreparePackageProductInfo has built the item array,
 * so preparation has to happen first.
 */
using UnityEngine;

public class PackageShopFixedGUI : PackageShopBaseGUI
{
    [SerializeField]
    private GameObject[] packageShopListItemParents;
    private PackageShopListItem[] _packageShopListItems;

    protected override void PreparePackageProductInfo()
    {
        if (this._packageProductDatas == null || packageShopListItemParents == null)
            return;

        // The array is sized by the number of parent slots, not by the number of products.
        _packageShopListItems = new PackageShopListItem[packageShopListItemParents.Length];

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PackageShopListItem packageShopListItem = widgetGUIPrefabs.packageShopListItem;

        PackageShopListItem newPackageShopListItem;
        for (int index = 0; index < packageShopListItemParents.Length; index++)
        {
            newPackageShopListItem = GameObject.Instantiate(packageShopListItem) as PackageShopListItem;
            // SetTransform places the copy under its slot, using the template's transform as
            // reference. The local position is then zeroed so the item sits at the slot's origin.
            UtilFunc.SetTransform(newPackageShopListItem.gameObject, packageShopListItemParents[index].transform, packageShopListItem.transform);
            newPackageShopListItem.transform.localPosition = Vector3.zero;
            _packageShopListItems[index] = newPackageShopListItem;
        }
    }

    protected override void RefreshPackageProductInfo()
    {
        if (this._packageProductDatas == null || _packageShopListItems == null)
            return;

        for (int index = 0; index < _packageShopListItems.Length; index++)
        {
            if (_packageShopListItems[index] != null)
            {
                // Slots past the product count stay hidden, and products past the slot count are
                // never shown.
                if (index < this._packageProductDatas.Count)
                {
                    _packageShopListItems[index].gameObject.SetActive(true);
                    _packageShopListItems[index].SetItemData(_packageSaleData, this._packageProductDatas[index]);
                }
                else
                {
                    _packageShopListItems[index].gameObject.SetActive(false);
                }
            }
        }
    }
}
