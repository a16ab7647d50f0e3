/*
 * Controls two panels of a purchase popup, a buy panel and a completion panel, chosen by
 * OpenMessageBoxType. Confirming a purchase hides the buy panel, shows the completion panel, then
 * raises OnBuyItemEvent. Cancelling only hides the buy panel. In the switch-based methods, only
 * NormalPopupGUI and CompletedPopupGUI change anything.
 */
using System;
using UnityEngine;

/// <summary>
/// 구매팝업 부분만 제어한다. ManastoneShopPromotionPopup.cs

/// </summary>
public class ShopPromotionPopupGUI : MonoBehaviour
{

	/// <summary>
	/// popup 첫단계
	/// </summary>
	[SerializeField]
	private GameObject jewelBuyPopupGUI;
	/// <summary>
	/// popup 완료
	/// </summary>
	[SerializeField]
	private GameObject jewleCompletePopupGUI;

	/// <summary>
	/// 상품 수량
	/// </summary>
	[SerializeField]
	private UILabel purchasedLabel;


	/// <summary>
	/// 충전룬 수량
	/// </summary>
	[SerializeField]
	private UILabel completeDescLabel;


	public delegate void OnBuyItemEventHandler();
	/// <summary>
	/// Raised once per confirmed purchase; DeletedEventItem removes every subscriber at once.
	/// </summary>
	public event OnBuyItemEventHandler OnBuyItemEvent;


	public void SetGUIText(OpenMessageBoxType guiType, string desc)
	{
		switch (guiType)
		{
			case OpenMessageBoxType.NormalPopupGUI:				purchasedLabel.text		= desc; break;
			case OpenMessageBoxType.CompletedPopupGUI:			completeDescLabel.text	= desc; break;
		}
	}

	public void TurnOnGUI(OpenMessageBoxType guitype)
	{
		switch (guitype)
		{
			case OpenMessageBoxType.NormalPopupGUI:			jewelBuyPopupGUI.SetActive(true); break;
			case OpenMessageBoxType.CompletedPopupGUI:		jewleCompletePopupGUI.SetActive(true); break;
		}
		
	}

	public void TurnOffGUI(OpenMessageBoxType guitype)
	{
		switch (guitype)
		{
			case OpenMessageBoxType.NormalPopupGUI:			jewelBuyPopupGUI.SetActive(false);		break;
			case OpenMessageBoxType.CompletedPopupGUI:		jewleCompletePopupGUI.SetActive(false);	break;
		}
		
	}

	public void Start()
	{
		// At start the buy panel is hidden, while the completion panel keeps whatever state the
		// scene gave it.
		this.TurnOffGUI(OpenMessageBoxType.NormalPopupGUI);
		this.TurnOffGUI(OpenMessageBoxType.CountPopupGUI);
	}

	/// <summary>
	/// 구매 완료 후
	/// </summary>
	public void EventCompletedBuy()
	{
		this.TurnOffGUI(OpenMessageBoxType.CompletedPopupGUI);
	}

	/// <summary>
	/// // 구매 시작
	/// </summary>
	public void EventBuySomeItemOK()
	{
		this.TurnOffGUI(OpenMessageBoxType.NormalPopupGUI);
		// Panels are switched before subscribers run, so the handlers see the completion panel
		// already active.
		this.TurnOnGUI(OpenMessageBoxType.CompletedPopupGUI);

		if (OnBuyItemEvent != null)
		{
			OnBuyItemEvent();
		}
	}

	/// <summary>
	/// 구매 취소
	/// </summary>
	public void EventBuySomeItemCancel()
	{
		this.TurnOffGUI(OpenMessageBoxType.NormalPopupGUI);
	}


	public void DeletedEventItem()
	{
		// Passing the event's own delegate as the list to remove strips every subscriber, which
		// leaves the event null.
		OnBuyItemEvent = (OnBuyItemEventHandler)Delegate.RemoveAll(OnBuyItemEvent, OnBuyItemEvent);
	}

}
