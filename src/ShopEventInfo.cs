using System;

/// <summary>
/// A timed sale of one shop item, from the server's shop sell time list. Kept in the shop event
/// cache, so its fields stay public.
/// </summary>
public class ShopEventInfo
{
	// shop_type of a contents shop item; other values are items of the normal shop.
	public const int CONTENTS_SHOP_TYPE = 2;

	public int eventNumber = -1;
	public int shopID = -1;
	public DateTime startTime = DateTime.MinValue;
	public DateTime endTime = DateTime.MinValue;
	public bool isContentsShopData = false;

	public void UpdateShopEventInfo(ShopSellTime shopSellTime)
	{
		if (shopSellTime == null)
			return;

		eventNumber = shopSellTime.event_no;
		shopID = DataFunc.ConvertHexU32(shopSellTime.shop_code);
		startTime = shopSellTime.start_date;
		endTime = shopSellTime.end_date;
		isContentsShopData = (shopSellTime.shop_type == CONTENTS_SHOP_TYPE);
	}

	/// <summary>
	/// True while the server time is within start and end, both inclusive.
	/// </summary>
	public bool IsEventPeriod()
	{
		DateTime now = UtilFunc.GetUtcNow();
		return now.CompareTo(startTime) >= 0 && now.CompareTo(endTime) <= 0;
	}
}
