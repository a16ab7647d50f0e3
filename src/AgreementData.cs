using UnityEngine;

/// <summary>
/// The item a purchase confirmation is about, kept while the age check or the settlement notice
/// runs, with the handlers that finish the purchase.
/// </summary>
public struct AgreementData
{
	public string shopItemName;
	public string price;
	public UIAtlas imageAtlas;
	public string spriteName;
	public int count;
	public int bonusCount;
	public int packageID;
	public ShopCheckGoods.OnClickOKButtonHandler completeAgreementHandler;
	public ShopCheckPackages.OnClickOKButtonHandler completePackageAgreementHandler;
}
