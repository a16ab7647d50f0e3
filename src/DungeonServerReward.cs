using System;

using System.Collections.Generic;

/// <summary>
/// One reward entry shown for a score grade. instanceID and rewardTableID start at -1 until a
/// constructor or AddRewardInfo fills them. inventoryData stays null until SetRewardAddtionalData
/// links an owned inventory object to it.
/// </summary>
public class ScoreGradeReward : ICloneable{
    public RewardType rewardType;
    public long instanceID = -1;
    public int rewardTableID = -1;
    public InventoryDataBase inventoryData;
    public int rewardCount;
    public int rewardLevel;
    public ScoreGradeReward()
    {

    }

    /// <summary>
    /// Builds the entry from a RewardObject. reward_type is mapped through EnumFunctions, and code
    /// goes through DataFunc.ConvertHexU32 to give the table id that SetRewardAddtionalData later
    /// compares against dataId. instanceID keeps -1 and inventoryData keeps null here.
    /// </summary>
    public ScoreGradeReward(RewardObject rewardObject)
    {
        rewardType = EnumFunctions.instance.GetRewardType(rewardObject.reward_type);
        rewardCount = rewardObject.count;
        rewardLevel = rewardObject.level;
        rewardTableID = DataFunc.ConvertHexU32(rewardObject.code);
    }

    /// <summary>
    /// Member-wise copy. The inventoryData reference is shared with the clone rather than
    /// duplicated, so changes to that inventory object show through both entries.
    /// </summary>
    public object Clone()
    {
        return new ScoreGradeReward
        {
            rewardType = this.rewardType,
            instanceID = this.instanceID,
            inventoryData = this.inventoryData,
            rewardCount = this.rewardCount,
            rewardLevel = this.rewardLevel,
            rewardTableID = this.rewardTableID
        };
    }
}

/// <summary>
/// Progress of one creature after a run, filled by DungeonServerReward.RewardCreatureStatus.
/// currentEXP and currentLevel are the new values, rewardEXP is the exp handed out, and rewardLevel
/// is the number of levels gained.
/// </summary>
public class RewardCreatureStatus
{
    private long                            _instanceID;
    private int                             _currentEXP;
    private int                             _rewardEXP;
    private int                             _currentLevel;
    private int                             _rewardLevel;

    public RewardCreatureStatus()
    {
    }

    public long instanceID
    {
        get { return _instanceID; }
        set { _instanceID = value; }
    }

    public int currentEXP
    {
        get { return _currentEXP; }
        set { _currentEXP = value; }
    }

    public int rewardEXP
    {
        get { return _rewardEXP; }
        set { _rewardEXP = value; }
    }

    public int currentLevel
    {
        get { return _currentLevel; }
        set { _currentLevel = value; }
    }

    public int rewardLevel
    {
        get { return _rewardLevel; }
        set { _rewardLevel = value; }
    }
}

/// <summary>
/// A monster newly obtained in a run. DungeonServerReward.RewardNewCreature sets instanceID from
/// invenMonster.instanceId, so the two agree when created there.
/// </summary>
public class RewardNewCreature
{
    private long                            _instanceID;
    private InventoryMonsterData            _invenMonster;
    private bool                            _isNewProfile;

    public RewardNewCreature()
    {
    }

    public long instanceID
    {
        get { return _instanceID; }
        set { _instanceID = value; }
    }

    public InventoryMonsterData invenMonster
    {
        get { return _invenMonster; }
        set { _invenMonster = value; }
    }

    public bool isNewProfile
    {
        get { return _isNewProfile; }
        set { _isNewProfile = value; }
    }
}

/// <summary>
/// A gene with the count gained from one reward. It is built by DungeonServerReward.RewardGene, or
/// reused as the single FirstClearReward.rewardGene slot.
/// </summary>
public class RewardGene
{
    private GeneData                        _geneData;
    private int                             _rewardCount;

    public RewardGene()
    {
    }

    public GeneData geneData
    {
        get { return _geneData; }
        set { _geneData = value; }
    }

    public int rewardCount
    {
        get { return _rewardCount; }
        set { _rewardCount = value; }
    }
}

/// <summary>
/// A piece of equipment newly obtained in a run. instanceID mirrors inventoryEquipment.instanceId
/// when it is built by DungeonServerReward.RewardNewEquipment.
/// </summary>
public class RewardNewEquipment
{
    private long                            _instanceID;
    private InventoryEquipmentData          _inventoryEquipment;

    public RewardNewEquipment()
    {
    }

    public long instanceID
    {
        get { return _instanceID; }
        set { _instanceID = value; }
    }

    public InventoryEquipmentData inventoryEquipment
    {
        get { return _inventoryEquipment; }
        set { _inventoryEquipment = value; }
    }
}


/// <summary>
/// An inventory item paired with the count handed out for it, as appended by
/// DungeonServerReward.RewardNewItem.
/// </summary>
public class RewardNewItem
{
    private InventoryItemData               _invenItem;
    private int                             _rewardCount;

    public RewardNewItem()
    {
    }

    public InventoryItemData invenItem
    {
        get { return _invenItem; }
        set { _invenItem = value; }
    }

    public int rewardCount
    {
        get { return _rewardCount; }
        set { _rewardCount = value; }
    }
}

/// <summary>
/// Rewards granted only for a first clear. ID fields use -1 for "none" and counts use 0.
/// DungeonServerReward.ClearReward restores exactly these defaults, so a new default here must be
/// added there too.
/// </summary>
public class FirstClearReward
{
    private bool                            _isFirstClear;
    private int                             _firstRewardGold;
    private int                             _firstRewardCash;
    private int                             _firstRewardManaStone;
    private int                             _firstRewardLordEXP;
    private int                             _firstRewardStaminaPVP;

    private RecruitType                     _recuritType        = RecruitType.None;
    private long                            _firstRewardCreatureID = -1;
    private long                            _firstRewardEquipmentID = -1;
    private long                            _firstRewardMonsterID = -1;
    private long                            _firstRewardItemID = -1;
    private int                             _firstRewardItemCount;
    private int                             _firstRewardGachaID = -1;
    private int                             _firstRewardGachaCount;
    private int                             _firstRewardSetGachaID = -1;
    private int                             _firstRewardSetGachaCount;
    /// <summary>
    /// Created once and exposed only through a getter. Callers change its fields rather than
    /// replace it, which is why Clone and ClearReward copy or reset geneData and rewardCount one by
    /// one.
    /// </summary>
    private RewardGene                      _rewardGene         = new RewardGene();

    public FirstClearReward()
    {
    }

    public bool isFirstClear
    {
        get { return _isFirstClear; }
        set { _isFirstClear = value; }
    }

    public int firstRewardGold
    {
        get { return _firstRewardGold; }
        set { _firstRewardGold = value; }
    }

    public int firstRewardCash
    {
        get { return _firstRewardCash; }
        set { _firstRewardCash = value; }
    }

    public int firstRewardManaStone
    {
        get { return _firstRewardManaStone; }
        set { _firstRewardManaStone = value; }
    }

    public int firstRewardLordEXP
    {
        get { return _firstRewardLordEXP; }
        set { _firstRewardLordEXP = value; }
    }

    public int firstRewardPVPStamina
    {
        get { return _firstRewardStaminaPVP; }
        set { _firstRewardStaminaPVP = value; }
    }

    public RecruitType recuritType
    {
        get { return _recuritType; }
        set { _recuritType = value; }
    }

    public long firstRewardCreatureID
    {
        get { return _firstRewardCreatureID; }
        set { _firstRewardCreatureID = value; }
    }

    public long firstRewardEquipmentID
    {
        get { return _firstRewardEquipmentID; }
        set { _firstRewardEquipmentID = value; }
    }

    public long firstRewardMonsterID
    {
        get { return _firstRewardMonsterID; }
        set { _firstRewardMonsterID = value; }
    }

    public long firstRewardItemID
    {
        get { return _firstRewardItemID; }
        set { _firstRewardItemID = value; }
    }

    public int firstRewardItemCount
    {
        get { return _firstRewardItemCount; }
        set { _firstRewardItemCount = value; }
    }

    public int firstRewardGachaID
    {
        get { return _firstRewardGachaID; }
        set { _firstRewardGachaID = value; }
    }

    public int firstRewardGachaCount
    {
        get { return _firstRewardGachaCount; }
        set { _firstRewardGachaCount = value; }
    }

    public int firstRewardSetGachaID
    {
        get { return _firstRewardSetGachaID; }
        set { _firstRewardSetGachaID = value; }
    }

    public int firstRewardSetGachaCount
    {
        get { return _firstRewardSetGachaCount; }
        set { _firstRewardSetGachaCount = value; }
    }

    public RewardGene rewardGene
    {
        get { return _rewardGene; }
    }
}

/// <summary>
/// Collects everything one dungeon result hands out. The Reward* and DungeonLordReward methods fill
/// it. AlignDungeonScoreGradeReward then matches the preview entries against the new equipment and
/// monsters and consumes them. ClearReward resets it for the next run.
/// </summary>
public class DungeonServerReward : ICloneable
{
    /// <summary>
    /// New monsters waiting to be matched. SetRewardAddtionalData removes an entry once it binds it
    /// to a score grade entry.
    /// </summary>
    private List<RewardNewCreature>         _rewardNewCreatures         = new List<RewardNewCreature>();
    private List<RewardCreatureStatus>      _rewardCreatureStatusContainer = new List<RewardCreatureStatus>();
    /// <summary>
    /// New equipment waiting to be matched. Entries are consumed the same way as the monster list.
    /// </summary>
    private List<RewardNewEquipment>        _rewardNewEquipments        = new List<RewardNewEquipment>();
    
    private FirstClearReward                _firstClearReward           = new FirstClearReward();
    /// <summary>
    /// Starts as an empty PvpReward but can become null through SetPVPOffenseRewardData(null) or
    /// ClearReward, so readers of pvpOffenseReward must allow null.
    /// </summary>
    private PvpReward                       _pvpOffenseReward           = new PvpReward();
    private List<RewardNewItem>             _rewardItemContainer        = new List<RewardNewItem>();

    /// <summary>
    /// Lord-level rewards. Only DungeonLordReward and DimensionBreakLordReward set these, and each
    /// keeps a value only when the new one is positive.
    /// </summary>
    private int                             _rewardLordLevel;
    private int                             _rewardBattleMasteryPoint;
    private int                             _rewardSupportMasteryPoint;
    private int                             _rewardLordEXP;
    private int                             _rewardGold;
    private int                             _rewardCash;
    private int                             _rewardManaStone;
    private int                             _rewardCoin;
    private int                             _returnStamina;
    private int                             _rewardEventCoin = 0;
    private List<RewardGene>                _rewardGeneDataContainer    = new List<RewardGene>();
    private List<InventoryCreatureData>     _rewardGeneCreatureContainer= new List<InventoryCreatureData>();

    /// <summary>
    /// Entries to display. AlignDungeonScoreGradeReward appends matched preview entries, and
    /// AddRewardInfo appends freshly built ones such as returned stamina.
    /// </summary>
    private List<ScoreGradeReward>          _scoreGradeRewardContainer = new List<ScoreGradeReward>();
    /// <summary>
    /// Null until set from outside. Unlike the list entries, Clone gives the copy its own
    /// ScoreGradeReward through ScoreGradeReward.Clone.
    /// </summary>
    private ScoreGradeReward                _coocooBoxReward;
    public ScoreGradeType                   scoreType = ScoreGradeType.None;

    /// <summary>
    /// Raised by RewardFirstClear on the LordUserManager instance when a gacha or set gacha count
    /// is positive.
    /// </summary>
    private bool                            _isNeedShowCheckMailMessageBox = false;

    public DungeonServerReward()
    {
    }

    /// <summary>
    /// The getters return the live lists, so anything a caller adds or removes changes this object
    /// directly.
    /// </summary>
    public List<RewardNewCreature> rewardNewCreatures
    {
        get { return _rewardNewCreatures; }
    }

    public List<RewardCreatureStatus> rewardCreatureStatusContainer
    {
        get { return _rewardCreatureStatusContainer; }
    }

    public List<RewardNewEquipment> rewardNewEquipments
    {
        get { return _rewardNewEquipments; }
    }

    public FirstClearReward firstClearReward
    {
        get { return _firstClearReward; }
    }

    public PvpReward pvpOffenseReward
    {
        get { return _pvpOffenseReward; }
    }

    public List<RewardNewItem> rewardItemContainer
    {
        get { return _rewardItemContainer; }
    }

    public int rewardLordLevel
    {
        get { return _rewardLordLevel; }
    }

    public int rewardBattleMasteryPoint
    {
        get { return _rewardBattleMasteryPoint; }
    }

    public int rewardSupportMasteryPoint
    {
        get { return _rewardSupportMasteryPoint; }
    }

    public int rewardLordEXP
    {
        get { return _rewardLordEXP; }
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

    public int returnStamina
    {
        get { return _returnStamina; }
    }

    public int rewardEventCoin
    {
        get { return _rewardEventCoin; }
        set{ _rewardEventCoin = value;}
    }

    public List<RewardGene> rewardGeneDataContainer
    {
        get { return _rewardGeneDataContainer; }
    }

    public List<InventoryCreatureData> rewardGeneCreatureContainer
    {
        get { return _rewardGeneCreatureContainer; }
    }

    public List<ScoreGradeReward> scoreGradeRewardContainer
    {
        get { return _scoreGradeRewardContainer; }
    }

    public ScoreGradeReward coocooBoxReward
    {
        get { return _coocooBoxReward; }
        set { _coocooBoxReward = value; }
    }

    public bool isNeedShowCheckMailMessageBox
    {
        get { return _isNeedShowCheckMailMessageBox; }
        set { _isNeedShowCheckMailMessageBox = value; }
    }

    /// <summary>
    /// Stores each value only when it is positive. Zero or negative leaves the earlier value, and a
    /// positive one overwrites rather than adds. For example, gold 300 then gold 0 leaves 300,
    /// while gold 300 then gold 200 leaves 200. rewardLordLevel arrives as a byte and is widened to
    /// int.
    /// </summary>
    public void DungeonLordReward(byte rewardLordLevel, int rewardBattleMasteryPoint, int rewardSupportMasteryPoint, int rewardEXP, int rewardGold, int rewardManaStone, int returnStamina)
    {
        if (0 < rewardLordLevel)
        {
            this._rewardLordLevel = rewardLordLevel;
        }

        if (0 < rewardBattleMasteryPoint)
        {
            this._rewardBattleMasteryPoint = rewardBattleMasteryPoint;
        }

        if (0 < rewardSupportMasteryPoint)
        {
            this._rewardSupportMasteryPoint = rewardSupportMasteryPoint;
        }

        if (0 < rewardEXP)
        {
            _rewardLordEXP = rewardEXP;
        }

        if (0 < rewardGold)
        {
            _rewardGold = rewardGold;
        }

        if (0 < rewardManaStone)
        {
            _rewardManaStone = rewardManaStone;
        }

        if (0 < returnStamina)
        {
            _returnStamina = returnStamina;
            // Returned stamina is also added as a display entry, passed positionally as count =
            // stamina, table id -1, level 1, instance id -1 and no inventory data. Each positive
            // call appends another entry.
            AddRewardInfo(RewardType.Stamina, _returnStamina, -1, 1 ,-1, null);
        }
    }

    /// <summary>
    /// Uses the same positive-only overwrite rule for gold, cash, mana stone and coin. Unlike
    /// DungeonLordReward, it appends no display entry.
    /// </summary>
    public void DimensionBreakLordReward(int rewardGold, int rewardCash, int rewardManaStone, int rewardCoin)
    {
        if (0 < rewardGold)
        {
            _rewardGold = rewardGold;
        }

        if (0 < rewardCash)
        {
            _rewardCash = rewardCash;
        }

        if (0 < rewardManaStone)
        {
            _rewardManaStone = rewardManaStone;
        }

        if (0 < rewardCoin)
        {
            _rewardCoin = rewardCoin;
        }
    }

    /// <summary>
    /// Records one creature's result and writes the new exp and level into its inventory data. A
    /// second call for an instanceID already recorded returns at once without updating anything. A
    /// creature missing from InventoryCreatureManager records nothing.
    /// </summary>
    public void RewardCreatureStatus(long instanceID, int currentGrade, int currentEXP, int currentLevel, int rewardEXP)
    {
        foreach (RewardCreatureStatus rewardCreatureStatus in rewardCreatureStatusContainer)
        {
            if (rewardCreatureStatus.instanceID == instanceID)
            {
                return;
            }
        }

        InventoryCreatureData invenCreature = InventoryCreatureManager.instance.GetItem(instanceID);
        if (invenCreature == null) return;

        RewardCreatureStatus rewardCreatureStatus2 = new RewardCreatureStatus();
        rewardCreatureStatus2.instanceID = instanceID;
        rewardCreatureStatus2.currentEXP = currentEXP;

        // The old level must be captured before the inventory copy is overwritten below. The
        // level-up event, the skill check and the refresh test all compare against it.
        int prevLv = invenCreature.level;

        rewardCreatureStatus2.currentLevel = currentLevel;
        EventGenerator.instance.UpdateCreatureLevelUP(invenCreature.dataId, prevLv, currentLevel);

        rewardCreatureStatus2.rewardEXP    = rewardEXP;
        // Computed before invenCreature.level is overwritten, so this is the number of levels
        // gained. Level 12 rising to 15 gives 3. Moving this after the assignment below would
        // always give 0.
        rewardCreatureStatus2.rewardLevel  = currentLevel - invenCreature.level;
        rewardCreatureStatusContainer.Add(rewardCreatureStatus2);

        invenCreature.exp = currentEXP;
        invenCreature.level = currentLevel;
        // Runs after the inventory copy holds the new exp and level, with the previous and new
        // levels passed in.
        GameRule.NotifyOpenSkill(instanceID, currentGrade, prevLv, currentGrade, rewardCreatureStatus2.currentLevel);

        // Dynamic data is refreshed only when the level actually rose. An equal level, as in
        // ReadyInfoOnRewardFail, skips it.
        if (rewardCreatureStatus2.currentLevel > prevLv)
        {
            invenCreature.UpdateDynamicData();
        }
    }

    /// <summary>
    /// Appends without checking for duplicates. inventoryMonster must be non-null because its
    /// instanceId is read.
    /// </summary>
    public void RewardNewCreature(InventoryMonsterData inventoryMonster)
    {
        RewardNewCreature rewardNewCreature = new RewardNewCreature();
        rewardNewCreature.instanceID = inventoryMonster.instanceId;
        rewardNewCreature.invenMonster = inventoryMonster;
        rewardNewCreatures.Add(rewardNewCreature);
    }

    /// <summary>
    /// Appends without checking for duplicates. inventoryEquipment must be non-null because its
    /// instanceId is read.
    /// </summary>
    public void RewardNewEquipment(InventoryEquipmentData inventoryEquipment)
    {
        RewardNewEquipment rewardNewEquipment = new RewardNewEquipment();
        rewardNewEquipment.instanceID = inventoryEquipment.instanceId;
        rewardNewEquipment.inventoryEquipment = inventoryEquipment;
        rewardNewEquipments.Add(rewardNewEquipment);
    }

    /// <summary>
    /// Works out how many genes were gained by comparing the new total in geneInfo with the local
    /// haveCount, then hands the info to GeneDataManager. With have 3 and gene_count 5 the count is
    /// 2. When gene_count is not above haveCount, the count becomes the remainder up to needCount
    /// plus gene_count. With need 10, have 8 and gene_count 1, that gives 2 + 1 = 3.
    /// </summary>
    public RewardGene RewardGene(GeneInfo geneInfo)
    {
        RewardGene rewardGene = new RewardGene();

        int geneID = DataFunc.ConvertHexU32(geneInfo.gene_code);
        // GetGeneData must return an entry here, since its haveCount is read on the next line.
        rewardGene.geneData = GeneDataManager.instance.GetGeneData(geneID);
        rewardGene.rewardCount = geneInfo.gene_count - rewardGene.geneData.haveCount;
        if (rewardGene.rewardCount <= 0)
            rewardGene.rewardCount = (rewardGene.geneData.needCount - rewardGene.geneData.haveCount) + geneInfo.gene_count;

        _rewardGeneDataContainer.Add(rewardGene);
        // The count is derived before UpdateGene is called, so haveCount above still holds the
        // local value from before this reward.
        GeneDataManager.instance.UpdateGene(geneInfo);

        return rewardGene;
    }

    /// <summary>
    /// Stores the creature as given, with no duplicate check.
    /// </summary>
    public void RewardGeneCreature(InventoryCreatureData invenCreature)
    {
        _rewardGeneCreatureContainer.Add(invenCreature);
    }

    /// <summary>
    /// Appends the item and count as given. Unlike SetRewardAddtionalData's Item case, nothing is
    /// looked up here.
    /// </summary>
    public void RewardNewItem(InventoryItemData invenItem, int rewardCount)
    {
        RewardNewItem rewardItem = new RewardNewItem();
        rewardItem.invenItem = invenItem;
        rewardItem.rewardCount = rewardCount;
        rewardItemContainer.Add(rewardItem);
    }

    /// <summary>
    /// Records the first-clear rewards and applies the object rewards to the inventory managers at
    /// once. Numeric rewards follow the positive-only rule. Object rewards are taken only when
    /// their info is non-null, and for creature, equipment, monster and gene only when the id or
    /// code passes Global.IsValidValue.
    /// </summary>
    public void RewardFirstClear(bool firstClear,
                                    int rewardGold, int rewardCash, int manaStone, int lordEXP, int pvpStamina, RecruitType recuritType,
                                    CreatureInfo rewardCreatureInfo, EquipmentInfo rewardEquipmentInfo,
                                    MonsterInfo rewardMonsterInfo, ItemInfo rewardItemInfo,
                                    GachaInfo rewardGachaInfo, GachaSetInfo rewardSetGachaInfo ,GeneInfo rewardGene)
    {
        firstClearReward.isFirstClear = firstClear;
        // Funnel statistics are sent only on a first clear and only for the four dungeon ids
        // listed. Any other dungeon sends none.
        if (firstClear)
        {
            switch (DungeonManager.instance.curDungeonId)
            {
                case 1048592:
                    GameStatistics.instance.SendFunnel("콧수염섬1 던전 결과창", true, true);
                    break;

                case 1048608:
                    GameStatistics.instance.SendFunnel("콧수염섬2 던전 결과창", true, true);
                    break;

                case 1048624:
                    GameStatistics.instance.SendFunnel("콧수염섬3 던전 결과창", true, true);
                    break;

                case 1048640:
                    GameStatistics.instance.SendFunnel("콧수염섬 스토리 결과", true, true);
                    break;
            }
        }

        if (0 < rewardGold)
        {
            firstClearReward.firstRewardGold = rewardGold;
        }

        // Cash is also reported to GameStatistics. The other numeric rewards are only stored.
        if (0 < rewardCash)
        {
            firstClearReward.firstRewardCash = rewardCash;
            GameStatistics.instance.Cash("던전 보상", rewardCash);
        }
        if (0 < manaStone)
        {
            firstClearReward.firstRewardManaStone = manaStone;
        }

        if (0 < lordEXP)
        {
            firstClearReward.firstRewardLordEXP = lordEXP;
        }

        if (0 < pvpStamina)
        {
            firstClearReward.firstRewardPVPStamina = pvpStamina;
        }

        // The creature is added to inventory and reported. recuritType is stored only in this
        // branch, so it stays RecruitType.None when no valid creature comes with the reward.
        if (rewardCreatureInfo != null && Global.IsValidValue(rewardCreatureInfo.crs_idx))
        {
            firstClearReward.firstRewardCreatureID = rewardCreatureInfo.crs_idx;
            firstClearReward.recuritType = recuritType;
            InventoryCreatureData rewardCreature = new InventoryCreatureData(rewardCreatureInfo, LordType.Game);
            InventoryCreatureManager.instance.AddItem(rewardCreature);
            GameStatistics.instance.OptainCreature("던전", rewardCreature);
        }

        // The equipment is added and marked as newly obtained by its instanceId.
        if (rewardEquipmentInfo != null && Global.IsValidValue(rewardEquipmentInfo.equip_idx))
        {
            firstClearReward.firstRewardEquipmentID = rewardEquipmentInfo.equip_idx;
            InventoryEquipmentData rewardEquipment = new InventoryEquipmentData(rewardEquipmentInfo);
            InventoryEquipmentManager.instance.AddItem(rewardEquipment);
            InventoryEquipmentManager.instance.SaveNewEquipmentOptain(rewardEquipment.instanceId);
        }

        // The monster is added, marked as newly obtained and reported to statistics.
        if (rewardMonsterInfo != null && Global.IsValidValue(rewardMonsterInfo.mon_idx))
        {
            firstClearReward.firstRewardMonsterID = rewardMonsterInfo.mon_idx;
            InventoryMonsterData rewardMonster = new InventoryMonsterData(rewardMonsterInfo);
            InventoryMonsterManager.instance.AddItem(rewardMonster);
            InventoryMonsterManager.instance.SaveNewCreatureOptain(rewardMonster.instanceId);
            GameStatistics.instance.OptainMonster("던전 보상", rewardMonsterInfo);
        }

        // firstRewardItemCount keeps the gained count. The caller's ItemInfo then has its
        // item_count raised by the count already held, so UpdateItem receives the total. Having 4
        // and gaining 3 passes 7. This branch checks only for null, not Global.IsValidValue.
        if (rewardItemInfo != null)
        {
            firstClearReward.firstRewardItemID      = rewardItemInfo.item_idx;
            firstClearReward.firstRewardItemCount   = rewardItemInfo.item_count;
            int itemId = DataFunc.ConvertHexU32(rewardItemInfo.item_code);
            int haveCount = InventoryItemManager.instance.GetItemCount(itemId);
            rewardItemInfo.item_count += haveCount;
            InventoryItemManager.instance.UpdateItem(rewardItemInfo);
        }

        if (rewardGachaInfo != null)
        {
            firstClearReward.firstRewardGachaID     = DataFunc.ConvertHexU32(rewardGachaInfo.gacha_code);
            firstClearReward.firstRewardGachaCount  = rewardGachaInfo.gacha_count;
            if(firstClearReward.firstRewardGachaCount > 0)
            {
                // The flag is set on the instance LordUserManager holds, not on this object unless
                // they are the same one. The mail notification is raised alongside it.
                LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox = true;
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
            }
        }

        if (rewardSetGachaInfo != null)
        {
            firstClearReward.firstRewardSetGachaID = DataFunc.ConvertHexU32(rewardSetGachaInfo.gacha_set_code);
            firstClearReward.firstRewardSetGachaCount = rewardSetGachaInfo.gacha_set_count;

            if (firstClearReward.firstRewardSetGachaCount > 0)
            {
                LordUserManager.instance.dungeonServerReward.isNeedShowCheckMailMessageBox = true;
                EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.MailNewRewardGet, true);
            }
        }

        // Adds the gained genes to the local haveCount directly instead of going through
        // UpdateGene. If the total reaches needCount and InventoryCreatureManager has no item
        // under geneID, needCount is subtracted. With need 10, have 8 and a gain of 4, the total
        // is 12, which drops to 2. If that item exists, it stays at 12.
        if (rewardGene != null && Global.IsValidValue(rewardGene.gene_code))
        {
            int geneID = DataFunc.ConvertHexU32(rewardGene.gene_code);
            GeneData geneData = GeneDataManager.instance.GetGeneData(geneID);
            firstClearReward.rewardGene.geneData = geneData;
            firstClearReward.rewardGene.rewardCount = rewardGene.gene_count;
            geneData.haveCount += rewardGene.gene_count;

            if (geneData.haveCount >= geneData.needCount && InventoryCreatureManager.instance.GetItem(geneID) == null)
                geneData.haveCount = geneData.haveCount - geneData.needCount;

            GameStatistics.instance.OptainGene(rewardGene.gene_code);
        }

        // Runs for the current dungeon whether or not this is a first clear.
        LordActiveSkillManager.instance.ProcessNewLordSkillDirection(DungeonManager.instance.curDungeonId);
    }

    /// <summary>
    /// Null clears the stored reward. Otherwise the data is copied into the existing object, or a
    /// new one if it was cleared, so the caller's PvpReward is not kept.
    /// </summary>
    public void SetPVPOffenseRewardData(PvpReward offenseReward)
    {
        if (offenseReward == null)
        {
            _pvpOffenseReward = null;
            return;
        }

        if (_pvpOffenseReward == null)
        {
            _pvpOffenseReward = new PvpReward();
        }

        offenseReward.CopyTo(_pvpOffenseReward);
    }

    /// <summary>
    /// Prepares a failed result. It wipes every reward, then records each member of the played
    /// attack team with its current exp and level and 0 reward exp, which gives a rewardLevel of 0.
    /// Each valid member id must exist in InventoryCreatureManager, because its fields are read
    /// directly.
    /// </summary>
    public void ReadyInfoOnRewardFail()
    {
        ClearReward();

        int teamIndex = AttackTeamManager.instance.playedTeamIndex;
        // The team is walked over a fixed five slots. Empty slots return an invalid id and are
        // skipped.
        for (int i = 0; i < 5; ++i)
        {
            long creatureID = AttackTeamManager.instance.GetMember(teamIndex, i);

            if (Global.IsInvalidValue(creatureID))
            {
                continue;
            }

            InventoryCreatureData invenCreature = InventoryCreatureManager.instance.GetItem(creatureID);

            RewardCreatureStatus(creatureID, invenCreature.grade, invenCreature.exp, invenCreature.level, 0);
        }
    }

    /// <summary>
    /// Decides how many preview entries the achieved grade earns, then keeps those the server
    /// result can back. Guild raids map the raid score to a grade, and other stages use
    /// ScoreManager.curGrade. The entries added are the same objects as in the preview list, so the
    /// ids and inventory data filled in also appear there.
    /// </summary>
    public void AlignDungeonScoreGradeReward()
    {

        List<ScoreGradeReward> curPreviewRewards = LordUserManager.instance.dungeonClientReward.rewardPreviewList;

        int rewardCount = 0;
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            int currPoint = BattleManager.instance.raidScoreManager.currentPoint;
            GuildRaidScoreGradeType gradeType = GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(currPoint);

            rewardCount = ScoreManager.instance.GetRewardCount(gradeType);
        }
        else
        {
            rewardCount = ScoreManager.instance.GetRewardCount(ScoreManager.instance.curGrade);
        }

        // Never reads past the preview list. A grade worth 3 rewards with only 2 previews checks
        // 2.
        if(rewardCount > curPreviewRewards.Count)
        {
            rewardCount = curPreviewRewards.Count;            
        }

        for (int i = 0; i < rewardCount; i++)
        {
            ScoreGradeReward curReward = curPreviewRewards[i];
            // An entry that finds no matching new equipment or monster is dropped from display.
            if (SetRewardAddtionalData(curReward) == true)
            {
                _scoreGradeRewardContainer.Add(curReward);
            }
        }
    }

    /// <summary>
    /// Links a preview entry to what the result actually granted and returns whether to show it.
    /// Equipment takes the first new piece with the same table id, and a monster must also match
    /// the level. Each match is removed from its list, so two entries with the same table id bind
    /// to two different objects. Only these two types can return false.
    /// </summary>
    public bool SetRewardAddtionalData(ScoreGradeReward scoreGradeReward)
    {
        switch (scoreGradeReward.rewardType)
        {
            case RewardType.Equipment:
                for (int i = 0; i < rewardNewEquipments.Count; i++)
                {
                    InventoryEquipmentData eqvenData = rewardNewEquipments[i].inventoryEquipment;
                    if (eqvenData.dataId != scoreGradeReward.rewardTableID)
                    {
                        continue;
                    }
                    scoreGradeReward.instanceID = eqvenData.instanceId;
                    scoreGradeReward.inventoryData = eqvenData;
                    // Safe to remove inside the loop because the method returns immediately after.
                    rewardNewEquipments.RemoveAt(i);
                    return true;
                }

                break;
            case RewardType.Monster:

                for (int i = 0; i < rewardNewCreatures.Count; i++)
                {
                    InventoryMonsterData monsterData = rewardNewCreatures[i].invenMonster;
                    if (monsterData.dataId != scoreGradeReward.rewardTableID)
                    {
                        continue;
                    }
                    if (monsterData.level != scoreGradeReward.rewardLevel)
                    {
                        continue;
                    }
                    scoreGradeReward.instanceID = monsterData.instanceId;
                    scoreGradeReward.inventoryData = monsterData;
                    rewardNewCreatures.RemoveAt(i);
                    return true;
                }
                break;

            case RewardType.Item:

                // The item is looked up by table id among items already held and always reports
                // success. The lookup must find the item, since its instanceId is read.
                InventoryItemData invenData = InventoryItemManager.instance.GetItem(scoreGradeReward.rewardTableID);
                scoreGradeReward.instanceID = invenData.instanceId;
                scoreGradeReward.inventoryData = invenData;

                return true;
            case RewardType.Gold:

                // Gold covered by a grade entry is taken out of _rewardGold and floored at 0. With
                // 500 gold, a 200 entry leaves 300, and a 700 entry leaves 0.
                _rewardGold -= scoreGradeReward.rewardCount;
                if (_rewardGold < 0)
                {
                    _rewardGold = 0;
                }

                return true;

            default:
                return true;
        }
        // Reached only when an Equipment or Monster entry found no match.
        return false;
    }

    /// <summary>
    /// Builds an entry from the given values, appends it to the display list and returns the same
    /// object, so the caller can still edit what is shown. Defaults are count 1, level 1, no table
    /// or instance id and no inventory data.
    /// </summary>
    public ScoreGradeReward AddRewardInfo(RewardType rewardType, int rewardCount = 1, int rewardTableID = -1, int rewardLevel = 1, long instanceID = -1, InventoryDataBase inventoryData = null)
    {
        ScoreGradeReward data = new ScoreGradeReward();

        data.rewardType     = rewardType;
        data.rewardCount    = rewardCount;
        data.rewardTableID  = rewardTableID;
        data.rewardLevel    = rewardLevel;
        data.instanceID     = instanceID;
        data.inventoryData  = inventoryData;

        _scoreGradeRewardContainer.Add(data);
        return data;
    }

    /// <summary>
    /// Copies into a fresh object. The lists are new, but their elements are added as they are, so
    /// entries of the reward classes here are shared between original and copy. coocooBoxReward and
    /// the PvP reward get their own copies. When the original's PvP reward is null, the copy keeps
    /// the empty PvpReward from its field initializer instead of null.
    /// </summary>
    public object Clone()
    {
        DungeonServerReward clone = new DungeonServerReward();

        for (int i = 0; i < rewardNewCreatures.Count; i++)
        {
            clone.rewardNewCreatures.Add(rewardNewCreatures[i]);
        }

        for (int i = 0; i < _rewardCreatureStatusContainer.Count; i++)
        {
            clone.rewardCreatureStatusContainer.Add(_rewardCreatureStatusContainer[i]);
        }

        for (int i = 0; i < rewardNewEquipments.Count; i++)
        {
            clone.rewardNewEquipments.Add(rewardNewEquipments[i]);
        }

        for (int i = 0; i < _rewardGeneDataContainer.Count; i++)
        {
            clone.rewardGeneDataContainer.Add(_rewardGeneDataContainer[i]);
        }

        for (int i = 0; i < _rewardGeneCreatureContainer.Count; i++)
        {
            clone.rewardGeneCreatureContainer.Add(_rewardGeneCreatureContainer[i]);
        }

        for (int i = 0; i < rewardItemContainer.Count; i++)
        {
            clone.rewardItemContainer.Add(rewardItemContainer[i]);
        }

        for (int i = 0; i < _scoreGradeRewardContainer.Count; i++)
        {
            clone.scoreGradeRewardContainer.Add(_scoreGradeRewardContainer[i]);
        }

        if (_coocooBoxReward != null)
        {
            clone.coocooBoxReward = _coocooBoxReward.Clone() as ScoreGradeReward; 
        }

        if (_pvpOffenseReward != null)
        {
            clone._pvpOffenseReward = new PvpReward();
            _pvpOffenseReward.CopyTo(clone._pvpOffenseReward);
        }

        // firstClearReward has no setter, so its fields are copied into the copy's own instance
        // one by one. The gene's geneData reference stays shared.
        clone.firstClearReward.isFirstClear = this.firstClearReward.isFirstClear;
        clone.firstClearReward.firstRewardGold = this.firstClearReward.firstRewardGold;
        clone.firstClearReward.firstRewardCash = this.firstClearReward.firstRewardCash;
        clone.firstClearReward.firstRewardManaStone = this.firstClearReward.firstRewardManaStone;
        clone.firstClearReward.firstRewardLordEXP = this.firstClearReward.firstRewardLordEXP;
        clone.firstClearReward.firstRewardPVPStamina = this.firstClearReward.firstRewardPVPStamina;
        clone.firstClearReward.recuritType = this.firstClearReward.recuritType;
        clone.firstClearReward.firstRewardCreatureID = this.firstClearReward.firstRewardCreatureID;
        clone.firstClearReward.firstRewardEquipmentID = this.firstClearReward.firstRewardEquipmentID;
        clone.firstClearReward.firstRewardMonsterID = this.firstClearReward.firstRewardMonsterID;
        clone.firstClearReward.firstRewardItemID = this.firstClearReward.firstRewardItemID;
        clone.firstClearReward.firstRewardItemCount = this.firstClearReward.firstRewardItemCount;
        clone.firstClearReward.firstRewardGachaID = this.firstClearReward.firstRewardGachaID;
        clone.firstClearReward.firstRewardGachaCount = this.firstClearReward.firstRewardGachaCount;
        clone.firstClearReward.firstRewardSetGachaID = this.firstClearReward.firstRewardSetGachaID;
        clone.firstClearReward.firstRewardSetGachaCount = this.firstClearReward.firstRewardSetGachaCount;
        clone.firstClearReward.rewardGene.geneData = this.firstClearReward.rewardGene.geneData;
        clone.firstClearReward.rewardGene.rewardCount = this.firstClearReward.rewardGene.rewardCount;

        clone._rewardLordLevel          = this._rewardLordLevel;
        clone._rewardBattleMasteryPoint = this._rewardBattleMasteryPoint;
        clone._rewardSupportMasteryPoint= this._rewardSupportMasteryPoint;
        clone._rewardLordEXP            = this._rewardLordEXP;
        clone._rewardGold               = this._rewardGold;
        clone._rewardCash               = this._rewardCash;
        clone._rewardManaStone          = this._rewardManaStone;
        clone._rewardCoin               = this._rewardCoin;
        clone._returnStamina            = this._returnStamina;
        clone._rewardEventCoin          = this._rewardEventCoin;
        clone.scoreType                 = this.scoreType;
        clone._isNeedShowCheckMailMessageBox = this._isNeedShowCheckMailMessageBox;


        return clone;
    }

    /// <summary>
    /// Puts every field back to its starting value. Lists are cleared in place, so callers holding
    /// them see them empty. Unlike a fresh object, the PvP reward becomes null rather than an empty
    /// PvpReward.
    /// </summary>
    public void ClearReward()
    {
        rewardNewCreatures.Clear();
        _rewardCreatureStatusContainer.Clear();
        rewardNewEquipments.Clear();
        _rewardGeneDataContainer.Clear();
        _rewardGeneCreatureContainer.Clear();
        rewardItemContainer.Clear();
        _scoreGradeRewardContainer.Clear();
        _coocooBoxReward = null;
        _pvpOffenseReward = null;

        // The firstClearReward instance is kept and its fields are reset to the same -1 and 0
        // defaults its field initializers use.
        firstClearReward.isFirstClear           = false;
        firstClearReward.firstRewardGold        = 0;
        firstClearReward.firstRewardCash        = 0;
        firstClearReward.firstRewardManaStone   = 0;
        firstClearReward.firstRewardLordEXP     = 0;
        firstClearReward.firstRewardPVPStamina  = 0;
        firstClearReward.recuritType            = RecruitType.None;
        firstClearReward.firstRewardCreatureID  = -1;
        firstClearReward.firstRewardEquipmentID = -1;
        firstClearReward.firstRewardMonsterID   = -1;
        firstClearReward.firstRewardItemID      = -1;
        firstClearReward.firstRewardItemCount   = 0;
        firstClearReward.firstRewardGachaID     = -1;
        firstClearReward.firstRewardGachaCount  = 0;
        firstClearReward.firstRewardSetGachaID  = -1;
        firstClearReward.firstRewardSetGachaCount = 0;
        firstClearReward.rewardGene.geneData    = null;
        firstClearReward.rewardGene.rewardCount = 0;

        _rewardLordLevel                = 0;
        _rewardBattleMasteryPoint       = 0;
        _rewardSupportMasteryPoint      = 0;
        _rewardLordEXP                  = 0;
        _rewardGold                     = 0;
        _rewardCash                     = 0;
        _rewardManaStone                = 0;
        _rewardCoin                     = 0;
        _returnStamina                  = 0;
        _rewardEventCoin                = 0;
        scoreType                       = ScoreGradeType.None;
        _isNeedShowCheckMailMessageBox  = false;
    }
}
