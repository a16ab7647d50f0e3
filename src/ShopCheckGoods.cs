/*
 * Purchase confirmation window that shows an item's name, art, count and price. Awake sets the
 * localized title and button texts. One of four setup methods then picks which art block is
 * visible (standard sprite, starter, MD or level-up) and fills the labels. OnEnable registers the
 * OK action with the input controller and attaches click handlers, and OnDisable undoes both.
 * Pressing OK closes the window and then raises OnClickOKButtonEvent.
 */
using UnityEngine;

public class ShopCheckGoods : WindowGUI
{
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel shopItemNameLabel;
    [SerializeField]
    protected UISprite shopItemSprite;
    [SerializeField]
    private GameObject shopCountGameObject;
    [SerializeField]
    private GameObject decoCountGameObject;
    [SerializeField]
    private GameObject MDGameObject;
    [SerializeField]
    private GameObject StarterGameObject;
    [SerializeField]
    private UISprite StarterGoldSprite;
    [SerializeField]
    private GameObject LvUpGameObject;
    [SerializeField]
    private UILabel shopCountLabel;
    [SerializeField]
    private GameObject shopCountWithNoBonusGameObject;
    [SerializeField]
    private UILabel shopCountWithNoBonusLabel;
    [SerializeField]
    private GameObject shopBonusCountObject;
    [SerializeField]
    private UILabel shopBonusCountLabel;
    [SerializeField]
    private UILabel priceLabel;
    [SerializeField]
    private SpriteOnOff showSpecialTradeLowButton;
    [SerializeField]
    private SpriteOnOff showPurchaseTradeLowButton;
    [SerializeField]
    private UIButton OKButton;

    public delegate void OnClickOKButtonHandler();
    /// <summary>
    /// Raised by OnClickOKButton after the window closes. When it is null, OK only closes the
    /// window.
    /// </summary>
    public OnClickOKButtonHandler OnClickOKButtonEvent;

    protected override void Awake()
    {
        base.Awake();

        titleLabel.text = StringTableManager.GetString(UIText.ShopCheckItem);
        showSpecialTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowSpecialTradeLow));
        showPurchaseTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowPurchaseTradeLow));
        OKButton.titleText = StringTableManager.GetString(UIText.BuyGoods);
    }

    protected override void OnEnable()
    {
		// Registered on every enable and removed in OnDisable, so the popup action exists only
		// while the window is active.
		InputController.instance.PushPopup(OnClickOKButton, false);

        UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick += OnClickShowSpecialTradeLowButton;
        UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick += OnClickShowPurchaseTradeLowButton;
        UIEventListener.Get(OKButton.gameObject).onClick += OnClickOKButton;
    }

    protected override void OnDisable()
    {
        // Removal mirrors the push in OnEnable.
        InputController.instance.RemoveAtPopupAction(OnClickOKButton);

        if (showSpecialTradeLowButton != null)
        {
            UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick -= OnClickShowSpecialTradeLowButton;
        }

        if (showPurchaseTradeLowButton != null)
        {
            UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick -= OnClickShowPurchaseTradeLowButton;
        }

        if (OKButton != null)
        {
            UIEventListener.Get(OKButton.gameObject).onClick -= OnClickOKButton;
        }

    }

    /// <summary>
    /// Standard item layout. Only shopItemSprite is shown from the special art objects, and
    /// the other art objects are hidden.
    /// </summary>
    public void SetShopitem(string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount)
    {
        shopItemNameLabel.text = shopItemName;

        shopItemSprite.atlas = imageAtlas;
        shopItemSprite.spriteName = spriteName;
        shopItemSprite.gameObject.SetActive(true);
        StarterGameObject.SetActive(false);
        MDGameObject.SetActive(false);
        LvUpGameObject.SetActive(false);

        // All count displays are hidden first so that only the branch below turns one on.
        // decoCountGameObject is not touched here, unlike in the other setup methods.
        shopCountGameObject.SetActive(false);
        shopBonusCountObject.SetActive(false);
        shopCountWithNoBonusGameObject.SetActive(false);

        // Example: count 100 with bonus 5 shows 100 and +5. A bonus of 0 or less shows just 100 in
        // the plain count display.
        if (bonusCount <= 0)
        {
            shopCountGameObject.SetActive(true);

            shopCountLabel.text = count.ToString();
        }
        else
        {
            shopBonusCountObject.SetActive(true);

            shopCountWithNoBonusGameObject.SetActive(true);

            shopBonusCountLabel.text = string.Format("+{0}", bonusCount.ToString());
            shopCountWithNoBonusLabel.text = count.ToString();
        }
        
        priceLabel.text = price;
    }

    /// <summary>
    /// Starter layout: ignores imageAtlas, spriteName, count and bonusCount, shows the starter
    /// block with a fixed gold icon, and hides every count display, including the deco count.
    /// </summary>
    public void SetStarteritem(string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount)
    {
        shopItemNameLabel.text = shopItemName;

        shopItemSprite.gameObject.SetActive(false);
        StarterGameObject.SetActive(true);
        MDGameObject.SetActive(false);
        LvUpGameObject.SetActive(false);
        StarterGoldSprite.atlas = AtlasManager.GetAtlasSelfInIcon("GUI_ShopIcon_02");
        StarterGoldSprite.spriteName = "Icon_Gold_06";

        shopCountGameObject.SetActive(false);
        shopBonusCountObject.SetActive(false);
        shopCountWithNoBonusGameObject.SetActive(false);
        decoCountGameObject.SetActive(false);

        priceLabel.text = price;
    }
    /// <summary>
    /// MD layout: only the name and price are used, and all count displays and the other art blocks
    /// are hidden.
    /// </summary>
    public void SetMDitem(string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount)
    {
        shopItemNameLabel.text = shopItemName;

        shopItemSprite.gameObject.SetActive(false);
        StarterGameObject.SetActive(false);
        MDGameObject.SetActive(true);
        LvUpGameObject.SetActive(false);

        shopCountGameObject.SetActive(false);
        shopBonusCountObject.SetActive(false);
        shopCountWithNoBonusGameObject.SetActive(false);
        decoCountGameObject.SetActive(false);

        priceLabel.text = price;
    }

    /// <summary>
    /// Level-up layout: the same as the MD layout, but with the level-up block shown instead.
    /// </summary>
    public void SetLvUpPackageitem(string shopItemName, string price, UIAtlas imageAtlas, string spriteName, int count, int bonusCount)
    {
        shopItemNameLabel.text = shopItemName;

        shopItemSprite.gameObject.SetActive(false);
        StarterGameObject.SetActive(false);
        MDGameObject.SetActive(false);
        LvUpGameObject.SetActive(true);

        shopCountGameObject.SetActive(false);
        shopBonusCountObject.SetActive(false);
        shopCountWithNoBonusGameObject.SetActive(false);
        decoCountGameObject.SetActive(false);

        priceLabel.text = price;
    }

    /// <summary>
    /// Opens an in-app web page for the special trade terms, titled with the button's on-label.
    /// </summary>
    public void OnClickShowSpecialTradeLowButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        NPA.NPAccount.Instance.ShowWeb(showSpecialTradeLowButton.GetOnLabel(), "http://m.publisher.example/terms/45");
    }

    /// <summary>
    /// Opens an in-app web page for the purchase terms, titled with the button's on-label.
    /// </summary>
    public void OnClickShowPurchaseTradeLowButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        NPA.NPAccount.Instance.ShowWeb(showPurchaseTradeLowButton.GetOnLabel(), "http://m.publisher.example/terms/43");
    }

    /// <summary>
    /// Closes this window before raising OnClickOKButtonEvent, so the handler runs with the check
    /// window already closed.
    /// </summary>
    public void OnClickOKButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        GUIManager.instance.CloseWindow(WindowType.ShopCheckGoods);

        if (OnClickOKButtonEvent != null)
            OnClickOKButtonEvent();
    }
}
