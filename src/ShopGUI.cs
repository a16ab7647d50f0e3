/*
 * Runs the shop window. It labels the tab buttons, shows the ShopListGUI that belongs to the
 * selected tab, sets up the country-specific legal buttons, and opens web pages or other windows
 * when buttons are clicked. OpenWindow creates the top menu, applies the tab requested through
 * ShopManager and then clears that request. SelectTab records selectedTabIndex, which CloseWindow
 * resets to -1, so the next open rebuilds the list. The message-box callbacks fire
 * OnRemoveGachaGUIEvent before moving elsewhere, and OnDisable closes the gacha rare popups and
 * detaches the click handlers.
 */
using System;
using UnityEngine;
using NPA;

public class ShopGUI : WindowGUI
{
    /// <summary>
    /// Indexed by the ShopUITabMenu value cast to int. shopListGUI must follow the same order and
    /// be at least as long, because SelectTab uses one index for both arrays.
    /// </summary>
    [SerializeField] private SpriteOnOff[] tabButton;
    [SerializeField] public ShopListGUI[] shopListGUI;
    [SerializeField] private GameObject eventNoticeGameObject;
    [SerializeField] public UILabel eventLabel;
    [SerializeField] private GameObject CoinEventNoticeGameObject;
    [SerializeField] public UILabel CoinEventLabel;
    [SerializeField] private GameObject localizeBarGameObject;
    [SerializeField] private SpriteOnOff showSpecialTradeLowButton;
    [SerializeField] private SpriteOnOff showPurchaseTradeLowButton;
    [SerializeField] private SpriteOnOff showOwendGoodsButton;
    [SerializeField] private SpriteOnOff infoButton;
    [SerializeField] private UILabel uiSubscriptionTerms;
    [SerializeField] private UIButton uiViewSubscriptionTermsButton;

    public delegate void OnRemoveGachaGUIHandler();
    /// <summary>
    /// Handlers attached from outside this class. The OnMove callbacks invoke them before leaving
    /// the shop, and RemoveGachGUIEvnet clears them.
    /// </summary>
    public OnRemoveGachaGUIHandler OnRemoveGachaGUIEvent;
    /// <summary>
    /// -1 means no tab is selected. Any real tab index differs from it, so the first SelectTab
    /// after opening always rebuilds a list.
    /// </summary>
    private int selectedTabIndex = -1;

    protected override void Awake()
    {
        base.Awake();

        eventLabel.text = StringTableManager.GetString(UIText.EventCoinButtonTitle);
        CoinEventLabel.text = StringTableManager.GetString(UIText.EventCoinButtonTitle);
        // Gives ShopManager this window's transform as its default parent.
        ShopManager.instance.defaultParentTransform = this.transform;
    }

    protected override void Start()
    {
        // Each label is addressed by the tab enum's int value, so the button order in the scene
        // must match the enum.
        tabButton[(int)ShopUITabMenu.Equip].SetLabel(StringTableManager.GetString(UIText.CommonEquip));
        tabButton[(int)ShopUITabMenu.Coin].SetLabel(StringTableManager.GetString(UIText.CommonCoin));
        tabButton[(int)ShopUITabMenu.Costume].SetLabel(StringTableManager.GetString(UIText.Costume));
        tabButton[(int)ShopUITabMenu.Special].SetLabel(StringTableManager.GetString(UIText.CommonSpecial));
        tabButton[(int)ShopUITabMenu.Jewel].SetLabel(StringTableManager.GetString(UIText.CommonCash));
        tabButton[(int)ShopUITabMenu.Gold].SetLabel(StringTableManager.GetString(UIText.CommonGold));
        tabButton[(int)ShopUITabMenu.Functionality].SetLabel(StringTableManager.GetString(UIText.CommonFunctionallity));
        tabButton[(int)ShopUITabMenu.Recommend].SetLabel(StringTableManager.GetString(UIText.CommonRecommend));

        showSpecialTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowSpecialTradeLow));
        showPurchaseTradeLowButton.SetLabel(StringTableManager.GetString(UIText.ShowPurchaseTradeLow));
        showOwendGoodsButton.SetLabel(StringTableManager.GetString(UIText.OwnProperty));
        infoButton.SetLabel(StringTableManager.GetString(UIText.RainbowGachaSetList));

        // Korea shows the subscription terms text and leaves the buttons and the localize bar in
        // their scene state. Japan shows both trade buttons and the localize bar and hides the
        // info button. Germany hides the trade buttons and shows the bar. Any other country hides
        // the bar. Every case except Korea hides the terms text.
        switch (GameConfig.instance.GetCountryOnGUI())
        {
            case VALRITOCountry.Korea:
                uiSubscriptionTerms.text = StringTableManager.GetString(UIText.SubscriptionTerms);
                uiViewSubscriptionTermsButton.titleText = StringTableManager.GetString(UIText.ViewSubscriptionTerms);
                uiSubscriptionTerms.gameObject.SetActive(true);
                break;

            case VALRITOCountry.Japan:
                showSpecialTradeLowButton.gameObject.SetActive(true);
                showPurchaseTradeLowButton.gameObject.SetActive(true);
                infoButton.gameObject.SetActive(false);
                localizeBarGameObject.SetActive(true);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;

            case VALRITOCountry.Germany:
                showSpecialTradeLowButton.gameObject.SetActive(false);
                showPurchaseTradeLowButton.gameObject.SetActive(false);
                localizeBarGameObject.SetActive(true);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;

            default:
                localizeBarGameObject.SetActive(false);
                uiSubscriptionTerms.gameObject.SetActive(false);
                break;
        }
    }

	public override bool OpenWindow()
	{
        // The base window opens first. The steps below run whatever it returns, and its result is
        // only passed back at the end.
        bool isSucc = base.OpenWindow();

        // Each open starts with the start item ID reset to 0.
        ShopManager.instance.startItemID = 0;

        // The top menu is created through the event system and then fetched from GUIManager by
        // window type.
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.ShopTopMenu);

        ShopTopInfoGUI topInfoGUI = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
        topInfoGUI.OpenWindowInShop(MenuType.Shop);

		// Applies the tab requested through ShopManager, which SelectTab may still force to Equip.
		// The request is then cleared, so a later open does not reuse it.
		SelectTab(ShopManager.instance.openTabMenu);
        ShopManager.instance.SetOpenUITab(ShopUITabMenu.None);

        // The event notice is shown or hidden on every open, depending on ShopManager's event
        // flag.
        if (ShopManager.instance.isEnableCoocooEvent == true)
        {
            eventNoticeGameObject.SetActive(true);
        }
        else
        {
            eventNoticeGameObject.SetActive(false);
        }

        // 코인이벤트가 있다면 보여준다.
        CoinEventNoticeGameObject.SetActive(Array.FindIndex(ShopDataManager.instance.data, element => element.category == (int)ShopCategoryType.Coin && element.tap == (int)ShopDataTabMenu.Coin && element.iconTag == 3) >= 0);

        // Z is moved to -1000, while X and Y are kept.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -1000f);

        // The package popup is checked only when no tutorial is in progress.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.None)
        {
            PackageShopManager.instance.CheckAndShowPopup(PackageShopPopupSceneType.Shop);
        }

        // Asks the purchase manager to restore consumable purchases in its Auto mode, each time
        // the shop opens.
        InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.Auto);

        // 상점 오픈 완료
        EventGenerator.instance.UpdateShopOpenComplete();

        return isSucc;
	}

    public override bool CloseWindow()
    {
        // The four shop message boxes are closed before the shop window itself.
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIIcon);
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUICount);
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIComplete);
        GUIManager.instance.CloseWindow(WindowType.MessageBoxGUIShopBuy);
        

        // The shared top menu stays open while the costume window is open.
        if ((GUIManager.instance != null) && (GUIManager.instance.IsOpen(WindowType.CostumeGUI) == false))
        {
            GUIManager.instance.CloseWindow(WindowType.ShopTopMenu);
        }

        // Resetting to -1 makes the next SelectTab rebuild the list, even when the same tab is
        // requested again.
        selectedTabIndex = -1;

        ShopManager.instance.SetOpenUITab(ShopUITabMenu.None);

        return base.CloseWindow();
    }

    protected override void OnEnable()
    {
        // Every tab button and every extra button gets its click handler; OnDisable removes each
        // one.
        for (int i = 0; i < tabButton.Length; ++i)
        {
            UIEventListener.Get(tabButton[i].gameObject).onClick += OnClickTab;
        }

        UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick    += OnClickShowSpecialTradeLowButton;
        UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick   += OnClickShowPurchaseTradeLowButton;
        UIEventListener.Get(showOwendGoodsButton.gameObject).onClick         += OnClickShowOwendGoodsButton;
        UIEventListener.Get(infoButton.gameObject).onClick                   += OnClickInfoButton;
        UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick += OnViewSubscriptionTermsButtonPressed;
    }

    protected override void OnDisable()
    {
        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupJewerly);            // 가챠 레어팝업 강제 닫기.
        GUIManager.instance.CloseWindow(WindowType.ShopEquipFriendPopup);            // 가챠 레어팝업 강제 닫기.

        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupRainbow);            // 가챠 레어팝업 강제 닫기. ( 레인보우 추가 )
        GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupRainbowJP);        // 가챠 레어팝업 강제 닫기. ( 레인보우 추가 )

        // Unlike OnEnable, each detach is null-checked. Unity's == also treats destroyed objects
        // as null, so buttons that are already destroyed are skipped.
        for (int i = 0; i < tabButton.Length; ++i)
        {
            if (tabButton[i] != null)
            {
                UIEventListener.Get(tabButton[i].gameObject).onClick -= OnClickTab;
            }
        }

        if (showSpecialTradeLowButton != null)
        {
            UIEventListener.Get(showSpecialTradeLowButton.gameObject).onClick -= OnClickShowSpecialTradeLowButton;
        }

        if (showPurchaseTradeLowButton != null)
        {
            UIEventListener.Get(showPurchaseTradeLowButton.gameObject).onClick -= OnClickShowPurchaseTradeLowButton;
        }

        if (showOwendGoodsButton != null)
        {
            UIEventListener.Get(showOwendGoodsButton.gameObject).onClick -= OnClickShowOwendGoodsButton;
        }

        if (infoButton != null)
        {
            UIEventListener.Get(infoButton.gameObject).onClick -= OnClickInfoButton;
        }

        if (uiViewSubscriptionTermsButton != null)
        {
            UIEventListener.Get(uiViewSubscriptionTermsButton.gameObject).onClick -= OnViewSubscriptionTermsButtonPressed;
        }
    }

    /// <summary>
    /// Until the free equip gacha tutorial is cleared, every request is turned into the Equip tab.
    /// For example, OnMoveJewelTab still ends on Equip during that tutorial.
    /// </summary>
    public void SelectTab(ShopUITabMenu ContentMenu, int startItemID = -1)
	{
        if (TutorialManager.instance.IsGetTutorialClear(TutorialNumbering.FreeShopEquipGacha) == false)
        {
            ContentMenu = ShopUITabMenu.Equip;
        }

        SelectTab((int)ContentMenu, startItemID);
	}

    void SelectTab(int index, int startItemID = -1)
    {
        // Asking again for the tab that is already shown does nothing, so its list is not
        // re-initialised.
        if (selectedTabIndex == index)
        {
            return;
        }
        
        selectedTabIndex = index;

        // Selecting the Equip tab sends the equip gacha tutorial request to the server.
        if ((int)this.GetTabMenuType() == (int)ShopUITabMenu.Equip)
        {
            TutorialManager.instance.SendServerRequestTutorial(TutorialFileList.ShopEquipGacha);
        }
            
        // The info button is visible only on the Functionality tab, whatever Start set for it.
        if (this.GetTabMenuType() == ShopUITabMenu.Functionality)
        {
            infoButton.gameObject.SetActive(true);
        }
        else
        {
            infoButton.gameObject.SetActive(false);
        }

        // The selected tab's button turns on and its list is shown and re-initialised with the
        // mapped data tab. Every other tab's button turns off and its list is hidden.
        for (int i = 0; i < tabButton.Length; ++i)
        {
            if (selectedTabIndex == i )
            {
                tabButton[i].state = ButtonState.On;
                shopListGUI[i].gameObject.SetActive(true);
                shopListGUI[i].InitShop(ConvertShopUITabMenuToShopDataTabMenu((ShopUITabMenu)i));
            }
            else
            {
                tabButton[i].state = ButtonState.Off;
                shopListGUI[i].gameObject.SetActive(false);
            }
        }
    }

    public ShopUITabMenu GetTabMenuType()
    {
        return (ShopUITabMenu)selectedTabIndex;
    }

    /// <summary>
    /// Maps each UI tab to its data tab one to one. None, or any other value, gives
    /// ShopDataTabMenu.None.
    /// </summary>
    public ShopDataTabMenu ConvertShopUITabMenuToShopDataTabMenu(ShopUITabMenu type)
    {
        switch (type)
        {
        case ShopUITabMenu.Recommend:       return ShopDataTabMenu.Recommned;
        case ShopUITabMenu.Equip:           return ShopDataTabMenu.Equip;
        case ShopUITabMenu.Coin:            return ShopDataTabMenu.Coin;
		case ShopUITabMenu.Costume:			return ShopDataTabMenu.Costume;
        case ShopUITabMenu.Special:         return ShopDataTabMenu.Special;
        case ShopUITabMenu.Jewel:           return ShopDataTabMenu.Jewel;
        case ShopUITabMenu.Gold:            return ShopDataTabMenu.Gold;
        case ShopUITabMenu.Functionality:   return ShopDataTabMenu.Functionality;
        }

        return ShopDataTabMenu.None;
    }

    public void OnClickTab(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The clicked object is compared with each tab button, and the matching button's array
        // position becomes the tab index.
        for (int i = 0; i < tabButton.Length; ++i)
        {
            if (tabButton[i].gameObject == go)
            {
                SelectTab(i);
            }
        }
    }

	public void OnClickShowSpecialTradeLowButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Opens a web view titled with the button's own label.
		NPAccount.Instance.ShowWeb(showSpecialTradeLowButton.GetOnLabel(), "http://m.publisher.example/terms/45");
	}

    public void OnClickShowPurchaseTradeLowButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        NPAccount.Instance.ShowWeb(showPurchaseTradeLowButton.GetOnLabel(), "http://m.publisher.example/terms/43");
    }

    public void OnClickShowOwendGoodsButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // Opens the owned goods window on top of the shop, without closing the shop.
        GUIManager.instance.OpenWindow(WindowType.OwnProperty);
    }
    private void OnViewSubscriptionTermsButtonPressed(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The terms page opens only for Korea, the only country where Start fills in this button's
        // title.
        if (GameConfig.instance.GetCountryOnGUI() == VALRITOCountry.Korea)
        {
            NPAccount.Instance.ShowWeb(uiViewSubscriptionTermsButton.titleText, "http://m.publisher.example/terms/60");
        }
    }

    public void OnClickInfoButton(GameObject go)
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        // Opens the set list page in a web view, titled with the same localized string that Start
        // puts on the info button.
        NPAccount.Instance.ShowWeb(StringTableManager.GetString(UIText.RainbowGachaSetList), "http://m.publisher.example/forum/thread/7940");
    }

    /// <summary>
    /// OnRemoveGachaGUIEvent 이벤트 발생시 EventOpen에 대한 효과음을 실행시키기 때문에 예외사항을 이 메서드에서 처리함.
    /// </summary>
    public void RemoveGachGUIEvnet()
    {
        // During the free equip gacha tutorial, the event-open step runs here and the current
        // tab's list is rebuilt. selectedTabIndex must hold a real tab at that point, because it
        // indexes shopListGUI.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.FreeShopEquipGacha)
        {
            ShopManager.instance.ProcessEventOpen();
            shopListGUI[selectedTabIndex].InitShop(ConvertShopUITabMenuToShopDataTabMenu((ShopUITabMenu)selectedTabIndex));
        }

        // Removing the delegate from itself leaves it null, so all attached handlers are dropped.
        OnRemoveGachaGUIEvent -= OnRemoveGachaGUIEvent;
    }

    public void OnMoveJewelTab(MessageBoxResult result)
    {
        // Cancel leaves everything unchanged. Otherwise the gacha handlers run first, the shop
        // reopens, and the Jewel tab is selected; SelectTab can still turn this into Equip during
        // the tutorial.
        if (result.resultType == MessageBoxResultType.Cancel)
        {
            return;
        }

        if (OnRemoveGachaGUIEvent != null)
        {
            OnRemoveGachaGUIEvent();
        }
        OpenWindow();
        SelectTab(ShopUITabMenu.Jewel);
    }

    public void OnMoveGoldTab(MessageBoxResult result)
    {
        // Same flow as OnMoveJewelTab, but it ends on the Gold tab.
        if (result.resultType == MessageBoxResultType.Cancel)
        {
            return;
        }

        if (OnRemoveGachaGUIEvent != null)
        {
            OnRemoveGachaGUIEvent();
        }
        OpenWindow();
        SelectTab(ShopUITabMenu.Gold);
    }

    public void OnMovePageFriendInfo(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.Cancel)
        {
            return;
        }

        if (OnRemoveGachaGUIEvent != null)
        {
            OnRemoveGachaGUIEvent();
        }

        // The shop closes and the friend info window opens before the lobby is closed.
        GUIManager.instance.CloseWindow(WindowType.Shop);
        GUIManager.instance.OpenWindow(WindowType.FriendInfo);
        GUIManager.instance.CloseWindow(WindowType.MainLobby);

        // Removing the handler before adding it keeps OnMoveLobbyPage attached only once, even if
        // this callback runs twice.
        EventGenerator.instance.OnFriendBackEvent -= OnMoveLobbyPage;
        EventGenerator.instance.OnFriendBackEvent += OnMoveLobbyPage;
    }

    public void OnMoveExpeditionGUI(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.Cancel)
        {
            return;
        }

        // The menu lock is checked before any handler runs. A locked expedition shows only the
        // lock message, and the shop stays open.
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Expedition))
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Expedition));
            return;
        }

        if (OnRemoveGachaGUIEvent != null)
        {
            OnRemoveGachaGUIEvent();
        }

        GUIManager.instance.CloseWindow(WindowType.Shop);
        GUIManager.instance.OpenWindow(WindowType.Expedetion);
        GUIManager.instance.CloseWindow(WindowType.MainLobby);
    }

    /// <summary>
    /// Runs once: on the first friend back event it reopens the lobby and detaches itself.
    /// </summary>
    public void OnMoveLobbyPage(FriendMenuTransferType transferType)
    {
        GUIManager.instance.OpenWindow(WindowType.MainLobby);
        EventGenerator.instance.OnFriendBackEvent -= OnMoveLobbyPage;
    }

    public void OnRegisterEventButton(TutorialEventButton evnetbtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType)
    {
        GameObject eventButton = null;
        // Only ShopGachaListItemButton is handled; any other phase leaves eventButton null, and
        // nothing is registered.
        switch (uiType)
        {
        case TutorialUIBtnPhase.ShopGachaListItemButton:
            // The list index is the Equip data tab's enum value minus one.
            eventButton = shopListGUI[(int)ShopDataTabMenu.Equip - 1].pickUpTutorialItemGo;
            break;
        }
        // The tutorial button is registered, together with its parent transform, only while the
        // item object is active.
        if (eventButton != null && eventButton.activeSelf)
        {
            evnetbtn.SetEventGameObject(eventButton, eventButton.transform.parent);
        }
    }
}
