/*
 * Fills the monthly delivery toast for a delivery type. Normal shows the received message, and any
 * other type shows the renewal panel with the remaining count and the Renew product's immediate
 * count. The mailbox talk text is set for both.
 */
using UnityEngine;

public class MonthlyDeliveryToastGUI : ToastMessageBoxGUI
{
	[SerializeField] private UILabel		uiCoocooTalk;
	[SerializeField] private GameObject		rootOfNormalToast;
	[SerializeField] private UILabel		uiNormalMessage;
	[SerializeField] private GameObject		rootOfRenewToast;
	[SerializeField] private UILabel		uiRenewMessage;

	public void SetToastType(MonthlyDeliveryType type)
	{
		uiCoocooTalk.text = string.Format("[5f4935] {0}", StringTableManager.GetString(UIText.MonthlyDeliveryCheckMailBox));

		if (type == MonthlyDeliveryType.Normal)
		{
			rootOfNormalToast.SetActive(true);
			rootOfRenewToast.SetActive(false);

			uiNormalMessage.text = string.Format("[FFFFFF] {0}", StringTableManager.GetString(UIText.MonthlyDeliveryReceived));
		}
		else {

			// The remaining count is read only on this path and fills the first placeholder of the
			// renewal message. The Renew product's count fills the second.
			int remainCount		= LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
			rootOfNormalToast.SetActive(false);
			rootOfRenewToast.SetActive(true);

			ShopData shopData	= ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew);
			string receivedBonus		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);

			uiRenewMessage.text = string.Format("[FFFFFF] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailable), remainCount, receivedBonus));
		}
	}
}
