/*
 * Applies server responses for shop purchases, in-app billing, item sales, coupons, stamina and
 * clear-count recharges, inventory item use, a liveness ping and dungeon board requests to the
 * client's state. Each handler rebuilds the request it sent from postString, parses responseString
 * into the matching Result type with ParseRecievePacket, and on a non-success ERROR reports it
 * through AlarmManager or an event and returns early. Most purchase handlers pass their successful
 * result to OnUpdateShopBuy, which merges currencies and every granted reward into the singleton
 * managers, records statistics and ends with a receipt or a completion message. Board handlers
 * merge server lists into a BoardContentBaseManager and then raise a success event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NPA;

public partial class NetworkManager : MonoBehaviour, INPListenerType, INPListener, INPRecvNotificationListener, INPBannerListener, INPOnCloseListener, INPPlateListener, INPRuntimePermissionListener
{
    #region Resulf Handler
    #region Shop System
    /// <summary>
    /// Merges one successful purchase result into client state. isContentsShop selects the lookup
    /// table, so only one of shopData and shopContentsData is ever non-null; isInAppBilling changes
    /// only the final step. The order matters: lord values are compared with the old lordUser
    /// fields before UpdateServerData overwrites them, and achievement notification, first-purchase
    /// bookkeeping and the completion message come after every reward has been added.
    /// </summary>
    private void OnUpdateShopBuy(string shopCode, Result_SHOP_BUY result, bool isContentsShop = false, bool isInAppBilling = false)
    {
        // The hex shop code string becomes the integer key used by ShopDataManager,
        // ShopContentsDataManager and ShopManager.
        int shopCodeValue = DataFunc.ConvertHexU32(shopCode);

        // These flags are set from the lord_info changes further down. They pick the statistic
        // label for equipment and the gacha event type; both stay false when lord_info is null.
        bool isCashConsume = false;
        bool isFriendConsume = false;

        ShopData shopData = null;
        if (isContentsShop == false)
        {
            shopData = ShopDataManager.GetData(shopCodeValue);
        }

        ShopContentsData shopContentsData = null;
        if(isContentsShop == true)
        {
            shopContentsData = ShopContentsDataManager.GetData(shopCodeValue);
        }

        if(isContentsShop == false)
        {
            // Fired before any merge, so listeners still see the pre-purchase lord values. The
            // contents shop path skips it.
            EventGenerator.instance.UpdateShopBuyReadyComplete(shopCodeValue, result);
        }

        LordUser lordUser = LordUserManager.instance.lordUser;

        if (result.lord_info != null)
        {            
            // This compares against the old value, because the update happens later. For example,
            // 120 points before and 100 in the result marks a friendship-point purchase.
            if (result.lord_info.friendship_point < lordUser.friendShipPoint)
            {
                isFriendConsume = true;                
            }

            // Records new minus old gold. A result of 800 against a held 500 logs +300; a spend
            // gives a negative amount.
            if(Global.IsValidValue(result.lord_info.gold))
            {
                GameStatistics.instance.Gold("상점", result.lord_info.gold - lordUser.gold);
            }

            if(Global.IsValidValue(result.lord_info.manastone))
            {
                GameStatistics.instance.Manastone("상점", result.lord_info.manastone - lordUser.manaStone);
            }            

            // The pre-purchase cash is kept both locally and on lordUser as cashBeforePurchased,
            // so later code can still read the balance from before UpdateServerData.
            int beforeCash = lordUser.cash;
            lordUser.cashBeforePurchased = beforeCash;

            // Stores the server lord values and returns flags for the changed fields, which are
            // broadcast so the UI refreshes only those parts.
            LordFlag statusFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
            EventGenerator.instance.UpdateLordInfo(statusFlag);

            // A rise is logged as cash bought. A drop marks a cash purchase and logs the amount
            // spent: 1000 before and 700 after logs 300 and sets isCashConsume. Equal balances log
            // nothing and leave the flag false.
            if (lordUser.cash > beforeCash)
            {
                GameStatistics.instance.Cash("상점 구입", lordUser.cash - beforeCash);
            }
            else if (lordUser.cash < beforeCash)
            {
                isCashConsume = true;                
                GameStatistics.instance.CashConsume("상점", shopCode, (beforeCash - lordUser.cash));
            }
        }

        // The event coin count is replaced with the server value, and only the EventCoin flag is
        // raised.
        if(result.event_coin != null)
        {
            lordUser.SetEventCoin(result.event_coin.ecoin_code, result.event_coin.ecoin_count);
            EventGenerator.instance.UpdateLordInfo(LordFlag.EventCoin);
        }
        
        // Each gene is updated and logged on its own. The coin spend is logged once per purchase
        // as the negative coinPrice, and only for normal shop entries.
        if(result.genes != null && result.genes.Count > 0)
        {
            for (int i = 0; i < result.genes.Count; i++)
            {
                GeneDataManager.instance.UpdateGene(result.genes[i]);
                GameStatistics.instance.OptainGene(result.genes[i].gene_code);
            }

            if (shopData != null)
            {
                GameStatistics.instance.Coin("상점", -shopData.coinPrice, shopData.name);
            }
        }

        // Each creature is wrapped as a LordType.Normal inventory entry, queued for the reward
        // popup and announced by its new instanceId.
        if(result.creatures != null)
        {            
            for (int i = 0; i < result.creatures.Count; i++)
            {
                InventoryCreatureData invenCreature = new InventoryCreatureData(result.creatures[i], LordType.Normal);
                InventoryCreatureManager.instance.AddItem(invenCreature);
                GameStatistics.instance.OptainCreature("상점", invenCreature);

                RewardPopupManager.instance.AddRewardHero(invenCreature, RecruitType.DNA);

                EventGenerator.instance.UpdateInventoryCreature(CreatureInventoryEventType.OptainHeroFromGene, invenCreature.instanceId);
            }
        }

        if(result.equipments != null && result.equipments.Count > 0)
        {
            for (int i = 0; i < result.equipments.Count; i++)
            {
                // New equipment is added and also saved as newly obtained.
                InventoryEquipmentData invenEquipment = new InventoryEquipmentData(result.equipments[i]);
                InventoryEquipmentManager.instance.AddItem(invenEquipment);
                InventoryEquipmentManager.instance.SaveNewEquipmentOptain(invenEquipment.instanceId);

                // Cash spending takes precedence over friendship spending when both were detected.
                // With neither, no acquisition statistic is written.
                if (isCashConsume)
                {
                    GameStatistics.instance.OptainEquipment("캐시 가챠", result.equipments[i]);
                }
                else if (isFriendConsume)
                {
                    GameStatistics.instance.OptainEquipment("우정포인트 가챠", result.equipments[i]);
                }

                EquipQuality quality = (EquipQuality)invenEquipment.data.quality;
                // The goods-get event is raised only for normal shop purchases of set equipment
                // with secretegrade 2 or higher. GachaCash is used when cash dropped, otherwise
                // Gacha.
                if (shopData != null)
                {
                    if (invenEquipment.isSetEquip())
                    {
                        if (invenEquipment.data.secretegrade >= 2)
                        {
                            if (isCashConsume)
                            {
                                EventGenerator.instance.UpdateEquipGoodsGet(EquipGoodsGetType.GachaCash, invenEquipment.instanceId, shopData.shopId);
                            }
                            else
                            {
                                EventGenerator.instance.UpdateEquipGoodsGet(EquipGoodsGetType.Gacha, invenEquipment.instanceId, shopData.shopId);
                            }
                        }
                    }
                }
            }
        }

        // Dictionary entries are added for each book, and the dictionary is saved once after the
        // loop rather than per entry.
        if(result.equip_books != null)
        {
            foreach (EquipBook book in result.equip_books)
            {
                EquipmentDictionaryManager.instance.AddEquipmentDataID(book.equip_code, book.book_idx);
            }

            EquipmentDictionaryManager.instance.SaveEquipmentDictionary();
        }                

        // Whether this was a coin-shop purchase is read from the open Shop window's tab. If that
        // window is closed or on another tab, no coin spend is logged for monsters.
        if(result.monsters != null && result.monsters.Count > 0)
        {
            bool isCoinShop = false;
            ShopGUI tempGUI = GUIManager.instance.GetWindow(WindowType.Shop) as ShopGUI;
            if(tempGUI != null && tempGUI.GetTabMenuType() == ShopUITabMenu.Coin)
            {
                isCoinShop = true;
            }
            
            for(int i = 0; i < result.monsters.Count; i++)
            {
                // Monsters are added, saved as newly obtained and logged one by one.
                InventoryMonsterData invenMonster = new InventoryMonsterData(result.monsters[i]);
                InventoryMonsterManager.instance.AddItem(invenMonster);
                InventoryMonsterManager.instance.SaveNewCreatureOptain(invenMonster.instanceId);
                GameStatistics.instance.OptainMonster("상점 구입", result.monsters[i]);
            }

            if(shopData != null)
            {
                if(isCoinShop)
                {
                    GameStatistics.instance.Coin("상점", -shopData.coinPrice, shopData.name);
                }                
            }            
        }

        if(result.costumes != null)
        {
            for(int i = 0; i < result.costumes.Count; i++)
            {
                InventoryCostumeData invenCostume = new InventoryCostumeData(result.costumes[i]);
                InventoryCostumeManager.instance.AddItem(invenCostume);

                // A costume for a lord table ID goes into the lord data. Otherwise it is attached
                // to the owning creature when that creature is in the inventory. If neither
                // applies, it exists only in the costume inventory.
                InventoryCreatureData mainCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(invenCostume.data.creatureId);
                if (GameRule.instance.IsLordTableID(invenCostume.data.creatureId) == true)
                {
                    LordUserManager.instance.lordData.AddRetentionCostumes(invenCostume.data);
                }
                else if (mainCreature != null)
                {
                    mainCreature.AddRetentionCostumes(invenCostume);
                }

                EventGenerator.instance.CostumeEvent(CostumeEvent.PurchasedCostume, -1, invenCostume.instanceId, -1L);
            }

            // The costume GUI list is refreshed once after all costumes are added.
            InventoryCostumeManager.instance.UpdateGUIList();
        }

        if (result.soulgears != null)
        {
            foreach (SoulGearInfo soulgearInfo in result.soulgears)
            {
                InventorySoulGearData invenSoulGear = new InventorySoulGearData(soulgearInfo, true);
                InventorySoulGearManager.instance.AddItem(invenSoulGear);

                // After a soul gear is attached to an owned creature, UpdateDynamicData recomputes
                // that creature's derived data so it includes the gear.
                InventoryCreatureData mainCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(invenSoulGear.data.creatureId);
                if (mainCreature != null)
                {
                    mainCreature.AddRetentionSoulGear(invenSoulGear);
                    mainCreature.UpdateDynamicData();
                }                
            }
        }

        if(result.items != null)
        {
            for(int i = 0; i < result.items.Count; i++)
            {
                // The server's item entry is applied first, and then an event is raised with the
                // table id converted from the item's hex code.
                InventoryItemManager.instance.UpdateItem(result.items[i]);
                int itemTableId = DataFunc.ConvertHexU32(result.items[i].item_code);                
                EventGenerator.instance.UpdateItem(itemTableId);
            }
        }

        // Achieved permanent achievements are only queued here. Notify runs once near the end,
        // after all other state has been merged.
        bool isShowAchievementCompleteNotification = false;
        if(result.permanent_achieve_arr != null)
        {
            foreach(PermanentAchieve permanentAchievement in result.permanent_achieve_arr)
            {
                if(permanentAchievement.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(permanentAchievement.acv_permanent_code)));
                    isShowAchievementCompleteNotification = true;
                }
            }
        }        

        // The daily limit entry is looked up by type and 64-bit code. It is added when absent and
        // updated in place otherwise, which avoids duplicate entries.
        DailyCountInfo dailyCountInfo = result.daily_limit_count;
        if (dailyCountInfo != null)
        {            
            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(dailyCountInfo.daily_type, DataFunc.ConvertHexU64(dailyCountInfo.daily_code));
            if (limitCountInfo == null)
            {
                LimitCountManager.instance.AddLimitCount(dailyCountInfo);
            }
            else
            {
                limitCountInfo.UpdateLimitCount(dailyCountInfo);
            }
        }

        // The shop is recorded as purchased at least once. The check avoids adding it twice,
        // because OnShopBuyCash already records it before calling here.
        if(ShopManager.instance.IsHaveFirstPurchase(shopCodeValue) == false)
        {
            ShopManager.instance.AddFirstPurchase(shopCodeValue);
        }        

        if(isShowAchievementCompleteNotification == true)
        {
            SystemNotificationManager.instance.Notify();
        }

        // Billing purchases only store the result with ShopManager. All other purchases show the
        // completion message, including the contents data when present.
        if(isInAppBilling == true)
        {
            ShopManager.instance.StorePurchasedInfo(shopCodeValue, result);
        }
        else
        {
            ShopManager.instance.ShowCompletePurchaseMessageBox(shopCodeValue, result, isContentsShop, shopContentsData);
        }        
    }

    /// <summary>
    /// Handles buying a dungeon resurrection with cash. On failure, the alarm receives a callback
    /// that re-checks the main mission once the message box is closed. On success, the purchase is
    /// merged and the player camp is resurrected.
    /// </summary>
    private void OnShopBuyDungeonResurrectionWithCash(string postString, string responseString)
    {
        Packet_SHOP_BUY packet = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result, OnResultErrorShopBuyDungeonResurrectionWithCash);            
            return;
        }        
        
        // The resend entry for this command is cleared only after a successful response.
        instance.RemovePacketResend(packet.CMD);

        OnUpdateShopBuy(packet.shop_code, result);

        GameStage.instance.ResurrectionPlayerCamp(true);
    }

    /// <summary>
    /// The message box result is ignored. The main mission is re-checked with the all-died text.
    /// </summary>
    private void OnResultErrorShopBuyDungeonResurrectionWithCash(MessageBoxResult result)
    {
        GameStage.instance.missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false, StringTableManager.GetString(UIText.AllDiedInMainMission));
    }

    /// <summary>
    /// Handles buying a region clear-count recharge. After the purchase merge, the region's clear
    /// count goes back to 0 and its recharge count goes up by one. Then the dungeon UI is notified
    /// and a completion message is shown.
    /// </summary>
    private void OnShopBuyRechageRegionCount(string postString, string responseString)
    {
        Packet_SHOP_BUY packet = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        OnUpdateShopBuy(result.shop_code, result);

        // The region comes from the request packet, while the shop code for the merge comes from
        // the result.
        int regionCodeValue = DataFunc.ConvertHexU32(packet.region_code);
        RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionCodeValue);
        regionClear.clearCount = 0;
        ++regionClear.rechargeClearCount;

        EventGenerator.instance.DungeonEvent(DungeonEvent.UpdateRegionClearCount);
        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.StaminaRechargeComplete));
    }

    /// <summary>
    /// Handles buying a dungeon clear-count recharge. After merging the purchase, it resets the
    /// dungeon's clear count to 0, increments its recharge count, notifies the dungeon UI and shows
    /// the same completion message as the region recharge.
    /// </summary>
    private void OnShopBuyRechageDungeonCount(string postString, string responseString)
    {
        Packet_SHOP_BUY packet = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        OnUpdateShopBuy(result.shop_code, result);

        int dungeonCodeValue = DataFunc.ConvertHexU32(packet.dungeon_code);
        DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeonCodeValue);
        dungeonClear.clearCount = 0;
        ++dungeonClear.rechargeClearCount;

        EventGenerator.instance.DungeonEvent(DungeonEvent.UpdateDungeonClearCount);
        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(ShopPopupMessage.StaminaRechargeComplete));
    }

    /// <summary>
    /// Handles a coupon response. Errors are shown as a client message built from the error code,
    /// and the coupon window stays open in that case.
    /// </summary>
    private void OnUseCoupon(string postString, string responseString)
    {
        Packet_COUPON packet = UtilFunc.JsonDeserialize<Packet_COUPON>(postString);
        Result_COUPON result = ParseRecievePacket<Result_COUPON>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmClientMessage(result.ERROR);
            return;
        }

        // An empty coupon_id means the reward is described by shop_code. The shop entry's name is
        // shown when it exists, and the coupon window is closed either way.
        if (string.IsNullOrEmpty(result.coupon_id) == true || result.coupon_id.CompareTo(string.Empty) == 0)
        {
            int shopTableID = DataFunc.ConvertHexU32(result.shop_code);
            ShopData shopData = ShopDataManager.GetData(shopTableID);

            if (shopData != null)
            {
                string costString = string.Format(StringTableManager.GetString(ClientMessage.CouponRecieveResultDesc), shopData.name);
                AlarmManager.instance.AlarmClientMessage(costString);
            }

            GUIManager.instance.CloseWindow(WindowType.CouponGUI);
            return;
        }

        // Otherwise coupon_id is read as a hex string-table id. A fixed entry is used as the
        // fallback when that id has no string.
        int stringTableID = DataFunc.ConvertHexU32(result.coupon_id);
        StringTableManager.StringTable stringTable = StringTableManager.GetDataWithValue(0, stringTableID);
        if (stringTable == null)
        {
            stringTable = StringTableManager.GetDataWithValue(0, 26178);
        }

        string outputString = string.Format(StringTableManager.GetString(ClientMessage.CouponRecieveResultDesc), stringTable.text);
        AlarmManager.instance.AlarmClientMessage(outputString);

        GUIManager.instance.CloseWindow(WindowType.CouponGUI);
    }

    /// <summary>
    /// Handles an instant stamina recharge bought with cash. It merges lord info and the daily
    /// limit, records the first purchase, logs the cash spent and opens an OK message box.
    /// </summary>
    private void OnShopRechargeStamina(string postString, string responseString)
    {
        Packet_SHOP_BUY packet = UtilFunc.JsonDeserialize<Packet_SHOP_BUY>(postString);
        Result_SHOP_BUY result = ParseRecievePacket<Result_SHOP_BUY>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            if (result.ERROR == ErrorCodes.ERROR_NOT_CONNECTED_NETWORK)
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            else
            {
                AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            }
            return;
        }

        // The cash snapshot is taken before the update. The logged spend is before minus after, so
        // 500 falling to 450 logs 50.
        int beforeCash = LordUserManager.instance.lordUser.cash;
        LordFlag statusFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
        EventGenerator.instance.UpdateLordInfo(statusFlag);
                
        DailyCountInfo dailyCountInfo = result.daily_limit_count;
        if (dailyCountInfo != null)
        {            
            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(dailyCountInfo.daily_type, DataFunc.ConvertHexU64(dailyCountInfo.daily_code));
            if (limitCountInfo == null)
            {
                LimitCountManager.instance.AddLimitCount(dailyCountInfo);
            }
            else
            {
                limitCountInfo.UpdateLimitCount(dailyCountInfo);
            }
        }

        int shopTableID = DataFunc.ConvertHexU32(packet.shop_code);
        if (ShopManager.instance.IsHaveFirstPurchase(shopTableID) == false)
        {
            ShopManager.instance.AddFirstPurchase(shopTableID);
        }

        // The statistic uses this fixed shop code as an uppercase hex string; ToString("X") turns
        // 0x100001 into "100001".
        int shopCode = 0x100001;
        GameStatistics.instance.CashConsume("상점", shopCode.ToString("X"), (beforeCash - LordUserManager.instance.lordUser.cash));
        
        MessageBoxData messageBoxData = new MessageBoxData();
        messageBoxData.messageText = StringTableManager.GetString(ShopPopupMessage.StaminaRechargeComplete);
        messageBoxData.messageBoxButtonType = MessageBoxShowType.OK;
        MessageBoxManager.instance.RequestOpen(ref messageBoxData);

        GameStatistics.instance.StaminaRecharge("즉시 충전");
    }

    /// <summary>
    /// Handles the server's answer on whether a shop entry may be bought before billing proceeds. A
    /// failure sends the purchase log and shows the alarm. On success, InAppPurchaseManager is told
    /// the shop code is confirmed.
    /// </summary>
    private void OnShopEnableBuy(string postString, string responseString)
    {
        // The packet lock's waiting time is set to 3 at the start of the handler.
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_SHOP_ENABLE_BUY packet = UtilFunc.JsonDeserialize<Packet_SHOP_ENABLE_BUY>(postString);
        Result_SHOP_ENABLE_BUY result = ParseRecievePacket<Result_SHOP_ENABLE_BUY>(packet, responseString);

        InAppPurchaseManager.instance.AddLog(string.Format("OnShopEnableBuy"));

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            InAppPurchaseManager.instance.AddLog(string.Format("OnShopEnableBuy : " + result.ERROR.ToString()));
            InAppPurchaseManager.instance.SendLog();

            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }                

        int shopCodeValue = DataFunc.ConvertHexU32(packet.shop_code);
        InAppPurchaseManager.instance.ConfirmedPurchaseShop(shopCodeValue);
    }

    /// <summary>
    /// Handles verification of a billed cash purchase. ERROR_BILLING_USED is treated the same as
    /// success. Canceled or refunded billing consumes the purchase without rewards. Other errors
    /// are retried through DeferredSendShopCashBuy until the retry limit is reached, except during
    /// a purchase restoration, which just reports failure. Success resets the retry count and
    /// merges the purchase.
    /// </summary>
    private void OnShopBuyCash(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3f;

        Packet_SHOP_BUY_CASH_GOOGLE packet = UtilFunc.JsonDeserialize<Packet_SHOP_BUY_CASH_GOOGLE>(postString);
        Result_SHOP_BUY_CASH_GOOGLE result = ParseRecievePacket<Result_SHOP_BUY_CASH_GOOGLE>(packet, responseString);
        
        InAppPurchaseManager.instance.AddLog("OnShopBuyCash : " + result.ToString());
        if (result.ERROR != ErrorCodes.SUCCESS &&
            result.ERROR != ErrorCodes.ERROR_BILLING_USED)
        {
            InAppPurchaseManager.instance.AddLog("OnShopBuyCash#2 : " + result.ERROR.ToString());
            InAppPurchaseManager.instance.SendLog();

            if (result.ERROR == ErrorCodes.ERROR_BILLING_CANCELED ||
                result.ERROR == ErrorCodes.ERROR_BILLING_REFUNDED)
            {
                // The retry counter is reset on every terminal path, so the next purchase starts
                // counting from zero.
                InAppPurchaseManager.instance.ResetRetryCount();

                AlarmManager.instance.AlarmServerMessage(result.CMD, result);

                InAppPurchaseManager.instance.Consume(packet.shop_code, true);

                // Failures while sending the diagnostic log are swallowed, so logging cannot
                // interrupt the error handling.
                try
                {
                    string contents = string.Format("{0}_{1}", result.ERROR.ToString(), packet.shop_code);
                    LogReporter.instance.SendLogToServer("IAP_ERROR_BILLING", contents, LogType.Exception);
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                // Retries happen only when no restoration is in progress. Each retry raises the
                // counter before re-sending the same shop code, country, price, code and sign data
                // from the request.
                if (InAppPurchaseManager.instance.restorationPurchaseType == RestorationPurchaseType.None)
                {
                    if (InAppPurchaseManager.instance.IsExceededRetry() == true)
                    {
                        InAppPurchaseManager.instance.ResetRetryCount();
                        AlarmManager.instance.AlarmServerMessage(result.CMD, result);
                    }
                    else
                    {
                        InAppPurchaseManager.instance.RaiseRetryCount();

                        StartCoroutine(instance.DeferredSendShopCashBuy(packet.shop_code, (VALRITOCountry)packet.country, packet.price, packet.code, packet.sign_data, string.Empty));

                        try
                        {
                            string contents = string.Format("{0}_{1}_{2}", result.ERROR.ToString(), InAppPurchaseManager.instance.GetCurrentRetryCount(), packet.shop_code);
                            LogReporter.instance.SendLogToServer("RetryForGoods", contents, LogType.Exception);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
                else
                {
                    // During a restoration, a failure is not retried; the restoration listeners
                    // get a Fail event instead.
                    InAppPurchaseManager.instance.ResetRetryCount();
                    EventGenerator.instance.UpdatePurchaseRestorationEvent(PurchaseRestorationEvent.Fail);
                }
            }
            return;
        }

        InAppPurchaseManager.instance.ResetRetryCount();
        
        instance.RemovePacketResend(packet.CMD);

        string shopCodeString = packet.shop_code;

        int shopCodeValue = DataFunc.ConvertHexU32(shopCodeString);

        // The daily limit and first purchase are recorded here, before OnUpdateShopBuy repeats the
        // same guarded steps.
        DailyCountInfo dailyCountInfo = result.daily_limit_count;
        if (dailyCountInfo != null)
        {
            LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(dailyCountInfo.daily_type, DataFunc.ConvertHexU64(dailyCountInfo.daily_code));
            if (limitCountInfo == null)
            {
                LimitCountManager.instance.AddLimitCount(dailyCountInfo);
            }
            else
            {
                limitCountInfo.UpdateLimitCount(dailyCountInfo);
            }
        }

        if (ShopManager.instance.IsHaveFirstPurchase(shopCodeValue) == false)
        {
            ShopManager.instance.AddFirstPurchase(shopCodeValue);
        }

        // The purchase is merged with isInAppBilling set, so the result is stored rather than
        // shown. Consume runs only after the rewards are applied.
        OnUpdateShopBuy(packet.shop_code, result, false, true);
        InAppPurchaseManager.instance.Consume(packet.shop_code, true);   
    }

    /// <summary>
    /// Handles selling equipment or monsters. The gold change is logged before UpdateServerData, so
    /// the old gold is the base for the delta.
    /// </summary>
    private void OnShopSellItem(string postString, string responseString)
    {
        Packet_SHOP_SELL packet = UtilFunc.JsonDeserialize<Packet_SHOP_SELL>(postString);
        Result_SHOP_SELL result = ParseRecievePacket<Result_SHOP_SELL>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        if(result.lord_info != null && Global.IsValidValue(result.lord_info.gold))
        {
            GameStatistics.instance.Gold("판매", result.lord_info.gold - LordUserManager.instance.lordUser.gold);
        }        

        if (result.lord_info != null)
        {
            LordFlag statusFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
            EventGenerator.instance.UpdateLordInfo(statusFlag);
        }

        // The sell type string is matched against the enum names. The equipment branch wins if
        // both names appear, and an unmatched type removes nothing.
        if (packet.sell_sutff_type.Contains(SellItemType.equip.ToString()) == true)
        {
            List<InventoryEquipmentData> removedList = new List<InventoryEquipmentData>();

            List<InventoryCreatureData> changedCreatureList = new List<InventoryCreatureData>();
            for (int i = 0; i < packet.stuff_array.Count; i++)
            {
                // Equipped items are first detached from their creature. Each affected creature is
                // collected once, matched by instanceId, so its model is rebuilt once even when
                // several of its items are sold.
                InventoryEquipmentData equipInfo = InventoryEquipmentManager.instance.GetItem(packet.stuff_array[i]);

                if (equipInfo != null && Global.IsValidValue(equipInfo.creatureInstanceID))
                {
                    InventoryCreatureData invenCreature = InventoryCreatureManager.instance.GetItem(equipInfo.creatureInstanceID);
                    invenCreature.UnSetEquipment(equipInfo.instanceId);
                    
                    if(changedCreatureList.Find((creature) => creature.instanceId == invenCreature.instanceId) == null)
                    {
                        changedCreatureList.Add(invenCreature);
                    }
                }

                // Removal is called for every requested id. Only items that were found are passed
                // on to the statistics.
                InventoryEquipmentManager.instance.RemoveItem(packet.stuff_array[i]);

                if (equipInfo != null)
                {
                    removedList.Add(equipInfo);
                }
            }

            // Models are rebuilt after all removals, so each creature is refreshed once with its
            // final equipment.
            for(int i = 0; i < changedCreatureList.Count; i++)
            {
                changedCreatureList[i].UpdateModel();
            }
            
            EventGenerator.instance.UpdateShopSellItem();
            EventGenerator.instance.UpdateEquipInventory(EquipInventoryEventType.EquipmentSell);

            GameStatistics.instance.RemoveEquipment("판매", removedList);
        }
        else if (packet.sell_sutff_type.Contains(SellItemType.mon.ToString()) == true)
        {            
            List<InventoryMonsterData> removedList = new List<InventoryMonsterData>();

            for (int i = 0; i < packet.stuff_array.Count; i++)
            {                
                // RemoveItem returns the removed monster. A null result means the id was not in
                // the inventory, and it is left out of the statistics.
                InventoryMonsterData monsterInfo = InventoryMonsterManager.instance.RemoveItem(packet.stuff_array[i]);                

                if (monsterInfo != null)
                {
                    removedList.Add(monsterInfo);
                }
            }

            EventGenerator.instance.UpdateShopSellItem();
            EventGenerator.instance.UpdateMonsterInventory(MonsterInventoryEventType.MonsterSell);

            GameStatistics.instance.RemoveMonster("판매", removedList);
        }

        // 영구 업적 클리어
        bool isShowAchievementCompleteNotification = false;
        if (result.permanent_achieve_arr != null)
        {
            foreach (PermanentAchieve permanentAchievement in result.permanent_achieve_arr)
            {
                if (permanentAchievement.permanent_achieve == true)
                {
                    SystemNotificationManager.instance.Enqueue(AchievementManager.instance.SetAchievementToSubjected(DataFunc.ConvertHexU32(permanentAchievement.acv_permanent_code)));
                    isShowAchievementCompleteNotification = true;
                }
            }
        }

        if (isShowAchievementCompleteNotification == true)
        {
            SystemNotificationManager.instance.Notify();
        }
    }
    #endregion

    #region Inventory System
    /// <summary>
    /// Handles using an inventory item. The item's type is read from the local inventory before
    /// UpdateItem applies the server copy, so the type check uses data already held.
    /// </summary>
    private void OnUseInvenItem(string postString, string responseString)
    {
        Packet_USE_ITEM packet = UtilFunc.JsonDeserialize<Packet_USE_ITEM>(postString);
        Result_USE_ITEM result = ParseRecievePacket<Result_USE_ITEM>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            int itemCodeValue = DataFunc.ConvertHexU32(packet.item_code);

            // A failed use of this one item code still calls ResurrectionPlayerCamp(false) before
            // the alarm is shown.
            if (itemCodeValue == 0x10001)
            {
                GameStage.instance.ResurrectionPlayerCamp(false);
            }

            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }

        InventoryItemData item = InventoryItemManager.instance.GetItem(result.item.item_idx);

        // Type 1 resurrects the player camp and type 3 recharges PVP stamina. Other types only
        // update lord info and the item.
        if (item.itemType.type == 1)
        {
            GameStage.instance.ResurrectionPlayerCamp(true);
        }

        if (item.itemType.type == 3)
        {
            ProcessChargePVPStamina();
        }

        if (result.lord_info != null)
        {
            LordFlag statusFlag = LordUserManager.instance.UpdateServerData(result.lord_info);
            EventGenerator.instance.UpdateLordInfo(statusFlag);

            // A stamina recharge statistic is logged only when the lord update reports that
            // stamina changed.
            if (UtilFunc.HasFlag(statusFlag, LordFlag.Stamina) == true)
            {
                GameStatistics.instance.StaminaRecharge("포션사용충전");
            }
        }

        InventoryItemManager.instance.UpdateItem(result.item);
    }
    #endregion

    #region Temp   
    /// <summary>
    /// Handles the liveness ping. Every result except ERROR_UNDER_CONSTRUCTION is ignored,
    /// including success and other errors.
    /// </summary>
    private void OnLive(string postString, string responseString)
    {
        Packet_LIVE packet = UtilFunc.JsonDeserialize<Packet_LIVE>(postString);
        ResultPacket result = ParseRecievePacket<ResultPacket>(packet, responseString);
        
        if(result.ERROR != ErrorCodes.ERROR_UNDER_CONSTRUCTION)
        {
            return;
        }

        // Live packets are disabled before the scene checks, so they stop even when no message is
        // shown. The alarm is skipped when there is no GameApp or the player is in a dungeon
        // scene.
        instance.isEnableLivePacket = false;

        if(GameApp.instance == null)
        {
            return;
        }

        if(GameApp.instance.gameSceneType == GameSceneType.Dungeon)
        {
            return;
        }
        
        AlarmManager.instance.AlarmServerMessage(result.CMD, result);
    }

    /// <summary>
    /// Handles a test request. It shows an alarm for a server error and does nothing on success.
    /// </summary>
    private void OnTest(string postString, string responseString)
    {
        Packet_TEST packet = UtilFunc.JsonDeserialize<Packet_TEST>(postString);
        ResultPacket result = ParseRecievePacket<ResultPacket>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            AlarmManager.instance.AlarmServerMessage(result.CMD, result);
            return;
        }
    }
    #endregion
    #region RankingServerCommunication
    /// <summary>
    /// Handles reading a dungeon board. The outcome is reported through a board network event
    /// carrying the error code, not through an alarm.
    /// </summary>
    private void OnReadDungeonBoardContents(string postString, string responseString)
    {
        PacketLockManager.instance.waitingServerTime = 3.0f;

        Packet_READ_DUNGEON_BOARD packet = UtilFunc.JsonDeserialize<Packet_READ_DUNGEON_BOARD>(postString);
        Result_READ_DUNGEON_BOARD result = ParseRecievePacket<Result_READ_DUNGEON_BOARD>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsFailed, result.ERROR);
            return;
        }

        OnReadBoardContents(DungeonBoardContentManager.instance, packet.dg_code, result.top_list, result.board_list);
        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReadBoardContentsSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Merges one page of board data into the manager's cache for boardCode. A null manager or an
    /// empty code does nothing. Null entries and entries deleted by their author or an admin are
    /// skipped. Existing entries, found by code, idx and best flag, are updated in place; the rest
    /// are added.
    /// </summary>
    private void OnReadBoardContents(BoardContentBaseManager boardContentManager, string boardCode, List<BoardContents> rawBoardBestContents, List<BoardContents> rawBoardContents)
    {
        if (boardContentManager == null || string.IsNullOrEmpty(boardCode) == true)
        {
            return;
        }        

        BoardBaseContent boardBaseContent = null;
        // -1 is the value stored when the response holds no further page.
        long newNextBoardContentId = -1;

        
        if (rawBoardBestContents != null)
        {
            for (int i = 0; i < rawBoardBestContents.Count; i++)
            {                
                if (rawBoardBestContents[i] == null)
                {
                    continue;
                }

                if (rawBoardBestContents[i].state == BoardState.DeleteSelf ||
                    rawBoardBestContents[i].state == BoardState.DeleteAdmin)
                {
                    continue;
                }

                boardBaseContent = boardContentManager.GetBoardContent(boardCode, rawBoardBestContents[i].idx, true);
                if (boardBaseContent != null)
                {
                    boardBaseContent.Update(rawBoardBestContents[i], true);
                }
                else
                {
                    boardContentManager.AddBoardContent(boardCode, new BoardBaseContent(rawBoardBestContents[i], true));
                }                
            }
        }

        if (rawBoardContents != null)
        {
            // At most the first 10 regular entries are merged. A longer list signals that another
            // page follows.
            int maxCount = Mathf.Min(10, rawBoardContents.Count);
            for (int i = 0; i < maxCount; i++)
            {
                if(rawBoardContents[i] == null)
                {
                    continue;
                }

                if(rawBoardContents[i].state == BoardState.DeleteSelf || 
                    rawBoardContents[i].state == BoardState.DeleteAdmin)
                {
                    continue;
                }
                
                boardBaseContent = boardContentManager.GetBoardContent(boardCode, rawBoardContents[i].idx, false);
                if (boardBaseContent != null)
                {
                    boardBaseContent.Update(rawBoardContents[i], false);
                }
                else
                {
                    boardContentManager.AddBoardContent(boardCode, new BoardBaseContent(rawBoardContents[i], false));
                }                
            }

            // With more than 10 entries, the idx of the last entry becomes the next-page cursor.
            // For example, 11 entries merge indexes 0 to 9, and the idx at index 10 is stored.
            if (rawBoardContents.Count > 10)
            {
                newNextBoardContentId = rawBoardContents[rawBoardContents.Count - 1].idx;
            }
        }

        // The cursor is stored before the cache is sorted and deduplicated.
        boardContentManager.SetNextBoardContentId(boardCode, newNextBoardContentId);

        // cashedBoardContents갱신
        boardContentManager.SortAndDistinct(boardCode);
    }

    /// <summary>
    /// Handles liking a board entry. The server's updated entries are merged into the existing
    /// cache and the outcome is reported by event.
    /// </summary>
    private void OnLikeDungeonBoardContent(string postString, string responseString)
    {
        Packet_LIKEIT_DUNGEON_BOARD packet = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
        Result_LIKEIT_DUNGEON_BOARD result = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentFailed, result.ERROR);
            return;
        }

        OnUpdateBoardContent(DungeonBoardContentManager.instance, packet.dg_code, result.board_list);
        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.LikeBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Handles reporting a board entry. It uses the same packet and result types as liking, and
    /// differs only in the events it raises.
    /// </summary>
    private void OnReportDungeonBoardContent(string postString, string responseString)
    {
        Packet_LIKEIT_DUNGEON_BOARD packet = UtilFunc.JsonDeserialize<Packet_LIKEIT_DUNGEON_BOARD>(postString);
        Result_LIKEIT_DUNGEON_BOARD result = ParseRecievePacket<Result_LIKEIT_DUNGEON_BOARD>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentFailed, result.ERROR);
            return;
        }

        OnUpdateBoardContent(DungeonBoardContentManager.instance, packet.dg_code, result.board_list);
        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.ReportBoardContentSucceeded, ErrorCodes.SUCCESS);
    }

    /// <summary>
    /// Refreshes every cached copy of each returned entry, matched by idx, while each copy keeps
    /// its own isBestContent flag. Entries not already in the cache are not added.
    /// </summary>
    private void OnUpdateBoardContent(BoardContentBaseManager boardContentManager, string boardCode, List<BoardContents> rawBoardContents)
    {
        if (boardContentManager == null || string.IsNullOrEmpty(boardCode) == true)
        {
            return;
        }        

        if (rawBoardContents == null)
        {
            return;
        }

        List<BoardBaseContent> findBoardContents = null;
        for (int i = 0; i < rawBoardContents.Count; i++)
        {
            if (rawBoardContents[i] == null)
            {
                continue;
            }
            findBoardContents = boardContentManager.FindBoardContents(boardCode, rawBoardContents[i].idx);
            // ForEach runs immediately, so the lambda reads the current loop index.
            findBoardContents.ForEach(e => 
            {
                e.Update(rawBoardContents[i], e.isBestContent);
            });
        }
    }

    /// <summary>
    /// Handles registering a new board entry. The returned list goes to OnRegisterBoardContent and
    /// the outcome is reported by event.
    /// </summary>
    private void OnRegisterDungeonBoardContent(string postString, string responseString)
    {
        Packet_REGISTER_DUNGEON_BOARD packet = UtilFunc.JsonDeserialize<Packet_REGISTER_DUNGEON_BOARD>(postString);
        Result_REGISTER_DUNGEON_BOARD result = ParseRecievePacket<Result_REGISTER_DUNGEON_BOARD>(packet, responseString);

        if (result.ERROR != ErrorCodes.SUCCESS)
        {
            EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentFailed, result.ERROR);
            return;
        }

        OnRegisterBoardContent(DungeonBoardContentManager.instance, packet.dg_code, result.board_list);
        EventGenerator.instance.UpdateDungeonBoardNetwork(BoardNetworkEventType.RegisterBoardContentSucceeded, ErrorCodes.SUCCESS);
    }
    #endregion
    #endregion
}
