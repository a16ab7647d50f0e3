/*
 * Fills one row of the package popup by passing the shop data and count to the embedded
 * sub-element, and shows a "+N" bonus badge only when the shop data's countBonus is positive.
 */
using UnityEngine;

public class ShopCheckPackagesItem : MonoBehaviour {

    [SerializeField] GameObject shopBonusCountObject;
    [SerializeField] UILabel shopBonusCountLabel;

    [SerializeField] PackageShopNewSubElement element;
    
    public void Setitem(ShopData shopdata, int count, int bonusCount)
    {                  
        shopBonusCountObject.SetActive(false);

        if (shopdata.countBonus > 0)
        {
            shopBonusCountObject.SetActive(true);
            shopBonusCountLabel.text = string.Format("+{0}", bonusCount.ToString());
        }
        element.SetUI(shopdata, count, shopdata.count);
    }
}
