/*
 * Builds the purchase window for the monthly delivery product in one of two layouts. A user with
 * one to three deliveries left gets a renewal offer, and every other count gets the normal
 * purchase. OpenWindowEx picks the layout, loads the matching ShopData into the shopData field and
 * fills every label from the string table before opening the base window. OpenWindowForPreview
 * uses the same path but hides the buy button. Each buy button sends shopData to an age-limit
 * check, whose callback closes the window and starts the in-app purchase, so an open call has to
 * set shopData before any button is pressed.
 */
using UnityEngine;

public class MonthlyDeliveryBuyGUI : WindowGUI
{
	[SerializeField] private UILabel		uiTitle;
	[SerializeField] private UILabel		uiSubTitle;

	[SerializeField] private UIButton		uiBackButton; // 뒤로 가기 버튼
	[SerializeField] private UILabel		uiSubscriptionTerms; // 정기 결제 이용 약관 텍스트 (한국 전용)
	[SerializeField] private UIButton		uiViewSubscriptionTermsButton; // 정기 결제 이용 약관 보기 버튼 (한국 전용)

	// 구매 시점 (일반 컨텐츠)
	[SerializeField] private GameObject		rootOfBuyNormal;
	[SerializeField] private UILabel		uiBuyNormalLeftTalk;
	[SerializeField] private UILabel		uiBuyNormalReceivedImmediately;
	[SerializeField] private UILabel		uiBuyNormalMultipleEquation;
	[SerializeField] private UILabel		uiBuyNormalReceivedBonus;
	[SerializeField] private UILabel		uiBuyNormalMultipleResult;
	[SerializeField] private UILabel		uiBuyNormalPrice;
	[SerializeField] private UIButton		uiBuyNormalButton;
	[SerializeField] private UILabel		uiBuyNormalButtonLabel;

	// 연장 구매 시점 (특수 컨텐츠)
	[SerializeField] private GameObject		rootOfBuyRenew;
	[SerializeField] private UILabel		uiBuyRenewLeftTalk;
	[SerializeField] private UILabel		uiBuyRenewRightTalk;
	[SerializeField] private UILabel		uiBuyRenewBonusText;
	[SerializeField] private UILabel		uiBuyRenewMultipleResultText;
	[SerializeField] private UILabel		uiBuyRenewExtendBonusText;
	[SerializeField] private UILabel		uiBuyRenewBonus;
	[SerializeField] private UILabel		uiBuyRenewMultipleResult;
	[SerializeField] private UILabel		uiBuyRenewExtendBonus;
	[SerializeField] private UILabel		uiBuyRenewPrice;
	[SerializeField] private UIButton		uiBuyRenewButton;
	[SerializeField] private UILabel		uiBuyRenewButtonLabel;

	/// <summary>
	/// Product picked by the last OpenWindowEx call, either the Normal or the Renew entry. Both buy
	/// handlers and OnFinishCheckIAPGoods read it, so it stays null until the window has been
	/// opened once.
	/// </summary>
	private ShopData	shopData;

	/// <summary>
	/// These empty overrides do not call the base class, so its Awake, OnEnable and OnDisable
	/// behavior does not run for this window.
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
	/// Click handlers are attached here and detached in OnDestroy. The terms button is null-checked
	/// because it may be left unassigned.
	/// </summary>
	protected override void Start()
	{
		UIEventListener.Get(uiBuyNormalButton.gameObject).onClick += OnBuyNormalButtonPressed;
		UIEventListener.Get(uiBuyRenewButton.gameObject).onClick += OnBuyRenewButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnCancelButtonPressed;
		if(uiViewSubscriptionTermsButton != null) {
			UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick += OnViewSubscriptionTermsButtonPressed;
		}
	}

	protected override void OnDestroy()
	{
		if (uiBuyNormalButton != null)
		{
			UIEventListener.Get(uiBuyNormalButton.gameObject).onClick -= OnBuyNormalButtonPressed;
		}

		if (uiBuyRenewButton != null)
		{
			UIEventListener.Get(uiBuyRenewButton.gameObject).onClick -= OnBuyRenewButtonPressed;
		}

		if (uiBackButton != null) {
			UIEventListener.Get(uiBackButton.gameObject).onClick -= OnCancelButtonPressed;
		}

		if(uiViewSubscriptionTermsButton != null) {
			UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick -= OnViewSubscriptionTermsButtonPressed;
		}
	}	

	/// <summary>
	/// A normal open shows the buy button of the chosen layout.
	/// </summary>
	public override bool OpenWindow()
	{
		return OpenWindowEx(true);
	}

	/// <summary>
	/// Opens the same content as OpenWindow, but the buy button and the terms text stay hidden.
	/// </summary>
	public bool OpenWindowForPreview()
	{
		return OpenWindowEx(false);
	}

	bool OpenWindowEx(bool isOpeningForBuy)
	{
		// Registers OnCancelButtonPressed as the back action for this popup. CloseWindow removes
		// the same delegate, so each open is paired with that removal.
		InputController.instance.PushPopup(OnCancelButtonPressed, false);

		int remainCount	= LordUserManager.instance.lordUser.monthlyDeliveryRemainCount;		
		// Term length used in the totals: with countBonus 10, the equation reads 10 x 30 and the
		// result label shows 300.
		int termsDays	= 30;

		uiTitle.text = StringTableManager.GetString(UIText.MonthlyDeliveryPromotion);
		if(uiSubscriptionTerms != null) {
			uiSubscriptionTerms.text = StringTableManager.GetString(UIText.SubscriptionTerms);
			// The terms text is shown only for Korea and only when opened for buying, so a preview
			// hides it even there.
			if(GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea) uiSubscriptionTerms.gameObject.SetActive(isOpeningForBuy);
			else uiSubscriptionTerms.gameObject.SetActive(false);
		}
		if(uiViewSubscriptionTermsButton != null) {
			uiViewSubscriptionTermsButton.titleText = StringTableManager.GetString(UIText.ViewSubscriptionTerms);
		}

		// The renewal layout is used only when 1 to 3 deliveries remain. Zero, negative values and
		// counts above 3 all fall to the normal layout, so remainCount 3 shows renew and 4 shows
		// normal.
		if (remainCount > 0 && remainCount <= 3)
		{
			rootOfBuyNormal.SetActive(false);
			rootOfBuyRenew.SetActive(true);

			shopData = ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Renew);
			string receivedBonus		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);
			string receivedImmediately	= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);
			
			System.DateTime nextDay		= LordUserManager.instance.lordUser.monthlyDeliveryStartDate.AddHours(-5);
			// The deadline is now plus the remaining count after moving the clock back 5 hours. At
			// 03:00 on the 10th with remainCount 2, the shift gives 22:00 on the 9th, so the
			// deadline reads the 11th, not the 12th.
			System.DateTime deadlineDay	= System.DateTime.Now.AddHours(-5).AddDays(remainCount);

			uiBuyRenewLeftTalk.text		= string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailableBubble), termsDays));
			// Right bubble takes the deadline month and day plus the extend-bonus text.
			uiBuyRenewRightTalk.text	= string.Format("[5f4935] {0}", string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryRenewAvailableWithBonus), deadlineDay.Month, deadlineDay.Day, StringTableManager.GetString(UIText.MonthlyDevlieryExtendBonus)));

			uiBuyRenewBonusText.text			= StringTableManager.GetString(UIText.MonthlyDeliveryReceivedImmediately);

			// Equation text: cash label, the formatted countBonus, unit label, "x 30" and the day
			// label, separated by spaces.
			uiBuyRenewMultipleResultText.text	= string.Format("{0} {1} {2} x {3} {4}", StringTableManager.GetString(UIText.CommonCash), receivedBonus, StringTableManager.GetString(UIText.CommonCountUnit), termsDays, StringTableManager.GetString(UIText.CommonDay));
			uiBuyRenewExtendBonusText.text		= StringTableManager.GetString(UIText.MonthlyDevlieryExtendInPeriod);
			uiBuyRenewBonus.text				= receivedImmediately;
			// Total over the term is countBonus times termsDays, for example 10 x 30 = 300.
			uiBuyRenewMultipleResult.text		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus * termsDays);
			uiBuyRenewExtendBonus.text			= StringTableManager.GetString(UIText.MonthlyDevlieryExtendBonus);
			uiBuyRenewButtonLabel.text			= StringTableManager.GetString(UIText.MonthlyDeliveryRenew);
			uiBuyRenewPrice.text				= ShopManager.instance.GetRealPriceString(shopData.cashPrice);

			uiSubTitle.text						= string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryDescription), shopData.countBonus);
			// Preview hides the renew button, so only a buy open can start a renewal.
			uiBuyRenewButton.gameObject.SetActive(isOpeningForBuy);
		}
		else
		{
			rootOfBuyNormal.SetActive(true);
			rootOfBuyRenew.SetActive(false);

			shopData = ShopDataManager.instance.GetShopDataForMonthlyDelivery(MonthlyDeliveryType.Normal);

			// Normal layout fills the same kind of labels from the Normal product, with no
			// deadline text.
			uiBuyNormalLeftTalk.text			=  string.Format("[5f4935]{0}",	StringTableManager.GetString(UIText.MonthlyDeliveryPromotionMailBox));
			uiBuyNormalMultipleResult.text		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus * termsDays);
			uiBuyNormalButtonLabel.text			= StringTableManager.GetString(UIText.ShopPurchasePopupTitle);
			uiBuyNormalPrice.text				= ShopManager.instance.GetRealPriceString(shopData.cashPrice);

			string receivedBonus				= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.countBonus);
			string receivedImmediately			= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);
			uiBuyNormalReceivedImmediately.text	= StringTableManager.GetString(UIText.MonthlyDeliveryReceivedImmediately);
			uiBuyNormalMultipleEquation.text	= string.Format("{0} {1}{2} x {3}{4}", StringTableManager.GetString(UIText.CommonCash), receivedBonus, StringTableManager.GetString(UIText.CommonCountUnit), termsDays, StringTableManager.GetString(UIText.CommonDay));
			// This label carries the immediate count (shopData.count), while
			// uiBuyNormalReceivedImmediately only holds the heading text.
			uiBuyNormalReceivedBonus.text		= string.Format(StringTableManager.GetString(UIText.StatInteger), shopData.count);

			uiSubTitle.text						= string.Format(StringTableManager.GetString(UIText.MonthlyDeliveryDescription), shopData.countBonus);	
			uiBuyNormalButton.gameObject.SetActive(isOpeningForBuy);
		}

		// The base window opens only after every label is set, and its result is returned
		// unchanged.
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		// Unlike OpenWindowEx, this checks InputController for null, so closing still proceeds
		// when no controller exists.
		if (InputController.instance != null)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		bool result = base.CloseWindow();

		// The destroy event is raised after the base close, whatever that close returned.
		EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.MonthlyDeliveryBuyGUI);

		return result;
	}

	void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.MonthlyDeliveryBuyGUI);
	}

	void OnBuyNormalButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		// The purchase does not start here. The age-limit check gets the display data, with the
		// price taken from the label text set at open, and calls OnFinishCheckIAPGoods to go on.
		InAppPurchaseManager.instance.CheckAgeLimit(
			OnFinishCheckIAPGoods,
			shopData.name,
			uiBuyNormalPrice.text,
			AtlasManager.GetAtlasAsShopData(shopData),
			SpriteManager.GetSpriteAsShopData(shopData),
			shopData.count, 
			shopData.countBonus,
			-1);
	}

	/// <summary>
	/// Same flow as the normal button, but it shows the renew price label. shopData holds the Renew
	/// product because this button is only visible in the renewal layout.
	/// </summary>
	void OnBuyRenewButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		InAppPurchaseManager.instance.CheckAgeLimit(
			OnFinishCheckIAPGoods,
			shopData.name,
			uiBuyRenewPrice.text,
			AtlasManager.GetAtlasAsShopData(shopData), 
			SpriteManager.GetSpriteAsShopData(shopData),
			shopData.count, 
			shopData.countBonus,
			-1);
	}

	/// <summary>
	/// Closes this window first, then starts the purchase of shopData.shopId, the product chosen
	/// when the window was opened.
	/// </summary>
	private void OnFinishCheckIAPGoods()
	{
		GUIManager.instance.CloseWindow(WindowType.MonthlyDeliveryBuyGUI);
		InAppPurchaseManager.instance.Purchase(shopData.shopId, -1); 
	}

	private void OnViewSubscriptionTermsButtonPressed(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The web view opens only for Korea, with the button's own text as its title, which
		// OpenWindowEx sets.
		if(GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea) NPA.NPAccount.Instance.ShowWeb(uiViewSubscriptionTermsButton.titleText, "http://m.publisher.example/terms/60");
	}
}
