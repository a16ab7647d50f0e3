/*
 * Shows a two-choice capsule purchase popup priced in RedRuby. SetShopData takes the left offer,
 * looks up a related offer for the right side, and fills the title, prices, images and button
 * captions from both. Each select button passes its offer and the price text on screen to the
 * inherited AskUseCapsule. Click handlers and a back-input popup action are added in OnEnable and
 * removed in OnDisable, so the two lists must stay matched. SetShopData must run before either
 * select button is clicked, because the handlers read the stored offers.
 */
using UnityEngine;

public class ShopEquipPopupJewerly : ShopEquipPopup
{
    [SerializeField] UILabel titleTextLabel;
    [SerializeField] GameObject exitButton;
    [SerializeField] UISprite[] equipImage;
    [SerializeField] UISprite[] priceImage;
    [SerializeField] UILabel explain10TimesCapsume;

    [SerializeField] UILabel leftPriceLabel;
    [SerializeField] UILabel rightPriceLabel;
    [SerializeField] UIButton leftSelectButton;
    [SerializeField] UIButton rightSelectButton;

    ShopData leftShopData;
    ShopData rightShopData;

    protected override void Awake()
    {
        // Set before base.Awake runs. SetShopData later reuses priceSpriteName for every price
        // icon.
        purchaseType = RewardType.RedRuby;
        priceSpriteName = SpriteManager.GetShopMoneyIconName(purchaseType);
        
        base.Awake();
    }

    protected override void OnEnable()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.Popup);

        UIEventListener.Get(exitButton).onClick += OnCloseGUI;
        UIEventListener.Get(leftSelectButton.gameObject).onClick += OnClickLeftSelectButton;
        UIEventListener.Get(rightSelectButton.gameObject).onClick += OnClickRightSelectButton;

        // Puts OnCloseGUI on the input controller's popup stack so a back input closes this
        // window. OnDisable removes it by the same delegate.
        InputController.instance.PushPopup(OnCloseGUI, false);
    }

    protected override void OnDisable()
    {
        UIEventListener.Get(exitButton).onClick -= OnCloseGUI;
        UIEventListener.Get(leftSelectButton.gameObject).onClick -= OnClickLeftSelectButton;
        UIEventListener.Get(rightSelectButton.gameObject).onClick -= OnClickRightSelectButton;

        // The controller singleton can be null when OnDisable runs, so removal is skipped in that
        // case instead of throwing.
        if (InputController.instance != null)
        {
            InputController.instance.RemoveAtPopupAction(OnCloseGUI);
        }
    }

    public void SetShopData(ShopData shopdata)
    {
        // The right offer is not passed in. Its id comes from ShopManager's relation for the left
        // offer's shopId and is then resolved through ShopDataManager, so the left offer must have
        // a related entry.
        int rightShopDataIndex = ShopManager.instance.RelatedShopDataID(shopdata.shopId);

        leftShopData = shopdata;
        rightShopData = ShopDataManager.GetData(rightShopDataIndex);

        titleTextLabel.text = leftShopData.name;

        //오른쪽이 10뽑이
        leftPriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), leftShopData.gamecashPrice);
        rightPriceLabel.text = string.Format(StringTableManager.GetString(UIText.StatInteger), rightShopData.gamecashPrice);

        // The description shown belongs to the right offer only.
        explain10TimesCapsume.text = rightShopData.desc;

        // Every equip image uses the left offer's atlas and sprite.
        for (int i = 0; i < equipImage.Length; i++)
        {
            equipImage[i].atlas = AtlasManager.GetAtlasAsShopData(leftShopData);
            equipImage[i].spriteName = SpriteManager.GetSpriteAsShopData(leftShopData);
        }

        for (int i = 0; i < priceImage.Length; i++)
        {
            priceImage[i].spriteName = priceSpriteName;
        }

        // Counts use the same StatInteger format as the prices. The captions become "X " followed
        // by that text, so a count of 10 reads "X " plus the formatted 10.
        string leftCapsuleCount = string.Format(StringTableManager.GetString(UIText.StatInteger), leftShopData.count);
        string rightCapsuleCount = string.Format(StringTableManager.GetString(UIText.StatInteger), rightShopData.count);

        leftSelectButton.titleText = string.Format("X {0}", leftCapsuleCount);
        rightSelectButton.titleText = string.Format("X {0}", rightCapsuleCount);
    }

    void OnCloseGUI(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupJewerly);
    }

    void OnClickLeftSelectButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Passes the label's current text, so the confirmation shows the same price string the
        // player saw.
        AskUseCapsule(leftShopData, leftPriceLabel.text);
    }

    void OnClickRightSelectButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        AskUseCapsule(rightShopData, rightPriceLabel.text);
    }

    /// <summary>
    /// Tutorial hook. Only ShopGachaFirstListItemButton maps to a button here, the left select
    /// button; every other phase registers nothing.
    /// </summary>
    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject registerEventButton = null;

        switch (uiType)
        {
            case TutorialUIBtnPhase.ShopGachaFirstListItemButton:
                registerEventButton = leftSelectButton.gameObject;
                break;
            default:
                break;
        }

        // An inactive button is not handed to the tutorial, so it never targets a hidden control.
        if (registerEventButton != null && registerEventButton.activeSelf)
        {
            evnetbtn.SetEventGameObject(registerEventButton, registerEventButton.transform.parent, -1);
        }
    }

}
