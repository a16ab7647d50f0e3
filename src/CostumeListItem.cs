/*
 * Shows one costume row in a costume list: its icon, its name, as many stats as there are stat
 * labels, sale ribbons, and one action button chosen from ownership and shop data. SetCostume
 * stores the inputs, finds a matching ShopData when none is given, and picks the currency icons.
 * It then calls UpdateButtonState, which loads the inventory entry that UpdateCostumeInfo and the
 * click handlers read afterwards. Clicks raise costume events, send set-costume requests, or open
 * a purchase popup whose OK sends a buy request. The select, display and dressed clicks are then
 * locked for half a second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Text;

public class CostumeListItem : WindowGUI
{
	[SerializeField]
	private UIButton itemSelectButton;

	[SerializeField]
	private GameObject constumeIconParent;
	/// <summary>
	/// Created in Awake from the shared prefab, and redrawn on every SetCostume call.
	/// </summary>
	private PortraitIconAsConstume constumeIcon;
	
	[SerializeField]
	private UILabel costumeName;
	[SerializeField]
	private UILabel[] costumeStat;
	[SerializeField]
	private GameObject[] costumeStatImage;

	[SerializeField]
	private TypesOnOff saleRibbons;
	private enum RibbonState
	{
		New = 0,
		Event,
		Limited,
		Date,
		Sale,
	}

	[SerializeField]
	private TypesOnOff buttons;
	/// <summary>
	/// These values are indexes into buttons. OnEnable wires handlers by them, and
	/// UpdateButtonState passes exactly one of them to OnOnlyAtIndex on each path.
	/// </summary>
	private enum CostumeButtonState
	{
		UseGold = 0,
		UseCash,
		Display,
		Dressed,
		NotPurchase,
		UseCashSale,
	}

	[SerializeField]
	private GameObject selectImageGameObject;

	[SerializeField]
	private GameObject newShopProduct;
	[SerializeField]
	private GameObject hotShopProduct;
	[SerializeField]
	private UILabel limitedLabel;
	[SerializeField]
	private GameObject eventShopProduct;
	[SerializeField]
	private UILabel eventLabel;
	[SerializeField]
	private GameObject sailShopProduct;
	[SerializeField]
	private UILabel saleLabel;
	[SerializeField]
	private UISprite[] jewelImages;
	[SerializeField]
	private UISprite[] eventCoinImages;
	[SerializeField]
	private UILabel[] originalPriceLabel;
	
	private CostumeData costumeData;
	private CostumeData putOnCostume;

	/// <summary>
	/// Refreshed by UpdateButtonState. When it is null, that method takes its not-owned branch and
	/// every stat image is hidden.
	/// </summary>
	private InventoryCostumeData invenCostume;

	private ShopData _shopData = null;
	public ShopData shopData { get { return _shopData; } }

	/// <summary>
	/// When this is false and event mode is off, the purchase button is set to Off, so
	/// OnClickUseCash only plays the cancel sound.
	/// </summary>
	private bool isHaveCreatureOwner = false;

	private ShopContentsData _shopContentsData = null;
	public ShopContentsData shopContentsData { get { return _shopContentsData; } }

	/// <summary>
	/// Set for 0.5 seconds after the select, display or dressed clicks; those three handlers return
	/// early while it is true.
	/// </summary>
	private bool isDisableCostumeChange = false;

	/// <summary>
	/// Computed in UpdateButtonState for unowned costumes, then shown on the purchase button and in
	/// the confirmation popup; OnDisable resets it to 0.
	/// </summary>
	private int costumePrice = 0;
	/// <summary>
	/// True only when a GARoyal contents shop is shown and a shop coin event currently exists;
	/// UpdateButtonState reads it.
	/// </summary>
	private bool isEventMode = false;

	private void Awake()
	{
		WidgetGUIPrefabs itemPrefab = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		PortraitIconAsConstume portraitIconPrefab = itemPrefab.constumeIconPrefab;

		// Places the icon under constumeIconParent, then zeroes its local position so it sits at
		// the parent's origin.
		constumeIcon = GameObject.Instantiate(portraitIconPrefab) as PortraitIconAsConstume;
		UtilFunc.SetTransform(constumeIcon.gameObject, constumeIconParent.transform, portraitIconPrefab.transform);
		constumeIcon.transform.localPosition = Vector3.zero;

		eventLabel.text = StringTableManager.GetString(UIText.EventCoinButtonTitle);
		limitedLabel.text = StringTableManager.GetString(UIText.PortraitLimited);
		saleLabel.text = StringTableManager.GetString(UIText.PortraitSale);
	}

	protected override void OnEnable()
	{
		// Handlers are added on every enable, and OnDisable removes them; without that removal, a
		// re-enabled row would run each handler twice per click.
		UIEventListener.Get(itemSelectButton.gameObject).onClick += OnClickSelectItem;

		UIEventListener.Get(buttons[(int)CostumeButtonState.UseGold]).onClick += OnClickUseGold;
		UIEventListener.Get(buttons[(int)CostumeButtonState.UseCash]).onClick += OnClickUseCash;
		UIEventListener.Get(buttons[(int)CostumeButtonState.Display]).onClick += OnClickPresenting;
		UIEventListener.Get(buttons[(int)CostumeButtonState.Dressed]).onClick += OnClickDressed;
		UIEventListener.Get(buttons[(int)CostumeButtonState.NotPurchase]).onClick += OnClickNotPurchase;
		// The sale button and the normal cash button share one handler; OnClickUseCash reads the
		// clicked button's own SpriteOnOff state.
		UIEventListener.Get(buttons[(int)CostumeButtonState.UseCashSale]).onClick += OnClickUseCash;

		UIButton tempButton = buttons[(int)CostumeButtonState.NotPurchase].GetComponent<UIButton>();
		tempButton.titleText = StringTableManager.GetString(UIText.CommonDontPurchas);
	}

	protected override void OnDisable()
	{
		costumePrice = 0;
		// Clears the click lock, because a row disabled during the half-second lock would
		// otherwise come back still locked.
		isDisableCostumeChange = false;

		if (itemSelectButton != null)
		{
			UIEventListener.Get(itemSelectButton.gameObject).onClick -= OnClickSelectItem;
		}

		if (buttons[(int)CostumeButtonState.UseGold] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.UseGold]).onClick -= OnClickUseGold;
		}
		if (buttons[(int)CostumeButtonState.UseCash] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.UseCash]).onClick -= OnClickUseCash;
		}
		if (buttons[(int)CostumeButtonState.Display] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.Display]).onClick -= OnClickPresenting;
		}
		if (buttons[(int)CostumeButtonState.Dressed] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.Dressed]).onClick -= OnClickDressed;
		}
		if (buttons[(int)CostumeButtonState.NotPurchase] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.NotPurchase]).onClick -= OnClickNotPurchase;
		}
		if (buttons[(int)CostumeButtonState.UseCashSale] != null)
		{
			UIEventListener.Get(buttons[(int)CostumeButtonState.UseCashSale]).onClick -= OnClickUseCash;
		}
	}

	public void RefreshCostumeInfo()
	{
		// Replays the last inputs. _shopData is already resolved by now, so the lookup in
		// SetCostume is skipped on refresh.
		SetCostume(putOnCostume, costumeData, isHaveCreatureOwner, _shopData, _shopContentsData);
	}

	public void SetCostume(CostumeData putOnCostume, CostumeData costumeData, bool isHaveCreatureOwner, ShopData shopData = null, ShopContentsData shopContentsData = null)
	{
		this.costumeData = costumeData;
		this.putOnCostume = putOnCostume;
		this._shopData = shopData;
		this.isHaveCreatureOwner = isHaveCreatureOwner;
		this._shopContentsData = shopContentsData;

		// With no shop entry given, the first Hero-category entry is taken whose itemId, written
		// in hexadecimal, equals the costume number's text. For example, itemId 0x1234 gives
		// "1234" and matches costume number 1234. If nothing matches, _shopData stays null.
		if (_shopData == null)
		{
			foreach (ShopData data in ShopDataManager.instance.data)
			{
				if (data.category != (int)ShopCategory.Hero)
					continue;

				if (data.itemId.ToString("X").CompareTo(costumeData.costumeNumber.ToString()) != 0)
					continue;

				_shopData = data;
				break;
			}
		}
		isEventMode = false;
		//업무용 코스튬 상점인지 (별보석으로 구매)
		if (_shopContentsData == null || (ContentsType)_shopContentsData.content != ContentsType.GARoyal)
		{
			for (int i = 0; i < jewelImages.Length; i++)
			{
				jewelImages[i].gameObject.SetActive(true);
			}
			for (int i = 0; i < eventCoinImages.Length; i++)
			{
				eventCoinImages[i].gameObject.SetActive(false);
			}

			if (_shopContentsData != null && (ContentsType)_shopContentsData.content == ContentsType.Battle)
			{
				for (int i = 0; i < jewelImages.Length; i++)
				{
					jewelImages[i].spriteName = SpriteManager.GetRewardType(RewardType.HonorCoin);
				}
			}
			else
			{
				for (int i = 0; i < jewelImages.Length; i++)
				{
					jewelImages[i].spriteName = SpriteManager.GetRewardType(RewardType.RedRuby);
				}
			}
		}
		else //아니면 이벤트 코인으로 구매
		{
			EventCoinEventInfo eventCoinInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseShop);
			// If no shop coin event exists, the coin icons are still shown with their old sprites
			// and isEventMode stays false.
			if (eventCoinInfo != null)
			{
				UIAtlas currentAtlas = AtlasManager.GetAtlasAsAtalsTableSprite(eventCoinInfo.coinSpriteName, string.Empty);
				string currentSpriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(eventCoinInfo.coinSpriteName, string.Empty);

				isEventMode = true;
				for (int i = 0; i < eventCoinImages.Length; i++)
				{
					eventCoinImages[i].atlas = currentAtlas;
					eventCoinImages[i].spriteName = currentSpriteName;
				}
			}
			for (int i = 0; i < jewelImages.Length; i++)
			{
				jewelImages[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < eventCoinImages.Length; i++)
			{
				eventCoinImages[i].gameObject.SetActive(true);
			}
		}

		constumeIcon.UpdateDisplay(costumeData);
		// Must run before UpdateCostumeInfo, because it refreshes invenCostume, which decides
		// whether the stat images are shown.
		UpdateButtonState();

		UpdateCostumeInfo(invenCostume);
		ShowSelectImage(putOnCostume);
	}

	private void UpdateCostumeInfo(InventoryCostumeData invenCostume)
	{
		int statIndex = 0;
		// Lord costumes get an extra hero prefix on each stat line.
		bool isLordCostume = GameRule.instance.IsLordTableID(costumeData.creatureId);

		costumeName.text = costumeData.costumeName;

		// Each valid stat fills the next free label, so the labels pack from index 0 in this fixed
		// order. Stats that carry 10000 are scaled for display; for example, a stored 0.15 shows
		// as 1500.
		if (Global.IsValidValue(costumeData.costumeHp))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonHp, costumeData.costumeHp, 1);

		if (Global.IsValidValue(costumeData.costumeMp))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonMp, costumeData.costumeMp, 1);

		if (Global.IsValidValue(costumeData.costumeAttack))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonAp, costumeData.costumeAttack, 1);
		
		if (Global.IsValidValue(costumeData.costumeDr))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonDr, costumeData.costumeDr, 10000);

		if (Global.IsValidValue(costumeData.costumeCr))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonCr, costumeData.costumeCr, 10000);

		if (Global.IsValidValue(costumeData.costumeDgr))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonDgr, costumeData.costumeDgr, 10000);

		if (Global.IsValidValue(costumeData.costumeHr))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonHr, costumeData.costumeHr, 10000);
		
		if (Global.IsValidValue(costumeData.costumeCadr))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonCadr, costumeData.costumeCadr, 10000);
		
		if (Global.IsValidValue(costumeData.costumeMastery))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonMastery, costumeData.costumeMastery, 10000);
		
		if (Global.IsValidValue(costumeData.costumeCar))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonCar, costumeData.costumeCar, 10000);

		if (Global.IsValidValue(costumeData.costumeMovePoint))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonMoveRange, costumeData.costumeMovePoint, 1);

		if (Global.IsValidValue(costumeData.costumeMpRegen))
			statIndex = UpdateCostumeStat(invenCostume, statIndex, isLordCostume, UIText.CommonManaRegen, costumeData.costumeMpRegen, 1);

		// Hides the labels and images left over after the last filled stat; for example, 3 stats
		// with 6 labels hide indexes 3 to 5.
		for (int i = statIndex; i < costumeStat.Length; i++)
		{
			costumeStat[i].gameObject.SetActive(false);
			costumeStatImage[i].gameObject.SetActive(false);
		}
	}

	private int UpdateCostumeStat(InventoryCostumeData invenCostume, int statIndex, bool isLordCostume, UIText statName, float statValue, float statDisplayMultipleValue)
	{
		// When every label is already used, further stats are dropped and the index is returned
		// unchanged.
		if(statIndex >= costumeStat.Length)
		{
			return statIndex;
		}

		GameObject statGameObject = costumeStat[statIndex].gameObject;
		if (statGameObject.activeSelf == false)
			statGameObject.SetActive(true);

		// The "0.##" format keeps at most two decimals, so 12.345 displays as 12.35 and 120
		// displays as 120.
		statValue = statValue * statDisplayMultipleValue;
		if(isLordCostume)
			costumeStat[statIndex].text = string.Format("{0} {1} : {2:0.##}", StringTableManager.GetString(UIText.Hero), StringTableManager.GetString(statName), statValue);
		else
			costumeStat[statIndex].text = string.Format("{0} : {1:0.##}", StringTableManager.GetString(statName), statValue);
	
		// The image beside each stat is shown only when the costume is in the inventory.
		if (invenCostume == null)
		{
			costumeStatImage[statIndex].gameObject.SetActive(false);
		}
		else
		{
			costumeStatImage[statIndex].gameObject.SetActive(true);
		}

		// Returns the next free label index for the following stat.
		return ++statIndex;
	}

	public void UpdateButtonState()
	{
		bool isSale = false;
		invenCostume = InventoryCostumeManager.instance.GetItem(costumeData.costumeNumber);

		// Every ribbon is cleared first, because owned costumes never reach the code that turns
		// ribbons back on.
		newShopProduct.SetActive(false);
		hotShopProduct.SetActive(false);
		eventShopProduct.SetActive(false);
		sailShopProduct.SetActive(false);

		// 보유하지 않은 코스튬
		if (invenCostume == null)
		{
			// Event-limited and limited entries can never be bought from this row.
			if (_shopData.sell == (int)ShopSell.EventLimit || _shopData.sell == (int)ShopSell.Limited)
			{
				buttons.OnOnlyAtIndex((int)CostumeButtonState.NotPurchase);
				return;
			}
			else if (isEventMode)
			{
				EventCoinEventInfo coinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseShop);
				if (coinEventInfo == null)
				{
					buttons.OnOnlyAtIndex((int)CostumeButtonState.NotPurchase);
					return;
				}
				if (_shopContentsData == null)
				{
					buttons.OnOnlyAtIndex((int)CostumeButtonState.NotPurchase);
					return;
				}
				if (coinEventInfo.eventCode != _shopContentsData.eventCode)
				{
					buttons.OnOnlyAtIndex((int)CostumeButtonState.NotPurchase);
					return;
				}

				eventShopProduct.SetActive(true);
			}
			else if (_shopData.sell == (int)ShopSell.PackageOnly)
			{
				buttons.OnOnlyAtIndex((int)CostumeButtonState.NotPurchase);
				return;
			}

			// Any positive sale value switches to the sale button and shows the sale ribbon.
			if (_shopData.sale > 0)
			{
				isSale = true;
			}

			switch ((ShopIconTag)_shopData.iconTag)
			{
				case ShopIconTag.None:
					break;
				case ShopIconTag.New:
					newShopProduct.SetActive(true);
					break;
				case ShopIconTag.Hot:
					hotShopProduct.SetActive(true);
					break;
			}
			sailShopProduct.SetActive(isSale);

			SpriteOnOff currentButton = null;
			if (isSale)
			{
				buttons.OnOnlyAtIndex((int)CostumeButtonState.UseCashSale);
				currentButton = buttons[(int)CostumeButtonState.UseCashSale].GetComponent<SpriteOnOff>();
			}
			else
			{
				buttons.OnOnlyAtIndex((int)CostumeButtonState.UseCash);
				currentButton = buttons[(int)CostumeButtonState.UseCash].GetComponent<SpriteOnOff>();
			}


			// Off buttons still receive clicks, but OnClickUseCash answers them with the cancel
			// sound.
			if (isEventMode || isHaveCreatureOwner == true)
			{
				currentButton.state = ButtonState.On;
			}
			else
			{
				currentButton.state = ButtonState.Off;
			}

			// Normal shop entries show the discounted price from ShopManager, with the
			// undiscounted gamecashPrice on the original price labels. Contents entries show
			// purchaseNum as their price.
			if (_shopContentsData == null)
			{
				costumePrice = ShopManager.instance.GetShopPrice(_shopData.gamecashPrice, _shopData.sale);

				for (int i = 0; i < originalPriceLabel.Length; i++)
				{
					originalPriceLabel[i].text = _shopData.gamecashPrice.ToString();
				}
			}
			else
			{
				costumePrice = _shopContentsData.purchaseNum;
			}

			currentButton.SetLabel(" x " + costumePrice.ToString());
		}
		else if (Global.IsValidValue(invenCostume.creatureInstanceID) == false)
		{
			buttons.OnOnlyAtIndex((int)CostumeButtonState.Display);
		}
		else
		{
			buttons.OnOnlyAtIndex((int)CostumeButtonState.Dressed);
		}
	}

	public void ShowSelectImage(CostumeData costumeData)
	{
		if(costumeData == null)
		{
			selectImageGameObject.SetActive(false);
			return;
		}

		// This is a reference comparison, so the highlight shows only when the very same
		// CostumeData object is passed.
		if(this.costumeData == costumeData)
		{
			selectImageGameObject.SetActive(true);
		}
		else
		{
			selectImageGameObject.SetActive(false);
		}
	}

	private void OnClickSelectItem(GameObject go)
	{
		if (isDisableCostumeChange == true)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Raises the selection event with this costume's number, then locks further clicks for
		// half a second.
		EventGenerator.instance.CostumeEvent(CostumeEvent.SelectCostumeListItem, costumeData.costumeNumber);
		DisableCostumeChange();
	}

	private void OnClickUseGold(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	private void OnClickUseCash(GameObject go)
	{
		SpriteOnOff onOffSprite = go.GetComponent<SpriteOnOff>();
		if (onOffSprite.state == ButtonState.Off)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		string spriteName = null;
		// Regular shop entries are checked by ShopManager and priced in red rubies. Contents
		// entries are checked by ContentsShopManager for a quantity of 1, with the icon chosen by
		// content type.
		if (_shopContentsData == null)
		{
			if (ShopManager.instance.IsEnablePurchasePrice(_shopData, OnCloseCostumInHeroMenu) == false)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				return;
			}
			spriteName = SpriteManager.GetShopMoneyIconName(RewardType.RedRuby);
		}
		else
		{
			if (ContentsShopManager.instance.IsEnablePurchase(_shopContentsData, 1, true) == false)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				return;
			}

			if ((ContentsType)_shopContentsData.content == ContentsType.Battle)
			{
				spriteName = SpriteManager.GetShopMoneyIconName(RewardType.HonorCoin);
			}
			else if ((ContentsType)_shopContentsData.content == ContentsType.GARoyal)
			{
				EventCoinEventInfo coinEventInfo = EventManager.instance.GetCoinEventInfo(CoinEventUseType.CoinEventUseShop);
				if (coinEventInfo != null)
				{
					// If the coin event has ended, spriteName stays null and the popup gets no
					// icon name.
					spriteName = coinEventInfo.coinSpriteName;
				}
			}
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		string message = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), _shopData.name);

		// Only the popup's OK result leads on to OnShopBuyItem sending the purchase.
		ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnShopBuyItem,
			message, costumePrice.ToString(), string.Empty, spriteName, 0,
			string.Empty, MessageBoxShowType.OK);
	}

	private void OnCloseCostumInHeroMenu()
	{
		
	}

	private void OnShopBuyItem(MessageBoxResult result)
	{
		if (result.resultType != MessageBoxResult.ResultType.OK)
			return;

		// The purchase attempt is announced with -1 as the costume number, before any request is
		// sent.
		EventGenerator.instance.CostumeEvent(CostumeEvent.TryPurchasedCostume, -1);

		if (_shopContentsData == null)
		{
			// Both requests send the shop id as hexadecimal text, with a quantity of 1.
			NetworkManager.instance.SendShopBuy(_shopData.shopId.ToString("X"), (int)1, -1);
		}
		else
		{
			NetworkManager.instance.SendContentsShopBuy(_shopContentsData.shopId.ToString("X"), 1);
		}
	}

	private void OnClickPresenting(GameObject go)
	{
		if (isDisableCostumeChange == true)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Lord costumes are sent with creature instance 0. Other costumes go to an owned creature
		// of the same kind; if there is none, the selection event is raised instead.
		if (GameRule.instance.IsLordTableID(costumeData.creatureId))
		{
			NetworkManager.instance.SendSetCostume(0, invenCostume.instanceId);
		}
		else
		{
			InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(invenCostume.data.creatureId);
			
			if(inventoryCreatureData == null)
			{
				EventGenerator.instance.CostumeEvent(CostumeEvent.SelectCostumeListItem, costumeData.costumeNumber);
			}
			else
			{
				NetworkManager.instance.SendSetCostume(inventoryCreatureData.instanceId, invenCostume.instanceId);
			}
		}

		DisableCostumeChange();
	}

	private void OnClickDressed(GameObject go)
	{
		if (isDisableCostumeChange == true)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Sends -1 as the creature instance for a costume that is on a creature. Otherwise, it
		// raises the selection event.
		if (Global.IsValidValue(invenCostume.creatureInstanceID))
		{
			NetworkManager.instance.SendSetCostume(-1, invenCostume.instanceId);
		}
		else
		{
			EventGenerator.instance.CostumeEvent(CostumeEvent.SelectCostumeListItem, costumeData.costumeNumber);
		}

		DisableCostumeChange();
	}

	private void OnClickNotPurchase(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Searches the package slots Costume1 through Costume20 for a package that contains this
		// shop entry. The first match shows a popup naming that package's shop entry and stops the
		// search.
		for (int i = (int)PackageDataType.Costume1; i <= (int)PackageDataType.Costume20; ++i)
		{
			PackageData packageData = PackageDataManager.GetDataAtIndex(PackageDataManager.GetIndexWithValue(i, _shopData.shopId));
			if (packageData != null)
			{
				ShopData shopData = ShopDataManager.GetDataWithValue(4, packageData.packageId);

				string message = string.Format(StringTableManager.GetString(UIText.CostumePopupMessage), shopData.name);
				MessageBoxData msgData = new MessageBoxData();
				msgData.SetMessageBoxData(message, null, MessageBoxShowType.OK);
				MessageBoxManager.instance.RequestOpen(ref msgData);
				return;
			}
		}

		// 여기까지 오면. 정말 상품이 없는거임. ㅋ
		AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_SHOP_NOT_SALE);
	}

	private void DisableCostumeChange()
	{
		isDisableCostumeChange = true;
		// Invoke calls the method by its string name, so renaming OnEnableCostumeChange without
		// updating this string would leave the lock set until OnDisable.
		Invoke("OnEnableCostumeChange", 0.5f);
	}
	private void OnEnableCostumeChange()
	{
		isDisableCostumeChange = false;
	}
}
