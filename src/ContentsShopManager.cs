using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The contents shops (honor, event coin and guild shops), whose items are paid with the coin of
/// their content. Keeps which shop tab opens next and checks a purchase before it is sent.
/// </summary>
public class ContentsShopManager
{
	// singleton
	private static readonly ContentsShopManager _instance = new ContentsShopManager();

	public static ContentsShopManager instance
	{
		get { return _instance; }
	}

	private ShopContentMenuType _openTabMenu = ShopContentMenuType.None;
	private int _openTabIndex = 0;
	private int _startItemID = -1;

	private ContentsShopManager()
	{
	}

	#region Property

	/// <summary>
	/// The contents shop that opens when the shop list arrives; None when no shop waits.
	/// </summary>
	public ShopContentMenuType openTabMenu
	{
		get { return _openTabMenu; }
	}

	public int openTabIndex
	{
		get { return _openTabIndex; }
	}

	public int startItemID
	{
		get { return _startItemID; }
	}

	#endregion // Property

	#region Function

	public void SetOpenUITab(ShopContentMenuType tabMenu, int tabIndex, int startItemID = -1)
	{
		_openTabMenu = tabMenu;
		_openTabIndex = tabIndex;
		_startItemID = startItemID;
	}

	/// <summary>
	/// True when the item can be bought count times: its purchase limit is not reached and the
	/// lord holds the price (purchaseNum of the purchaseType currency for each). A price in a
	/// currency the client does not count is left to the server. With isShowAlarm the reason
	/// is shown.
	/// </summary>
	public bool IsEnablePurchase(ShopContentsData data, int count, bool isShowAlarm)
	{
		if (data == null || count <= 0)
			return false;

		if (IsPurchaseLimitOver(data, count))
		{
			if (isShowAlarm)
				AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_SHOP_LIMIT);
			return false;
		}

		int price = data.purchaseNum * count;
		int owned;
		ErrorCodes shortError;
		if (GetOwnedCurrency((RewardType)data.purchaseType, out owned, out shortError) == false)
			return true;

		if (owned < price)
		{
			if (isShowAlarm)
				AlarmManager.instance.AlarmClientMessage(shortError);
			return false;
		}

		return true;
	}

	private bool IsPurchaseLimitOver(ShopContentsData data, int count)
	{
		if ((LimitCountPeriodType)data.purchaselimittype == LimitCountPeriodType.None || data.purchaselimittype == 0 || data.purchasecountperlimit <= 0)
			return false;

		LimitCountInfo countInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, data.shopId);
		int usedCount = (countInfo != null) ? countInfo.usedCount : 0;
		return usedCount + count > data.purchasecountperlimit;
	}

	/// <summary>
	/// The amount of a currency the lord holds; false for a currency not kept on the lord.
	/// </summary>
	private bool GetOwnedCurrency(RewardType currency, out int owned, out ErrorCodes shortError)
	{
		LordUser lordUser = LordUserManager.instance.lordUser;
		owned = 0;
		shortError = ErrorCodes.ERROR_SHOP_NOT_ENOUGH_COIN;

		switch (currency)
		{
			case RewardType.Gold:
				owned = lordUser.gold;
				shortError = ErrorCodes.ERROR_NOT_ENOUGH_GOLD;
				return true;
			case RewardType.RedRuby:
				owned = lordUser.cash;
				shortError = ErrorCodes.ERROR_SHOP_NOT_ENOUGH_JEWELRY;
				return true;
			case RewardType.ManaStone:
				owned = lordUser.manaStone;
				shortError = ErrorCodes.ERROR_NOT_ENOUGH_MANASTONE;
				return true;
			case RewardType.FriendshipPoint:
				owned = lordUser.friendShipPoint;
				shortError = ErrorCodes.ERROR_SHOP_NOT_ENOUGH_FP;
				return true;
			case RewardType.Coin:
				owned = lordUser.coin;
				shortError = ErrorCodes.ERROR_SHOP_NOT_ENOUGH_COIN;
				return true;
			case RewardType.HonorCoin:
				owned = lordUser.honorCoin;
				shortError = ErrorCodes.ERROR_SHOP_NOT_ENOUGH_COIN;
				return true;
			case RewardType.CoinEvent:
				owned = lordUser.eventCoin;
				shortError = ErrorCodes.ERROR_NOT_ENOUGH_ECOIN_COUNT;
				return true;
		}
		return false;
	}

	/// <summary>
	/// Takes the limit count of a bought item from the reply, so the next check sees it.
	/// </summary>
	public void CompletePurchase(ShopContentsData data, Result_SHOP_BUY result)
	{
		if (data == null || result == null)
			return;

		DailyCountInfo countInfo = result.daily_limit_count;
		if (countInfo == null)
			return;

		LimitCountInfo received = new LimitCountInfo(countInfo);
		LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(received.limitCountType, received.limitID);
		if (limitCountInfo != null)
			limitCountInfo.UpdateLimitCount(countInfo);
		else
			LimitCountManager.instance.AddLimitCount(received);
	}

	#endregion // Function
}
