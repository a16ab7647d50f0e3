using UnityEngine;

/// <summary>
/// One row of a contents shop: the item's name and its price in the shop's coin. Its buy button
/// buys one when the lord can pay for it.
/// </summary>
public class ContentsShopListItem : MonoBehaviour
{
	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel priceLabel;
	[SerializeField] private UIButton buyButton;

	private ShopContentsData _shopContentsData;

	void Awake()
	{
		UIEventListener.Get(buyButton.gameObject).onClick += OnClickBuy;
	}

	public void SetShopContentsData(ShopContentsData shopContentsData)
	{
		_shopContentsData = shopContentsData;
		titleLabel.text = shopContentsData.name;
		priceLabel.text = shopContentsData.purchaseNum.ToString();
	}

	private void OnClickBuy(GameObject go)
	{
		if (ContentsShopManager.instance.IsEnablePurchase(_shopContentsData, 1, true) == false)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendContentsShopBuy(_shopContentsData.shopId.ToString("X"), 1);
	}
}
