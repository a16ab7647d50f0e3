/*
 * Shows a purchase confirmation with an icon, price, first-buy text and title taken from
 * MessageBoxIconData. Show resolves the icon's atlas, picks which price label is visible,
 * registers Cancel with InputController and opens the window. OK and Cancel both close it and
 * invoke the data's result handlers with the matching result type before clearing them. Show
 * always uses the OK_CANCEL layout.
 */
using UnityEngine;

public class MessageBoxGUIShopBuy : MessageBoxGUI
{
	[SerializeField]
	UISprite uiIconSprite;
	
	[SerializeField]
	UILabel uiPriceLabel;

	[SerializeField]
	UILabel uiPriceLabelWithoutIcon;
    
    [SerializeField]
    UILabel uiFirstLabel;
	
    /// <summary>
    /// Captured from the sprite on the first Show. It is restored for plain icon names after a "#"
    /// icon has swapped the atlas.
    /// </summary>
    UIAtlas originalAtlas;
    
    protected override void Awake()
    {
		base.Awake();
    }

	protected override void OnEnable()
	{
		InitPosition();

		if (uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick += this.OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += this.OnOKButtonPressed;
		}
	}
	
	protected override void OnDisable()
	{
        base.OnDisable();
		if (uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= this.OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= this.OnOKButtonPressed;
		}
	}

    protected override void Start()
    {
		uiOKButton.titleText		= StringTableManager.GetString(UIText.BuyGoods);
		uiCancelButton.titleText	= StringTableManager.GetString(UIText.Cancel);
    }

    protected override void OnDestroy()
    {
    }

    public void Show(MessageBoxIconData data)
    {
        uiDesc.text = data.messageText;
		messageBoxData = data;
		reusltData.expandParams = data.expandParams;

        //페스티펄과 대응
        if (originalAtlas == null)
        {
            originalAtlas = uiIconSprite.atlas;
        }

        // Names containing "#" are resolved through the atlas table lookups; any other name is
        // used as a sprite in the original atlas.
        if (data.iconName != null && data.iconName.Contains("#"))
        {
            uiIconSprite.atlas      = AtlasManager.GetAtlasAsAtalsTableSprite(data.iconName, string.Empty);
            uiIconSprite.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(data.iconName, string.Empty);
        }
        else
        {
            uiIconSprite.atlas = originalAtlas;
            uiIconSprite.spriteName = data.iconName;
        }

		uiPriceLabel.text					= data.priceText;
        uiFirstLabel.text                   = data.firstBuyText;
        
        //슈퍼펫에서 보상에 대한 언급
        if (string.IsNullOrEmpty(data.iconName) == true)
        {
            // A null or empty icon name moves the price to the label laid out without an icon.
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

        //패키지 상품의 경우 노출이 되지 않도록 조치
        if (data.firstBuyText.Length <= 1)
        {
            // Hidden when firstBuyText has 0 or 1 characters, so "" or a single placeholder
            // character shows nothing; firstBuyText must not be null here.
            uiFirstLabel.gameObject.SetActive(false);
        }
        else
        {
            uiFirstLabel.gameObject.SetActive(true);
        }

		if (uiMessageBoxTitle != null)
		{
			uiMessageBoxTitle.text = data.titleMessage;
		}
		
        // Fixed to OK_CANCEL, so both button handlers take the branch that removes
        // OnCancelButtonPressed, matching the PushPopup below.
        currentShoType  = MessageBoxShowType.OK_CANCEL;
        
		InputController.instance.PushPopup(OnCancelButtonPressed, false);

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		SwitchParent();
        OpenWindow();
    }

    protected override void OnCancelButtonPressed (GameObject go)
	{	
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);

		if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.Cancel;
		// Unlike the alert box, Cancel here does invoke the handlers, which receive a Cancel
		// result.
		messageBoxData.CallEventResultHandler(reusltData);
		messageBoxData.RemoveResultHander();
    }
    
    protected override void OnOKButtonPressed (GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		// Removes whichever action matches the layout: OnOKButtonPressed for OK,
		// OnCancelButtonPressed for OK_CANCEL.
		switch(currentShoType)
		{
		case MessageBoxShowType.OK:
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
			break;
			
		case MessageBoxShowType.OK_CANCEL:
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
			break;
		}
		
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.OK;

		messageBoxData.CallEventResultHandler(reusltData);
		messageBoxData.RemoveResultHander();
	}

	/// <summary>
	/// Only the MessageIconBoxOkButton phase maps to a button. The OK button is handed to the
	/// tutorial button only while it is active, along with its parent.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
	{
		GameObject targetButton = null;
		switch(uiType)
		{
		case TutorialUIBtnPhase.MessageIconBoxOkButton:
			targetButton = uiOKButton.gameObject;	
			break;
		}

		if (targetButton != null 
		    && targetButton.activeSelf == true)
		{
			evnetbtn.SetEventGameObject(targetButton, targetButton.transform.parent);
		}
	}
}
