/*
 * Holds the player's expedition state as a process-wide singleton: an expedition level with its
 * level-table row, a list of expedition slots, and the reward from the last finished expedition.
 * Server data comes in through SetExpeditionLevel, which sizes the slot list from the level table,
 * and through UpdateExpedition, which fills the slot at the server's slot index and reschedules
 * that slot's completion push. The lookup helpers scan the slot list in order and return the first
 * match. ExpeditionServerReward works out reward amounts by comparing fresh server lord and
 * creature data with the cached client values, before that cache is overwritten.
 */
using System.Collections.Generic;

public class ExpeditionManager
{
    /// <summary>
    /// Zero means no level has been set since start or the last Clear; SetExpeditionLevel uses this
    /// to avoid treating the first level it receives as a level up.
    /// </summary>
    private short _expeditionLevel = 0;
    private byte _activeSlotCount = 0;
    private ExpeditionLevelTable _expeditionLevelTable = null;
    /// <summary>
    /// Position in this list is the server's slot number. The list only grows: Clear and
    /// RemoveExpedition reset entries in place, so indices stay stable.
    /// </summary>
    private List<ExpeditionInfo> _expeditionContainer = new List<ExpeditionInfo>();
    private long _mercenaryID = -1;
    private ExpeditionServerReward _expeditionServerReward = new ExpeditionServerReward();

    private ExpeditionManager() {}
    /// <summary>
    /// Built once when the class is first used; the private constructor means every caller shares
    /// this one instance.
    /// </summary>
    private static readonly ExpeditionManager _instance = new ExpeditionManager();

    public List<ExpeditionInfo> expeditionContainer { get { return _expeditionContainer; } }
    public short expeditionLevel { get { return _expeditionLevel; } }
    public byte activeSlotCount { get { return _activeSlotCount; } }
    public ExpeditionLevelTable expeditionLevelTable { get { return _expeditionLevelTable; } }
    public long mercenaryID { get { return _mercenaryID; } set { _mercenaryID = value; } }
    public ExpeditionServerReward expeditionServerReward { get { return _expeditionServerReward; } }

    public static ExpeditionManager instance { get { return _instance; } }

    /// <summary>
    /// Resets every slot with Init but keeps them all in the list, so a later SetExpeditionLevel
    /// adds slots only if the table asks for more than the current count.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            _expeditionContainer[i].Init();
        }

        _expeditionServerReward.ClearReward();
        _mercenaryID = -1;
        _expeditionLevel = 0;
        _activeSlotCount = 0;
        _expeditionLevelTable = null;
    }

    /// <summary>
    /// Forwards to each slot's own Update, including slots that have been reset and hold no
    /// expedition.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            _expeditionContainer[i].Update();
        }
    }

    /// <summary>
    /// Invalid values and the level already stored are ignored, so the table lookup, slot growth
    /// and events happen only on a real change.
    /// </summary>
    public void SetExpeditionLevel(short level)
    {
        if (Global.IsInvalidValue(level))
        {
            return;
        }

        if (_expeditionLevel == level)
        {
            return;
        }

        _expeditionLevelTable = ExpeditionLevelTableManager.GetDataWithValue(1, level);
        if (_expeditionContainer.Count < expeditionLevelTable.slot)
        {
            // Adds exactly the missing count, e.g. 2 existing slots and a table slot of 4 adds 2 new
            // initialized slots.
            for (int i = _expeditionContainer.Count; i < expeditionLevelTable.slot; ++i)
            {
                ExpeditionInfo expedition = new ExpeditionInfo();
                expedition.Init();
                _expeditionContainer.Add(expedition);
            }

        }

        bool isLevelUp = false;
        // The level-up event fires only when an earlier level was known and the new one is higher.
        // For example, 0 to 3 (first load) fires nothing, 3 to 4 fires, and 4 to 3 fires nothing.
        if (_expeditionLevel != 0 && _expeditionLevel < level)
        {
            // level up
            isLevelUp = true;

        }

        _expeditionLevel = level;
        // Set after the slot loop, which sizes the addition from the existing slots.
        _activeSlotCount = expeditionLevelTable.slot;
        
        if (isLevelUp)
        {
            GameStatistics.instance.ExpeditionLevelUp();

            EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.LevelUp, -1);
        }
    }

    /// <summary>
    /// Returns null when the server slot index is at or past the current slot count. Otherwise it
    /// overwrites that slot with the server fields and returns the same object.
    /// </summary>
    public ExpeditionInfo UpdateExpedition(ExpeditionGroupInfo expeditionGroupInfo)
    {
        ExpeditionInfo expedition = GetExpeditionAtIndex(expeditionGroupInfo.ex_slot);
        if (expedition == null)
        {
            return null;
        }

        expedition.expeditionID = expeditionGroupInfo.ex_idx;
        expedition.regionID = DataFunc.ConvertHexU32(expeditionGroupInfo.region_code);
        expedition.myMercenaryID = expeditionGroupInfo.my_crs_idx;
        expedition.expeditionArtifactType = (ExpeditionArtifactType)expeditionGroupInfo.artifact_type;
        // One second is added, and any negative result is clamped to 0. For example, 59 left
        // seconds become 60, and -5 becomes -4, then 0.
        float leftTime = expeditionGroupInfo.left_seconds + 1.0f;
        if (leftTime < 0)
        {
            leftTime = 0;
        }
        expedition.leftTime = leftTime;
        // Records the game clock when leftTime was taken, so later countdowns can be measured from
        // this moment.
        expedition.postUpdateTime = GameRule.totalSecond;
        // 원정 소요시간은 분단위
        expedition.totalTime = expeditionGroupInfo.ex_time * 60.0f; // 분 -> 초

        // 용병친구가 있는 경우는
        if (expeditionGroupInfo.friend_idx_1 != Global.INVALID_VALUE_LONG)
        {
            // A friend slot is written only when the server sends a valid friend ID; otherwise
            // that slot keeps whatever it held before.
            CreatureInfo creatureInfo = MakeFriendMercenaryInfo(expeditionGroupInfo.crs_code_1, (byte)expeditionGroupInfo.crs_level_1
                , (byte)expeditionGroupInfo.crs_grade_1);
            InventoryCreatureData mercenary = new InventoryCreatureData(creatureInfo,LordType.Game);

            expedition.SetFriendID(0, expeditionGroupInfo.friend_idx_1);
            expedition.SetFriendMercenary(0, mercenary);
        }

        if (expeditionGroupInfo.friend_idx_2 != Global.INVALID_VALUE_LONG)
        {
            CreatureInfo creatureInfo = MakeFriendMercenaryInfo(expeditionGroupInfo.crs_code_2, (byte)expeditionGroupInfo.crs_level_2
                , (byte)expeditionGroupInfo.crs_grade_2);

            InventoryCreatureData mercenary = new InventoryCreatureData(creatureInfo,LordType.Game);
            expedition.SetFriendID(1, expeditionGroupInfo.friend_idx_2);
            expedition.SetFriendMercenary(1, mercenary);
        }

        // Runs after all fields, including the friends, are set, so the status is worked out from
        // the complete update.
        expedition.UpdateStatus();

        // Any push reserved by an earlier update is cancelled first, so each slot keeps at most
        // one pending completion push.
        if (Global.IsValidValue(expedition.finishPushID))
        {
            NetworkManager.instance.CancelLocalPush(expedition.finishPushID);
        }
        if (expedition.leftTime > 0)
        {
            LocalPushType pushType = expedition.expeditionArtifactType == ExpeditionArtifactType.None ? LocalPushType.Expedition_Normal : LocalPushType.Expedition_Artifact;
            // Rounds up so the push never comes early. For example, 61 seconds left gives 2
            // minutes, and 60 gives 1.
            int leftTimeMinute = UnityEngine.Mathf.CeilToInt(expedition.leftTime / 60.0f);
            string regionName = RegionDataManager.GetData(expedition.regionID).regionName;
            expedition.finishPushID = NetworkManager.instance.ReserveLocalPushForExpedition(pushType, leftTimeMinute, regionName);
        }

        return expedition;
    }

    /// <summary>
    /// The server sends only code, level and grade for a friend's creature, so the rest is filled
    /// with fixed values: instance index 0, passive level 1 and mastery 1.0.
    /// </summary>
    private CreatureInfo MakeFriendMercenaryInfo(string creatureCode, byte creatureLevel, byte creatureGrade)
    {
        CreatureInfo creatureInfo = new CreatureInfo();
        creatureInfo.crs_idx = 0;
        creatureInfo.crs_code = creatureCode;
        creatureInfo.crs_level = creatureLevel;
        creatureInfo.experience = 0; // 별도의 EXP 정보는 없음.
        creatureInfo.grade = creatureGrade;
        creatureInfo.passive_level = 1;
        creatureInfo.mastery = 1.0f;

        return creatureInfo;
    }
    /// <summary>
    /// This overload matches on expeditionID. It is chosen only for long arguments; an int argument
    /// picks the regionID overload below.
    /// </summary>
    public ExpeditionInfo GetExpedition(long expeditionID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].expeditionID == expeditionID)
            {
                return _expeditionContainer[i];
            }
        }

        return null;
    }

    public ExpeditionInfo GetExpedition(int regionID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].regionID == regionID)
            {
                return _expeditionContainer[i];
            }
        }

        return null;
    }

    public ExpeditionInfo GetExpeditionFromMyMercenary(long instanceID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].myMercenaryID == instanceID)
            {
                return _expeditionContainer[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Checks friend slots 0 and 1 of each expedition and returns the first expedition holding that
    /// friend.
    /// </summary>
    public ExpeditionInfo GetExpeditionFromFriendID(long instanceID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            for (int j = 0; j < 2; ++j)
            {
                ExpeditionInfo expedition = _expeditionContainer[i];
                if (expedition.GetFriendID(j) == instanceID)
                {
                    return expedition;
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// Only the upper bound is checked against the count.
    /// </summary>
    public ExpeditionInfo GetExpeditionAtIndex(int expeditionIndex)
    {
        if (expeditionIndex >= _expeditionContainer.Count)
        {
            return null;
        }

        return _expeditionContainer[expeditionIndex];
    }

    public int GetExpeditionIndex(long expeditionID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].expeditionID == expeditionID)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// True when any slot's own mercenary matches. A friend's mercenary placed in a slot does not
    /// count.
    /// </summary>
    public bool HaveMemberInExpedition(long creatureInstanceID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].myMercenaryID == creatureInstanceID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Resets every matching slot with Init instead of removing it, so the other slots keep their
    /// indices.
    /// </summary>
    public void RemoveExpedition(long expeditionID)
    {
        for (int i = 0; i < _expeditionContainer.Count; ++i)
        {
            if (_expeditionContainer[i].expeditionID == expeditionID)
            {
                _expeditionContainer[i].Init();
            }
        }
    }

    /// <summary>
    /// Needs expeditionLevelTable, which is null until SetExpeditionLevel has run. Formula: (1 +
    /// clear progress + mastery bonus) × (1 + table normalReward). For example, 0.5 progress, 0.1
    /// bonus and 0.2 normalReward give 1.6 × 1.2 = 1.92.
    /// </summary>
    public decimal GetExpectNormalRewardRate(int regionID)
    {
        float regionClearProgressRate = DungeonManager.instance.GetRegionClear(regionID).progressRate;

        decimal expeditionRewardRate = 1.0m + (decimal)regionClearProgressRate + (decimal)LordUserManager.instance.lordData.lordMasteryPower.expeditionRewardRateUp;

        expeditionRewardRate *= (1.0m + (decimal)expeditionLevelTable.normalReward);
        return expeditionRewardRate;
    }
}

/// <summary>
/// Stores what the last expedition reward gave, as amounts gained, for display after ProcessReward
/// runs; ClearReward sets expeditionIndex to -1.
/// </summary>
public class ExpeditionServerReward
{
    private int _expeditionIndex;
    private int _rewardGold;
    private int _rewardCash;
    private int _rewardManaStone;
    private int _rewardCoin;
    private GeneInfo _rewardGene;
    private CreatureInfo _rewardGeneCreature;
    private ItemInfo _rewardItem;
    private int _rewardEventCoin;
    private byte _rewardLordLevel;
    private int _rewardLordEXP;
    private int _rewardCreatureEXP;
    private byte _rewardCreatureLevel;
    private ExpeditionArtifactType _expeditionArtifactType = ExpeditionArtifactType.None;

    public ExpeditionServerReward()
    {
    }

    public int expeditionIndex
    {
        get { return _expeditionIndex; }
        set { _expeditionIndex = value; }
    }

    public int rewardGold
    {
        get { return _rewardGold; }
    }

    public int rewardCash
    {
        get { return _rewardCash; }
    }

    public int rewardManaStone
    {
        get { return _rewardManaStone; }
    }

    public int rewardCoin
    {
        get { return _rewardCoin; }
    }

    public GeneInfo rewardGene
    {
        get { return _rewardGene; }
    }

    public CreatureInfo rewardGeneCreature
    {
        get { return _rewardGeneCreature; }
    }

    public ItemInfo rewardItem
    {
        get { return _rewardItem; }
    }
    
    public int rewardEventCoin
    {
        get { return _rewardEventCoin; }
    }

    public byte rewardLordLevel
    {
        get { return _rewardLordLevel; }
    }

    public int rewardLordEXP
    {
        get { return _rewardLordEXP; }
    }

    public int rewardCreatureEXP
    {
        get { return _rewardCreatureEXP; }
    }

    public byte rewardCreatureLevel
    {
        get { return _rewardCreatureLevel; }
    }

    public ExpeditionArtifactType expeditionArtifactType
    {
        get { return _expeditionArtifactType; }
    }
    
    public void ClearReward()
    {
        _expeditionIndex = -1;
        _rewardGold = 0;
        _rewardCash = 0;
        _rewardManaStone = 0;
        _rewardCoin = 0;
        _rewardGene = null;
        _rewardGeneCreature = null;
        _rewardItem = null;
        _rewardEventCoin = 0;
        _rewardLordLevel = 0;
        _rewardLordEXP = 0;
        _rewardCreatureEXP = 0;
        _rewardCreatureLevel = 0;
        _expeditionArtifactType = ExpeditionArtifactType.None;
    }

    /// <summary>
    /// Each amount is the difference between the new server LordInfo and the cached lordUser or
    /// lordData values. For this reason UpdateServerData is called only after all of these
    /// differences are taken; calling it earlier would make every difference zero.
    /// </summary>
    public void ProcessReward(ExpeditionInfo expeditionInfo, byte index, int usedCash, LordInfo lordInfo, CreatureInfo creatureInfo, 
        int eventCoin, GeneInfo geneInfo, CreatureInfo geneCreatureInfo, ItemInfo itemInfo)
    {
        LordUser lordUser = LordUserManager.instance.lordUser;
        LordData lordData = LordUserManager.instance.lordData;
        int gold = lordInfo.gold;
        // A negative cash_gold from the server means the cached cashGold is used instead.
        gold += lordInfo.cash_gold >= 0 ? lordInfo.cash_gold : lordUser.cashGold;
        _rewardGold = gold - lordUser.gold;
        GameStatistics.instance.Gold("원정대", _rewardGold);

        bool isPurchaseReward = (usedCash > 0 ? true : false);
        if (isPurchaseReward)
        {
            GameStatistics.instance.CashConsume("상점", 0x120001.ToString("X"), usedCash);
        }

        int cash = lordInfo.jewelry;
        cash += lordInfo.cash_jewelry >= 0 ? lordInfo.cash_jewelry : lordUser.cashJewelry;
        // usedCash is added back so that cash spent on the paid reward does not hide the gain. For
        // example, 60 total jewels, 20 used and 70 cached gives 10.
        _rewardCash = cash + usedCash - lordUser.cash;
        if (_rewardCash > 0) // 캐시가 감소하는 현상이 발생하므로 증가분만 표시
        {
            GameStatistics.instance.Cash("원정대", _rewardCash);
        }
        else
        {
            _rewardCash = 0;
        }

        // Unlike cash, mana stone and coin differences are not clamped and may be negative.
        _rewardManaStone = lordInfo.manastone - lordUser.manaStone;
        GameStatistics.instance.Manastone("원정대", _rewardManaStone);
        _rewardCoin = (int)(lordInfo.coin - lordUser.coin);
        GameStatistics.instance.Coin("원정대", _rewardCoin);

        // Called while lordData still holds the old level, so the old and new lord levels can both
        // be passed in.
        GUIManager.instance.rewardManager.LordLevelUpReward(lordData.lordLevel, lordInfo.lord_level, lordInfo.max_stamina, lordInfo.bt_lord_point, lordInfo.ut_lord_point);

        _rewardGene = geneInfo;
        _rewardGeneCreature = geneCreatureInfo;
        _rewardItem = itemInfo;
        _rewardLordLevel = (byte)(lordInfo.lord_level - lordData.lordLevel);
        _rewardLordEXP = lordInfo.experience - lordData.exp;
        // The cached creature is read for its old level and exp, then overwritten with the server
        // values. fromLevel keeps the old level for the level-up event and the skill-unlock check.
        InventoryCreatureData inventoryCreatureData = InventoryCreatureManager.instance.GetItem(creatureInfo.crs_idx);
        _rewardCreatureLevel = (byte)(creatureInfo.crs_level - inventoryCreatureData.level);
        _rewardCreatureEXP = creatureInfo.experience - inventoryCreatureData.exp;
        int fromLevel = inventoryCreatureData.level;
        inventoryCreatureData.level = creatureInfo.crs_level;
        inventoryCreatureData.exp = creatureInfo.experience;
        EventGenerator.instance.UpdateCreatureLevelUP(inventoryCreatureData.dataId, fromLevel, creatureInfo.crs_level);

        if (_rewardCreatureLevel > 0)
        {
            // Derived creature data is recomputed only when the level actually rose.
            inventoryCreatureData.UpdateDynamicData();
        }

        _rewardEventCoin = eventCoin;

        GameRule.NotifyOpenSkill(inventoryCreatureData.instanceId, inventoryCreatureData.grade, fromLevel
                                        , inventoryCreatureData.grade, inventoryCreatureData.level);

        _expeditionArtifactType = expeditionInfo.expeditionArtifactType;

        LordFlag resValue = LordUserManager.instance.UpdateServerData(lordInfo, false);
        EventGenerator.instance.UpdateLordInfo(resValue, LordFlagParameter.None);

        GameStatistics.instance.RewardExpedition(expeditionInfo.regionID, isPurchaseReward);

        // 마무리할때, 원정대 인덱스를 바꿔줌
        _expeditionIndex = index;
        // The slot index is set last, just before the Reward event, so listeners read the finished
        // reward together with its slot.
        EventGenerator.instance.UpdateExpeditionEvent(ExpeditionEvent.Reward, _expeditionIndex);
    }
}
