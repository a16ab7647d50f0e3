/*
 * Decides whether the player may enter dungeons and regions, and when a daily clear count runs
 * out, offers to buy more. Entry checks read live state from the dungeon, event, team and
 * inventory managers, and read static tables through the *DataManager lookups. Checks called with
 * an alarm flag also show the player a message when they fail. Recharge offers open a Yes/No shop
 * box, and the OK callback then checks the cash and sends the purchase request. The same state
 * also feeds helpers that derive stage types, stamina cost, expedition cash, mastery-reset cost
 * and menu unlock dungeons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : MonoBehaviour
{
    /// <summary>
    /// Yes/No callback for recharging a region's clear count. It acts only on OK, and reads the
    /// target region from DungeonManager.regionRefill rather than from the box, so that field must
    /// still hold the region when the player answers.
    /// </summary>
    private void OnMessageBoxResultRechargeRegionClearCount(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        int regionID = DungeonManager.instance.regionRefill; 

        RegionClear regionClear = DungeonManager.instance.GetRegionClear(regionID);

        // The price tier is chosen by how many recharges were already bought: rechargeClearCount
        // is the index into the cost table. For example, a second recharge reads entry 1.
        int shopId = GameDefs.RegionLeftCountRechargeCost[regionClear.rechargeClearCount];
        ShopData shopData = ShopDataManager.GetData(shopId);
        // The purchase request is sent only after CheckCostAndGuidanceShop returns true. The shop
        // id goes out as an uppercase hex string.
        if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, shopData.gamecashPrice, ShopPopupMessage.None) == true) { 
            NetworkManager.instance.SendShopBuyRechageRegionClearCount(shopData.shopId.ToString("X"), regionClear.regionID);
        }

    }

    /// <summary>
    /// Entry passes when the dungeon has no clear record, has no clear limit, or still has entries
    /// left (maxClearCount 3 and clearCount 2 leaves 1). Otherwise the result is false even when a
    /// recharge box opens, because the purchase finishes later through
    /// OnMessageBoxResultRechargeDungeonClearCount.
    /// </summary>
    public bool IsEnableEnterDungeonWithDungeonClearCount(int dungeonID, bool isShowAlarm = false)
    {
        DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(dungeonID);
        if (dungeonClear == null)
            return true;

        if (dungeonClear.IsLimitedClearCountDungeon() == false)
            return true;

        if (dungeonClear.maxClearCount - dungeonClear.clearCount > 0)
            return true;

        if (isShowAlarm == true)
        {
            RegionData regionData = RegionDataManager.GetData(dungeonClear.dungeonData.regionId);
            if (regionData != null)
            {
                // Defense and normal-defense regions never offer a recharge. They only show a
                // message.
                if (regionData.regionType == (byte)RegionType.Defense || regionData.regionType == (byte)RegionType.DefenseNormal)
                {
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.CannnotPlayDefenseAnymore); 
                    return false;
                }
            }

            // At five or more bought recharges, no further recharge is offered.
            if (dungeonClear.rechargeClearCount >= 5)
            {
                AlarmManager.instance.AlarmClientMessage(ClientMessage.DungeonCannotRechargeAnymore);
                return false;
            }

            int shopId = GameDefs.DungeonLeftCountRechargeCost[dungeonClear.rechargeClearCount];
            ShopData shopData = ShopDataManager.GetData(shopId);

            string message = string.Format(StringTableManager.GetString(ClientMessage.DungeonNeedRechargeLeftEnterCount), shopData.gamecashPrice);
            // The OK callback looks the dungeon up again from curDungeonId, not from dungeonID.
            // The purchase therefore applies to the intended dungeon only when that dungeon is the
            // current one.
            ShopManager.instance.OpenShopMessageBox(OpenMessageBoxType.YesNo, OnMessageBoxResultRechargeDungeonClearCount, message, shopData.gamecashPrice.ToString(), string.Empty, SpriteManager.GetShopMoneyIconName(RewardType.RedRuby));
        }
        return false;
    }

    /// <summary>
    /// Same flow as the region recharge callback, but it uses the dungeon cost table and the clear
    /// record of DungeonManager.curDungeonId.
    /// </summary>
    private void OnMessageBoxResultRechargeDungeonClearCount(MessageBoxResult result)
    {
        if (result.resultType != MessageBoxResultType.OK)
            return;

        DungeonClear dungeonClear = DungeonManager.instance.GetDungeonClear(DungeonManager.instance.curDungeonId);

        int shopId = GameDefs.DungeonLeftCountRechargeCost[dungeonClear.rechargeClearCount];
        ShopData shopData = ShopDataManager.GetData(shopId);

        if (ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, shopData.gamecashPrice, ShopPopupMessage.None) == true)
        { 
            NetworkManager.instance.SendShopBuyRechageDungeonClearCount(shopData.shopId.ToString("X"), dungeonClear.dungeonID);
        }
    }

    /// <summary>
    /// Dungeons without a mission type are always enterable, and a missing dungeon record blocks
    /// entry. Otherwise the required mission is the one whose enum value is one lower than this
    /// dungeon's type, and its dungeon must already be cleared.
    /// </summary>
    public static bool CanMissionDungeonEnter(int dungeonID, bool isShowAlarm = false)
    {
        DungeonMissionType missionType = GetDungeonMissionType(dungeonID);

        if (missionType == DungeonMissionType.None)
            return true;

        DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);

        if (dungeonData == null)
            return false;

        DungeonMissionType needTypeMissionType = (DungeonMissionType)(missionType - 1);
        // Maps this dungeon plus the lower mission number to the dungeon that must already be
        // cleared.
        int clearRequireDungeonID = GetDungeonIDAsMissionNo(dungeonID, (byte)needTypeMissionType);

        if (DungeonManager.instance.isClearDungeon(clearRequireDungeonID) == false)
        {
            if (isShowAlarm == true)
            {
                string message = string.Empty;
                // Only Main, Sub00 and Sub01 have a message. For any other prerequisite type the
                // message stays empty, and the alarm is still raised with that empty text.
                switch (needTypeMissionType)
                {
                    case DungeonMissionType.Main: message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMainMission), dungeonData.dgName); break;
                    case DungeonMissionType.Sub00: message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission1), dungeonData.dgName); break;
                    case DungeonMissionType.Sub01: message = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission2), dungeonData.dgName); break;
                }

                AlarmManager.instance.AlarmClientMessage(message);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds the same kind of text as CanMissionDungeonEnter but without checking clears. Sub00
    /// reports the main mission, Sub01 mission 1 and Sub02 mission 2, and None or Main give an
    /// empty string.
    /// </summary>
    public static string GetReasonNotEnterMission(int dungeonID)
    {
        DungeonMissionType missionType = GetDungeonMissionType(dungeonID);

        if (missionType == DungeonMissionType.None)
            return string.Empty;

        DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);

        string reason = string.Empty;

        if (missionType == DungeonMissionType.Sub00)
            reason = string.Format(StringTableManager.GetString(ClientMessage.NotClearMainMission), dungeonData.dgName);
        if (missionType == DungeonMissionType.Sub01)
            reason = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission1), dungeonData.dgName);
        else if (missionType == DungeonMissionType.Sub02)
            reason = string.Format(StringTableManager.GetString(ClientMessage.NotClearMission2), dungeonData.dgName);

        return reason;
    }

   


    /// <summary>
    /// Checks run in order and stop at the first failure: the challenge-island lock, the
    /// dimension-break lock, the daily-dungeon unlock and event window, PossibleEnterRegion, then
    /// the first route's prerequisite dungeon. Only the first three show alarms here.
    /// </summary>
    public static bool CanRegionEnter(int regionID, bool isShowAlarm = false)
    {

        if (regionID == (int)ServerDefinedID.RegionChallengeIsland && CanOpenMenuByDungeonClear(MenuLockType.LostIsland) == false)
        {
            if (isShowAlarm == true)
            {
                string message = StringTableManager.GetString(MenuLockType.LostIsland);
                AlarmManager.instance.AlarmClientMessage(message);
            }
            return false;
        }

        if (regionID == (int)ServerDefinedID.RegionDimensionBreak && CanOpenMenuByDungeonClear(MenuLockType.DimensionBreak) == false)
        {
            if (isShowAlarm == true)
            {
                string message = StringTableManager.GetString(MenuLockType.DimensionBreak);
                AlarmManager.instance.AlarmClientMessage(message);
            }
            return false;
        }

        //이벤트던전
        if (IsPopupDungeonListRegiond(regionID) == true)
        {
            // Regions that pop up a dungeon list (daily and lost island) need both the
            // daily-dungeon menu unlocked and a currently valid event for the region.
            if (CanOpenMenuByDungeonClear(MenuLockType.DailyDungeon) == false)
            {
                if (isShowAlarm == true)
                {
                    AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.DailyDungeon));
                }

                return false;
            }

            GameEventInfo data;
            if (EventManager.instance.IsValidEventRegion(regionID, out data) == false)
            {
                if (isShowAlarm == true)
                {
                    string message = StringTableManager.GetString(MenuLockType.DailyDungeonEventTime);
                    AlarmManager.instance.AlarmClientMessage(message);
                }

                return false;
            }
        }

        if (PossibleEnterRegion(regionID) == false)
        {
            return false;
        }

        var routeList = RouteDataManager.GetRoutesInRegion(regionID, true, true);
        // Only the first route returned is checked. If its predgId is valid, that dungeon must be
        // cleared before the region opens.
        if (routeList.Count > 0 && Global.IsValidValue(routeList[0].predgId) == true && DungeonManager.instance.isClearDungeon(routeList[0].predgId) == false)
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// True only for regions whose type is DailyDungeon or LostIsland. Unknown region ids give
	/// false.
	/// </summary>
	public static bool IsPopupDungeonListRegiond(int regionID)
	{
		RegionData region = RegionDataManager.GetData(regionID);
		if (region == null)
			return false;
		
		RegionType type = (RegionType)region.regionType;
		if (type == RegionType.DailyDungeon || type == RegionType.LostIsland)
			return true;
			
		return false;
	}

    /// <summary>
    /// Unlike the other checks, isShowAlarm defaults to true here. The dungeon's mapPrefeb decides
    /// the mission conditions for the quest type, and each condition present must hold for the team
    /// currently played.
    /// </summary>
    public static bool CanChallengeDungeonEnter(int dungeonID, DungeonMissionType questType, bool isShowAlarm = true)
    {
        DungeonData dungeonData = DungeonDataManager.GetData(dungeonID);

        LoadSubDataManager loadSubData= new LoadSubDataManager();
        completedMissonInfo missionInfo;
        loadSubData.CheckIntoEnterDungeonClear(dungeonData.mapPrefeb, questType, out missionInfo);
        loadSubData = null;

        // When IsNotCompareMissionInfo is true there are no conditions to compare, so entry is
        // allowed.
        if (missionInfo.IsNotCompareMissionInfo == false)
        {
            long creatureInstanceId = -1L;
            int dataId = -1;
            InventoryCreatureData creature = null;

            if (Global.IsValidValue(missionInfo.characterID) == true)
            {
                bool isFindSpecialCreature = false;
                // Scans all five slots without stopping early. One matching creature anywhere in
                // the team is enough, and empty slots are skipped.
                for (int index = 0; index < 5; ++index)
                {
                    creatureInstanceId = AttackTeamManager.instance.GetMember(AttackTeamManager.instance.playedTeamIndex, index);

                    if (Global.IsInvalidValue(creatureInstanceId) == true)
                        continue;

                    creature = InventoryCreatureManager.instance.GetItem(creatureInstanceId);
                    dataId = creature.dataId;
                    if (IsSameCreature(missionInfo.characterID, dataId) == true)
                    {
                        isFindSpecialCreature = true;
                    }
                }
                
                if (isFindSpecialCreature == false)
                {
                    CreatureData missionCharacter = CreatureDataManager.GetData(missionInfo.characterID);
                    if (isShowAlarm == true)
                    {
                        string message = string.Format(StringTableManager.GetString(ClientMessage.ChallengeDungeonTryAsSpecialCreature), missionCharacter.name);
                        AlarmManager.instance.AlarmClientMessage(message);
                    }
                    return false;
                }
            }

            if (missionInfo.jobType != JobType.None)
            {
                bool isFindSpecialCreature = true;
                // This loop starts as true and stops at the first filled slot with another job, so
                // every filled slot must share the job. A team with no filled slots passes.
                for (int index = 0; index < 5; ++index)
                {
                    creatureInstanceId = AttackTeamManager.instance.GetMember(AttackTeamManager.instance.playedTeamIndex, index);

                    if (Global.IsInvalidValue(creatureInstanceId) == true)
                        continue;

                    creature = InventoryCreatureManager.instance.GetItem(creatureInstanceId);

                    if (missionInfo.jobType != creature.jobType)
                    {
                        isFindSpecialCreature = false;
                        break;
                    }
                }

                if (isFindSpecialCreature == false)
                {
                    if (isShowAlarm == true)
                    {
                        string message = string.Format(StringTableManager.GetString(ClientMessage.ChallengeDungeonTryAsAllJobType), StringTableManager.GetString(missionInfo.jobType));
                        AlarmManager.instance.AlarmClientMessage(message);
                    }
                    return false;
                }
            }

            // The selected lord battle skill must exist and be of type Attack. A missing skill
            // record fails just like one of the wrong type.
            if (missionInfo.IsUsingLordSkill == true)
            {
                ActiveData lordActiveSkill = ActiveDataManager.GetData(LordActiveSkillManager.instance.selectedBattleSkillID);
                if (lordActiveSkill == null || lordActiveSkill.effectType != CombatSkillType.Attack)
                {
                    if (isShowAlarm == true)
                        AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.SetLordAttackSkill));

                    return false;
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Picks the dungeon to suggest by priority. A valid material target comes first, then the most
    /// recent detail view, and otherwise the last dungeon possible in the current region.
    /// </summary>
    public static int GetEnterExpectDungeonID()
    {
        int dungeonID = -1;

        if (Global.IsValidValue(DungeonManager.instance.targetMaterialDungeonID) == true)
        {
            dungeonID = DungeonManager.instance.targetMaterialDungeonID;
        }
        else if (Global.IsValidValue(DungeonManager.instance.recentDungeonDetail) == true)
        {
            dungeonID = DungeonManager.instance.recentDungeonDetail;
        }
        else
        {
            dungeonID = DungeonManager.instance.GetLastPossibleDungeonInRegion(DungeonManager.instance.curRegionId);
        }

        return dungeonID;
    }

    /// <summary>
    /// Returns false for exactly four fixed dungeon ids and true for every other id.
    /// </summary>
    public static bool CanAttackTeamSetInTutorialDungeon(int dungeonID)
    {
        if (dungeonID == 1048592)
        {
            return false;
        }

        if (dungeonID == 1048608)
        {
            return false;
        }
        
        if (dungeonID == 1048624)
        {
            return false;
        }
        
        if (dungeonID == 1048640)
        {
            return false;
        }
        
        return true;
    }




    /// <summary>
    /// Appends the index after "Sub0", so 1 gives "Sub01". A two-digit index such as 10 gives
    /// "Sub010".
    /// </summary>
    public static string GetSubMissionStringAtIndex(int index)
    {
        return string.Format("Sub0{0}", index);
    }

    public static string GetMonsterListString(string dungeonName)
    {
        // Replaces every "Dungeon" in the name, so "Dungeon_03" becomes "MonsterList_03".
        return dungeonName.Replace("Dungeon", "MonsterList");
    }

    /// <summary>
    /// Reward count falls as the grade's enum value rises. A value of 0 gives 5 and a value of 2
    /// gives 3.
    /// </summary>
    public int GetRewardCountAsScoreGrade(ScoreGradeType type)
    {
        return 5 - (int)type;
	}


    /// <summary>
    /// Time is billed in blocks of count minutes, each costing gamecashPrice, and every started
    /// block counts in full. The level's completeCost fraction is then taken off, rounded up in the
    /// player's favour. The result is never below 1.
    /// </summary>
    public int CashForFinishExpedition(float leftTime)
    {
        ShopData shopData = ShopDataManager.GetData(1179649);
        float shopDataCashToTimeSecond = shopData.count * 60;

        // Example: count 10 gives 600 seconds per block. A leftTime of 1300 needs ceil(2.17) = 3
        // blocks, and at price 5 that costs 15 before the discount.
        int currentCash = Mathf.CeilToInt(leftTime / shopDataCashToTimeSecond);
        currentCash *= shopData.gamecashPrice;

        // With completeCost 0.2 the discount is 3.0 and the price drops to 12. A fraction of 1.0
        // or more would bring the price to zero or below, which the floor below turns into 1.
        float discountCash = currentCash * ExpeditionManager.instance.expeditionLevelTable.completeCost;
        currentCash -= Mathf.CeilToInt(discountCash);

        if (currentCash <= 0)
            currentCash = 1;

        return currentCash;
    }

    /// <summary>
    /// Level 10 is the ceiling. Only the step from 9 to 10 is gated, by clearing the
    /// ExpeditionLevel10UP dungeon.
    /// </summary>
    public static bool canExpeditionLevelup(bool isAlram = false)
    {
        if (ExpeditionManager.instance.expeditionLevel >= 10)
            return false;

        if (ExpeditionManager.instance.expeditionLevel == 9)
        {
            if (CanOpenMenuByDungeonClear(MenuLockType.ExpeditionLevel10UP) == false)
            {
                if (isAlram == true)
                {
                    AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.ExpeditionLevel10UP));
                }

                return false;
            }
        }

        return true;
    }

    public static int GetDungeonCost(int dungionID)
    {
        DungeonData dungeonData = DungeonDataManager.GetData(dungionID);
        return GetDungeonCost(dungeonData);
    }

    /// <summary>
    /// Infinity dungeons cost nothing once cleared. Otherwise the base stamina is reduced by a
    /// dungeon event and then by a region event, and the two discounts compound.
    /// </summary>
    public static int GetDungeonCost(DungeonData dungeonData)
    {
        if (instance.IsInfinityDungeon(dungeonData.regionId) == true &&
            DungeonManager.instance.isClearDungeon(dungeonData.dgId) == true)
        {
            return 0;
        }

        int cost = dungeonData.costStamina;

        GameEventInfo eventInfo = EventManager.instance.GetEventInfoFromDungeonID(dungeonData.dgId);
        if (eventInfo != null && eventInfo.IsValueEventDungeon(dungeonData.dgId) == true)
        {
            // Each discount truncates toward zero. For example, base 10 at rate 0.25 gives 7, and
            // a matching region event at 0.25 then gives 5.
            cost = (int)(cost * (1.0f - eventInfo.costStaminaRate));
        }

        eventInfo = EventManager.instance.GetEventInfoFromRegionID(dungeonData.regionId);
        if (eventInfo != null && eventInfo.IsValidEventRegion(dungeonData.regionId) == true)
        {
            cost = (int)(cost * (1.0f - eventInfo.costStaminaRate));
        }

        // A rate above 1 would make the cost negative, so it is clamped to 0.
        if (cost < 0)
        {
            cost = 0;
        }

        return cost;
    }

    /// <summary>
    /// Linear search of the shop table by id. Returns -1 when no product matches, because
    /// Array.Find then yields null.
    /// </summary>
    public static int GetShopProductPrice(int productId)
    {
        ShopData data = Array.Find<ShopData>(ShopDataManager.instance.data, delegate(ShopData e)
        {
            return (e.shopId == productId);
        });

        if (data == null)
            return -1;

        return data.gamecashPrice;
    }

    /// <summary>
    /// The first matching rule wins, so the order matters. Region 256 maps to Tutorial, then come
    /// the fixed server ids, then the popup-list regions and infinity, defense and normal-defense
    /// regions, and everything else is Normal.
    /// </summary>
    public static GameStageType GetGameStageTypeFromRegionId(int regionId)
    {
        if (regionId == 256)
        {
            return GameStageType.Tutorial;
        }

        if (regionId == (int)ServerDefinedID.RegionChallengeIsland)
        {
            return GameStageType.ChallengeIsland;
        }

        if (regionId == (int)ServerDefinedID.RegionPVP)
        {
            return GameStageType.PVP;
        }

        if (regionId == (int)ServerDefinedID.RegionDimensionBreak)
        {
            return GameStageType.DimensionBreak;
        }

		if (regionId == (int)ServerDefinedID.RegionGuildRaid)
		{
			return GameStageType.GuildRaidDungeon;
		}

        if (IsPopupDungeonListRegiond(regionId) == true)
        {
            return GameStageType.DailyDungeon;
        }

        if (instance.IsInfinityDungeon(regionId) == true)
        {
            return GameStageType.InfinityDungeon;
        }

        if (instance.IsDefenseDungeon(regionId) == true)
        {
            return GameStageType.Defense;
        }

        if (instance.IsDefenseNormalDungeon(regionId) == true)
        {
            return GameStageType.DefenseNormal;
        }

        return GameStageType.Normal;
    }

    /// <summary>
    /// Drops the last three hex digits of the dungeon id. For example, 0x101010 becomes "101010",
    /// then "101", then 257. The hex form must have at least three digits, or Remove throws.
    /// </summary>
    public static int GetRegionIdFromDungeonId(int dungeonID)
    {
        string strDungeonId = dungeonID.ToString("X");
        string strRegionId = strDungeonId.Remove(strDungeonId.Length - 3, 3);
        return DataFunc.ConvertHexU32(strRegionId);
    }

    /// <summary>
    /// Only dungeons whose derived region maps to the Tutorial stage block auto play.
    /// </summary>
    public static bool CanUseAutoPlayAtDungeon(int dungeonID)
    {
        int regionId = GetRegionIdFromDungeonId(dungeonID);
        GameStageType stageType = GetGameStageTypeFromRegionId(regionId);

        if (stageType == GameStageType.Tutorial)
            return false;

        return true;
    }

    /// <summary>
    /// Pre-increments the per-instance counter, so each call returns one more than the last and the
    /// first call returns the field's starting value plus one.
    /// </summary>
    public long GenerateInstanceID()
    {
        this.localInstanceID++;
        return this.localInstanceID;
    }

    /// <summary>
    /// The Hell region counts as an infinity dungeon only while isExistDawnHell reports it exists.
    /// Normal and Hard always count.
    /// </summary>
    public bool IsInfinityDungeon(int regionID)
    {
        if (DungeonInfinityManager.instance.isExistDawnHell() == true)
        {
            if (regionID == (int)ServerDefinedID.DungeonInfinityNormal ||
                regionID == (int)ServerDefinedID.DungeonInfinityHard ||
                regionID == (int)ServerDefinedID.DungeonInfinityHell)
            {
                return true;
            }
        }
        else
        {
            if (regionID == (int)ServerDefinedID.DungeonInfinityNormal ||
                regionID == (int)ServerDefinedID.DungeonInfinityHard)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Matches only RegionType.Defense. Normal-defense regions are tested separately by
    /// IsDefenseNormalDungeon.
    /// </summary>
    public bool IsDefenseDungeon(int regionID)
    {
        RegionData regionData = RegionDataManager.GetData(regionID);
        
        if (regionData == null)
            return false;

        if (regionData.regionType == (byte)RegionType.Defense)
            return true;

        return false;
    }

    public bool IsDefenseNormalDungeon(int regionID)
    {
        RegionData regionData = RegionDataManager.GetData(regionID);

        if (regionData == null)
            return false;

        if (regionData.regionType == (byte)RegionType.DefenseNormal)
            return true;

        return false;
    }

    public bool IsDefenseBossMonster(byte boss)
    {
        // Inclusive range on the enum values from Boss1 to Boss5.
        if( boss >= (int)DimensionRaidMonster.Boss1 && boss <= (int)DimensionRaidMonster.Boss5 ) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Max is returned as the result for unknown regions, and also for Hell while it does not
    /// exist.
    /// </summary>
    public DungeonInfinityLevelType GetInfinityLevelType(int regionID)
    {
        if (DungeonInfinityManager.instance.isExistDawnHell() == true)
        {
            switch (regionID)
            {
                case (int)ServerDefinedID.DungeonInfinityNormal: return DungeonInfinityLevelType.Normal;
                case (int)ServerDefinedID.DungeonInfinityHard: return DungeonInfinityLevelType.Hard;
                case (int)ServerDefinedID.DungeonInfinityHell: return DungeonInfinityLevelType.Hell;
            }
            return DungeonInfinityLevelType.Max;
        }

        switch (regionID)
        {
            case (int)ServerDefinedID.DungeonInfinityNormal: return DungeonInfinityLevelType.Normal;
            case (int)ServerDefinedID.DungeonInfinityHard: return DungeonInfinityLevelType.Hard;
        }

        return DungeonInfinityLevelType.Max;
    }

    /// <summary>
    /// The reverse of GetInfinityLevelType. Hell maps to its region whether or not it currently
    /// exists, and any other level, including Max, returns -1.
    /// </summary>
    public int GetInfinityDungoenRegionID(DungeonInfinityLevelType levelType)
    {
        switch (levelType)
        {
            case DungeonInfinityLevelType.Normal: return (int)ServerDefinedID.DungeonInfinityNormal;
            case DungeonInfinityLevelType.Hard: return (int)ServerDefinedID.DungeonInfinityHard;
            case DungeonInfinityLevelType.Hell: return (int)ServerDefinedID.DungeonInfinityHell;
        }

        return -1;
    }

    /// <summary>
    /// True when the dungeon id appears in DungeonInfinityManager's sideDungeonDataes list.
    /// </summary>
    public bool IsMirrorDungeon(int dungeonId)
    {
        return DungeonInfinityManager.instance.sideDungeonDataes.Exists(delegate(DungeonData e)
        {
            return e.dgId == dungeonId;
        }
        );
    }

    /// <summary>
    /// memebers is a flat array holding four slots per team, and the played team's block starts at
    /// playedTeamIndex * 4, so team 2 uses slots 8 to 11. Inventory kinds other than PVPTeam and
    /// Dimension always return true.
    /// </summary>
    public static bool canSaveAttackTeam(InventoryKind kind, long[] memebers, bool isShowAlarm = false)
    {
        if (kind == InventoryKind.PVPTeam)
        {
            int index = PVPManager.instance.myPVPTeam.playedTeamIndex * 4;
            
            bool isCanSave = true;

            for (int i = 0; i < 4; ++i)
            {
                // A PVP team is saved only when all four slots are filled.
                if (Global.IsInvalidValue(memebers[index + i]) == true)
                {
                    isCanSave = false;
                    break;
                }
            }

            if (isCanSave == false)
            {
                if (isShowAlarm == true)
                {
                    AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MessageBoxType.PVPTeam));
                }

                return false;
            }
            else
            {
                return true;
            }
        }
        else if (kind == InventoryKind.Dimension)
        {
            int index = DimensionBreakManager.instance.myDimensionTeam.playedTeamIndex * 4;

            for (int i = 0; i < 4; ++i)
            {
                // Dimension teams may have empty slots, but each filled slot's creature must have
                // dimensionHp other than zero.
                long instanceID = memebers[index + i];
                if (Global.IsInvalidValue(instanceID) == true)
                    continue;

                InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceID);

                if (creature.dimensionHp == 0)
                {
                    if (isShowAlarm == true)
                    {
                        AlarmManager.instance.AlarmClientMessage(ClientMessage.AttackTeamIncludeHPZero);
                    }

                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Each rebirth count from 0 to 4 has its own level table, and the maximum level is that
    /// table's row count. Any other count returns -1.
    /// </summary>
    public static int GetMaxLevelAsRebirth(int rebirthCount)
    {
        switch (rebirthCount)
        {
            case 0: return LevelTable1Manager.instance.data.Length;
            case 1: return LevelTable2Manager.instance.data.Length;
            case 2: return LevelTable3Manager.instance.data.Length;
            case 3: return LevelTable4Manager.instance.data.Length;
            case 4: return LevelTable5Manager.instance.data.Length;
        }

        return -1; 
    }
    
    /// <summary>
    /// Skill index 0 is always castable, even with a null creature. Other skills need a creature, a
    /// skill id other than -1 in that slot, and a grade and level that reach the learn requirement.
    /// </summary>
    public static bool IsCastableSkillAtJobLevel(InventoryCreatureData inventoryCreature, int skillIndex)
    {
        if (skillIndex == 0)
        {
            return true;
        }

        if (inventoryCreature == null)
        {
            return false;
        }

        if (inventoryCreature.skillId(skillIndex) == -1)
        {
            return false;
        }

        LearnSkillTable learnSkillLevelData = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(skillIndex);

        // Grade is compared first, and level only matters at equal grade. With a requirement of
        // grade 3, level 20, a creature at grade 4, level 1 passes, while one at grade 3, level 15
        // fails.
        if (learnSkillLevelData.grade > inventoryCreature.grade)
        {
            return false;
        }

        if (learnSkillLevelData.grade == inventoryCreature.grade && learnSkillLevelData.level > inventoryCreature.level)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Rises by 2000 per prior reset from a base of 2000 and is capped at 50000. Three resets cost
    /// 8000, and 24 or more reach the cap.
    /// </summary>
    public static int GetCostForMateryReset(int currentMasteryResetCount)
    {
        int cost = 2000 + currentMasteryResetCount * 2000;

        if (cost > 50000)
            cost = 50000;

        return cost;
    }

    /// <summary>
    /// disableMessage is always reset to empty and is filled only when needDisableMessage is true.
    /// Failure reasons are checked in order: creature missing, no rebirth data for the current
    /// count, then level too low.
    /// </summary>
    public static bool CanRebirthCreature(long instanceId, bool needDisableMessage, out string disableMessage)
    {
        disableMessage = string.Empty;

        InventoryCreatureData creature = InventoryCreatureManager.instance.GetItem(instanceId);
        if (creature == null)
        {
            if (needDisableMessage == true)
            {
                disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_NOT_FOUND_CREATURE_CODE);
            }
            return false;
        }

        CreatureRebirth creatureRebirth = CreatureRebirthManager.GetRebirthData(creature.rebirthCount, (int)creature.data.creatureId);
        // A missing rebirth row for the creature's current rebirth count is reported as the
        // maximum rebirth count being reached.
        if (creatureRebirth == null)
        {
            if (needDisableMessage == true)
            {
                disableMessage = StringTableManager.GetString(ErrorCodes.ERROR_MAX_REBIRTH_COUNT);
            }
            return false;
        }

        if (creatureRebirth.level > creature.level)
        {
            if (needDisableMessage == true)
            {
                disableMessage = StringTableManager.GetString(ClientMessage.LowLevel);
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// A menu opens once its unlock dungeon is cleared. If GetDungeonIDAsOpenMenu gives no valid
    /// id, the menu stays locked.
    /// </summary>
    public static bool CanOpenMenuByDungeonClear(MenuLockType menuLockType)
    {
        int dungeonId = GetDungeonIDAsOpenMenu(menuLockType);

        if (Global.IsValidValue(dungeonId) == true)
        {
            return DungeonManager.instance.isClearDungeon(dungeonId);
        }

        return false;
    }

    /// <summary>
    /// Several menus share one unlock dungeon, so clearing it opens all of them together.
    /// DailyDungeon is read from the first route's predgId instead of a fixed id, and unlisted
    /// types return -1.
    /// </summary>
    public static int GetDungeonIDAsOpenMenu(MenuLockType type)
    {
        switch (type)
        {
            case MenuLockType.DailyDungeon: { RouteData data = RouteDataManager.instance.GetFirstCooCooDungeonData(); return data.predgId; }
        case MenuLockType.LostIsland: { return 1057104; }
            case MenuLockType.PotentailGradeUP: { return 1048640; }
            case MenuLockType.EXPCompose: { return 1052976; }
            case MenuLockType.Rebirth: { return 1052976; }
            case MenuLockType.EquipSet: { return 1052688; }
            case MenuLockType.LordMenu: { return 1052928; }
            case MenuLockType.Shop: { return 1052720; }
            case MenuLockType.Friend: { return 1052688; }
            case MenuLockType.LordSkill: { return 1052784; }
            case MenuLockType.ExpeditionLevel10UP: { return 1057104; }
            case MenuLockType.GameMenus: { return 1048640; }
            case MenuLockType.AttackTeamSlot2: { return 1048608; }
            case MenuLockType.AttackTeamSlot3: { return 1052688; }
            case MenuLockType.AttackTeamSlot4: { return 1052736; }
            case MenuLockType.AttackTeamSlot5: { return 1052960; }
            case MenuLockType.SubScenario: { return 1048608; }
            case MenuLockType.AttackTeamSet: { return 1052976; }
            case MenuLockType.PVP: { return 1056832; }
            case MenuLockType.Expedition: { return 1052816; }
            case MenuLockType.DimensionBreak: { return 1060992; }
            case MenuLockType.Laboratory: { return 1052736; }
            case MenuLockType.InfinityDungeon: { return 1065296; }
            case MenuLockType.ChattingSumit: { return 1052688; }
            case MenuLockType.Guild: { return 1056896; }
            case MenuLockType.RepeatPlay: { return 1057104; }
            case MenuLockType.Defense: { return 1060928;}
      }

        return -1;
    }

    /// <summary>
    /// A dgId of -1 gives an empty name. If the region has rgNumOnoff above 0, the name is prefixed
    /// with the region name and dungeon number, for example "Forest-3 Cave".
    /// </summary>
    public string GetDungeonName(DungeonData dungeonData, RegionData regionData)
    {
        if (dungeonData.dgId == -1)
            return string.Empty;

        if (regionData != null)
        {
            if (regionData.rgNumOnoff > 0)
            {
                return string.Format("{0}-{1} {2}", regionData.regionName, dungeonData.dgNo, dungeonData.dgName);
            }
        }

        return dungeonData.dgName;
    }
}
