/*
 * Shows a purchase popup where the player picks a quantity with plus and minus buttons before
 * confirming. Show resets the count to 1, takes the upper bound from the data, fills the labels,
 * and displays either an item sprite or a lazily created player portrait. Each plus or minus press
 * keeps the count within 1..enableMaxCount, passes it to ShopManager.ChangeCountPotion, and reads
 * the new price and purchasable count back from ShopManager for the labels. The box is always
 * OK_CANCEL, with Cancel as the back-button action.
 */
using UnityEngine;

public class MessageBoxGUICount : MessageBoxGUI
{
	[SerializeField] private GameObject portraitParentObject;
	/// <summary>
	/// Created on the first show that carries gene data and reused on later shows.
	/// </summary>
	private PortraitIconAsPlayer playerIcon;

	[SerializeField] private UISprite uiItemIconSprite;
	[SerializeField] private UISprite uiPurchasedIconSprite;
	[SerializeField] private UILabel uiPriceLabel;
	[SerializeField] private UILabel uiCurrentCount;
	[SerializeField] private UILabel uiCurrentPurchableCount;
    
	[SerializeField] private UILabel uiConsumeLabel;

	[SerializeField]private SpriteOnOff plusButton;
	[SerializeField]private SpriteOnOff minusButton;

	/// <summary>
	/// Selected quantity, kept between 1 and enableMaxCount by the plus and minus handlers.
	/// </summary>
	private int iCount =1;
	private int enableMaxCount;

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Subscriptions for all four buttons are added here and removed in OnDisable, which keeps them
	/// balanced across enable cycles.
	/// </summary>
	protected override void OnEnable()
	{
		InitPosition();

		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;

		if (plusButton != null)
			UIEventListener.Get(plusButton.gameObject).onClick += OnEventCountUp;

		if (minusButton != null)
			UIEventListener.Get(minusButton.gameObject).onClick += OnEventCountDown;
    }

	protected override void OnDisable()
	{
		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;

		if (plusButton != null)
			UIEventListener.Get(plusButton.gameObject).onClick -= OnEventCountUp;

		if (minusButton != null)
			UIEventListener.Get(minusButton.gameObject).onClick -= OnEventCountDown;
    }

	// Use this for initialization
	protected override void Start()
	{
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
		
		uiConsumeLabel.text = StringTableManager.GetString(UIText.ShopNeedCost);
    }

	protected override void OnDestroy()
	{
	}

	public void Show(MessageBoxIconDataCount data)
	{
		messageBoxData = data;
		// Each show starts again from a quantity of 1, whatever was picked the last time.
		iCount = 1;
		enableMaxCount = data.enableMaxCount;
        
        reusltData.expandParams = data.expandParams;

		uiMessageBoxTitle.text = data.messageText;
		uiCurrentCount.text = data.curMineItemCountText;
		uiCurrentPurchableCount.text = ChangePurchaableCountText(data.changeItemCount);
		uiPriceLabel.text = data.changeJewelCount;

		// The title set from messageText above is replaced here by titleMessage, or by the shop
		// popup title when titleMessage is empty.
		if (uiMessageBoxTitle != null)
		{
			if (string.IsNullOrEmpty(data.titleMessage))
				uiMessageBoxTitle.text = StringTableManager.GetString(UIText.ShopPurchasePopupTitle);//"상점";
			else
				uiMessageBoxTitle.text = data.titleMessage;
		}

		// Without gene data the plain item sprite is used, and any portrait left from an earlier
		// show is hidden.
		if (data.geneData == null)
		{
			uiItemIconSprite.atlas = data.iconAtlas;
			uiItemIconSprite.spriteName = data.iconName;

			if (playerIcon != null)
				playerIcon.gameObject.SetActive(false);
		}
		else
		{
			if (playerIcon == null)
			{
				WidgetGUIPrefabs prefabsGUI = (WidgetGUIPrefabs)GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs);
				PortraitIconAsPlayer newPortraitPrefab = prefabsGUI.playerIconPrefab;
				playerIcon = Instantiate(newPortraitPrefab) as PortraitIconAsPlayer;
				UtilFunc.SetTransform(playerIcon.gameObject, portraitParentObject.gameObject.transform, newPortraitPrefab.transform);
				playerIcon.transform.localPosition = Vector3.zero;

				// The collider is removed so the portrait has no collider to receive clicks inside
				// the popup.
				Destroy(playerIcon.GetComponent<BoxCollider>());
			}

			playerIcon.UpdateDisplay(data.geneData, false, false);
			playerIcon.gameObject.SetActive(true);
		}

		uiPurchasedIconSprite.spriteName = data.moneyIconName;

		// Example: with enableMaxCount 3 and a count of 1, minus is Off and plus is On; an
		// enableMaxCount of 1 or less turns both Off.
		UpdateButton();

		// This is set explicitly because this popup has no ChangeButtonState step; the press
		// handlers read it to remove the back-button action pushed next.
		currentShoType = MessageBoxShowType.OK_CANCEL;
		InputController.instance.PushPopup(OnCancelButtonPressed, false);
		
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		SwitchParent();

		OpenWindow();
	}

	private void UpdateButton()
	{
		if (iCount <= 1)
			minusButton.state = ButtonState.Off;
		else
			minusButton.state = ButtonState.On;


		if (iCount >= enableMaxCount)
			plusButton.state = ButtonState.Off;
		else
			plusButton.state = ButtonState.On;
    }


	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		if (currentShoType == MessageBoxShowType.OK_CANCEL)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		// The cancel path detaches the result handlers without calling them; only the OK path
		// below invokes them.
		CloseWindow();
		reusltData.resultType = MessageBoxResultType.Cancel;
		messageBoxData.RemoveResultHander();
	}

	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		if (currentShoType == MessageBoxShowType.OK)
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		CloseWindow();
		reusltData.resultType = MessageBoxResultType.OK;
		messageBoxData.CallEventResultHandler(reusltData);
		messageBoxData.RemoveResultHander();
	}

	public void OnEventCountUp(GameObject go)
	{
		// This check, and not only the Off state set by UpdateButton, stops the count from passing
		// enableMaxCount.
		if (iCount >= enableMaxCount)
			return;


		iCount++;
		// The new quantity is handed to ShopManager, and the labels then show its JewelCount and
		// PotionCount rather than values computed here.
		ShopManager.instance.ChangeCountPotion( iCount );

		uiPriceLabel.text = ShopManager.instance.JewelCount.ToString();
		uiCurrentPurchableCount.text = ChangePurchaableCountText( ShopManager.instance.PotionCount );
		UpdateButton();
	}

	public void OnEventCountDown(GameObject go)
	{
		// The lower bound is 1: a count of 1 stays 1, and nothing is sent to ShopManager.
		if (iCount <= 1)
			return;

		iCount--;
		ShopManager.instance.ChangeCountPotion(iCount);

		uiPriceLabel.text = ShopManager.instance.JewelCount.ToString();
		uiCurrentPurchableCount.text = ChangePurchaableCountText(ShopManager.instance.PotionCount);
		UpdateButton();
	}

	/// <summary>
	/// Both overloads build the same text: a leading space, the localized description, " : " and
	/// the count. For a count of 5 that gives " &lt;description&gt; : 5".
	/// </summary>
	private string ChangePurchaableCountText( int count )
	{ 
		return string.Format ( " {0} : {1}" , StringTableManager.GetString(ShopPopupMessage.CurrentPurchableCountDesc), count );
	}

	private string ChangePurchaableCountText(string count)
	{ 
		return string.Format ( " {0} : {1}", StringTableManager.GetString(ShopPopupMessage.CurrentPurchableCountDesc), count );
	}
}
