/*
 * Shows one package item as an icon and a count formatted with StatInteger. The icon comes from
 * the item's shop category when its display value is invalid, and from its own shop data
 * otherwise.
 */
using UnityEngine;

public class PackageShopNewMainElement : WindowGUI {
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private UILabel countLabel;

    public void SetUI(ShopData shopdata, int itemCount)
    {
        gameObject.SetActive(true);

        countLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), itemCount);

        if (Global.IsInvalidValue(shopdata.display))
        {
            // 상품 분류 기준
            sprite.atlas = AtlasManager.GetAtlasAsShopCategory(shopdata);
            sprite.spriteName = SpriteManager.GetShopCategory(shopdata);
        }
        else
        {
            sprite.atlas = AtlasManager.GetAtlasAsShopData(shopdata);
            sprite.spriteName = SpriteManager.GetSpriteAsShopData(shopdata);
        }
    }
}
