/*
 * Handles Google Play in-app purchases and the recovery of purchases that are still owned, driven
 * by event callbacks from the AndroidInAppPurchaseManager singleton. Purchase and
 * RestorationConsume both go through Connect. On a first connection the store is loaded and
 * OnBillingConnected asks for product details; otherwise details are requested directly, and
 * OnRecieveProductsFinised then scans the inventory. In purchase mode that scan either warns that
 * the reserved product is still owned or starts it through PurchaseByRealMoney. In restoration
 * mode it collects this lord's owned purchases into recoveryInfoList, which NextRestoration and
 * Consume then walk from the head. IABTransaction on InAppPurchaseManager is set before store
 * calls and cleared when purchase, consume or product-detail results arrive.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleInAppPurchase
{
    /// <summary>
    /// Owned purchases found by a restoration scan, handled in order from index 0. NextRestoration
    /// sends the head to the server, and Consume checks the head against the product being consumed
    /// before removing it.
    /// </summary>
    List<RecoveryPurchaseInfo> recoveryInfoList = new List<RecoveryPurchaseInfo>();
    /// <summary>
    /// Shop table ID waiting for the store to become ready. Purchase sets it,
    /// OnRecieveProductsFinised reads it, and it is put back to -1 after every successful scan and
    /// by ClearRestoration.
    /// </summary>
    int reserveShopID = -1;

    /// <summary>
    /// Registers every configured product ID on each call, then branches on the connection state.
    /// When not connected, it wires the four listeners and loads the store. When already connected,
    /// it skips setup and asks for product details at once. Either way the flow ends in
    /// OnRecieveProductsFinised, which acts on reserveShopID and the restoration type set before
    /// this call.
    /// </summary>
    public void Connect()
    {
        foreach (ProductCodeGoogle item in ProductCodeGoogleManager.instance.data)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(item.productId);
        }

        if (!SA_Singleton<AndroidInAppPurchaseManager>.instance.IsConnectd)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRecieveProductsFinised);
            SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);

            // loadStore leads to the billing-setup event, which OnBillingConnected handles before
            // requesting product details.
            SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore();
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.Connect loadStore");
        }
        else
        {
            // Already connected, so setup is skipped; the inventory is re-read and the
            // products-finished event follows.
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.Connect retrieveProducDetails");
        }
    }

    /// <summary>
    /// Does not open the purchase dialog itself. It stores the shop ID and reconnects, and the
    /// dialog opens only after OnRecieveProductsFinised finds the product is not still owned. Any
    /// call is ignored while a restoration is in progress.
    /// </summary>
    public void Purchase(int shopTableID)
    {
        if (InAppPurchaseManager.instance.restorationPurchaseType != RestorationPurchaseType.None) return;

        this.reserveShopID = shopTableID;

        InAppPurchaseManager.instance.IABTransaction = true;
        // The "X" format logs the ID in uppercase hexadecimal, so 4096 is logged as "1000".
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.Purchase : " + shopTableID.ToString("X"));

        Connect();
    }

    /// <summary>
    /// Converts the shop code to a shop ID with DataFunc.ConvertHexU32, maps that ID to a store
    /// product ID and asks the store to consume it. The result arrives in OnProductConsumed.
    /// </summary>
    public void Consume(string shopCode)
    {
        int shopID = DataFunc.ConvertHexU32(shopCode);

        string productID = InAppPurchaseManager.instance.GetProductID(shopID);

        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.Consume#1 : " + shopCode);

        // During restoration the list head must be the product being consumed. A mismatch logs
        // both IDs, empties the list and reports Fail without consuming anything. With an empty
        // list, as in a normal purchase, no check is made.
        if (0 < recoveryInfoList.Count)
        {
            if(recoveryInfoList[0].productId != productID)
            {
                InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.Consume#2 : " + recoveryInfoList[0].productId + " " + productID);
                InAppPurchaseManager.instance.SendLog();

                recoveryInfoList.Clear();
                EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);

                return;
            }
            // The head matched, so it is removed before consuming, and the next NextRestoration
            // call sees the entries that remain.
            recoveryInfoList.RemoveAt(0);
        }        

        InAppPurchaseManager.instance.IABTransaction = true;
        SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(productID);
    }

    /// <summary>
    /// Starts a scan for owned purchases. It is ignored if a restoration type is already set.
    /// Otherwise the type is stored before Connect, so that OnRecieveProductsFinised takes its
    /// restoration branch rather than its purchase branch.
    /// </summary>
    public void RestorationConsume(RestorationPurchaseType restorationType)
    {
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.RestorationConsume#1 : " + restorationType.ToString());

        if (InAppPurchaseManager.instance.restorationPurchaseType != RestorationPurchaseType.None) return;

        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.RestorationConsume#3");

        InAppPurchaseManager.instance.restorationPurchaseType = restorationType;
        InAppPurchaseManager.instance.IABTransaction = true;

        this.Connect();

        // Checking is reported once Connect returns; the scan result comes later through the store
        // callbacks.
        EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Checking);
    }

    /// <summary>
    /// Advances restoration by one step. With nothing left, it clears the restoration state and
    /// reports Complete. Otherwise it sends the head entry to the game server but leaves it in the
    /// list; Consume removes it once the matching product is consumed.
    /// </summary>
    public void NextRestoration()
    {
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.NextRestoration#1");
        EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.ProceedRestore);

        if (recoveryInfoList.Count <= 0)
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.NextRestoration#2");
            InAppPurchaseManager.instance.ClearRestoration();

            EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Complete);
        }
        else
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.NextRestoration#3");
            RecoveryPurchaseInfo purchaseInfo = recoveryInfoList[0];

            string shopCode = RestorePayload.GetShopCodeFromPayload(purchaseInfo.developerPayload);
            // The whole RecoveryPurchaseInfo is serialized to JSON and used as the sign data. A
            // fresh purchase in OnProductPurchased sends the store's original JSON instead.
            SendShopBuyCash(purchaseInfo.productId, shopCode, UtilFunc.JsonSerialize(purchaseInfo));
        }
    }

    /// <summary>
    /// Resets only this class's pending list and reservation; restorationPurchaseType itself is
    /// held on InAppPurchaseManager.
    /// </summary>
    public void ClearRestoration()
    {
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.ClearRestoration");

        this.recoveryInfoList.Clear();
        this.reserveShopID = -1;
    }

    /// <summary>
    /// Opens the store purchase for a shop ID once the inventory scan has passed it. If the ID has
    /// no product mapping, the method logs, flushes the log and reports Fail.
    /// </summary>
    void PurchaseByRealMoney(int shopID)
    {
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.PurchaseByRealMoney#1 : " + shopID.ToString("X"));

        string productID = InAppPurchaseManager.instance.GetProductID(shopID);

        if (string.IsNullOrEmpty(productID))
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.PurchaseByRealMoney#2 : ");
            InAppPurchaseManager.instance.SendLog();

            EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);

            return;
        }

        // The payload holds the lord ID, the hash of the game server URL and the shop ID.
        // OnRecieveProductsFinised reads these back from owned purchases to match them to the
        // current lord and server.
        RestorePayload payload = new RestorePayload();
        payload.lordID = LordUserManager.instance.lordData.lordID;
        payload.serverHashCode = NetworkDefine.urlGameServer.GetHashCode();
        payload.shopTableID = shopID;

        string payloadJsonString = UtilFunc.JsonSerialize(payload);

        InAppPurchaseManager.instance.IABTransaction = true;

        AndroidNative.purchase(productID, payloadJsonString);

        // Funnel statistics are recorded only for shop IDs that GameStatistics marks as
        // package-shop funnel items, with the ID passed as uppercase hex.
        if(GameStatistics.instance.IsPackageShopFunnel((int)shopID) == true)
        {
            string purchaseID = shopID.ToString("X");
            GameStatistics.instance.PackageShop("퍼널_03_인앱구매창", purchaseID);
        }
    }

    /// <summary>
    /// Reports a purchase to the game server. It sends the shop code, the configured country, the
    /// local price from the shop table for that code, the currency code and the sign data, plus an
    /// empty final argument.
    /// </summary>
    void SendShopBuyCash(string productID, string shopCode, string signData)
    {
        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.SendShopBuyCash : " + productID + ", " + shopCode);

        GoogleProductTemplate productTemplate = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetProductDetails(productID);
        
        int shopID = DataFunc.ConvertHexU32(shopCode);

        ShopData shopData = ShopDataManager.GetData(shopID);

        NetworkManager.instance.SendShopCashBuy(shopCode, GameConfig.instance.country,
                                                ShopManager.instance.GetRealPrice(shopData.cashPrice).ToString(),
                                                ShopManager.instance.GetCurrencyCode(),
                                                signData
											    , string.Empty
                                                );    
    }

    /// <summary>
    /// Handles the store setup result. The listener is removed first, so each loadStore call is
    /// answered only once. A failure clears IABTransaction and reports Fail; a success moves on to
    /// requesting product details.
    /// </summary>
    void OnBillingConnected(CEvent e)
    {
        SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);

        BillingResult result = e.data as BillingResult;

        if (result.isSuccess == false)
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnBillingConnected : " + result.message);
            InAppPurchaseManager.instance.SendLog();

            InAppPurchaseManager.instance.IABTransaction = false;

            LogBillingResult(result, "OnBillingConnected, Fail to connect google billing server");
            EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);
        }
        else
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnBillingConnected");

            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
        }
    }

    /// <summary>
    /// Scans every configured product for an owned purchase and decides what happens next. In
    /// purchase mode, if the reserved product is still owned, the user is warned and the handler
    /// returns without buying. The warning depends on whether the payload's server hash matches the
    /// current one, choosing between a same-server and an other-server message. In restoration
    /// mode, owned purchases whose payload matches the current lord and server are collected.
    /// </summary>
    void OnRecieveProductsFinised(CEvent e)
    {
        // Cleared before the result check, so a failed query also ends the transaction.
        InAppPurchaseManager.instance.IABTransaction = false;

        BillingResult result = e.data as BillingResult;

        if (result.isSuccess == false)
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised : " + result.message);
            InAppPurchaseManager.instance.SendLog();

            EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);
            LogBillingResult(result, "OnRecieveProductsFinised, Fail to recieve product");
        }
        else
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised");
            
            // The list is rebuilt from scratch on every successful scan.
            recoveryInfoList.Clear();
            LogBillingResult(result);

            string reservedProductID = string.Empty;
            int serverHashCode = NetworkDefine.urlGameServer.GetHashCode();

            // Only a valid reserved ID is mapped to a product; otherwise reservedProductID stays
            // empty.
            if (Global.IsValidValue(reserveShopID))
            {
                reservedProductID = InAppPurchaseManager.instance.GetProductID(reserveShopID);
            }

            foreach (ProductCodeGoogle products in ProductCodeGoogleManager.instance.data)
            {
                string productID = products.productId;
                InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised#2");

                if (SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(productID))
                {
                    GooglePurchaseTemplate purchaseTemplate = SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.GetPurchaseDetails(productID);
                    
                    try
                    {
                        // Any exception raised while reading or checking this payload lands in the
                        // catch below and skips the product.
                        RestorePayload payload = UtilFunc.JsonDeserialize<RestorePayload>(purchaseTemplate.developerPayload);

                        if (InAppPurchaseManager.instance.restorationPurchaseType == RestorationPurchaseType.None)
                        {
                            if (productID.CompareTo(reservedProductID) == 0)
                            {
                                // Cleared so the reservation is dropped rather than bought while
                                // the earlier copy is still owned.
                                reserveShopID = -1;

                                if (payload.serverHashCode == serverHashCode)
                                {
                                    AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopHaveSameShopDataToRestore);
                                }
                                else
                                {
                                    AlarmManager.instance.AlarmClientMessage(ClientMessage.ShopHaveSameShopDataToRestoreOnOtherServer);
                                }

                                recoveryInfoList.Clear();
                                return;
                            }

                            // In purchase mode, other owned products are passed over; only
                            // restoration collects them.
                            continue;
                        }

                        // Restoration accepts only purchases made by this lord on this game
                        // server.
                        if (payload.lordID != LordUserManager.instance.lordData.lordID)
                        {
                            continue;
                        }

                        if (payload.serverHashCode != serverHashCode)
                        {
                            continue;
                        }                        
                    }
                    catch (System.Exception)
                    {
                        continue;
                    }

                    RecoveryPurchaseInfo purchaseInfo = new RecoveryPurchaseInfo();
                    purchaseInfo.orderId = purchaseTemplate.orderId;
                    purchaseInfo.packageName = purchaseTemplate.packageName;
                    purchaseInfo.productId = purchaseTemplate.SKU;
                    purchaseInfo.purchaseTime = purchaseTemplate.time;
                    purchaseInfo.state = (int)purchaseTemplate.state;
                    purchaseInfo.purchaseToken = purchaseTemplate.token;
                    purchaseInfo.developerPayload = purchaseTemplate.developerPayload;

                    // A missing order ID is replaced by one from GenerateOrderID, so every
                    // collected entry has an order ID when it is sent.
                    if (string.IsNullOrEmpty(purchaseInfo.orderId))
                    {
                        purchaseInfo.orderId = InAppPurchaseManager.instance.GenerateOrderID();
                    }

                    recoveryInfoList.Add(purchaseInfo);
                    InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised#4 : " + purchaseInfo.orderId);
                }
            }

            // Purchase mode: the purchase starts only if a valid ID is still reserved, and then
            // both the reservation and the list are cleared.
            if (InAppPurchaseManager.instance.restorationPurchaseType == RestorationPurchaseType.None)
            {
                if (Global.IsValidValue(reserveShopID))
                {
                    this.PurchaseByRealMoney(reserveShopID);
                }

                reserveShopID = -1;
                recoveryInfoList.Clear();
            }
            else
            {
                // Restoration mode: any reservation is dropped. Found purchases open the
                // restoration window and report FoundPurchased. With none found, the window opens
                // only for UserRequest, and then the state is cleared and NotFoundPurchased is
                // reported.
                reserveShopID = -1;

                if (recoveryInfoList.Count > 0)
                {
                    InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised#5 : recoveryInfoList.Count > 0");

                    GUIManager.instance.OpenWindow(WindowType.PurchaseRestoration);
                    EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.FoundPurchased);
                }
                else
                {
                    if (InAppPurchaseManager.instance.restorationPurchaseType == RestorationPurchaseType.UserRequest)
                    {
                        InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised#6 : RestorationPurchaseType.UserRequest");
                        GUIManager.instance.OpenWindow(WindowType.PurchaseRestoration);
                    }

                    InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnRecieveProductsFinised#7 : NotFoundPurchased");
                    InAppPurchaseManager.instance.ClearRestoration();

                    EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.NotFoundPurchased);
                }
            }
        }
    }

    /// <summary>
    /// Handles the store's purchase result. On failure, response 7 starts a UserRequest restoration
    /// through InAppPurchaseManager, and -1002 with the null-data message raises the IABNeedRestore
    /// alarm; any other failure is only logged. On success, the purchase goes to the server and to
    /// statistics.
    /// </summary>
    void OnProductPurchased(CEvent e)
    {
        InAppPurchaseManager.instance.IABTransaction = false;

        BillingResult result = e.data as BillingResult;

        if (result.isSuccess == false)
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnProductPurchased : " + result.message);
            InAppPurchaseManager.instance.SendLog();
            LogBillingResult(result, "OnProductPurchased, Fail to purchase product");

            if (result.response == 7)
            {
                // 영수증을 복원한다.
                InAppPurchaseManager.instance.RestorationConsume(RestorationPurchaseType.UserRequest);
            }
            else if (result.response == -1002 &&
                     string.IsNullOrEmpty(result.message) == false && result.message.Contains("Null data in IAB result"))
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.IABNeedRestore);
            }
        }
        else
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnProductPurchased");
            LogBillingResult(result);

            // The shop code is read from the developer payload attached in PurchaseByRealMoney,
            // and the store's original JSON serves as the sign data.
            string shopCode = RestorePayload.GetShopCodeFromPayload(result.purchase.developerPayload);
            string productID = result.purchase.SKU;
            string signData = result.purchase.originalJson;


            GooglePurchaseTemplate purchaseTemplate = result.purchase;

            if (purchaseTemplate != null)
            {
                // With no order ID from the store, one is generated and written into the JSON's
                // orderId field for the server. SendPurchaseResult below still receives the
                // store's own, possibly empty, order ID.
                if (string.IsNullOrEmpty(purchaseTemplate.orderId))
                {
                    // orderId 가 없을때 orderId를 채워줌
                    Newtonsoft.Json.Linq.JObject item = Newtonsoft.Json.Linq.JObject.Parse(signData);
                    item["orderId"] = InAppPurchaseManager.instance.GenerateOrderID();
                    signData = item.ToString();
                }
            }

            SendShopBuyCash(productID, shopCode, signData);

            int shopID = DataFunc.ConvertHexU32(shopCode);
            // The price for statistics comes from the local shop table, in the same way
            // SendShopBuyCash gets it.
            ShopData shopData = ShopDataManager.GetData(shopID);

            double realCashPrice = ShopManager.instance.GetRealPrice(shopData.cashPrice);

            GameStatistics.instance.SendPurchaseResult(shopCode, realCashPrice, result.purchase.orderId);

            if(GameStatistics.instance.IsPackageShopFunnel((int)shopID) == true)
            {
                GameStatistics.instance.PackageShop("퍼널_04_구매 완료", shopCode);
            }
        }
    }

    /// <summary>
    /// Handles the consume result. On success during restoration, it first asks
    /// InAppPurchaseManager for the next step. It then shows the stored purchase message for the
    /// consumed shop ID and tracks the purchase through AdjustSpectrumManager.
    /// </summary>
    void OnProductConsumed(CEvent e)
    {
        InAppPurchaseManager.instance.IABTransaction = false;

        BillingResult result = e.data as BillingResult;

        if (result.isSuccess == false)
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnProductConsumed : " + result.message);
            InAppPurchaseManager.instance.SendLog();

            LogBillingResult(result, "OnProductConsumed, Fail to consume product");

            EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);
        }
        else
        {
            InAppPurchaseManager.instance.AddLog("GoogleInAppPurchase.OnProductConsumed");
            LogBillingResult(result);

            if (InAppPurchaseManager.instance.restorationPurchaseType != RestorationPurchaseType.None)
            {
                InAppPurchaseManager.instance.NextRestoration();
            }

            GooglePurchaseTemplate googlePurchase = result.purchase;

            // Without purchase details, the shop ID is taken from ShopManager.IABCompleteMessage.
            if (googlePurchase == null)
            {
                ShopManager.instance.ShowStoredPurchaseMessage(ShopManager.instance.IABCompleteMessage.shopID);
            }
            else
            {
                string shopCode = RestorePayload.GetShopCodeFromPayload(googlePurchase.developerPayload);
                int shopID = DataFunc.ConvertHexU32(shopCode);

                ShopManager.instance.ShowStoredPurchaseMessage(shopID);

                // Errors while tracking are caught and dropped, so they cannot stop the consume
                // handling that has already run.
                try
                {
                    ShopData shopData = ShopDataManager.GetData(shopID);

                    if (shopData != null)
                    {
                        AdjustSpectrumManager.instance.TrackPurchaseEvent(
                        ShopManager.instance.GetCurrencyCode(),
                        ShopManager.instance.GetRealPrice(shopData.cashPrice),
                        string.IsNullOrEmpty(result.purchase.orderId) ? string.Empty: result.purchase.orderId,
                        shopCode,
                        result.purchase.SKU,
                        string.Empty
                        );
                    }                    
                }
                catch (System.Exception)
                {

                }
            }

        }
    }

    /// <summary>
    /// Raises a client alarm only for two known failures. One is response 3 whose message contains
    /// the billing v3 support text; the other is -1008 whose message contains the helper-not-set-up
    /// text. Every other result does nothing here.
    /// </summary>
    void LogBillingResult(BillingResult result, string extendMessage = null)
    {
        switch (result.response)
        {
        case 3:
            if (string.IsNullOrEmpty(result.message) == false && result.message.Contains("Error checking for billing v3 support"))
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.IABErrorCheckingForBillingV3Support);
            }
            break;
        case -1008:
            if (string.IsNullOrEmpty(result.message) == false && result.message.Contains("IAB helper is not set up"))
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.IABHelperIsNotSetUp);
            }
            break;
        }
    }
}
