/*
 * Runtime view of one skill: its SkillData row plus up to four SkillEffectTable entries resolved
 * from the row's effect01 to effect04 ids. The constructor fills effectData through
 * SetSkillEffect. Most queries scan that array in slot order with System.Array.Find, so the first
 * matching non-null slot decides the answer. Values are scaled by level, which is the owner's
 * level for triggerSkillId, so a skill with a root id computes with the root skill's level. The
 * empty lifecycle methods are hooks for subclasses.
 */
using UnityEngine;

public class SkillBase : IBasicDataContainer, IDataContainer
{
    public const int MaxSkillEffectNum = 4;


    public Character owner { get; private set; }

    public SkillData data { get; private set; }

    public SkillEffectTable[] effectData = new SkillEffectTable[MaxSkillEffectNum];

    // 이펙트 스킬에서 수치계산을 할때 사용하는 스킬Id로 선언, 강화된 스킬은 강화된 이펙트 스킬이 발동되고 오리진 스킬 Id로 수치계산이 필요한 경우 선언
    public int rootSkillId { get; private set; }
    /// <summary>
    /// rootSkillId wins when valid; otherwise the skill's own id is used.
    /// </summary>
    public int triggerSkillId { get { return Global.IsValidValue(rootSkillId) ? rootSkillId : data.skillId; } }

    public virtual byte level
    {
        get
        {
            // Without an owner the level is fixed at 1.
            return (this.owner != null)? this.owner.data.skillLevel(this.triggerSkillId) : (byte)1;
        }
    }

    public byte castingHeight { get { return this.data.heightAttack; } }

    public string description { get { return (Global.IsValidValue(data.tooltip) == true)? data.tooltip : string.Empty; } }

    private SkillFromType _skillFromType;

    // 장비스킬 체크용
    public bool IsEquipmentSkill { get { return _skillFromType == SkillFromType.Equipment; } }

    public SkillFromType skillFromType { get { return _skillFromType; } }

    // 포함된 이펙트 스킬의 숫자.
    public int validEffectCount
    {
        get {
            // Counts filled slots. This can be fewer than the non-empty ids in data when a table
            // lookup returned null.
            int effectCount = 0;
            for (int index = 0; index < effectData.Length; ++index)
            {   if (effectData[index] != null)
                    ++effectCount;
            }
            return effectCount;
        }
    }

    /// <summary>
    /// Maps slot index 0 to 3 onto effect01 to effect04; any other index returns -1.
    /// </summary>
    public int effectId(int index)
    {   switch (index)
        {   case 0: return data.effect01;
            case 1: return data.effect02;
            case 2: return data.effect03;
            case 3: return data.effect04;

            default: return -1;
        }
    }

    /// <summary>
    /// Writes into the SkillData row held by this skill and ignores indexes outside 0 to 3.
    /// effectData is not resolved again here.
    /// </summary>
    public void effectId(int index, int value)
    {   switch (index)
        {   case 0: data.effect01 = value; break;
            case 1: data.effect02 = value; break;
            case 2: data.effect03 = value; break;
            case 3: data.effect04 = value; break;
        }
    }

    public float effectValue(int effectIndex)
    {
        // Raw table value, not scaled by level, and 0 for an empty slot.
        return (this.effectData[effectIndex] != null)? this.effectData[effectIndex].effectValue : 0.0f;
    }

    public virtual float effectValue(SkillEffectType effectType)
    {
        SkillEffectTable skillEffectData = this.GetEffect(effectType);
        return (skillEffectData != null)? skillEffectData.effectValue : 0.0f;
    }

    public virtual float finalEffectValue(int effectIndex)
    {
        // Unlike effectValue there is no null check, so the slot must be filled and effectIndex
        // must be 0 to 3.
        return this.effectData[effectIndex].finalEffectValue(this.level);
    }

    public virtual float finalEffectValue(SkillEffectType effectType, int skilleffectId = -1)
    {
        SkillEffectTable skillEffectData = null;
        // A valid skilleffectId narrows the lookup to a slot matching both the type and that id;
        // otherwise the first slot of the type is used. Returns 0 when nothing matches.
        if (Global.IsValidValue(skilleffectId) == true)
            skillEffectData = GetEffect(effectType, skilleffectId);
        else
            skillEffectData = GetEffect(effectType);

        if (skillEffectData == null)
            return 0.0f;

        return skillEffectData.finalEffectValue(this.level);
    }

    public float effectValueFactor(int effectIndex)
    {
        return this.effectData[effectIndex].effectValueFactor;
    }

    public float effectInvocationChance(SkillEffectTable skillEffectData = null)
    {
        return SkillDataManager.GetEffectChance(this.data, this.level, skillEffectData);
    }

    public float damageRate(int skillTargetNum)
    {
        // 적용 여부 불명확.
        for (int i = 0; i < this.effectData.Length; i++) {
            if (this.effectData[i] == null)
                continue;

            if (this.effectData[i].IsEqual(SkillEffectType.DamageMultiply)
                || this.effectData[i].IsEqual(SkillEffectType.PenaltyPerTarget)) {
                return (this.effectData[i].finalEffectValue(this.level) * skillTargetNum);
            }
        }

        return 0.0f;
    }

    public SkillBase(Character owner, SkillData skilldata, int rootSkillId, SkillFromType skillFromType = SkillFromType.Character)
    {
        this.owner = owner;
        this.data = skilldata;
        this.SetSkillEffect(owner, skilldata);
        this.rootSkillId = rootSkillId;
        _skillFromType = skillFromType;
    }

    public bool IsEqual(SkillBase rhs)
    {
        return (this.data.skillId == rhs.data.skillId);
    }

    public bool IsValid()
    {   return Global.IsValidValue(this.data.skillId);
    }

    public bool IsPassive()
    {
        return (this.data.skillType == (byte)SkillType.Passive);
    }

    public bool IsActive()
    {
        return (this.data.skillType == (byte)SkillType.Active);
    }

    public virtual SkillEffectTable GetEffect(SkillEffectType effectType, int skilleffectId)
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null) ? o.IsEqual(effectType) && o.skillEffectId == skilleffectId : false);
        return result;
    }

    public virtual SkillEffectTable GetEffect(SkillEffectType effectType)
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsEqual(effectType) : false);
        return result;
    }

    public virtual bool HasEffect(SkillEffectType effectType)
    {
        return (this.GetEffect(effectType) != null);
    }

    public virtual bool HasEffect(SkillAffectedType affectedType)
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsEqual(affectedType) : false);
        return (result != null);
    }

    public bool HasStatusEffect()
    {
        return (this.IsBuff() || this.IsDebuff());
    }

    public bool IsBuff()
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsBuff() : false);
        return (result != null);
    }

    public bool IsDebuff()
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsDebuff() : false);
        return (result != null);
    }

    public bool IsDirectSkill()
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsDirectSkill() : false);
        return (result != null);
    }

    public bool IsDamageSkill(Character caster, Character target)
    {
        // True for any skill with a debuff slot, whatever the caster and target, or with a slot
        // that counts as direct damage for this pair.
        return (this.IsDebuff() || this.IsDirectDamageSkill(caster, target));
    }

    public bool IsDirectDamageSkill(Character caster, Character target)
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsDirectDamageSkill(caster, target) : false);
        return (result != null);
    }

    public bool IsDirectHealSkill(Character caster, Character target)
    {
        SkillEffectTable result = System.Array.Find(this.effectData, o => (o != null)? o.IsDirectHealSkill(caster, target) : false);
        return (result != null);
    }

    public bool IsStatusEffect()
    {
        return (this.IsBuff() || this.IsDebuff());
    }

    public bool IsEqualTargetType(SkillTargetType rhs)
    {
        return (this.data.skillTarget == (byte)rhs);
    }

    public bool IsTargetTypeAlly()
    {
        // Ally-targeted means caster, party or party without caster; every other target type
        // counts as not ally.
        return (this.IsEqualTargetType(SkillTargetType.Caster)
            || this.IsEqualTargetType(SkillTargetType.Party)
            || this.IsEqualTargetType(SkillTargetType.PartyWithoutCaster));
    }

    public string GetEffectString(SkillEffectType effectType)
    {
        SkillEffectTable skillEffectData = this.GetEffect(effectType);
        return (skillEffectData != null)? skillEffectData.effectString : string.Empty;
    }

    public bool HasEffectInvocationIndividualChance(SkillEffectTable skillEffectData)
    {
        // True only when the given row carries its own valid effectChance; null gives false.
        if (skillEffectData != null && Global.IsValidValue(skillEffectData.effectChance) == true)
            return true;

        return false;
    }

    public void SetSkillEffect(Character skillOwner, SkillData skilldata)
    {
        // 오버랩 여부 체크해서 넣기
        int directSkillIndex = -1;
        int lastIndex = -1;
        for (int i = 0; i < (int)effectData.Length; i++)
        {   
            // 이펙트 아이디 비교 후 인터럽트 스킬이면 사전작업 체크
            int skillId = this.effectId(i);
            if (Global.IsInvalidValue(skillId) == true)
                continue;
 
            SkillEffectTable newSkillEffect = null;
            // With an owner, the row comes from SkillEffectOverlappedManager keyed by the owner's
            // instanceID; without one, the plain table row is used. Slots whose id is invalid or
            // whose row is missing are left as they are.
            if (skillOwner != null)
                newSkillEffect = SkillEffectOverlappedManager.GetData(skillId, skillOwner.instanceID);
            else
                newSkillEffect = SkillEffectTableManager.GetData(skillId);

            if (newSkillEffect == null)
                continue;

            // 스킬이펙트 테이블에 데이터가 들어있다는 가정하에 체크
                 if (newSkillEffect.IsDirectSkill()) directSkillIndex = i; // 돌진 벽 관통 체크
            this.effectData[i] = newSkillEffect;
            lastIndex = i;
        }

        // 돌진 마지막 스킬 이펙트로 고정
        if (Global.IsValidValue(directSkillIndex) && Global.IsValidValue(lastIndex) && directSkillIndex < lastIndex) {
            SkillEffectTable temporarySkillEffect = effectData[directSkillIndex];
            effectData[directSkillIndex] = effectData[lastIndex];
            effectData[lastIndex] = temporarySkillEffect;
        }
    }

    /// <summary>
    /// Empty lifecycle hooks for subclasses to override; ResumeGame is not virtual.
    /// </summary>
    public virtual void StartGame() {}

    public virtual void GameOver() {}

    public virtual void StartCampTurn() {}

    public virtual void EndCampTurn() {}

    public virtual void StartTurn() {}

    public virtual void ClearTurn() {}

    public virtual void EndTurn() {}

    public virtual void StartSystemTurn() {}

    public virtual void Update() {}

    public void ResumeGame() {}
}
