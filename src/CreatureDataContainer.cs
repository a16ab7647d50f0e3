/*
 * Holds one creature's combat data: the base CreatureData record, optional MonsterData overrides,
 * grade rewards, phase values, five potentials, five skill slots, fifteen equipment slots and two
 * soul gear slots. The full constructor assigns mdata first and then calls CreateData, which loads
 * the record and decides the character type from mdata; only after that does InitDataAsMonster
 * apply monster level and skill levels. Most stat properties read and write straight through to
 * data, and many setters only take effect in debug mode. Set bonuses are worked out by counting
 * equipped pieces per set group, with equipment and soul gear counted apart.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Implements the container interfaces; the turn and game lifecycle members at the end are empty,
/// so this type keeps no per-turn state.
/// </summary>
public class CreatureDataContainer : IBasicDataContainer, IDataContainer, ICharDataContainer
{
    private LordType _lordBelongType;
    private CharacterType _characterType;
    private JobType _jobType;
    private int _numbering;
    /// <summary>
    /// Default job level until CreateData overwrites it from the creature numbering info.
    /// </summary>
    private byte _jobLevel = 1;
    /// <summary>
    /// ObscuredInt converts implicitly to and from int, so the level property can return and store
    /// it like a plain int.
    /// </summary>
    protected ObscuredInt _level = 1;
    /// <summary>
    /// Grade starts at 1, so rebirthCount starts at 0.
    /// </summary>
    private ObscuredByte _grade = 1;
    /// <summary>
    /// Five potential slots; both constructors fill every slot with a new PotentialData, so the
    /// lookup loops below can read .type without null checks.
    /// </summary>
    protected PotentialData[] _potentials = new PotentialData[5];

    /// <summary>
    /// Phase values all start at 1 and are only read and written through the phase properties
    /// further down.
    /// </summary>
    private float _phaseAP = 1;
    private float _phaseDR = 1;
    private float _phaseDGR = 1;
    private float _phaseCR = 1;
    private float _phaseMPRegen = 1;
    private float _phaseMovePoint = 1;
    private float _phaseMastery = 1;
    private float _phaseHR = 1;
    private float _phaseCAR = 1;
    private float _phaseCADR = 1;

    /// <summary>
    /// Per-slot skill levels, indexed like skillIndex (0 to 4); the effective level of a slot is
    /// base plus bonus.
    /// </summary>
    protected ObscuredInt[] skillBaseLevel = new ObscuredInt[] { 1, 1, 1, 1, 1 };
    /// <summary>
    /// Bonus levels stay 0 unless InitDataAsMonster copies in a special-spawn skill bonus.
    /// </summary>
    protected ObscuredInt[] skillBonusLevel = new ObscuredInt[] { 0, 0, 0, 0, 0 };

    /// <summary>
    /// The ConstUp values are plain storage with no logic here; outside code sets and reads them
    /// through the matching properties.
    /// </summary>
    private int _mpConstUpFromHP;
    private float _apConstUpFromHP;
    private int _hpConstUpFromMP;
    private float _apConstUpFromMP;
    private float _crConstUpFromDR;
    private float _dgrConstUpFromDR;
    private float _hrConstUpFromCR;
    private float _carConstUpFromHR;
    private float _cadrConstUpFromCAR;

    // Grade Bonus
    private float _hpGradeBonus;
    /// <summary>
    /// Grade bonuses are overwritten together by the grade setter when a grade reward exists;
    /// otherwise they keep their previous values.
    /// </summary>
    private float _mpGradeBonus;
    private float _apGradeBonus;
    private float _drGradeBonus;
    private float _crGradeBonus;
    private float _dgrGradeBonus;
    private float _hrGradeBonus;

    private InventoryCostumeData _costume;
    /// <summary>
    /// Grows only through AddRetentionCostumes; nothing here removes entries.
    /// </summary>
    private List<InventoryCostumeData> _retentionCostumes = new List<InventoryCostumeData>();

    /// <summary>
    /// Two active soul gear slots, addressed by SoulGearParts value minus 1 in GetActiveSoulGear.
    /// </summary>
    protected InventorySoulGearData[] soulGear = new InventorySoulGearData[2];
    private List<InventorySoulGearData> _retentionSoulGear = new List<InventorySoulGearData>();

    /// <summary>
    /// Fifteen equipment slots; a category and grade pair is mapped to a slot by
    /// EnumFunctions.GetIndex, and empty slots are null.
    /// </summary>
    protected InventoryEquipmentData[] equipment = new InventoryEquipmentData[15];



    /// <summary>
    /// This constructor only prepares the potentials; data and mdata stay unassigned, so any member
    /// that reads data needs data set later through its protected setter.
    /// </summary>
    public CreatureDataContainer(Character owner, LordType lordBelongType)
    {
        _lordBelongType = lordBelongType;

        for (var i = 0; i < 5; i++)
        {
            _potentials[i] = new PotentialData();
        }
    }

    /// <summary>
    /// Order matters: mdata must be assigned before CreateData, because CreateData checks mdata to
    /// turn a player-group creature into a Monster.
    /// </summary>
    public CreatureDataContainer(Character owner, CreatureData creatureData, LordType lordBelongType = LordType.None, MonsterData monsterData = null)
    {
        mdata = monsterData;
        _lordBelongType = lordBelongType;

        for (var i = 0; i < 5; i++)
        {
            _potentials[i] = new PotentialData();
        }

        CreateData(creatureData.creatureId);
        if (mdata != null)
        {
            // Monster-only setup runs only when MonsterData was passed in, after the character
            // type is known.
            InitDataAsMonster(owner);
        }
    }

    public CreatureData data { get; protected set; }
    public MonsterData mdata { get; protected set; }
    /// <summary>
    /// Returns the monster id only when the type is Monster and mdata exists; a player-group
    /// creature built with mdata becomes Monster in CreateData and so reports mdata.monsterId.
    /// </summary>
    public int id
    {
        get
        {
            if (_characterType == CharacterType.Monster && mdata != null)
            {
                return mdata.monsterId;
            }

            return data.creatureId;
        }
        // Assignments are discarded; the id comes only from the loaded records.
        set { }
    }
    /// <summary>
    /// These setters are empty on purpose for the interface; the values are fixed by the
    /// constructor and CreateData.
    /// </summary>
    public LordType lordBelongType { get { return _lordBelongType; } set { } }
    public CharacterType characterType { get { return _characterType; } set { } }
    public JobType jobType { get { return _jobType; } set { } }
    public int numbering { get { return _numbering; } set { } }
    public byte jobLevel { get { return _jobLevel; } set { } }
    /// <summary>
    /// Virtual so derived containers can supply their own level; InitDataAsMonster writes through
    /// this property.
    /// </summary>
    public virtual int level { get { return _level; } set { _level = value; } }
    public byte grade
    {
        get { return _grade; }
        // Stores the grade, then looks up the reward by creature id and the new grade; this needs
        // data to be loaded first.
        set
        {
            _grade = value;
            
            var gradeReward = GradeRewardManager.GetGradeReward(data.creatureId, _grade);
            // When no reward row exists, the old bonuses are kept, not reset to zero.
            if (gradeReward != null)
            {
                _hpGradeBonus = gradeReward.hpBonus;
                _mpGradeBonus = gradeReward.mpBonus;
                _apGradeBonus = gradeReward.apBonus;
                _drGradeBonus = gradeReward.drBonus;
                _crGradeBonus = gradeReward.crBonus;
                _dgrGradeBonus = gradeReward.dgrBonus;
                _hrGradeBonus = gradeReward.hrBonus;
            }
        }
    }

    /// <summary>
    /// Grade minus one: grade 1 gives 0 and grade 3 gives 2; grade 0 gives -1, because the byte is
    /// widened to int before the subtraction.
    /// </summary>
    public int rebirthCount { get { return _grade - 1; } }

    /// <summary>
    /// The enum is stored in data as a byte and cast both ways.
    /// </summary>
    public CombatType combatType { get { return (CombatType)data.combatType; } set { data.combatType = (byte)value; } }
    public GrowthType growthType { get { return (GrowthType)data.levelType; } set { data.levelType = (byte)value; } }

    public int baseHp { get { return data.baseHp; } set { data.baseHp = value; } }
    /// <summary>
    /// Like the other stat-factor setters, this only writes while GameApp is in debug mode; here
    /// the value is also cast to byte before storing.
    /// </summary>
    public float hpf { get { return data.hpf; } set { if (GameApp.instance.isDebugMode) { data.hpf = (byte)value; } } }
    public int baseMp { get { return data.baseMp; } set { data.baseMp = value; } }
    public float mpf { get { return data.mpf; } set { if (GameApp.instance.isDebugMode) { data.mpf = value; } } }
    public float baseRegenMp { get { return data.baseMpRegen; } set { data.baseMpRegen = value; } }
    public float mprf { get { return data.mprf; } set { if (GameApp.instance.isDebugMode) { data.mprf = value; } } }
    public int attackPoint { get { return data.baseAttackPoint; } set { data.baseAttackPoint = value; } }
    public float apf { get { return data.apf; } set { if (GameApp.instance.isDebugMode) { data.apf = value; } } }
    public float defenceRate { get { return data.baseDr; } set { if (GameApp.instance.isDebugMode) { data.baseDr = value; } } }
    public float drf { get { return data.drf; } set { if (GameApp.instance.isDebugMode) { data.drf = value; } } }
    public float dodgeRate { get { return data.baseDgr; } set { if (GameApp.instance.isDebugMode) { data.baseDgr = value; } } }
    public float dgrf { get { return data.dgrf; } set { if (GameApp.instance.isDebugMode) { data.dgrf = value; } } }
    public float hitRate { get { return data.baseHr; } set { if (GameApp.instance.isDebugMode) { data.baseHr = value; } } }
    public float hrf { get { return data.hrf; } set { if (GameApp.instance.isDebugMode) { data.hrf = value; } } }
    public float criticalRate { get { return data.baseCr; } set { if (GameApp.instance.isDebugMode) { data.baseCr = value; } } }
    public float crf { get { return data.crf; } set { if (GameApp.instance.isDebugMode) { data.crf = value; } } }
    public float mastery { get { return data.mastery; } set { data.mastery = value; } }
    /// <summary>
    /// MonsterData's move point takes priority when it passes Global.IsValidValue; otherwise the
    /// creature record's value is used, and the setter writes to whichever source the getter would
    /// read.
    /// </summary>
    public byte movingRange
    {
        get
        {
            if (mdata != null && Global.IsValidValue(mdata.movePoint))
            {
                return mdata.movePoint;
            }

            return data.movePoint;
        }
        set
        {
            if (mdata != null && Global.IsValidValue(mdata.movePoint))
            {
                mdata.movePoint = value;
            }
            else
            {
                data.movePoint = value;
            }
        }
    }

    public float counterAttackRate { get { return data.baseCar; } set { if (GameApp.instance.isDebugMode) { data.baseCar = value; } } }
    public float carf { get { return data.carf; } set { if (GameApp.instance.isDebugMode) { data.carf = value; } } }
    public float counterAttackDamageRate { get { return data.baseCadr; } set { if (GameApp.instance.isDebugMode) { data.baseCadr = value; } } }
    public float cadrf { get { return data.cadrf; } set { if (GameApp.instance.isDebugMode) { data.cadrf = value; } } }
    public string prefabName { get { return data.graphicPrefeb; } set { data.graphicPrefeb = value; } }
    /// <summary>
    /// Always false for this container; nothing here changes it.
    /// </summary>
    public bool hasSkillBeforeDie { get { return false; } }

    public CoopPlayType coopPlayType { get { return (CoopPlayType)data.coopertaion; } set { data.coopertaion = (byte)value; } }
    public byte coopPlayGrade { get { return data.cooperationGrade; } set { data.cooperationGrade = value; } }

    /// <summary>
    /// Non-monsters always report 1, and writes to them are ignored; only a Monster with mdata
    /// stores a speed.
    /// </summary>
    public float moveSpeed
    {
        get
        {
            if (_characterType == CharacterType.Monster && mdata != null)
            {
                return mdata.moveSpeed;
            }

            return 1;
        }
        set
        {
            if (_characterType == CharacterType.Monster && mdata != null)
            {
                mdata.moveSpeed = value;
            }
        }
    }
    /// <summary>
    /// Only indices 0 to 2 map to stored move types; any other index falls back to Land.
    /// </summary>
    public MovingType movingType(int index)
    {
        switch (index)
        {
            case 0: return (MovingType)data.moveType0;
            case 1: return (MovingType)data.moveType1;
            case 2: return (MovingType)data.moveType2;
            default: return MovingType.Land;
        }
    }


    public PotentialData[] potentials
    {
        get
        {
            return _potentials;
        }
    }

    /// <summary>
    /// Scans all five slots and returns true on the first slot whose type matches.
    /// </summary>
    public bool HasPotential(PotentialType type)
    {
        for (var i = 0; i < 5; i++)
        {
            if (_potentials[i].type == type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An id that fails Global.IsInvalidValue returns null right away; otherwise the first slot
    /// with a matching instance id is returned, or null.
    /// </summary>
    public PotentialData GetPotential(long potentialID)
    {
        if (Global.IsInvalidValue(potentialID))
        {
            return null;
        }

        for (var i = 0; i < 5; i++)
        {
            if (_potentials[i].instanceID == potentialID)
            {
                return _potentials[i];
            }
        }

        return null;
    }

    /// <summary>
    /// No bounds check: an index outside 0 to 4 throws IndexOutOfRangeException.
    /// </summary>
    public PotentialData GetPotential(int index)
    {
        return _potentials[index];
    }

    /// <summary>
    /// Adds up every slot of the given type, so two slots of that type with values 3 and 2 give 5,
    /// and no match gives 0.
    /// </summary>
    public float GetPotentialValue(PotentialType type)
    {
        float result = 0;

        for (var i = 0; i < 5; i++)
        {
            if (_potentials[i].type == type)
            {
                result += _potentials[i].value;
            }
        }

        return result;
    }

    /// <summary>
    /// Empty slots are skipped; true as soon as any equipped item reports a potential of this type.
    /// </summary>
    public bool HasEquipmentPotential(PotentialType type)
    {
        for (var i = 0; i < 15; i++)
        {
            if (equipment[i] == null) continue;
            if (equipment[i].GetPotential(type) == null) continue;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Sums each equipped item's value for the type across all fifteen slots; an empty loadout
    /// gives 0.
    /// </summary>
    public float GetEquipmentPotentialValue(PotentialType type)
    {
        float result = 0;

        for (var i = 0; i < 15; i++)
        {
            if (equipment[i] == null) continue;
            result += equipment[i].GetPotentialValue(type);
        }

        return result;
    }

    public int mpConstUpFromHP { get { return _mpConstUpFromHP; } set { _mpConstUpFromHP = value; } }
    public float apConstUpFromHP { get { return _apConstUpFromHP; } set { _apConstUpFromHP = value; } }
    public int hpConstUpFromMP { get { return _hpConstUpFromMP; } set { _hpConstUpFromMP = value; } }
    public float apConstUpFromMP { get { return _apConstUpFromMP; } set { _apConstUpFromMP = value; } }
    public float crConstUpFromDR { get { return _crConstUpFromDR; } set { _crConstUpFromDR = value; } }
    public float dgrConstUpFromDR { get { return _dgrConstUpFromDR; } set { _dgrConstUpFromDR = value; } }
    public float hrConstUpFromCR { get { return _hrConstUpFromCR; } set { _hrConstUpFromCR = value; } }
    public float carConstUpFromHR { get { return _carConstUpFromHR; } set { _carConstUpFromHR = value; } }
    public float cadrConstUpFromCAR { get { return _cadrConstUpFromCAR; } set { _cadrConstUpFromCAR = value; } }

    public float hpGradeBonus { get { return _hpGradeBonus; } set { _hpGradeBonus = value; } }
    public float mpGradeBonus { get { return _mpGradeBonus; } set { _mpGradeBonus = value; } }
    public float apGradeBonus { get { return _apGradeBonus; } set { _apGradeBonus = value; } }
    public float drGradeBonus { get { return _drGradeBonus; } set { _drGradeBonus = value; } }
    public float crGradeBonus { get { return _crGradeBonus; } set { _crGradeBonus = value; } }
    public float dgrGradeBonus { get { return _dgrGradeBonus; } set { _dgrGradeBonus = value; } }
    public float hrGradeBonus { get { return _hrGradeBonus; } set { _hrGradeBonus = value; } }

    public float phaseAP { get { return _phaseAP; } set { _phaseAP = value; } }
    public float phaseDR { get { return _phaseDR; } set { _phaseDR = value; } }
    public float phaseDGR { get { return _phaseDGR; } set { _phaseDGR = value; } }
    public float phaseCR { get { return _phaseCR; } set { _phaseCR = value; } }
    public float phaseMPRegen { get { return _phaseMPRegen; } set { _phaseMPRegen = value; } }
    public float phaseMovePoint { get { return _phaseMovePoint; } set { _phaseMovePoint = value; } }
    public float phaseMastery { get { return _phaseMastery; } set { _phaseMastery = value; } }
    public float phaseHR { get { return _phaseHR; } set { _phaseHR = value; } }
    public float phaseCAR { get { return _phaseCAR; } set { _phaseCAR = value; } }
    public float phaseCADR { get { return _phaseCADR; } set { _phaseCADR = value; } }

    public InventoryCostumeData costume { get { return _costume; } set { _costume = value; } }
    public List<InventoryCostumeData> retentionCostumes { get { return _retentionCostumes; } }
    public List<InventorySoulGearData> retentionSoulGear { get { return _retentionSoulGear; } }

    /// <summary>
    /// Monsters unlock slots 1 to 3 only when the LearnSkillTable for their current grade and level
    /// flags that slot, else -1; slots 0 and 4 are always returned, and other types get all five
    /// raw ids. Indices outside 0 to 4 give -1.
    /// </summary>
    public int skillId(int index)
    {
        if (characterType == CharacterType.Monster)
        {
            switch (index)
            {
                case 0: return data.skill0;
                case 1:
                    {
                        // The table is looked up again for each gated slot, so a change to grade
                        // or level is reflected on the next call.
                        LearnSkillTable sTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (sTable.skill1)
                        {
                            return data.skill1;
                        }
                    }
                    return -1;
                case 2:
                    {
                        LearnSkillTable sTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (sTable.skill2)
                        {
                            return data.skill2;
                        }
                    }
                    return -1;
                case 3:
                    {
                        LearnSkillTable sTable = LearnSkillTableManager.instance.GetLearnSkillTable(grade, level);
                        if (sTable.skill3)
                        {
                            return data.skill3;
                        }
                    }
                    return -1;
                case 4: return data.skill4;
            }
        }
        else
        {
            switch (index)
            {
                case 0: return data.skill0;
                case 1: return data.skill1;
                case 2: return data.skill2;
                case 3: return data.skill3;
                case 4: return data.skill4;
            }
        }

        return -1;
    }

    /// <summary>
    /// Writes the new id into the loaded creature record; indices outside 0 to 4 are ignored.
    /// </summary>
    public void changeSkillId(int index, int skillId)
    {
        switch (index)
        {
            case 0: data.skill0 = skillId; break;
            case 1: data.skill1 = skillId; break;
            case 2: data.skill2 = skillId; break;
            case 3: data.skill3 = skillId; break;
            case 4: data.skill4 = skillId; break;
        }
    }

    /// <summary>
    /// Checks slots in order, so if two slots hold the same id the lower index wins; an id in no
    /// slot gives -1.
    /// </summary>
    public int skillIndex(int skillId)
    {
        if (skillId == data.skill0) return 0;
        if (skillId == data.skill1) return 1;
        if (skillId == data.skill2) return 2;
        if (skillId == data.skill3) return 3;
        if (skillId == data.skill4) return 4;

        return -1;
    }

    /// <summary>
    /// Base plus bonus of the matching slot, cast to byte; base 3 and bonus 2 give 5, and since the
    /// cast is unchecked a sum over 255 wraps.
    /// </summary>
    public byte skillLevel(int skillId)
    {
        int index = skillIndex(skillId);
        // When the index fails Global.IsInvalidValue, level 1 is returned instead of indexing the
        // arrays.
        if (Global.IsInvalidValue(index))
        {
            return 1;
        }

        return (byte)(skillBaseLevel[index] + skillBonusLevel[index]);
    }

    /// <summary>
    /// Same lookup as skillLevel, but ignores the bonus level.
    /// </summary>
    public byte SkillBaseLevel(int skillId)
    {
        int index = skillIndex(skillId);
        if (Global.IsInvalidValue(index))
        {
            return 1;
        }

        return (byte)skillBaseLevel[index];
    }

    /// <summary>
    /// Loads the creature record, copies job type, numbering and job level from the numbering
    /// rules, then picks the character type from the group; it always returns true.
    /// </summary>
    protected bool CreateData(int id)
    {
        data = CreatureDataManager.GetData(id);

        GameRule.CreatureNumberingInfo numeberingInfo = GameRule.GetCreatureNumbering(data.creatureId);
        _jobType = numeberingInfo.jobType;
        _numbering = numeberingInfo.numbering;
        _jobLevel = numeberingInfo.jobLevel;

        // Player groups become Monster when mdata is present; group types not listed here keep the
        // current _characterType.
        switch (numeberingInfo.creatureGroupType)
        {
            case CreatureGroupType.Player:
            case CreatureGroupType.PlayerOther:
                {
                    if (mdata != null)
                    {
                        _characterType = CharacterType.Monster;
                    }
                    else
                    {
                        _characterType = CharacterType.Player;
                    }
                }
                break;
            case CreatureGroupType.Monster:
            case CreatureGroupType.MonsterOther:
                _characterType = CharacterType.Monster;
                break;
        }

        return true;
    }

    /// <summary>
    /// Applies monster level and skill levels, adding the owner's special-spawn bonuses for the
    /// three boss spawn types only.
    /// </summary>
    private void InitDataAsMonster(Character owner)
    {
        int allMonsterLevelBonus = 0;
        int allMonsterSkillLevelBonus = 0;

        if (owner != null && owner.specialspawn != null)
        {
            SpawnType type = owner.specialspawn.spawnType;
            switch (type)
            {
                case SpawnType.DungeonInvasionBoss:
                case SpawnType.HiddenMapInvasionBoss:
                case SpawnType.ShadowLordBoss:
                    {
                        // Each bonus is taken only if it passes Global.IsValidValue; otherwise it
                        // stays 0.
                        if (Global.IsValidValue(owner.specialspawn.creatureBonusLevel))
                        {
                            allMonsterLevelBonus = owner.specialspawn.creatureBonusLevel;
                        }
                        if (Global.IsValidValue(owner.specialspawn.creatureBonusSkillLevel))
                        {
                            allMonsterSkillLevelBonus = owner.specialspawn.creatureBonusSkillLevel;
                        }
                    }
                    break;
            }
        }

        // Writes through the virtual level property; a monster level of 20 with a bonus of 5 gives
        // 25.
        level = mdata.level + allMonsterLevelBonus;
        // A valid level is raised to at least 1 and an invalid one becomes 1; slot 3 takes the
        // passive level and slot 4 keeps its default of 1.
        skillBaseLevel[0] = Global.IsValidValue(mdata.skill0Lv) ? Math.Max(mdata.skill0Lv, (byte)1) : 1;
        skillBaseLevel[1] = Global.IsValidValue(mdata.skill1Lv) ? Math.Max(mdata.skill1Lv, (byte)1) : 1;
        skillBaseLevel[2] = Global.IsValidValue(mdata.skill2Lv) ? Math.Max(mdata.skill2Lv, (byte)1) : 1;
        skillBaseLevel[3] = Global.IsValidValue(mdata.passiveLv) ? Math.Max(mdata.passiveLv, (byte)1) : 1;

        // The special-spawn skill bonus is added to all five slots, including slot 4.
        for (int i = 0; i < 5; i++)
        {
            skillBonusLevel[i] = allMonsterSkillLevelBonus;
        }
    }

    public InventoryEquipmentData GetEquipment(int index)
    {
        return equipment[index];
    }

    /// <summary>
    /// Maps category and grade to a slot index through EnumFunctions; the result may be null for an
    /// empty slot.
    /// </summary>
    public InventoryEquipmentData GetEquipment(EquipCategory category, int grade)
    {
        int index = EnumFunctions.instance.GetIndex(category, grade);
        return equipment[index];
    }

    /// <summary>
    /// Returns the internal array itself, so writes to it change this container's equipment.
    /// </summary>
    public InventoryEquipmentData[] GetAllEquipment()
    {
        return equipment;
    }

    /// <summary>
    /// Counts equipped pieces per set group, collects the skills for those sets, then does the same
    /// for soul gear. Counts are cleared between the two, so equipment and soul gear in one group
    /// never add up.
    /// </summary>
    public List<int> GetEquipmentExtraSkillIds()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        List<int> result = new List<int>();

        for (int i = 0; i < 15; ++i)
        {
            // An empty slot counts as group -1 and is skipped; three pieces of one group give that
            // group a count of 3.
            var setGroupId = equipment[i] != null ? equipment[i].data.setgroupid : -1;
            if (setGroupId != -1)
            {
                int value;
                // TryGetValue leaves value at 0 for a new group, so the first piece stores 1.
                dic.TryGetValue(setGroupId, out value);
                dic[setGroupId] = value + 1;
            }
        }

        ExtraSkillIds(dic, result);
        dic.Clear();

        for (int i = 0; i < 2; ++i)
        {
            if (soulGear[i] == null) continue;

            var setGroupId = soulGear[i].data.setgroupid;
            // Soul gear groups are filtered with Global.IsInvalidValue rather than the -1 check
            // used for equipment.
            if (Global.IsInvalidValue(setGroupId)) continue;

            int value;
            dic.TryGetValue(setGroupId, out value);
            dic[setGroupId] = value + 1;
        }

        ExtraSkillIds(dic, result);

        return result;
    }

    /// <summary>
    /// For each group with n pieces, checks every tier from 1 to n, so tiers stack: 3 pieces look
    /// up the 1-, 2- and 3-piece rows. Each passing row adds its skill ids that are not -1, and
    /// duplicates are kept.
    /// </summary>
    void ExtraSkillIds(Dictionary<int, int> setItemDic, List<int> extraSkillIds)
    {
        foreach (var item in setItemDic)
        {
            for (int i = 1; i <= item.Value; ++i)
            {
                SetItemTable setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, i);
                bool isPreconditionPassed = false;
                if (setItemTable != null)
                {
                    isPreconditionPassed = GameRule.IsPreconditionPassedForBonusEffect
                        (this, (EffectConditionType)setItemTable.setPreconditionid, setItemTable.preconValue2);
                }

                // The same as requiring a row and a passed precondition.
                if (setItemTable != null && !(isPreconditionPassed == false))
                {
                    if (setItemTable.setSkillid01 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid01);
                    }

                    if (setItemTable.setSkillid02 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid02);
                    }

                    if (setItemTable.setSkillid03 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid03);
                    }

                    if (setItemTable.setSkillid04 != -1)
                    {
                        extraSkillIds.Add(setItemTable.setSkillid04);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same per-group tier counting as the extra skills, but sums setCombatpower instead;
    /// setCptype sends a row's value to the rate total, otherwise it goes to the constant total.
    /// Two passing rows with 100 const and 0.05 rate give const 100, rate 0.05.
    /// </summary>
    public void GetEquipmentSetEffectCombatPower(out float combatPowerConst, out float combatPowerRate)
    {
        // Out values start at zero, so a loadout with no sets reports 0 and 0.
        combatPowerConst = 0;
        combatPowerRate = 0;

        Dictionary<int, int> dic = new Dictionary<int, int>();

        for (int i = 0; i < 15; ++i)
        {
            var setGroupId = equipment[i] != null ? equipment[i].data.setgroupid : -1;
            if (setGroupId != -1)
            {
                int value;
                dic.TryGetValue(setGroupId, out value);
                dic[setGroupId] = value + 1;
            }
        }

        foreach (var item in dic)
        {
            for (int i = 1; i <= item.Value; ++i)
            {
                SetItemTable setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, i);
                if ((setItemTable != null) && GameRule.IsPreconditionPassedForBonusEffect(this,
                        (EffectConditionType) setItemTable.setPreconditionid, setItemTable.preconValue2))
                {
                    if (setItemTable.setCptype)
                    {
                        combatPowerRate += setItemTable.setCombatpower;
                    }
                    else
                    {
                        combatPowerConst += setItemTable.setCombatpower;
                    }
                }
            }
        }

        // Cleared so soul gear pieces are counted on their own.
        dic.Clear();

        for (int i = 0; i < 2; ++i)
        {
            if (soulGear[i] == null) continue;

            var setGroupId = soulGear[i].data.setgroupid;
            if (Global.IsInvalidValue(setGroupId)) continue;

            int value;
            dic.TryGetValue(setGroupId, out value);
            dic[setGroupId] = value + 1;
        }

        foreach (var item in dic)
        {
            for (int i = 1; i <= item.Value; ++i)
            {
                SetItemTable setItemTable = SetItemTableManager.instance.GetDataByIdAndCount(item.Key, i);
                if ((setItemTable != null) && GameRule.IsPreconditionPassedForBonusEffect(this,
                        (EffectConditionType) setItemTable.setPreconditionid, setItemTable.preconValue2))
                {
                    if (setItemTable.setCptype)
                    {
                        combatPowerRate += setItemTable.setCombatpower;
                    }
                    else
                    {
                        combatPowerConst += setItemTable.setCombatpower;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends without checking for duplicates or null.
    /// </summary>
    public void AddRetentionCostumes(InventoryCostumeData invenCostume)
    {
        _retentionCostumes.Add(invenCostume);
    }

    /// <summary>
    /// Appends without checking for duplicates or null.
    /// </summary>
    public void AddRetentionSoulGear(InventorySoulGearData invenSoulGear)
    {
        _retentionSoulGear.Add(invenSoulGear);
    }

    public InventorySoulGearData GetActiveSoulGear(SoulGearParts soulGearParts)
    {
        // Part byte value 1 maps to slot 0 and 2 to slot 1; any other value falls outside the
        // two-slot array and throws.
        return soulGear[(byte)soulGearParts - 1];
    }

    /// <summary>
    /// Returns a new array with the table data of each active soul gear slot, or null for an empty
    /// slot.
    /// </summary>
    public SoulGearTable[] GetActiveSoulGearTables()
    {
        SoulGearTable[] result = new SoulGearTable[2];
        for (int i = 0; i < result.Length; ++i)
        {
            InventorySoulGearData soulGearData = GetActiveSoulGear((SoulGearParts)(byte)(i + 1));
            if (soulGearData == null)
            {
                result[i] = null;
            }
            else
            {
                result[i] = soulGearData.data;
            }
        }
        return result;
    }

    /// <summary>
    /// True only if slots 0 to 3 each have a valid skill id, a valid base level, a level table, and
    /// a base level at or above its max; bonus levels are ignored.
    /// </summary>
    public bool IsAllSkillLevelMax()
    {
        try
        {
            for (int i = 0; i < 4; ++i)// between of 4. because, NPC can have so many skill. so Passive(4) skill count always max value.
            {
                // For monsters, locked slots 1 to 3 return -1 from skillId, which is then checked
                // with Global.IsInvalidValue.
                int skillId = this.skillId(i);
                if (Global.IsInvalidValue(skillId))
                {
                    return false;
                }

                // Compares the base level only, so a special-spawn bonus cannot make a skill count
                // as maxed.
                int skillLevel = this.skillBaseLevel[i];
                if (Global.IsInvalidValue(skillLevel))
                {
                    return false;
                }

                SkillLevelTable sTable = SkillLevelTableManager.GetData(skillId);
                if (sTable == null)
                {
                    return false;
                }

                if (skillLevel < sTable.maxLevel)
                {
                    return false;
                }
            }
        }
        catch (Exception)
        {
            // Any exception in the checks, such as a missing learn-skill table, is reported as not
            // maxed.
            return false;
        }

        return true;
    }

    /// <summary>
    /// Empty lifecycle handlers required by the interfaces; this container does no work on these
    /// events.
    /// </summary>
    public void StartGame() { }
    public void GameOver() { }
    public void StartCampTurn() { }
    public void EndCampTurn() { }
    public void StartTurn() { }
    public void ClearTurn() { }
    public void EndTurn() { }
    public void StartSystemTurn() { }
    public void Update() { }
    public void ResumeGame() { }
}
