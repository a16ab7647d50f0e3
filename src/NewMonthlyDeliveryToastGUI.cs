/*
 * Fills the newer monthly delivery toast. SetToastType sets the mailbox talk text, writes the
 * remaining-day labels through SetLabel, then shows either the normal or the renewal panel along
 * with its matching bubble. The renewal path also formats the Renew product's immediate count and
 * passes 4 to SetVisibleTime. The normal path keeps the base class's visible time.
 */
using UnityEngine;

public class NewMonthlyDeliveryToastGUI : ToastMessageBoxGUI
{
	[SerializeField] private UILabel		uiCoocooTalk;
	[SerializeField] private GameObject		rootOfNormalToast;
	[SerializeField] private UILabel		uiNormalMessage;
	[SerializeField] private GameObject		rootOfRenewToast;
	[SerializeField] private UILabel		uiRenewMessage;
	[SerializeField] private UILabel		uiNormalLeftDay;
	[SerializeField] private UILabel		uiRenewLeftDay;
	[SerializeField] private GameObject		uiNormalBubble;
	[SerializeField] private GameObject		uiRenewBubble;

	public void SetToastType(MonthlyDeliveryType type)
	{
		uiCoocooTalk.text = string.Format("{0}", StringTableManager.GetString(UIText.MonthlyDeliveryCheckMailBox));

		int remainCount		= LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
		// Both left-day labels are set before the type check, so either toast type has them
		// filled.
		SetLabel(remainCount.ToString());

		if (type == MonthlyDeliveryType.Normal)
		{
			rootOfNormalToast.SetActive(true);
			rootOfRenewToast.SetActive(false);

			uiNormalMessage.text = string.Format("[FFFFFF]{0}", StringTableManager.GetString(UIText.MonthlyDeliveryReceived));
			uiNormalBubble.SetActive(true);
			uiRenewBubble.SetActive(false);
		}
		else {

			remainCount			= LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
			rootOfNormalToast.SetActive(false);
			rootOfRenewToast.SetActive(true);

			ShopData shopData	= ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew);
			string receivedBonus		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);

			uiRenewMessage.text = string.Format("[FFFFFF]{0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailable), remainCount, receivedBonus));
			uiNormalBubble.SetActive(false);
			uiRenewBubble.SetActive(true);

			// Only renewal toasts change the visible time, in whatever unit the base class uses.
			SetVisibleTime(4);
		}
	}

	public void SetLabel(string remainCount)
	{
		// The count comes straight from the user here, so both labels show the current remaining
		// count and differ only in their color tag.
		int remainLeftCount			= LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;
		uiNormalLeftDay.text = string.Format("[000000]{0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryLeftDay), remainLeftCount));
		uiRenewLeftDay.text = string.Format("[FFFFFF]{0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryLeftDay), remainLeftCount));
	}
}
