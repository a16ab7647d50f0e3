/// <summary>
/// Shop events: BoughtItem aliases PurchaseComplete at 0, and RequstUpdateShopItem is 1.
/// </summary>
public enum ContentsShopEvent
{
	PurchaseComplete = 0,
	RequstUpdateShopItem,
	BoughtItem = PurchaseComplete,
}
