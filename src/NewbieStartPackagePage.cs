/*
 * Shows the newbie starter package offer. The page displays a sale price, a countdown to seven
 * days after account registration and, in Korea, a subscription terms link, and it starts the
 * in-app purchase for shop entry 458756. Building on PackageShopBaseGUI, OnEnable records the
 * popup as shown, loads the sale and product data for the newbie package event and subscribes to
 * shop-buy completion; OnDisable reverses this. When the purchase completes, the monthly delivery
 * state is updated if the package holds a category-31 item, and the confirmation callback may open
 * the monthly delivery popup before closing the newbie window.
 */
using UnityEngine;

public class NewbieStartPackagePage : PackageShopBaseGUI {
	[SerializeField] private NewbieEventGUI uiNewbieEventGUI;

	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel productLabel;
	[SerializeField] private UILabel productLabel2;
	[SerializeField] private UILabel productLabel3;
	[SerializeField] private UILabel explainLabel;
	[SerializeField] private UILabel explainLabel2;
	[SerializeField] private UILabel explainLabel3;
	[SerializeField] private UILabel beforePriceLabel;
	[SerializeField] private SpriteOnOff buyButton;
	[SerializeField] private UILabel subscriptionTermsLabel;
	[SerializeField] private UIButton viewSubscriptionTermsButton;

	/// <summary>
	/// Written in OnPackageProductBuyComplete and read in OnNotifyBuyCompleteMessageResult, so the
	/// purchase handler must run before the message result.
	/// </summary>
	ShopData _purchasedMDItemShopData = null;

	void Awake() {
		titleLabel.text = StringTableManager.GetString(UIText.NewbieStarterPackageTitle);
		productLabel.text = StringTableManager.GetString(UIText.NewbieStarterPackageProduct);
		productLabel2.text = StringTableManager.GetString(UIText.NewbieStarterPackageProduct2);
		productLabel3.text = StringTableManager.GetString(UIText.NewbieStarterPackageProduct3);
		explainLabel.text = StringTableManager.GetString(UIText.NewbieStarterPackageExplain);
		explainLabel2.text = StringTableManager.GetString(UIText.NewbieStarterPackageExplain2);

		// Only Korea shows the terms label; the terms button handler checks the country again
		// before opening the page.
		switch( GameConfig.instance.GetCountryOnGUI() )
		{
		case VALRITOCountry.Korea:
			subscriptionTermsLabel.text = StringTableManager.GetString(UIText.SubscriptionTerms);
			viewSubscriptionTermsButton.titleText = StringTableManager.GetString(UIText.ViewSubscriptionTerms);
			subscriptionTermsLabel.gameObject.SetActive( true );
			break;
		default:
			subscriptionTermsLabel.gameObject.SetActive( false );
			break;
		}
	}

	protected override void OnEnable() {
		// _packageSaleData is assigned later in this method, so on the first enable it is null and
		// this update is skipped.
		if (_packageSaleData != null)
			PackageShopManager.instance.UpdatePopupShowData(_packageSaleData.popupId, true, false, _packageSaleData.canShowAgainInLobby);

		ShopData shopData = ShopDataManager.GetData(458756);
		// If the shop entry is missing, the method returns before any listener is registered.
		if (shopData == null) {
			Debug.LogError("shopData == null");
			return;
		}

		// cashPriceSale acts as the crossed-out original price; for example, a cashPrice of 9.99
		// against 19.99 shows both prices, and otherwise only cashPrice is shown.
		if (shopData.cashPrice < shopData.cashPriceSale) {
			buyButton.SetLabel(ShopManager.instance.GetRealPriceString(shopData.cashPrice));
			beforePriceLabel.text = ShopManager.instance.GetRealPriceString(shopData.cashPriceSale);
			beforePriceLabel.gameObject.SetActive(true);
		}
		else {
			buyButton.SetLabel(ShopManager.instance.GetRealPriceString(shopData.cashPrice));
			beforePriceLabel.gameObject.SetActive(false);
		}

		// 新建账号天数计算
		bool isDeprecated;
		LordUser lordUser = LordUserManager.instance.lordUser;
		// The deadline is registration time plus seven days; isDeprecated is filled in by the call
		// but not read.
		System.DateTime applyDate = lordUser.accountRegisterTime.AddDays(7);
		explainLabel3.text = string.Format(StringTableManager.GetString(UIText.NewbieStarterPackageExplain3),
											GameRule.instance.GetLeftTimeString(applyDate, out isDeprecated));

		// The buy listener is registered before the early returns below, while the completion
		// handler is subscribed only when all package data was found.
		UIEventListener.Get(buyButton.gameObject).onClick += OnClickBuy;

		UIEventListener.Get(viewSubscriptionTermsButton.gameObject).onClick += OnViewSubscriptionTermsButtonPressed;


		PackageEventControl data = PackageEventControlManager.GetData(PackageShopType.NewbieEvent);
		if (data == null)
			return;

		PackageShopManager.PopupShowData showData = PackageShopManager.instance.GetPopupShowDataWithReset(data);
		if (showData == null)
			return;

		PackagePopUpTable tableData = PackagePopUpTableManager.GetData(showData.popupId);
		if (tableData == null)
			return;

		// Both sale data and product data must be set, because the completion handler returns
		// early when either is null.
		SetPackageSaleData(PackageShopManager.instance.GeneratePackageSaleData(showData, tableData));
		SetPackageProductDatas(PackageShopManager.instance.GeneratePackageProductDatas(tableData.packagegroupId));

		EventGenerator.instance.OnShopBuyComplete += OnPackageProductBuyComplete;
	}

	protected override void OnDisable() {
		if (_packageSaleData != null)
		{
			bool addPackageToShowData = true;
			// Passes false where OnEnable passes true, marking the popup as no longer showing.
			PackageShopManager.instance.UpdatePopupShowData(_packageSaleData.popupId, false, addPackageToShowData, _packageSaleData.canShowAgainInLobby);
		}

		StopAllCoroutines();
		if (buyButton != null)
			UIEventListener.Get(buyButton.gameObject).onClick -= OnClickBuy;

		if (viewSubscriptionTermsButton != null)
			UIEventListener.Get( viewSubscriptionTermsButton.gameObject ).onClick -= OnViewSubscriptionTermsButtonPressed;

		EventGenerator.instance.OnShopBuyComplete -= OnPackageProductBuyComplete;
	}

	void OnClickBuy(GameObject go) {
		InAppPurchaseManager.instance.Purchase(458756, 1);
	}

	void OnViewSubscriptionTermsButtonPressed( GameObject go )
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if( GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea )
			NPA.NPAccount.Instance.ShowWeb( viewSubscriptionTermsButton.titleText, "http://m.publisher.example/terms/60" );
	}

	protected override void OnPackageProductBuyComplete(int shopId, Result_SHOP_BUY buyResult) {
		// The event fires for every shop purchase, so only this package is handled.
		if (shopId != 458756)
			return;

		if (_packageSaleData == null || _packageProductDatas == null)
			return;

		PackageProductData purchasedPackageProductData = _packageProductDatas.Find(e => { return e.packageShopData.shopId == shopId; });
		if (purchasedPackageProductData == null)
			return;

		// A category-31 item marks the package as containing a monthly delivery product.
		_purchasedMDItemShopData = purchasedPackageProductData.GetItemShopDataByCategory( 31 );

		if( _purchasedMDItemShopData != null ) {
			// The as-cast yields null for other result types, so the user's monthly delivery
			// fields are updated only for this result type.
			Result_SHOP_BUY_CASH_GOOGLE buyCashGoogleResult = buyResult as Result_SHOP_BUY_CASH_GOOGLE;

			if( buyCashGoogleResult != null ) {
				LordUser lordUser = LordUserManager.instance.lordUser;
				lordUser.monthlyDeliveryRemainCount    = buyCashGoogleResult.remain_count;
				// The start date is taken from local device time, not from the purchase result.
				lordUser.monthlyDeliveryStartDate      = System.DateTime.Now;
				lordUser.monthlyDeliveryToastRequested = true;

				MainLobbyGUI mainLobbyGUI = GUIManager.instance.GetWindow( WindowType.MainLobby ) as MainLobbyGUI;
				// The lobby is refreshed only if it is currently open.
				if( mainLobbyGUI != null && mainLobbyGUI.isOpened ) {
					mainLobbyGUI.UpdatePackageShopPopupButtons();
					mainLobbyGUI.OnUpdateMonthlyDeliveryRemainCount();
				}
			}
		}
		// Runs for every matching purchase, whether or not a monthly delivery item was found, and
		// before the base class handles the completion.
		uiNewbieEventGUI.DecideKeepOpen();
		base.OnPackageProductBuyComplete(shopId, buyResult);
	}

	protected override void OnNotifyBuyCompleteMessageResult(MessageBoxResult result) {
		if (result.resultType != MessageBoxResultType.YES_OR_OK)
			return;
		
		if (_purchasedMDItemShopData != null ) {
			// Stays Normal unless the purchased item's shop ID matches the current Renew product.
			MonthlyDeliveryType openPopupType = MonthlyDeliveryType.Normal;

			// 판매중인 신규 월정액보상 상품과 Shop 데이터의 ID가 같은 경우 갱신형 월정액보상 팝업으로 연결
			if( _purchasedMDItemShopData.shopId == ShopDataManager.instance.GetShopDataForMonthlyDelivery( MonthlyDeliveryType.Renew ).shopId ) {
				openPopupType = MonthlyDeliveryType.Renew;
			}

			// The popup is created through the event system first, then fetched to be configured
			// and opened.
			EventGenerator.instance.UpdateGUI( GUIEventType.Create, WindowType.MonthlyDeliveryPopupGUI );
			MonthlyDeliveryPopupGUI monthlyDeliveryPopup = GUIManager.instance.GetWindow<MonthlyDeliveryPopupGUI>( WindowType.MonthlyDeliveryPopupGUI );
			if( monthlyDeliveryPopup != null ) {
				monthlyDeliveryPopup.SetBuyResultPopup( true, openPopupType );
				monthlyDeliveryPopup.OpenWindow();
			}
		}

		// The newbie window closes after an OK result whether or not the monthly delivery popup
		// opened.
		GUIManager.instance.CloseWindow( WindowType.NewbieEvent );
	}
}
