/*
 * Shows one package item as a count plus either a monster portrait or an item icon. Both portraits
 * are hidden first, so a reused element shows only the one chosen.
 */
using UnityEngine;

public class PackageShopNewSubElement : WindowGUI
{
    [SerializeField]
    private PortraitIconAsMonster monPortrait;
    [SerializeField]
    private PortraitIconAsItem itemPortrait;
    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private UISprite bgSprite;
    [SerializeField]
    private UILabel countLabel;

    public void SetUI(ShopData shopdata, int itemCount, int level = 1)
    {
        gameObject.SetActive(true);

        countLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), itemCount);

        // 몬스터냐 아니냐로 구분
        monPortrait.gameObject.SetActive(false);
        itemPortrait.gameObject.SetActive(false);

        // Category 15 looks up the creature by itemId and shows it at the given level, which the
        // list item fills from the shop data's count. Any other category takes the shop category
        // sprite.
        if (shopdata.itemCategory == 15/*단위/몬스터*/)
        {
            CreatureData creatureData = CreatureDataManager.GetDataAtDataId(shopdata.itemId);
            monPortrait.UpdateDisplay(creatureData, level);
            monPortrait.gameObject.SetActive(true);
        }
        else
        {
            sprite.atlas = AtlasManager.GetAtlasAsShopCategory(shopdata);
            sprite.spriteName = SpriteManager.GetShopCategory(shopdata);
            itemPortrait.gameObject.SetActive(true);
        }
    }
}
