/*
 * Shows the monthly delivery status popup in one of three panels chosen by SetBuyResultPopup. The
 * panels are a purchase result, a renewal offer when one to three deliveries remain, and a plain
 * remaining-count view when more than three remain. OpenWindow only registers back handling and
 * opens the base window; all panel content comes from SetBuyResultPopup. Every close button shares
 * one handler. The renew button closes this popup and asks GUIManager for MonthlyDeliveryBuyGUI,
 * which runs the actual purchase.
 */
using UnityEngine;

public class MonthlyDeliveryPopupGUI : WindowGUI
{
	[SerializeField] private UILabel		uiJewelCount;
	[SerializeField] private UILabel		uiMonthlyCount;

	// 구매 후 결과
	[SerializeField] private GameObject		rootOfPurchaseResult;
	[SerializeField] private UILabel		uiPurchaseResultLeftTalk;
	[SerializeField] private UILabel		uiPurchaseResultTitle;
	[SerializeField] private UILabel		uiPurchaseResultDescription;
	[SerializeField] private UILabel		uiPurchaseResultDayCount;
	[SerializeField] private UIButton		uiPurchaseResultOKButton;
	[SerializeField] private UILabel		uiPurchaseResultOKLabel;

	// 데이터를 가지고 있고 연장 구매 불가
	[SerializeField] private GameObject		rootOfRemainCount;
	[SerializeField] private UILabel		uiRemainCountTitle;
	[SerializeField] private UILabel		uiRemainCountDescription;
	[SerializeField] private UILabel		uiRemainCountDayCount;
	[SerializeField] private UIButton		uiRemainCountOKButton;
	[SerializeField] private UILabel		uiRemainCountOKLabel;

	// 연장 구매 가능
	[SerializeField] private GameObject		rootOfBuyRenew;
	[SerializeField] private UILabel		uiBuyRenewLeftTalk;
	[SerializeField] private UILabel		uiBuyRenewRightTalk;
	[SerializeField] private UILabel		uiBuyRenewTitle;
	[SerializeField] private UILabel		uiBuyRenewDescription;
	[SerializeField] private UILabel		uiBuyRenewDayCount;
	[SerializeField] private UILabel		uiBuyRenewDayCountBonus;
	[SerializeField] private UIButton		uiBuyRenewOKButton;
	[SerializeField] private UILabel		uiBuyRenewOKLabel;
	[SerializeField] private UIButton		uiBuyRenewCancelButton;
	[SerializeField] private UILabel		uiBuyRenewCancelLabel;
	[SerializeField] private UILabel		uiSubscriptionTerms; // 정기 결제 이용 약관 텍스트 (한국 전용)
	[SerializeField] private UIButton		uiViewSubscriptionTermsButton; // 정기 결제 이용 약관 보기 버튼 (한국 전용)

	/// <summary>
	/// Both values are stored from the last SetBuyResultPopup call.
	/// </summary>
	private bool					isBuyResult;
	private MonthlyDeliveryType		buyType;

	/// <summary>
	/// These empty overrides skip the base class's Awake, OnEnable and OnDisable, because none of
	/// them call base.
	/// </summary>
	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	/// <summary>
	/// The result OK, remaining-count OK and renew cancel buttons all route to the same closing
	/// handler. Only the renew OK button leads on to buying.
	/// </summary>
	protected override void Start()
	{
		UIEventListener.Get(uiPurchaseResultOKButton.gameObject).onClick += OnOKButtonPressed;
		UIEventListener.Get(uiRemainCountOKButton.gameObject).onClick	+= OnOKButtonPressed;
		UIEventListener.Get(uiBuyRenewCancelButton.gameObject).onClick	+= OnOKButtonPressed;
		UIEventListener.Get(uiBuyRenewOKButton.gameObject).onClick		+= OnBuyRenewOKButtonPressed;
		if(uiViewSubscriptionTermsButton != null) {
			UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick += OnViewSubscriptionTermsButtonPressed;
		}
	}

	/// <summary>
	/// Each handler is removed under a null check, since a referenced button may already be gone at
	/// destroy time.
	/// </summary>
	protected override void OnDestroy()
	{
		if (uiPurchaseResultOKButton != null)
		{
			UIEventListener.Get(uiPurchaseResultOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (uiRemainCountOKButton != null)
		{
			UIEventListener.Get(uiRemainCountOKButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (uiBuyRenewCancelButton != null)
		{
			UIEventListener.Get(uiBuyRenewCancelButton.gameObject).onClick -= OnOKButtonPressed;
		}

		if (uiBuyRenewOKButton != null)
		{
			UIEventListener.Get(uiBuyRenewOKButton.gameObject).onClick -= OnBuyRenewOKButtonPressed;
		}
		if(uiViewSubscriptionTermsButton != null) {
			UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick -= OnViewSubscriptionTermsButtonPressed;
		}
	}	

	/// <summary>
	/// Pushes the back action before opening, and CloseWindow removes the same delegate. No label
	/// is filled here.
	/// </summary>
	public override bool OpenWindow()
	{
		InputController.instance.PushPopup(OnCancelButtonPressed, false);

		return base.OpenWindow();
	}

	/// <summary>
	/// Same close order as the buy window: remove the back action, close the base window, then
	/// raise the destroy event.
	/// </summary>
	public override bool CloseWindow()
	{
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		bool result = base.CloseWindow();

		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.MonthlyDeliveryPopupGUI);

		return result;
	}

	/// <summary>
	/// isBuyResult is checked before the remaining count, so a purchase result wins even when
	/// remainCount is 2. With remainCount 0 or less, no panel is toggled and no panel label
	/// changes, so panels keep their earlier state, while the terms label and button are still
	/// updated below.
	/// </summary>
	public void SetBuyResultPopup(bool isBuyResult, MonthlyDeliveryType buyType = MonthlyDeliveryType.Normal)
	{
		this.isBuyResult		= isBuyResult;
		this.buyType			= buyType;

		// Used only in the renewal bubble text, as the 30-day term.
		int termsDays			= 30;
		LordUser user			= LordUserManager.instance.lordUser;
		int remainCount			= user.monthlyDeliveryRemainCount;
		
		if (isBuyResult)
		{
			rootOfPurchaseResult.SetActive(true);
			rootOfRemainCount.SetActive(false);
			rootOfBuyRenew.SetActive(false);

			// The result panel always reads the Normal product, even when buyType is Renew.
			// buyType only picks which bubble text is shown.
			ShopData shopData	= ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Normal);

			uiJewelCount.text	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);
			// The remaining count is shown as a plain number in all three panels.
			uiMonthlyCount.text	= remainCount.ToString();

			string receivedImmediately	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);
			string receivedBonus		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);

			if (buyType == MonthlyDeliveryType.Renew) {
				// The renew text takes only the immediate count, while the normal text takes both
				// the immediate and the bonus count.
				uiPurchaseResultLeftTalk.text	= string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryPurchaseResultRenew), receivedImmediately));
			}
			else {
				uiPurchaseResultLeftTalk.text = string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryPurchaseResult), receivedImmediately, receivedBonus));
			}

			uiPurchaseResultTitle.text			= StringTableManager.GetString(ShopPopupMessage.GeneCompleteBuy);
			uiPurchaseResultDescription.text	= string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryDescription), receivedBonus);
			uiPurchaseResultOKLabel.text		= StringTableDefineManager.GetString(ClientMessageDefine.Ok);

			// The period start is the stored start date moved back 5 hours, so a start at 03:00 on
			// the 10th is shown as the 9th.
			System.DateTime nextDay = user.monthlyDeliveryStartDate.AddHours(-5);
			System.DateTime deadlineDay = System.DateTime.Now.AddHours(-5).AddDays(remainCount);

			// Joins two color-tagged parts: the period from start to deadline, then the remaining
			// count. For a start at 12:00 on the 10th, now 15:00 on the 12th and remainCount 2, it
			// shows the 10th to the 14th and 2.
			uiPurchaseResultDayCount.text	= string.Format("[ffffff]{0} [ffd400]{1}"
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryPeriod), nextDay.Month, nextDay.Day, deadlineDay.Month, deadlineDay.Day)
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRemainCount), remainCount));
		}
		else if (remainCount > 0 && remainCount <= 3)
		{
			rootOfPurchaseResult.SetActive(false);
			rootOfRemainCount.SetActive(false);
			rootOfBuyRenew.SetActive(true);

			// The renewal panel uses the Renew product, so the jewel label shows its countBonus
			// rather than the Normal product's.
			ShopData shopData	= ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew);
			uiJewelCount.text	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);
			uiMonthlyCount.text	= remainCount.ToString();

			string receivedImmediately	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);
			string receivedBonus		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);

			System.DateTime nextDay		= user.monthlyDeliveryStartDate.AddHours(-5);
			System.DateTime deadlineDay	= System.DateTime.Now.AddHours(-5).AddDays(remainCount);

			uiBuyRenewLeftTalk.text		= string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailableBubble), termsDays));
			// The right bubble gets the Renew product's immediate count. The buy window passes the
			// extend-bonus text here instead.
			uiBuyRenewRightTalk.text	= string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailableWithBonus), deadlineDay.Month, deadlineDay.Day, receivedImmediately));

			uiBuyRenewTitle.text			= StringTableManager.GetString(UIText.MonthlyDeliveryCoocooJewelPresent);
			uiBuyRenewDescription.text		= string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryDescription), receivedBonus);
			uiBuyRenewOKLabel.text			= StringTableManager.GetString(UIText.MonthlyDeliveryRenew);
			uiBuyRenewCancelLabel.text		= StringTableDefineManager.GetString(ClientMessageDefine.Ok);

			// Repeats the deadline and immediate count without color tags, for the panel's own
			// day-count area.
			uiBuyRenewDayCountBonus.text = string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailableWithBonusNoColor), deadlineDay.Month, deadlineDay.Day, receivedImmediately);
			uiBuyRenewDayCount.text = string.Format("[ffffff]{0} [ffd400]{1}"
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryPeriod), nextDay.Month, nextDay.Day, deadlineDay.Month, deadlineDay.Day)
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRemainCount), remainCount));
		}
		else if (remainCount > 3)
		{
			// More than 3 remaining: the information panel only, with no renew button.
			rootOfPurchaseResult.SetActive(false);
			rootOfRemainCount.SetActive(true);
			rootOfBuyRenew.SetActive(false);

			ShopData shopData	= ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Normal);

			string receivedBonus	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);
			// The jewel label and the description both use the Normal product's countBonus.
			uiJewelCount.text		= receivedBonus;
			uiMonthlyCount.text		= remainCount.ToString();

			uiRemainCountTitle.text			= StringTableManager.GetString(UIText.MonthlyDeliveryCoocooJewelPresent);
			uiRemainCountDescription.text	= string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryDescription), receivedBonus);
			uiRemainCountOKLabel.text		= StringTableDefineManager.GetString(ClientMessageDefine.Ok);

			System.DateTime nextDay = user.monthlyDeliveryStartDate.AddHours(-5);
			System.DateTime deadlineDay = System.DateTime.Now.AddHours(-5).AddDays(remainCount);

			uiRemainCountDayCount.text	= string.Format("[ffffff]{0} [ffd400]{1}"
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryPeriod), nextDay.Month, nextDay.Day, deadlineDay.Month, deadlineDay.Day)
				, string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRemainCount), remainCount));
		}
		else {
			// remainCount <= 0
		}

		// Runs after every branch, so Korea shows the terms in all three panels and in the empty
		// remainCount <= 0 case. The buy window shows them only for a buy open.
		if(uiSubscriptionTerms != null) {
			uiSubscriptionTerms.text = StringTableManager.GetString(UIText.SubscriptionTerms);
			if(GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea) uiSubscriptionTerms.gameObject.SetActive(true);
			else uiSubscriptionTerms.gameObject.SetActive(false);
		}
		if(uiViewSubscriptionTermsButton != null) {
			uiViewSubscriptionTermsButton.titleText = StringTableManager.GetString(UIText.ViewSubscriptionTerms);
		}
	}

	void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.MonthlyDeliveryPopupGUI);
	}

	/// <summary>
	/// Behaves exactly like OnCancelButtonPressed: cancel sound, then close.
	/// </summary>
	void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.MonthlyDeliveryPopupGUI);
	}

	/// <summary>
	/// Closes this popup before requesting the buy window. With 1 to 3 deliveries left, the buy
	/// window picks its renewal layout from the same count.
	/// </summary>
	void OnBuyRenewOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.MonthlyDeliveryPopupGUI);
		GUIManager.instance.OpenWindow(WindowType.MonthlyDeliveryBuyGUI);
	}

	private void OnViewSubscriptionTermsButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The web view opens only for Korea, titled with the button text set in SetBuyResultPopup.
		if(GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea) NPA.NPAccount.Instance.ShowWeb(uiViewSubscriptionTermsButton.titleText, "http://m.publisher.example/terms/60");
	}
}
