/// <summary>
/// A completed in-app purchase whose message waits until the purchase has been consumed: the shop
/// id and the server's reply. shopID is -1 while nothing is stored.
/// </summary>
public class IABCompleteMessageInfo
{
	public int shopID = -1;
	public Result_SHOP_BUY shopBuyResult;

	public void Clear()
	{
		shopID = -1;
		shopBuyResult = null;
	}
}
