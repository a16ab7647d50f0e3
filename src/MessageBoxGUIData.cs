/*
 * Holds two types for the icon popups. In MessageBoxIconDataCount, the icon, quantity bound and
 * money icon are read-only and are set only through SetMessageBoxData, while the text fields and
 * geneData can also be assigned directly. MessageBoxGUIIcon shows one icon, a price and an
 * optional first-purchase note with OK and Cancel, and calls the data's result handlers on either
 * press.
 */
using UnityEngine;
using System;


public class MessageBoxIconDataCount : MessageBoxData
{
	private UIAtlas _iconAtlas;
	public UIAtlas iconAtlas
	{
		get
		{
			return _iconAtlas;
		}
	}

	private string _iconName;
	public string iconName
	{
		get
		{
			return _iconName;
		}
	}

	private string _moneyIconName;
	public string moneyIconName
	{
		get
		{
			return _moneyIconName;
		}
	}

	public string curMineItemCountText;
	public string changeJewelCount;
	public string changeItemCount;

	private int _enableMaxCount;
	public int enableMaxCount
	{
		get
		{
			return _enableMaxCount;
		}
	}

	private GeneData _geneData;
	public GeneData geneData
	{
		get
		{
			return _geneData;
		}
		set
		{
			_geneData = value;
		}
	}

	/// <summary>
	/// Quantities are stored as text, so 150 jewels becomes "150". The handler is added with +=, so
	/// calling this twice on one object without removal leaves two handlers. titleMessage is not
	/// set here, so the count popup shows its default shop title unless the caller sets it.
	/// </summary>
	public void SetMessageBoxData(string message, int ItemCount, int jewelCount, string curItemCountText, int enableMaxCount, UIAtlas iconAtlas, string iconName, string moneyIconName, DelegateResultHanlder resultHandler)
	{
		messageText = message;
		_enableMaxCount = enableMaxCount;
		_iconAtlas = iconAtlas;
		_iconName = iconName;
		_moneyIconName = moneyIconName;
		curMineItemCountText = curItemCountText;
		changeItemCount = ItemCount.ToString();
		changeJewelCount = jewelCount.ToString();
		if (resultHandler != null)
			OnResultHandler += resultHandler;
	}
}

public class MessageBoxGUIIcon : MessageBoxGUI
{
	[SerializeField] private UISprite uiIconSprite;
	[SerializeField] private UILabel uiPriceLabel;
	[SerializeField] private UILabel uiPriceLabelWithoutIcon;
	[SerializeField] private UILabel uiFirstLabel;

	/// <summary>
	/// Atlas the prefab's sprite starts with. It is captured on the first show, so later shows
	/// without an iconAtlas can return to it after another show has swapped the atlas.
	/// </summary>
	private UIAtlas originalAtlas;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void OnEnable()
	{
		InitPosition();

		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
	}

	protected override void OnDisable()
	{
		// The base OnDisable runs first, and the button clicks are unhooked after it.
		base.OnDisable();
		if (uiCancelButton != null)
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;

		if (uiOKButton != null)
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
	}

	// Use this for initialization
	protected override void Start()
	{
		uiOKButton.titleText = StringTableManager.GetString(UIText.OK);
		uiCancelButton.titleText = StringTableManager.GetString(UIText.Cancel);
	}

	protected override void OnDestroy()
	{
	}

	public void Show(MessageBoxIconData data)
	{
		uiDesc.text = data.messageText;
		messageBoxData = data;
		reusltData.expandParams = data.expandParams;

		if (originalAtlas == null)
		{
			originalAtlas = uiIconSprite.atlas;	
		}
	    // A name containing "#" goes through the atlas-table lookup for both the atlas and the
	    // sprite; any other name is used directly.
	    if(data.iconName != null && data.iconName.Contains("#")){
			//atlas table
			uiIconSprite.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(data.iconName);
			uiIconSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(data.iconName);
	    }else
		{
			if (data.iconAtlas != null)
				uiIconSprite.atlas = data.iconAtlas;
			else
				uiIconSprite.atlas = originalAtlas;

			uiIconSprite.spriteName = data.iconName;
		}

		uiPriceLabel.text = data.priceText;
		uiFirstLabel.text = data.firstBuyText;

		// With no icon name, the price goes to the label laid out without an icon and the
		// icon-side label is hidden; otherwise the reverse happens.
		if (string.IsNullOrEmpty(data.iconName))
		{
			uiPriceLabelWithoutIcon.text = data.priceText;
			uiPriceLabelWithoutIcon.gameObject.SetActive(true);
			uiPriceLabel.gameObject.SetActive(false);
		}
		else
		{
			uiPriceLabel.text = data.priceText;
			uiPriceLabel.gameObject.SetActive(true);
			uiPriceLabelWithoutIcon.gameObject.SetActive(false);
		}

		// A first-purchase text of zero or one characters hides its label, and two or more
		// characters show it.
		if (data.firstBuyText.Length <= 1)
			uiFirstLabel.gameObject.SetActive(false);
		else
			uiFirstLabel.gameObject.SetActive(true);

		if (uiMessageBoxTitle != null)
			uiMessageBoxTitle.text = data.titleMessage;

		// Always OK_CANCEL, with Cancel as the back-button action, since this popup has no
		// ChangeButtonState step.
		currentShoType = MessageBoxShowType.OK_CANCEL;
		InputController.instance.PushPopup(OnCancelButtonPressed, false);
		
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		SwitchParent();

		OpenWindow();
	}

	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		if (currentShoType == MessageBoxShowType.OK_CANCEL)
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);

		CloseWindow();
		reusltData.resultType = MessageBoxResultType.Cancel;
		messageBoxData.CallEventResultHandler(reusltData);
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

	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject btn = null;

		// Only the MessageIconBoxOkButton phase maps to a button; any other phase leaves btn null,
		// and nothing is registered.
		switch (uiType)
		{
			case TutorialUIBtnPhase.MessageIconBoxOkButton:
				{
					btn = uiOKButton.gameObject;
				}
				break;
		}

		// An inactive OK button is also skipped, so the tutorial targets the button only while it
		// is showing.
		if (btn != null && btn.activeSelf)
		{
			evnetbtn.SetEventGameObject(btn, btn.transform.parent, -1, true, true);
		}
	}
}
