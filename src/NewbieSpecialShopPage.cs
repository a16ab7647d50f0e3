/*
 * Shows two limited newbie gacha offers: a free draw with a cooldown and a paid one-plus-one draw.
 * It tracks how many of each the player has bought and starts the gacha presentation when a
 * purchase completes. Awake fills static text, looks up both shop entries and loads the time of
 * the last free draw from local save data. While the page is enabled, a coroutine rechecks the
 * free draw's cooldown every UpdateTime seconds, and button clicks send shop-buy requests.
 * OnShopBuyComplete stores a new free-draw timestamp and passes the result to
 * GachaManager.StartDirection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewbieSpecialShopPage : MonoBehaviour {
	const float UpdateTime = 0.2f;
	/// <summary>
	/// Save key for postBuyFreeCoocooSecond; Awake loads and OnShopBuyComplete writes through the
	/// same path helper, so both must build the path the same way.
	/// </summary>
	const string freeCoocooCashName = "FreeCoocoo";

	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel productLabel;
	[SerializeField] private UILabel productLabel2;
	[SerializeField] private UILabel leftTimeTitleLabel;
	[SerializeField] private UILabel leftTimeLabel;
	[SerializeField] private UILabel freeLabel;
	[SerializeField] private UILabel freeGachaLabel;
	[SerializeField] private UILabel onePlusOneGachaLabel;
	[SerializeField] private UILabel explainLabel;
	[SerializeField] private UILabel explainLabel2;
	[SerializeField] private SpriteOnOff buyFreeGachaButton;
	[SerializeField] private SpriteOnOff buyOnePlusOneButton;
	[SerializeField] private GameObject timeInfoParent;
	[SerializeField] private SpriteOnOff infoButton; //冲抽说明书按钮

	private ShopData freeGachaShopData;
	private ShopData onePlusOneGachaShopData;
	private ShopData gachaShopData;
	private Result_SHOP_BUY gachaData;
	/// <summary>
	/// GameRule.totalSecond at the last completed free purchase; 0 when nothing has been saved.
	/// </summary>
	private double postBuyFreeCoocooSecond;

	/// <summary>
	/// Set by UpdateFreeGacha once the used count reaches the limit; while true,
	/// SetRefreshFreeCoocooTime hides the countdown and never turns the button back on.
	/// </summary>
	private bool isMaxPurchasedFreeCoocoo;

	void Awake() {
		titleLabel.text = StringTableManager.GetString(UIText.NewbieSpecialShopTitle);
		productLabel.text = StringTableManager.GetString(UIText.NewbieSpecialShopProduct);
		productLabel2.text = StringTableManager.GetString(UIText.NewbieSpecialShopProduct2);
		leftTimeTitleLabel.text = StringTableManager.GetString(UIText.NewbieSpecialShopLeftTime);
		freeLabel.text = StringTableManager.GetString(UIText.NewbieSpecialShopFreeEnglish);
		explainLabel.text = StringTableManager.GetString(UIText.NewbieSpecialShopExplain);
		explainLabel2.text = StringTableManager.GetString(UIText.NewbieSpecialShopExplain2);
		// These two shop IDs are also used for the limit-count lookups, the buy requests and
		// OnShopBuyComplete, so changing one means changing every use.
		freeGachaShopData = ShopDataManager.GetData(299011);
		onePlusOneGachaShopData = ShopDataManager.GetData(299012);
		buyFreeGachaButton.SetLabel(StringTableManager.GetString(UIText.NewbieSpecialShopFree));
		buyOnePlusOneButton.SetLabel(onePlusOneGachaShopData.gamecashPrice.ToString());

		//冲抽说明书按钮
		if (null != infoButton)
		{
			infoButton.SetLabel(StringTableManager.GetString(UIText.RainbowGachaSetList));
		}

		if (null != infoButton)
			infoButton.gameObject.SetActive(true);

		string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, freeCoocooCashName);
		postBuyFreeCoocooSecond = ES2.Exists(path) ? ES2.Load<double>(path) : 0;
	}

    void OnEnable() {
		// Hidden first so that the first cooldown pass sees the panel inactive; if the cooldown is
		// still running, that pass turns the free button off and shows the countdown.
		timeInfoParent.SetActive(false);
		UpdateFreeGacha();
		UpdateOnePlusOneGacha();

        // Runs until OnDisable calls StopAllCoroutines; click and event handlers added here are
        // removed in OnDisable, so re-enabling does not stack them.
        StartCoroutine(OnUpdateTime());
		UIEventListener.Get(buyFreeGachaButton.gameObject).onClick += OnClickBuyFreeGacha;
		UIEventListener.Get(buyOnePlusOneButton.gameObject).onClick += OnClickBuyOnePlusOneGacha;

		//冲抽说明书按钮
		if (null != infoButton)
			UIEventListener.Get(infoButton.gameObject).onClick += OnClickInfoButton;

		EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
	}

	void OnDisable() {
		StopAllCoroutines();
		// Unity's overloaded null check also covers buttons that were already destroyed during
		// teardown.
		if (buyFreeGachaButton != null)
			UIEventListener.Get(buyFreeGachaButton.gameObject).onClick -= OnClickBuyFreeGacha;
		if (buyOnePlusOneButton != null)
			UIEventListener.Get(buyOnePlusOneButton.gameObject).onClick -= OnClickBuyOnePlusOneGacha;

		//冲抽说明书按钮
		if (null != infoButton)
			UIEventListener.Get(infoButton.gameObject).onClick -= OnClickInfoButton;

		EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;
	}

	void UpdateFreeGacha() {
		// A null info means nothing has been recorded yet, so the label shows zero used and the
		// button stays on.
		LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, 299011);
		if (null == limitCountInfo) {
			isMaxPurchasedFreeCoocoo = false;
			buyFreeGachaButton.state = ButtonState.On;
			freeGachaLabel.text = string.Format(StringTableManager.GetString(UIText.NewbieSpecialShopFreeCount), freeGachaShopData.purchasecountperlimit, 0);
			return;
		}

		// For example, with a limit of 1 and usedCount 1 the button turns Off and the label is
		// formatted with 1 and 1.
		if (limitCountInfo.usedCount >= freeGachaShopData.purchasecountperlimit) {
			isMaxPurchasedFreeCoocoo = true;
			buyFreeGachaButton.state = ButtonState.Off;
		}
		else {
			isMaxPurchasedFreeCoocoo = false;
			buyFreeGachaButton.state = ButtonState.On;
		}

		freeGachaLabel.text = string.Format(StringTableManager.GetString(UIText.NewbieSpecialShopFreeCount), freeGachaShopData.purchasecountperlimit, limitCountInfo.usedCount);
	}

	void UpdateOnePlusOneGacha() {
		LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, 299012);
		if (null == limitCountInfo) {
			buyOnePlusOneButton.state = ButtonState.On;
			onePlusOneGachaLabel.text = string.Format(StringTableManager.GetString(UIText.NewbieSpecialShopLimitBuyCount), onePlusOneGachaShopData.purchasecountperlimit, 0);
			return;
		}

		if (limitCountInfo.usedCount >= onePlusOneGachaShopData.purchasecountperlimit) {
			buyOnePlusOneButton.state = ButtonState.Off;
		}
		else {
			buyOnePlusOneButton.state = ButtonState.On;
		}

		onePlusOneGachaLabel.text = string.Format(StringTableManager.GetString(UIText.NewbieSpecialShopLimitBuyCount), onePlusOneGachaShopData.purchasecountperlimit, limitCountInfo.usedCount);
	}

	/// <summary>
	/// Keeps the countdown panel and free button in step with the cooldown; it acts only when the
	/// panel's visibility has to change, so it does not override the button state on every tick.
	/// </summary>
	void SetRefreshFreeCoocooTime() {
		if (isMaxPurchasedFreeCoocoo == true) {
			timeInfoParent.SetActive(false);
			return;
		}

		// Elapsed time since the last free buy, then the remaining time: with a cooldown of 3600,
		// a purchase at 1000 and a current time of 1600, 600 seconds have elapsed and 3000 remain.
		double freeCoocooTime = GameRule.totalSecond - postBuyFreeCoocooSecond;
		freeCoocooTime = GameDefs.FreeCoocooCoolTime - freeCoocooTime;

		bool isNow;
		leftTimeLabel.text = GameRule.instance.GetDestTimeString(freeCoocooTime, out isNow);

		if (isNow == true) {
			// When the cooldown has ended, the button state is recomputed from the purchase count
			// instead of simply being set On, so a maxed-out limit stays Off.
			if (timeInfoParent.activeSelf == true) {
				UpdateFreeGacha();
				timeInfoParent.SetActive(false);
			}
		}
		else {
			if (timeInfoParent.activeSelf == false) {
				buyFreeGachaButton.state = ButtonState.Off;
				timeInfoParent.SetActive(true);
			}
		}
	}

	IEnumerator OnUpdateTime() {
		while (true) {
			SetRefreshFreeCoocooTime();
			yield return new WaitForSeconds(UpdateTime);
		}
	}

	void OnClickClose(GameObject go) {
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		GUIManager.instance.CloseWindow(WindowType.NewbieEvent);
	}

	void OnClickBuyFreeGacha(GameObject go) {
		// A disabled button (limit reached or cooldown running) only plays the cancel sound.
		if (buyFreeGachaButton.state != ButtonState.On) {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		// The shop ID is sent as an uppercase hexadecimal string, and the free draw goes straight
		// to the request without a confirmation popup.
		NetworkManager.instance.SendShopBuy(299011.ToString("X"), -1, -1);
	}

	void OnClickBuyOnePlusOneGacha(GameObject go) {
		if (buyOnePlusOneButton.state != ButtonState.On) {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		// The price text and icon name are kept on ShopManager and passed into the popup below.
		ShopManager.instance.temporyPriceText = onePlusOneGachaShopData.gamecashPrice.ToString();
		ShopManager.instance.temporyItemSprietName = SpriteManager.GetShopMoneyIconName(RewardType.RedRuby);

		MessageBoxIconData msgBoxData = new MessageBoxIconData();
		string text = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), onePlusOneGachaShopData.name);
		msgBoxData.SetMessageBoxData(string.Empty, text, ShopManager.instance.temporyPriceText,
			string.Empty, ShopManager.instance.temporyItemSprietName, OnOnePlusOneBuyItem);

		// If the window cannot be opened as MessageBoxGUIIcon, the purchase is silently abandoned.
		MessageBoxGUIIcon msgBox = GUIManager.instance.OpenAndReturnWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
		if (msgBox == null)
			return;

		msgBox.Show(msgBoxData);
	}

	/// <summary>
	/// Popup callback; only an OK result sends the one-plus-one buy request.
	/// </summary>
	protected virtual void OnOnePlusOneBuyItem(MessageBoxResult resoultType) {
		if (resoultType.resultType != MessageBoxResultType.YES_OR_OK)
			return;

		NetworkManager.instance.SendShopBuy(299012.ToString("X"), -1, -1);
	}

	/// <summary>
	/// Receives completions for every shop purchase; IDs other than the two shown leave shopData
	/// null and are ignored.
	/// </summary>
	protected void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult) {
		ShopData shopData = null;
		if (shopID == 299011) {
			// The cooldown starts only on a completed purchase and is saved to disk, so it
			// survives a restart.
			postBuyFreeCoocooSecond = GameRule.totalSecond;
			string path = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, freeCoocooCashName);
			ES2.Save<double>(postBuyFreeCoocooSecond, path);
			shopData = freeGachaShopData;
		}

		if (shopID == 299012)
			shopData = onePlusOneGachaShopData;

		if (null == shopData)
			return;

		gachaData = buyResult;

		gachaData = buyResult;
		// Hides the GUI for the gacha presentation; WindowType.NewbieEvent is passed so the
		// direction knows which window it belongs to.
		GUIManager.instance.SetActiveForDirect(false);
		ShopManager.instance.temporyItemSprietName = SpriteManager.GetShopMoneyIconName(RewardType.RedRuby);

		GachaManager.instance.StartDirection(shopData, null, buyResult, WindowType.NewbieEvent);


	}

	//冲抽说明书按钮
	public void OnClickInfoButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// The web view uses the same string as the button label for its title.
		NPA.NPAccount.Instance.ShowWeb(StringTableManager.GetString(UIText.RainbowGachaSetList), "http://m.publisher.example/forum/thread/7940");
	}

}
