/*
 * Holds the client's shop state in one shared object and runs the shop checks and purchase dialogs
 * against the user, inventory, tutorial and GUI managers. Price checks compare prices, after any
 * sale, with the lord user's currencies and open guidance pop-ups when a currency runs short. A
 * single-item purchase runs PurchaseShopData → confirmation box → OnMessageBoxResultPurchase →
 * network send, and the EventGenerator buy-complete callback finishes it; every step is keyed on
 * _purchasingShopID. Shop event and set-equip records are added, looked up, and saved or loaded as
 * JSON through ES2. ProcessEventOpen picks the current event number that later lookups filter on,
 * so it must run after those lists are filled.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


/// <summary>
/// A plain class, not a component, whose single instance is created by the static field below; all
/// callers reach it through ShopManager.instance.
/// </summary>
public class ShopManager {
#region Member Fields

    public delegate void ShopInstncePopCompleteHandler();

    /// <summary>
    /// Built when the type is first initialized, which runs the private constructor and its
    /// EventGenerator subscription, so EventGenerator.instance must already be usable at that
    /// moment.
    /// </summary>
    static readonly ShopManager _instance = new ShopManager();

    /// <summary>
    /// Promotion entries in the order they were added; IsEnablePromotion needs at least one, and
    /// the promotionList property hands out this same list object.
    /// </summary>
    protected List<ShopData> _promotionList = new List<ShopData>();
    /// <summary>
    /// potionCount, jewelCount and ratioJewel are set together by SetPotionCountData;
    /// ChangeCountPotion recomputes jewelCount from ratioJewel, and Clear leaves all three
    /// untouched.
    /// </summary>
    int potionCount;
    int jewelCount;
    int ratioJewel;

    /// <summary>
    /// Zero means the value is not known in memory; the shopOpenTimeIdx getter treats zero as the
    /// cue to try the ES2 copy.
    /// </summary>
    int _shopOpenTimeIdx = 0;

    public string TitleName;

    /// <summary>
    /// Starts true and Clear sets it back to true; this class only stores the flag for other code
    /// to read and write.
    /// </summary>
    bool _isNeedLoadShopDataCache = true;

    /// <summary>
    /// Written by SetOpenUITab and its own setter; Clear resets the tab below to None but leaves
    /// this ID as it was.
    /// </summary>
    int _startItemID = 0;

    ShopUITabMenu _openTabMenu = ShopUITabMenu.None;

    public Transform defaultParentTransform;
    public UIAtlas temporyItemAtlas;
    public string temporyPriceText     = string.Empty;
    public string temporyItemSprietName = string.Empty;

    /// <summary>
    /// Set by CheckCostAndGuidanceShop and read by OnConfirmBuyCost to choose the shop tab; only
    /// OnConfirmBuyCost puts it back to None.
    /// </summary>
    CostType lackingCostType = CostType.None;
    int _characterHighestGrade = -1;

    /// <summary>
    /// These three are rebuilt from scratch by ProcessEventOpen and reset by Clear.
    /// </summary>
    private bool _isEnableCoocooEvent;
    private ShopEventSetEquip _currentShopEventSetEquip;
    private int _currentEventNumber;

    private int _monthTier = 0;
    private int _totalTier = 0;

    /// <summary>
    /// LoadEventCache replaces this list with a new object, so a reference taken earlier through
    /// shopEventList keeps pointing at the old list.
    /// </summary>
    private List<ShopEventInfo> _shopEventList = new List<ShopEventInfo>();
    private List<ShopEventSetEquip> _shopEventSetEquipList = new List<ShopEventSetEquip>();

    /// <summary>
    /// Shop IDs bought at least once; AddFirstPurchase appends without checking, so duplicates can
    /// occur.
    /// </summary>
    private List<int> _shopFirstPurchaseList = new List<int>();

    /// <summary>
    /// Both start at -1 and only grow: the Set…ExtendShopID methods keep the largest value passed
    /// in.
    /// </summary>
    private int equipmentInventoryExpandShopID = -1;
    private int monsterInventoryExpandShopID = -1;
    /// <summary>
    /// Shop ID of the purchase waiting for confirmation or a server reply, or -1 when none is
    /// pending. PurchaseShopData writes it; it is cleared on cancel, on a failed cash check or on
    /// completion.
    /// </summary>
    private int _purchasingShopID = -1;

    /// <summary>
    /// Single slot for one successful purchase result, kept until ShowStoredPurchaseMessage shows
    /// it.
    /// </summary>
    private IABCompleteMessageInfo _IABCompleteMessage = new IABCompleteMessageInfo();
    /// <summary>
    /// Taken from DateTime.Now when the instance is built; only the property setter changes it
    /// afterward, and Clear does not.
    /// </summary>
    private DateTime _openShopLocalTime = DateTime.Now;

#endregion


#region Properties
    public List<ShopData> promotionList { get { return _promotionList; } }
    public int PotionCount { get { return potionCount; } }
    public int JewelCount { get { return jewelCount; } }
    public int RatioJewel { get { return ratioJewel; } }

    public int shopOpenTimeIdx
    {
        get
        {
            // Loads only when memory holds zero and every listed data cache exists, including this
            // class's own event and set-equip caches. Otherwise the in-memory value comes back
            // unchanged. A saved value of zero keeps the condition true, so each read repeats the
            // load.
            if (_shopOpenTimeIdx == 0 &&
                ShopDataManager.instance.IsHaveDataCache() &&
                PackageDataManager.instance.IsHaveDataCache() &&
                PackageEventControlManager.instance.IsHaveDataCache() &&
                PackagePopUpTableManager.instance.IsHaveDataCache() &&
                ShopContentsDataManager.instance.IsHaveDataCache() &&
                IsHaveEventCache() &&
                IsHaveEventSetEquipCache())
            {
                string key = GetShopVersionCacheName();
                if (ES2.Exists(key))
                    _shopOpenTimeIdx = ES2.Load<int>(key);
            }

            return _shopOpenTimeIdx;
        }

        set
        {
            _shopOpenTimeIdx = value;

            string key = GetShopVersionCacheName();
            // Saves at once under a fixed key so the value survives a restart. Clear zeroes the
            // field but not the saved key, so the next read after the caches exist brings the old
            // saved value back.
            ES2.Save(_shopOpenTimeIdx, key);
        }
    }

    public bool isNeedLoadShopDataCache { get { return _isNeedLoadShopDataCache; } set { _isNeedLoadShopDataCache = value; } }

    public ShopUITabMenu openTabMenu { get { return _openTabMenu; } }
    public int startItemID { get { return _startItemID; } set { _startItemID = value; } }
    public bool isEnableCoocooEvent { get { return _isEnableCoocooEvent; } }
    public ShopEventSetEquip currentShopEventSetEquip { get { return _currentShopEventSetEquip; } }
    public int currentEventNumber { get { return _currentEventNumber; } }

    public int monthTier { get { return _monthTier; } set { _monthTier = value; } }
    public int totalTier { get { return _totalTier; } set { _totalTier = value; } }
    public int characterHighestGrade { get { return _characterHighestGrade; } set { _characterHighestGrade = value; } }

    public List<ShopEventInfo> shopEventList { get { return _shopEventList; } }

    public List<ShopEventSetEquip> shopEventSetEquipList { get { return _shopEventSetEquipList; } }

    public List<int> shopFirstPurchaseList { get { return _shopFirstPurchaseList; } }


    public int purchasingShopID { get { return _purchasingShopID; } set { _purchasingShopID = value; } }

    public IABCompleteMessageInfo IABCompleteMessage { get { return _IABCompleteMessage; } }

    public DateTime openShopLocalTime { get { return _openShopLocalTime; } set { _openShopLocalTime = value; } }

    #endregion

    /// <summary>
    /// Subscribes for the lifetime of the process, because the single instance never unsubscribes;
    /// OnShopBuyComplete therefore sees every buy-complete event and filters by ID itself.
    /// </summary>
    private ShopManager() 
    {
        EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
    }

    public static ShopManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Resets session state such as promotions, event data, first purchases, tier values and
    /// pending purchase IDs. It leaves the potion counts, TitleName, startItemID, the temporary UI
    /// fields, openShopLocalTime, lackingCostType and every ES2 entry as they were.
    /// </summary>
    public void Clear()
    {
        _shopOpenTimeIdx = 0;
        _isNeedLoadShopDataCache = true;
        _promotionList.Clear();
        _openTabMenu = ShopUITabMenu.None;

        _isEnableCoocooEvent = false;
        _currentShopEventSetEquip = null;
        _currentEventNumber = 0;

        _monthTier = 0;
        _totalTier = 0;

        _shopEventList.Clear();
        _shopEventSetEquipList.Clear();
        _shopFirstPurchaseList.Clear();

        _characterHighestGrade = -1;

        _purchasingShopID = -1;

        equipmentInventoryExpandShopID = -1;
        monsterInventoryExpandShopID = -1;

        _IABCompleteMessage.Clear();
    }

    public void AddPromotionShopData(ShopData shopData)
    {
        _promotionList.Add(shopData);
    }

    public void RemoveAllPromotionData()
    {
        _promotionList.Clear(); 
    }

    public void SetPotionCountData(int potion, int jewel, int ratiojewel)
    {
        potionCount = potion;
        jewelCount = jewel;
        ratioJewel = ratiojewel;
    }

    /// <summary>
    /// jewelCount follows from the ratio stored by an earlier SetPotionCountData call: with
    /// ratioJewel 50, ChangeCountPotion(3) sets jewelCount to 150; before any ratio is set it stays
    /// 0.
    /// </summary>
    public void ChangeCountPotion(int potion)
    {
        potionCount = potion;
        jewelCount = potionCount * ratioJewel;
    }
    
#region FUNCTION
    /// <summary>
    /// startItemID defaults to -1 when the caller passes only a tab.
    /// </summary>
    public void SetOpenUITab(ShopUITabMenu tabMenu, int startItemID = -1)
    {
        _openTabMenu = tabMenu;
        _startItemID = startItemID;
    }

    /// <summary>
    /// sale is a fraction taken off the price, and the discount is truncated toward zero: 150 with
    /// sale 0.25 loses (int)37.5 = 37 and becomes 113. Sales of 0.01 or less, including negative
    /// values, leave the price unchanged, and sale 1 gives 0.
    /// </summary>
    public int GetShopPrice(int curPrice, float sale)
    {
        if (sale > 0.01f)
        {
            curPrice = curPrice - (int)(curPrice * sale);
        }

        return curPrice;
    }

    public string StrShopPrice(int curPrice, float sale)
    {
        return GetShopPrice(curPrice, sale).ToString();
    }

    /// <summary>
    /// Checks only the first currency whose price is valid, in the order cash, friend points, coin,
    /// gold; any other prices on the item are ignored. It returns true when that price, after sale,
    /// is affordable or when no price is valid. On a shortfall it creates the Shop window and shows
    /// a select-type alarm whose callback moves to the matching shop page. It then returns false.
    /// </summary>
    public bool IsEnablePurchasePrice(ShopData shopData, ShopGUI.OnRemoveGachaGUIHandler OnCompleteEvent = null)
    {
        if (Global.IsValidValue(shopData.gamecashPrice))
        {
            int price = GetShopPrice(shopData.gamecashPrice, shopData.sale);

            if (price > LordUserManager.instance.lordUser.cash)
            {
                // 젬부족 GUI창 팝업.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Shop);
                ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
                
                // RemoveGachGUIEvnet is called before the new handler is added, so the caller's
                // handler goes onto a reset subscription; without OnCompleteEvent the window's
                // existing handlers stay as they are.
                if (OnCompleteEvent != null)
                {
                    shopGUI.RemoveGachGUIEvnet();
                    shopGUI.OnRemoveGachaGUIEvent += OnCompleteEvent;
                }

                AlarmManager.instance.AlarmClientMessageSelectType(
                    StringTableManager.GetString(ShopPopupMessage.DoYouBuyCash),
                    shopGUI.OnMoveJewelTab, false);
                
                return false;
            }
        }
        else if (Global.IsValidValue(shopData.friendPrice))
        {
            // Friend-point prices go through the same sale discount as the other currencies.
            int curPrice = GetShopPrice(shopData.friendPrice, shopData.sale);

            if(curPrice > LordUserManager.instance.lordUser.friendShipPoint)
            { 
                // 전자티켓(우정포인트) 부족 GUI창 팝업.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Shop);
                ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
                
                if (OnCompleteEvent != null)
                {
                    shopGUI.RemoveGachGUIEvnet();
                    shopGUI.OnRemoveGachaGUIEvent += OnCompleteEvent;
                }

                AlarmManager.instance.AlarmClientMessageSelectType(
                    StringTableManager.GetString(ShopPopupMessage.NotEnoughFriendPoint),
                    shopGUI.OnMovePageFriendInfo, false);
                
                return false;
            }
        }
        else if (Global.IsValidValue(shopData.coinPrice))
        {
            int price = GetShopPrice(shopData.coinPrice, shopData.sale);

            if (price > LordUserManager.instance.lordUser.coin)
            {
                // 코인부족 GUI창 팝업.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Shop);
                ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;

                if (OnCompleteEvent != null)
                {
                    shopGUI.RemoveGachGUIEvnet();
                    shopGUI.OnRemoveGachaGUIEvent += OnCompleteEvent;
                }

                AlarmManager.instance.AlarmClientMessageSelectType(
                       StringTableManager.GetString(ClientMessage.NotEnoughCoin),
                       shopGUI.OnMoveExpeditionGUI, false);

                return false;
            }
        }
        else if (Global.IsValidValue(shopData.goldPrice))
        {
            int price = GetShopPrice(shopData.goldPrice, shopData.sale);
            
            if (price > LordUserManager.instance.lordUser.gold)
            { 
                // 골드부족 GUI창 팝업.
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Shop);
                ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
                
                if (OnCompleteEvent != null)
                {
                    shopGUI.RemoveGachGUIEvnet();
                    shopGUI.OnRemoveGachaGUIEvent += OnCompleteEvent;
                }

                AlarmManager.instance.AlarmClientMessageSelectType(
                    StringTableManager.GetString(ShopPopupMessage.DoYouBuyGold),
                    shopGUI.OnMoveGoldTab, false);
                
                return false;
            }
        }

        return true;
    }

    // 장비 상점 품목 구매 사전 체크.
    public bool IsCanPurchaseEquipment(bool isShowMessageBox = false)
    {
        // Treats the inventory as full once the count reaches the maximum; unlike the monster
        // check, it does not look at how many items the purchase would add.
        if (InventoryEquipmentManager.instance.items.Count >= InventoryEquipmentManager.instance.maxCount)
        {
            if (isShowMessageBox)
                ProcessAskExpandEquipmentInven();

            return false;
        }
        return true;
    }

    // 몬스터 상점 품목 구매 사전 체크.
    public bool IsCanPurchaseMonster(int count, bool isShowMessageBox = false)
    {
        // The check counts the incoming monsters: with a maximum of 100, 97 + 3 passes, while 98 +
        // 3 = 101 fails and, if requested, asks about expanding.
        int sumCount = InventoryMonsterManager.instance.count + count;

        if (sumCount > InventoryMonsterManager.instance.maxCount)
        {
            if (isShowMessageBox)
                ProcessAskExpandMonsterInven();

            return false;
        }
        return true;
    }


    // 재화 부족 체크및 가이드 Popup창 Open.
    public bool CheckCostAndGuidanceShop(CostType type, int cost, ShopPopupMessage shopMessageType = ShopPopupMessage.None)
    {
        // Only Gold, Cash, ManaStone and Stamina are compared; any other type passes with no
        // pop-up.
        bool retValue = true;

        lackingCostType = CostType.None;

        switch (type)
        {
            case CostType.Gold:
                {
                    if (cost > LordUserManager.instance.lordUser.gold)
                    {
                        retValue = false;
                    }
                    break;
                }
            case CostType.Cash:
                {
                    if (cost > LordUserManager.instance.lordUser.cash)
                    {
                        retValue = false;
                    }
                    break;
                }
            case CostType.ManaStone:
                {
                    if (cost > LordUserManager.instance.lordUser.manaStone)
                    {
                        retValue = false;
                    }
                    break;
                }
            case CostType.Stamina:
                {
                    if (cost > LordUserManager.instance.lordUser.stamina)
                    {
                        retValue = false;
                    }
                    break;
                }
        }

        // Assigned even when the check passes, so after a successful call the field holds this
        // type until OnConfirmBuyCost resets it.
        lackingCostType = type;

        if (retValue == false)
        {
            string message = string.Empty;

            switch (type)
            {
                case CostType.Gold:
                    {
                        message = StringTableManager.GetString(ShopPopupMessage.DoYouBuyGold);
                        break;
                    }
                case CostType.ManaStone:
                    {
                        message = StringTableManager.GetString(ShopPopupMessage.DoYouBuyManastone);
                        break;
                    }
                case CostType.Stamina:
                    {
                        message = StringTableManager.GetString(ShopPopupMessage.DoYouBuyStamina);
                        break;
                    }
                case CostType.Cash:
                    {
                        // For cash the caller's message replaces the default one unless it is
                        // None; the other currencies always use their fixed message.
                        if (shopMessageType == ShopPopupMessage.None)
                        {
                            message = StringTableManager.GetString(ShopPopupMessage.DoYouBuyCash);
                        }
                        else
                        {
                            message = StringTableManager.GetString(shopMessageType);
                        }
                        break;
                    }
            }

            // OnConfirmBuyCost reads lackingCostType when the answer arrives, so another
            // CheckCostAndGuidanceShop call made before the box closes changes which tab it opens.
            AlarmManager.instance.AlarmClientMessageSelectType(message, OnConfirmBuyCost, false);
        }

        return retValue;
    }

    void OnConfirmBuyCost(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            // Inside a dungeon a confirm opens the mini shop, and the lacking type plays no part
            // in that.
            if (GameApp.instance.gameSceneType == GameSceneType.Dungeon)
            {
                GUIManager.instance.OpenWindow(WindowType.MiniShop);
            }
            else
            {
                EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Shop);
                ShopGUI shopGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
                shopGUI.OpenWindow();

                // Gold opens the Gold tab, Cash the Jewel tab, and Stamina and PVPStamina the
                // Special tab; ManaStone has no case, so the shop opens without a tab selection.
                switch (lackingCostType)
                {
                    case CostType.Gold:
                        {
                            shopGUI.SelectTab(ShopUITabMenu.Gold);
                            break;
                        }
                    case CostType.Cash:
                        {
                            shopGUI.SelectTab(ShopUITabMenu.Jewel);
                            break;
                        }
                    case CostType.Stamina:
                        {
                            shopGUI.SelectTab(ShopUITabMenu.Special);
                            break;
                        }
                    case CostType.PVPStamina:
                        {
                            shopGUI.SelectTab(ShopUITabMenu.Special);
                            break;
                        }
                }
            }
        }
        else
        {
            if (GameApp.instance.gameSceneType == GameSceneType.Dungeon)
            {
                // Declining in a dungeon runs the main mission check with the all-died message;
                // declining elsewhere does nothing.
                GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, StringTableManager.GetString(UIText.AllDiedInMainMission));
            }
        }

        lackingCostType = CostType.None;
    }

    /// <summary>
    /// Promotions show only when the config allows them, no tutorial step is active, the tutorial
    /// stage is cleared and at least one promotion entry is stored.
    /// </summary>
    public bool IsEnablePromotion()
    {
        if (GameConfig.instance.isShowPromotion == false)
        {
            return false;
        }

        if (TutorialManager.instance.curTutorialState != TutorialNumbering.None)
        {
            return false;
        }
        
        if (TutorialManager.instance.IsClearTutorialStage() == false)
        {
            return false;
        }

        if (_promotionList.Count <= 0)
        {
            return false;
        }

        return true;
    }

    public void OpenShopMessageBox(OpenMessageBoxType guiType, MessageBoxData.DelegateResultHanlder resultHandler,
        string popupDesc , string priceText = "", string firstbuyDesc = "", 
        string iconName = "", int potionCount = 0 ,string titleMessage= "" ,MessageBoxShowType messageBoxShowType = MessageBoxShowType.OK, string OKString = null, string CancelString = null)
    {
        // NormalPopupGUI uses the title, description, price, first-buy text and icon, while
        // CompletedPopupGUI uses the description, show type and button texts; potionCount is read
        // by neither branch, and any other type shows nothing.
        switch (guiType)
        {
            case OpenMessageBoxType.NormalPopupGUI:
                {
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIShopBuy);
                    MessageBoxGUIShopBuy gui = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIShopBuy) as MessageBoxGUIShopBuy;
                    MessageBoxIconData data = new MessageBoxIconData();
                    data.SetMessageBoxData(titleMessage,popupDesc, priceText, firstbuyDesc, iconName, resultHandler);
                    gui.Show(data);
                    break;
                }
            case OpenMessageBoxType.CompletedPopupGUI:
                {
                    EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIComplete);
                    MessageBoxGUIComplete gui = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIComplete) as MessageBoxGUIComplete;
                    MessageBoxData data = new MessageBoxData();
                    data.SetMessageBoxData(popupDesc, resultHandler, messageBoxShowType, OKString, CancelString);
                    gui.Show(data);
                    break;
                }
        }
    }

    /// <summary>
    /// Appends without checking for an existing entry with the same shop ID; the lookups below
    /// return the first match, so the earliest entry wins.
    /// </summary>
    public ShopEventInfo AddEventInfo(ShopSellTime shopSellTime)
    {
        ShopEventInfo eventInfo = new ShopEventInfo();
        eventInfo.UpdateShopEventInfo(shopSellTime);

        _shopEventList.Add(eventInfo);

        return eventInfo;
    }

    /// <summary>
    /// Matches the shop ID and the contents flag only, whatever the period or event number.
    /// </summary>
    public ShopEventInfo GetEventInfo(int shopID, bool isContenstShopData = false)
    {
        for (int i = 0; i < _shopEventList.Count; ++i)
        {
            ShopEventInfo shopEventInfo = _shopEventList[i];
            
            if (shopEventInfo.isContentsShopData != isContenstShopData)
                continue;

            if (shopEventInfo.shopID == shopID)
            {
                return shopEventInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Skips every entry with a valid event number, so only entries without one can match; the
    /// contents flag and period are not checked.
    /// </summary>
    public ShopEventInfo GetPackageEventInfo(int shopID)
    {
        for (int i = 0; i < _shopEventList.Count; ++i)
        {
            ShopEventInfo shopEventInfo = _shopEventList[i];

            if (Global.IsValidValue(shopEventInfo.eventNumber))
                continue;

            if (shopEventInfo.shopID == shopID)
            {
                return shopEventInfo;
            }
        }

        return null;
    }


    /// <summary>
    /// Returns the first entry for the shop ID with the matching contents flag whose period is
    /// current. Non-contents entries must also belong to _currentEventNumber, which stays 0 until
    /// ProcessEventOpen has run.
    /// </summary>
    public ShopEventInfo GetProceedEventInfo(int shopID, bool isContenstShopData = false)
    {
        for (int i = 0; i < _shopEventList.Count; ++i)
        {
            ShopEventInfo shopEventInfo = _shopEventList[i];

            // Contents-shop entries skip the event-number filter; only non-contents entries must
            // belong to the current event.
            if (shopEventInfo.isContentsShopData == false &&
                shopEventInfo.eventNumber != _currentEventNumber)
                continue;

            if (shopEventInfo.shopID != shopID)
                continue;

            if (shopEventInfo.isContentsShopData != isContenstShopData)
                continue;

            if (shopEventInfo.IsEventPeriod())
                return shopEventInfo;
        }

        return null;
    }

    public void ClearEventInfo()
    {
        _shopEventList.Clear();
    }

    /// <summary>
    /// Scans every in-period entry with a valid event number and records that number. Among
    /// non-contents entries that have a set-equip record for the current number, it keeps the one
    /// with the lowest shop ID. The scan sets the event flag only when such a record is found.
    /// </summary>
    public void ProcessEventOpen()
    {
        _isEnableCoocooEvent = false;
        _currentShopEventSetEquip = null;
        _currentEventNumber = 0;

        foreach (ShopEventInfo eventInfo in _shopEventList)
        {
            if (eventInfo.IsEventPeriod() == false)
                continue;

            if (Global.IsInvalidValue(eventInfo.eventNumber))
                continue;

            // Assigned before the set-equip lookup because GetEventSetEquip filters on
            // _currentEventNumber. With several in-period event numbers the last one in list order
            // wins, even if that entry has no set-equip record or is contents data.
            _currentEventNumber = eventInfo.eventNumber;

            ShopEventSetEquip setEquip = GetEventSetEquip(eventInfo.shopID);
            if (setEquip == null)
                continue;

            if (eventInfo.isContentsShopData)
                continue;

            // Keeps the lowest shop ID: records for shops 30 and then 20 leave shop 20 selected.
            if (_currentShopEventSetEquip == null)
            {
                _currentShopEventSetEquip = setEquip;
            }
            else if (_currentShopEventSetEquip.shopID > setEquip.shopID)
            {
                _currentShopEventSetEquip = setEquip;
            }

            _isEnableCoocooEvent = true;
        }
    }

    public void SaveEventCache()
    {
        // The list goes to JSON under a fixed key; LoadEventCache reverses this and, when the key
        // is missing, leaves the current list unchanged.
        string buffer = UtilFunc.JsonSerialize(_shopEventList);

        string key = GetShopEventCacheName();
        ES2.Save(buffer, key);
    }

    public void LoadEventCache()
    {
        string key = GetShopEventCacheName();

        if (ES2.Exists(key) == false)
            return;

        string buffer = ES2.Load<string>(key);
        _shopEventList = UtilFunc.JsonDeserialize<List<ShopEventInfo>>(buffer);
    }

    /// <summary>
    /// Read by the shopOpenTimeIdx getter as one of the conditions for loading the saved index.
    /// </summary>
    private bool IsHaveEventCache()
    {
        string key = GetShopEventCacheName();
        return ES2.Exists(key);
    }

    /// <summary>
    /// True only during the FreeShopEquipGacha tutorial step, when that tutorial is not being
    /// skipped and its step count is still below 1.
    /// </summary>
    public bool isShowTutorialShopData()
    {
        if (TutorialManager.instance.curTutorialState != TutorialNumbering.FreeShopEquipGacha)
            return false;

        if (TutorialManager.instance.IsTutorialSkipEvent)
            return false;

        if (TutorialManager.instance.tutorialStepCount >= 1)
            return false;

        return true;
    }

    /// <summary>
    /// Appends without a duplicate check, like AddEventInfo.
    /// </summary>
    public ShopEventSetEquip AddEventSetEquip(ShopSetEquipEvent shopSetEquipEvent)
    {
        ShopEventSetEquip eventSetEquip = new ShopEventSetEquip();
        eventSetEquip.UpdateShopEventSetEquip(shopSetEquipEvent);

        _shopEventSetEquipList.Add(eventSetEquip);

        return eventSetEquip;
    }

    /// <summary>
    /// Returns the first record for the shop ID under the current event number, so ProcessEventOpen
    /// must have set that number first.
    /// </summary>
    public ShopEventSetEquip GetEventSetEquip(int shopID)
    {
        foreach (ShopEventSetEquip eventSetEquip in _shopEventSetEquipList)
        {
            if (eventSetEquip.eventNumber != _currentEventNumber)
                continue;

            if (eventSetEquip.shopID == shopID)
            {
                return eventSetEquip;
            }
        }

        return null;
    }

    public void ClearEventSetEquip()
    {
        _shopEventSetEquipList.Clear();
    }

    public void SaveEventSetEquipCache()
    {
        string buffer = UtilFunc.JsonSerialize(_shopEventSetEquipList);

        string key = GetShopEventSetEquipCacheName();
        ES2.Save(buffer, key);
    }

    public void LoadEventSetEquipCache()
    {
        string key = GetShopEventSetEquipCacheName();
        
        if (ES2.Exists(key) == false)
            return;

        string buffer = ES2.Load<string>(key);
        // Replaces the list object, so references taken earlier through shopEventSetEquipList keep
        // the old contents.
        _shopEventSetEquipList = UtilFunc.JsonDeserialize<List<ShopEventSetEquip>>(buffer);
    }

    private bool IsHaveEventSetEquipCache()
    {
        string key = GetShopEventSetEquipCacheName();
        return ES2.Exists(key);
    }

    public void AddFirstPurchase(string shopCode)
    {
        // The string overload converts the shop code with DataFunc.ConvertHexU32 before storing
        // it; both overloads append without checking.
        int shopID = DataFunc.ConvertHexU32(shopCode);

        _shopFirstPurchaseList.Add(shopID);
    }

    public void AddFirstPurchase(int shopID)
    {
        _shopFirstPurchaseList.Add(shopID);
    }

    /// <summary>
    /// Linear scan; true if the ID occurs at least once.
    /// </summary>
    public bool IsHaveFirstPurchase(int shopID)
    {
        foreach (int hasShopID in _shopFirstPurchaseList)
        {
            if (hasShopID == shopID)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsEnableDailyPurchase(int shopID, bool isShowAlarm = true)
    {
        // Purchases with no limit record, or with a period type of None, are always allowed.
        LimitCountInfo limitCountInfo
            = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.ShopPurchaseCount, shopID);

        if (limitCountInfo == null)
            return true;

        if (limitCountInfo.limitCountPeriodType == LimitCountPeriodType.None)
            return true;

        // Allowed while uses stay below the limit: with a maximum of 3, a used count of 2 passes
        // and 3 fails.
        if (limitCountInfo.usedCount < limitCountInfo.maxLimitCount)
            return true;

        if (!isShowAlarm)
            return false;

        // Daily, Monthly and Lifely each get their own alarm; any other period type returns false
        // silently.
        switch (limitCountInfo.limitCountPeriodType)
        {
            case LimitCountPeriodType.Daily:
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.PurchaseLimitOverDaily);
                    break;
                }
            case LimitCountPeriodType.Monthly:
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.PurchaseLimitOverMonthly);
                    break;
                }
            case LimitCountPeriodType.Lifely:
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.PurchaseLimitOverLifely);
                    break;
                }
        }

        return false;
    }

    public void PurchaseShopData(int shopID, string message = null)
    {
        ShopData curShopData = ShopDataManager.GetData(shopID);
        if (curShopData == null)
            return;

        string bodyMessage;

        if (string.IsNullOrEmpty(message))
            bodyMessage = StringTableManager.GetString(ShopPopupMessage.BuyItem);
        else
            bodyMessage = message;

        // Stored before the box opens because the result callback gets only the button result and
        // reads the item from this field.
        _purchasingShopID = shopID;

        // Shows the raw gamecashPrice, with no sale applied, and the red-ruby icon.
        OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, OnMessageBoxResultPurchase, 
            bodyMessage, curShopData.gamecashPrice.ToString(), string.Empty,
            SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
    }

    void OnMessageBoxResultPurchase(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            _purchasingShopID = -1;
            return;
        }

        ShopData curShopData = ShopDataManager.GetData(_purchasingShopID);
        // Re-checks cash against the raw price when the user confirms; a shortfall opens the cash
        // guidance pop-up and drops the pending ID.
        if (CheckCostAndGuidanceShop(CostType.Cash, curShopData.gamecashPrice,
            ShopPopupMessage.None) == false)
        {
            _purchasingShopID = -1;
            return;
        }

        // Sends the shop ID as an uppercase hexadecimal string; _purchasingShopID stays set until
        // OnShopBuyComplete clears it.
        NetworkManager.instance.SendShopBuy(_purchasingShopID.ToString("X"));
    }

    void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        // Acts only when the event's ID matches the pending one and the pending ID is valid; other
        // purchases pass through untouched.
        if (shopID != _purchasingShopID)
            return;

        if (Global.IsInvalidValue(_purchasingShopID))
            return;

        ShopData curShopData = ShopDataManager.GetData(_purchasingShopID);
        // Categories 11 and 12 show the inventory-extended message and category 10 the friend-slot
        // message; other categories only clear the pending ID.
        if (curShopData.itemCategory == 11 ||
            curShopData.itemCategory == 12)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.CompleteExtendInventory));
        }
        else if (curShopData.itemCategory == 10)
        {
            AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.CompleteExtendFriendSlot));
        }

        _purchasingShopID = -1;
    }

    public void SetMonsterInventoryExtendShopID(int count)
    {
        // Although the parameter is named count, the value is stored as a shop ID; only a larger
        // value replaces the stored one.
        if (monsterInventoryExpandShopID < count)
            monsterInventoryExpandShopID = count;
    }

    public int GetMonsterInventoryExtendShopID()
    {
        // Falls back to a fixed default ID when nothing valid has been stored yet or when either
        // parse below fails.
        if (Global.IsInvalidValue(monsterInventoryExpandShopID))
        {
            return 589825; //기본.
        }

        string strCount = monsterInventoryExpandShopID.ToString("X");

        // Substring(3) needs at least three hex digits. When exactly three exist the tail is empty
        // and fails to parse, and a tail containing A–F also fails.
        string productID = strCount.Substring(3);

        int nProductID = 0;
        if (int.TryParse(productID, out nProductID) == false)
        {
            return 589825; //기본.
        }

        int count = 0;
        // The whole hex string is parsed as decimal, so it succeeds only when every hex digit is
        // 0–9.
        if (int.TryParse(strCount, out count) == false)
        {
            return 589825; //기본.
        }

        // The decimal value is incremented and its digits handed to DataFunc.ConvertHexU32: hex
        // "12345" becomes 12346 and "12346", while "12349" carries to "12350".
        count++;
        count = DataFunc.ConvertHexU32(count.ToString());

        return count;
    }

    public void SetEquipInventoryExtendShopID(int shopID)
    {
        // Keeps the largest ID seen, like SetMonsterInventoryExtendShopID.
        if (equipmentInventoryExpandShopID < shopID)
            equipmentInventoryExpandShopID = shopID;
    }

    //서버로부터 받은 번호에 1을 더해 보낸다.. 끔찍한 규칙이다..
    public int GetEquipInventoryExtendNextShopID()
    {
        if (Global.IsInvalidValue(equipmentInventoryExpandShopID))
        {
            return 524289; //기본.
        }

        // Same steps as GetMonsterInventoryExtendShopID: the tail after three digits must parse,
        // the whole hex text is read as decimal, incremented by one and converted back, for
        // example "12345" to "12346", with its own fixed default ID.
        string strInvenCount = equipmentInventoryExpandShopID.ToString("X");

        string productID = strInvenCount.Substring(3);

        int nProductID = 0;
        if (int.TryParse(productID, out nProductID) == false)
        {
            return 524289; //기본.
        }

        int invenCount = 0;
        if (int.TryParse(strInvenCount, out invenCount) == false)
        {
            return 524289; //기본.
        }

        invenCount++;
        invenCount = DataFunc.ConvertHexU32(invenCount.ToString());

        return invenCount;
    }

    //몬스터 가방이 부족할 경우 발생.
    public void ProcessAskExpandMonsterInven()
    {
        // OK goes to the monster inventory, Cancel starts an expansion purchase and Close
        // dismisses the box; the button texts follow that mapping.
        MessageBoxData messageData = new MessageBoxData();
        messageData.messageText = StringTableManager.GetString(ErrorCodes.ERROR_MONSTER_INVEN_FULL);
        messageData.cancelButtonText = StringTableManager.GetString(UIText.ShopExpandInventory);
        messageData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL_CLOSE;
        messageData.OKButtonText = StringTableManager.GetString(UIText.ShopGoInventory);

        // The go-to-inventory button is disabled until the EquipSet menu lock is cleared, the same
        // lock used for the equipment prompt.
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet))
        {
            messageData.OKButtonState = ButtonState.Off;
        }

        messageData.OnResultHandler += OnMessageBoxResultAskExpandMonsterInventory;

        MessageBoxManager.instance.RequestOpen(ref messageData);
    }

    //몬스터 가방이 부족할 경우 Callback
    void OnMessageBoxResultAskExpandMonsterInventory(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, GUIManager.instance.gameObject);

            // Any shop or lobby window is closed first so the inventory opens over a clear stack.
            ProcessCloseGUIOnGoInventory();

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryMonster);
            InventoryBaseGUI window = GUIManager.instance.GetWindow(WindowType.InventoryMonster) as InventoryMonsterGUI;
            window.Init(InventoryKind.Monster, 1);
            (window as InventoryMonsterGUI).SetBackMenu(MonsterInventoryTransferMenuType.MonsterInventoryToLobby);

            window.OpenInventory();
            return;
        }
        else if (result.resultType == MessageBoxResultType.Close)
            return;

        // 인벤 확장 몬스터 구매(가방)
        // 인벤 확장 불가능일경우 기본 추가 경고.
        if (InventoryMonsterManager.instance.maxCount >= 300)
        {
            // Cancel with a monster capacity of 300 or more shows the maximum-inventory alarm
            // instead of offering a purchase.
            AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopMaxInventory);
            return;
        }

        int shopID = GetMonsterInventoryExtendShopID();
        // The message is formatted with the user's current cash; PurchaseShopData then runs its
        // own confirmation and cash check.
        string messageBody = string.Format(StringTableManager.GetString(ShopPopupMessage.ExtendMonInventory), LordUserManager.instance.lordUser.cash);
        PurchaseShopData(shopID, messageBody);
    }

    //장비 가방이 부족할 경우 팝업 발생.
    public void ProcessAskExpandEquipmentInven()
    {
        MessageBoxData messageData = new MessageBoxData();
        messageData.messageText = StringTableManager.GetString(ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL);
        messageData.cancelButtonText = StringTableManager.GetString(UIText.ShopExpandInventory);
        messageData.messageBoxButtonType = MessageBoxShowType.OK_CANCEL_CLOSE;
        messageData.OKButtonText = StringTableManager.GetString(UIText.ShopGoInventory);
        if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.EquipSet))
        {
            messageData.OKButtonState = ButtonState.Off;
        }
        messageData.OnResultHandler += OnMessageBoxResultAskExpandEquipmentInventory;

        MessageBoxManager.instance.RequestOpen(ref messageData);
    }

    //장비가방 부족할 경우 발생 CallBack
    void OnMessageBoxResultAskExpandEquipmentInventory(MessageBoxResult result)
    {
        if (result.resultType == MessageBoxResultType.OK)
        {
            SoundManager.PlaySFX(UISoundType.Button_MainMenu, GUIManager.instance.gameObject);
            // Same order as the monster path: close the window that is open, then build and show
            // the equipment menu.
            ProcessCloseGUIOnGoInventory();

            EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.EquipmentMenu);
            EquipmentMenuGUI window = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
            window.UpdateDisplay(EquipmentMenuTransferType.FromLobbyToEquipMenu);
            return;
        }
        else if (result.resultType == MessageBoxResultType.Close)
            return;

        // 인벤 확장 장비 구매(가방)
        // 인벤 확장 불가능일경우 기본 추가 경고.
        if (InventoryEquipmentManager.instance.maxCount >= 200)
        {
            // The equipment cap is 200, against 300 for monsters.
            AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopMaxInventory);
            return;
        }

        // The next expansion ID comes from the largest ID stored through
        // SetEquipInventoryExtendShopID.
        int shopID = GetEquipInventoryExtendNextShopID();
        string messageBody = string.Format(StringTableManager.GetString(ShopPopupMessage.ExtendEquipInventory), LordUserManager.instance.lordUser.cash);
        PurchaseShopData(shopID, messageBody);
    }

    /// <summary>
    /// The else-if chain closes only the first matching window in this order: dungeon info, mail,
    /// event coin shop, shop, contents shop, achievement, newbie event, gold shop.
    /// </summary>
    void ProcessCloseGUIOnGoInventory()
    {
        // 클로즈할 GUI를 검색하여 닫음
        if (GUIManager.instance.IsOpen(WindowType.DungeonInfo))
        {
            GUIManager.instance.dungeonGUIManager.CloseDungeonWindow();
            GUIManager.instance.dungeonGUIManager.resetCurrentID();
        }
        else if (GUIManager.instance.IsOpen(WindowType.Mail))
        {
            // 상점에서도 우편이 열면서 이 기능이 필요(상점에서도 MainLobby가 열림)
            GUIManager.instance.CloseWindow(WindowType.MainLobby);  // MainLobby는 Close 시점에 BackStack 이 없으므로 정상 취소 처리를 위해서 Close
            GUIManager.instance.CloseWindow(WindowType.Mail);
        }
        else if (GUIManager.instance.IsOpen(WindowType.EventCoinShop))
        {
            GUIManager.instance.CloseWindow(WindowType.EventCoinShop);
        }
        else if (GUIManager.instance.IsOpen(WindowType.Shop))
        {
            // An active gacha director is completed before the shop closes here, but only after
            // the gold shop closes in the last branch.
            if (GachaManager.instance.gachaDirector != null)
                GachaManager.instance.gachaDirector.CompleteEquipGaCha();

            GUIManager.instance.CloseWindow(WindowType.Shop);
            GUIManager.instance.CloseWindow(WindowType.ShopTopMenu);
            if (GUIManager.instance.IsOpen(WindowType.ShopEquipFriendPopup))
            {
                GUIManager.instance.CloseWindow(WindowType.ShopEquipFriendPopup);
            }
        }
        else if (GUIManager.instance.IsOpen(WindowType.ContentsShop))
        {
            GUIManager.instance.CloseWindow(WindowType.ContentsShop);
        }
        else if (GUIManager.instance.IsOpen(WindowType.Achievement))
        {
            GUIManager.instance.CloseWindow(WindowType.Achievement);
        }
        else if (GUIManager.instance.IsOpen(WindowType.NewbieEvent))
        {
            GUIManager.instance.CloseWindow(WindowType.MainLobby);  // MainLobby는 Close 시점에 BackStack 이 없으므로 정상 취소 처리를 위해서 Close
            GUIManager.instance.CloseWindow(WindowType.NewbieEvent);
        }
        else if (GUIManager.instance.IsOpen(WindowType.GoldShop))
        {
            GUIManager.instance.CloseWindow(WindowType.GoldShop);

            if (GachaManager.instance.gachaDirector != null)
                GachaManager.instance.gachaDirector.CompleteEquipGaCha();
        }
    }

    public void ProcessPurchaseStamina(string messageBoxTitle = null)
    {
        // With potions on hand the box offers to use one; otherwise it offers to buy a stamina
        // recharge with cash.
        int possessionQuantity = InventoryItemManager.instance.ItemStackCount(ItemFunctionType.StaminaPotion);
        string titleMessage = string.IsNullOrEmpty(messageBoxTitle) ? string.Empty : messageBoxTitle;

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.MessageBoxGUIIcon);
        MessageBoxGUIIcon gui = GUIManager.instance.GetWindow(WindowType.MessageBoxGUIIcon) as MessageBoxGUIIcon;
        MessageBoxIconData data = new MessageBoxIconData();

        if (possessionQuantity > 0)
        {
            int staminaChargeCount = 1;
            string beforeStamina = string.Format(StringTableManager.GetString(UIText.StatInteger), possessionQuantity);
            // The before and after texts differ by staminaChargeCount: 3 potions display as 3 → 2
            // through the StatInteger format.
            string afterStamina = string.Format(StringTableManager.GetString(UIText.StatInteger), possessionQuantity - staminaChargeCount);
            string replaceText = string.Format("{0} → {1}", beforeStamina, afterStamina);
            string messageBody = string.Format(StringTableManager.GetString(MessageBoxType.UseStaminaPotion), possessionQuantity);

            data.SetMessageBoxData(titleMessage, messageBody, replaceText, string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.Stamina), OnUseStaminaPotionMessageResult);
            gui.Show(data);
        }
        else
        {
            // The price comes from a fixed product ID through GameRule;
            // OnChargeStaminaMessageResult reads the same product again, so the two must stay in
            // step.
            int recharge = GameRule.GetShopProductPrice(1048577);
            string body = string.Format(StringTableManager.GetString(MessageBoxType.ChargeStamina), recharge);

            data.SetMessageBoxData(titleMessage, body, recharge.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby), OnChargeStaminaMessageResult);
            gui.Show(data);
        }
    }

    void OnUseStaminaPotionMessageResult(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            return;
        }

        // Sends the data ID, in hexadecimal, of the potion item GetItem returns.
        InventoryItemData itemData = InventoryItemManager.instance.GetItem(ItemFunctionType.StaminaPotion);
        NetworkManager.instance.SendUseInvenItem(itemData.dataId.ToString("X"));
    }

    void OnChargeStaminaMessageResult(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
        {
            return;
        }

        // The recharge price is fetched and compared with cash again when the user confirms. A
        // shortfall shows the guidance pop-up with the enter-dungeon message instead of sending.
        int jewel = GameRule.GetShopProductPrice(1048577);
        if (jewel > LordUserManager.instance.lordUser.cash)
        {
            //race condition
            CheckCostAndGuidanceShop(CostType.Cash, jewel, ShopPopupMessage.DoBuyCashToEnterDungeon);
            return;
        }

        NetworkManager.instance.SendShopRechargeStamina();
    }
    
    //----- In App Purchase
    public void StorePurchasedInfo(int shopID, Result_SHOP_BUY result)
    {
        // Stores only successful results with a valid ID, and a later store overwrites an earlier
        // one that was never shown.
        if (Global.IsInvalidValue(shopID))
            return;

        if (result.ERROR != 0)
            return;

        _IABCompleteMessage.shopID = shopID;
        _IABCompleteMessage.shopBuyResult = result;
    }

    public void ShowStoredPurchaseMessage(int shopID)
    {
        if (Global.IsInvalidValue(shopID))
            return;

        // Shows the stored result only when the IDs match, always through the non-contents path,
        // then clears the slot so it shows at most once.
        if (_IABCompleteMessage.shopID != shopID)
            return;

        ShowCompletePurchaseMessageBox(_IABCompleteMessage.shopID, _IABCompleteMessage.shopBuyResult, 
            false);

        _IABCompleteMessage.Clear();
    }
    
    public void ShowCompletePurchaseMessageBox(int shopID, Result_SHOP_BUY result, 
                                               bool isContentsShop, ShopContentsData shopContentsData = null)
    {
        // Contents-shop purchases go to ContentsShopManager along with a contents-shop event, and
        // shopContentsData is used only here. Other purchases raise the shop-buy-complete update
        // on EventGenerator.
        if (isContentsShop)
        {
            ContentsShopManager.instance.CompletePurchase(shopContentsData, result);
            EventGenerator.instance.UpdateContentsShopEvent(ContentsShopEvent.PurchaseComplete, shopID);
        }
        else
        {
            EventGenerator.instance.UpdateShopBuyComplete(shopID, result);
        }
    }

    public float GetRealPrice(int tier)
    {
        // Looks up the price row for the tier; a missing row yields 0.
        CashPriceTable cashPriceTable = CashPriceTableManager.GetDataWithValue(0, tier);
        if (cashPriceTable == null)
            return 0f;

        VALRITOCountry country = GameConfig.instance.GetCountryOnGUI();

        // Picks the column for the GUI country, with USD for any country not listed;
        // GetRealPriceString and GetCurrencyCode use the same country cases and must be kept
        // aligned with this switch.
        switch (country)
        {
            case VALRITOCountry.Korea:
            {
                return cashPriceTable.krw;
            }
            case VALRITOCountry.Thailand:
            {
                return cashPriceTable.thb;
            }
            case VALRITOCountry.Japan:
            {
                return cashPriceTable.jpy;
            }
            case VALRITOCountry.Taiwan:
            {
                return cashPriceTable.twd;
            }
            case VALRITOCountry.Germany:
            {
                return cashPriceTable.eur;
            }
            default:
            {
                return cashPriceTable.usd;
            }
        }
    }

    public string GetRealPriceString(int tier)
    {
        CashPriceTable cashPriceTable = CashPriceTableManager.GetDataWithValue(0, tier);
        // Returns null, not an empty string, when the tier has no row.
        if (cashPriceTable == null)
            return null;

        VALRITOCountry country = GameConfig.instance.GetCountryOnGUI();

        switch (country)
        {
            case VALRITOCountry.Korea:
            {
                // The pattern groups thousands and keeps at most two decimals, using the current
                // culture's separators: 1234.5 gives "1,234.5" and 1000 gives "1,000". Only the
                // USD default puts a space between code and amount.
                return string.Format("{0}{1:#,##0.##}", "￦", cashPriceTable.krw);
            }
            case VALRITOCountry.Thailand:
            {
                return string.Format("{0}{1:#,##0.##}", "THB", cashPriceTable.thb);
            }
            case VALRITOCountry.Japan:
            {
                return string.Format("{0}{1:#,##0.##}", "￥", cashPriceTable.jpy);
            }
            case VALRITOCountry.Taiwan:
            {
                return string.Format("{0}{1:#,##0.##}", "NT$", cashPriceTable.twd);
            }
            case VALRITOCountry.Germany:
            {
                return string.Format("{0}{1:#,##0.##}", "€", cashPriceTable.eur);
            }
            default:
            {
                return string.Format("{0} {1:#,##0.##}", "USD", cashPriceTable.usd);
            }
        }
    }

    public string GetCurrencyCode()
    {
        VALRITOCountry country = GameConfig.instance.GetCountryOnGUI();

        switch (country)
        {
            case VALRITOCountry.Korea:
            {
                return "KRW";
            }
            case VALRITOCountry.Thailand:
            {
                return "THB";
            }
            case VALRITOCountry.Japan:
            {
                return "JPY";
            }
            case VALRITOCountry.Taiwan:
            {
                return "TWD";
            }
            case VALRITOCountry.Germany:
            {
                return "EUR";
            }
            default:
            {
                return "USD";
            }
        }
    }

    public int GetEquipGradeFromShopData(int shopID)
    {
        // Converts the ID to uppercase hex so both overloads read the same digit.
        string shopCode = shopID.ToString("X");
        return GetEquipGradeFromShopData(shopCode);
    }

    public int GetEquipGradeFromShopData(string shopCode)
    {
        int EquipGrade = 1;
        // Reads the third hex digit as the grade: "4325F" gives 2. A letter makes TryParse fail
        // and set 0, overwriting the initial 1, and a code shorter than three characters throws.
        shopCode = shopCode.Substring(2, 1);

        int.TryParse(shopCode, out EquipGrade);
        return EquipGrade;
    }

    public int RelatedShopDataID(int shopID)
    {
        // During the FreeShopEquipGacha tutorial one fixed shop ID maps straight to another fixed
        // ID.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.FreeShopEquipGacha && shopID == 262401)
            return 266497;

        string value = shopID.ToString("X");

        // Replaces a leading "40", "41" or "42" with "46", "47" or "48": hex "40A01" becomes
        // "46A01". Other IDs pass through the hex round trip unchanged. IndexOf with a count of 2
        // needs at least two hex digits.
        if (value.IndexOf("40", 0, "40".Length) == 0)
        {
            value = value.Substring("40".Length, value.Length - "40".Length);
            value = string.Format("{0}{1}", "46", value);
        }
        else if (value.IndexOf("41", 0, "41".Length) == 0)
        {
            value = value.Substring("41".Length, value.Length - "41".Length);
            value = string.Format("{0}{1}", "47", value);
        }
        else if (value.IndexOf("42", 0, "42".Length) == 0)
        {
            value = value.Substring("42".Length, value.Length - "42".Length);
            value = string.Format("{0}{1}", "48", value);
        }

        return DataFunc.ConvertHexU32(value);
    }

    private string GetShopVersionCacheName()
    {
        // Fixed key strings shared by the save, load and exists calls; renaming one leaves data
        // saved under the old key unread.
        string key = "ShopVersionJapan";
        return key;
    }

    private string GetShopEventCacheName()
    {
        string key = "ShopEventJapan";

        return key;
    }

    private string GetShopEventSetEquipCacheName()
    {
        string key = "ShopEventSetJapan";

        return key;
    }
#endregion
}
