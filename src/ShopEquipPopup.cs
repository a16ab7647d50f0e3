/*
 * Runs the shared purchase flow for capsule popups. A subclass sets priceSpriteName and calls
 * AskUseCapsule with a shop item; AskUseCapsule stores the item in selectShopData and opens a
 * confirm box whose answer goes to OnShopBuyItem. OnShopBuyItem either hands off to the tutorial
 * direction or checks price and equipment capacity, then sends the buy request to the server. The
 * reply arrives through the OnShopBuyComplete event subscribed in Awake, which starts the gacha
 * direction and passes OnReShopBuyItem as its callback. selectShopData is the state these steps
 * share.
 */
using UnityEngine;

public class ShopEquipPopup : WindowGUI
{
    private RewardType _purchaseType;

    protected RewardType purchaseType
    {
        get
        {
            return _purchaseType;
        }
        set
        {
            _purchaseType = value;
        }
    }

    protected virtual void Awake()
    {
        // Paired with the removal in OnDestroy, so a destroyed popup stops receiving buy replies.
        EventGenerator.instance.OnShopBuyComplete += OnShopBuyComplete;
    }

    protected virtual void OnDestroy()
    {
        EventGenerator.instance.OnShopBuyComplete -= OnShopBuyComplete;
    }

    /// <summary>
    /// Last item asked about. It stays null until AskUseCapsule first runs, and OnShopBuyComplete
    /// compares its shopId with each reply.
    /// </summary>
    ShopData selectShopData;
    protected string priceSpriteName;

    protected void AskUseCapsule(ShopData shopData, string priceText)
    {
        selectShopData = shopData;

        string bodyText = string.Format(StringTableManager.GetString(ShopPopupMessage.BuyItem), selectShopData.name);
        string error = string.Empty;
        int shopGrade = ShopManager.instance.GetEquipGradeFromShopData(selectShopData.shopId);
        // If the hero's highest grade is below the item's grade, an error text is shown in the
        // box. The purchase itself is not blocked here.
        if (ShopManager.instance.characterHighestGrade < shopGrade)
        {
            error = StringTableManager.GetString(ShopPopupMessage.BuyCostumeWithoutFitInHero);
        }

        ShopManager.instance.temporyPriceText = priceText;
        ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.NormalPopupGUI, (result) => { OnShopBuyItem(result); },
            bodyText, priceText, error, priceSpriteName);
    }
    protected void OnShopBuyItem(MessageBoxResult resoultType)
    {
        // 튜토리얼 상점은 별도에서 리턴.
        if (TutorialManager.instance.curTutorialState == TutorialNumbering.FreeShopEquipGacha)
        {
            // 무료로 캡슐을 뽑는 시점, 이쪽으로 오게 되면 무료 것을 사용한게 아님.
            GUIManager.instance.CloseWindow(WindowType.ShopEquipPopupJewerly);
            // This branch runs before the OK check, so any answer from the box, cancel included,
            // leads into the tutorial direction.
            ShopManager.instance.temporyItemSprietName = priceSpriteName;
            TutorialManager.instance.DirectionGetEquipmentGacha(selectShopData);
            return;
        }
        if (resoultType.resultType != MessageBoxResultType.OK) { return; }

        // 가능하지 않는 구매라면 리턴.
        if (ShopManager.instance.IsEnablePurchasePrice(selectShopData, OnCompletePurchaseCash) == false) { return; }

        // 가챠가 가능한 아이템인지 체크.
        if(ShopManager.instance.IsCanPurchaseEquipment(true) == false)
        {
            CloseWindow();
            return;
        }

        // 이벤트 넘버를 넘긴다. 이벤트 진행중이 아닐때는 -1로 넘긴다.
        NetworkManager.instance.SendShopBuy(selectShopData.shopId.ToString("X"), -1, ShopManager.instance.currentEventNumber);
    }

    protected void OnCompletePurchaseCash()
    {
        CloseWindow();
    }

    /// <summary>
    /// 구매 패킷 응답.
    /// </summary>
    protected void OnShopBuyComplete(int shopID, Result_SHOP_BUY buyResult)
    {
        // Ignores replies that arrive before any item was asked about.
        if (selectShopData == null) { return; }
        // 구매 요청한 shopData가 아닌 다른 응답이 왔다면.. return.
        if (selectShopData.shopId != shopID) { return; }
        GUIManager.instance.SetActiveForDirect(false);
        ShopManager.instance.temporyItemSprietName = priceSpriteName;
        GachaManager.instance.StartDirection(selectShopData, OnReShopBuyItem, buyResult, WindowType.Shop);
    }
    protected void OnReShopBuyItem()
    {
        // Builds an OK result so a repeat purchase skips the confirm box but still passes the
        // tutorial, price and capacity checks in OnShopBuyItem.
        MessageBoxResult result = new MessageBoxResult();
        result.resultType = MessageBoxResultType.OK;
        OnShopBuyItem(result);
    }

}
