/*
 * Lays out one runtime-created list item per product inside a scroll view, spaced along x, and
 * fills each item with product data by index. On enable, it puts the scroll panel one depth above
 * this window's panel and resets the scroll position.
 */
using UnityEngine;

public class PackageShopListGUI : PackageShopBaseGUI
{
    [SerializeField]
    private UIScrollView uiPackageShopScroll;
    private PackageShopListItem[] _packageShopListItems;
    [SerializeField]
    private float listItemPaddingValue = 10.0f;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Raising the scroll panel's depth above this window's panel makes the list draw on top of
        // it.
        uiPackageShopScroll.GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 1;
        uiPackageShopScroll.ResetPosition();
    }

    protected override void PreparePackageProductInfo()
    {
        if (this._packageProductDatas == null)
            return;

        // The item array is sized to the product count at preparation time. Later refreshes hide
        // items past a smaller count and cannot show products past this size.
        _packageShopListItems = new PackageShopListItem[this._packageProductDatas.Count];

        WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
        PackageShopListItem packageShopListItem = widgetGUIPrefabs.packageShopListItem;

        PackageShopListItem newPackageShopListItem;
        BoxCollider boxCollider;
        Vector3 pos = Vector3.zero;
        for (int index = 0; index < this._packageProductDatas.Count; index++)
        {
            newPackageShopListItem = GameObject.Instantiate(packageShopListItem) as PackageShopListItem;
            UtilFunc.SetTransform(newPackageShopListItem.gameObject, uiPackageShopScroll.transform, packageShopListItem.transform);

            boxCollider = newPackageShopListItem.collider as BoxCollider;
            // x equals (item width + padding) × index, using the BoxCollider width or 360 when
            // there is none. With the fallback and the default padding of 10, index 2 gives 360×2
            // + 10×2 = 740. The y and z values stay 0 because only pos.x is ever set.
            pos.x = ((boxCollider != null) ? boxCollider.size.x : 360.0f) * index + listItemPaddingValue * index;
            newPackageShopListItem.transform.localPosition = pos;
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
                // Items beyond the current product count are hidden instead of filled.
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
