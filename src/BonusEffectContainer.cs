/*
 * Collects passive skill effects that apply to a creature and sums them by effect type. PushEffect
 * or PushEffects look up each skill's four effect ids as SkillEffectTable rows. Only passive
 * skills with no start delay are used, and only rows whose precondition holds for ownerData are
 * stored. GetSumOfAllTakableEffectValues later adds up the stored rows of one type. Preconditions
 * are checked once, when a skill is pushed, so pushing the same skill twice stores its effects
 * twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusEffectContainer
{
    private List<SkillEffectTable> bonusEffects = new List<SkillEffectTable>();
    
    public CreatureDataContainer ownerData { get; private set; }

    public BonusEffectContainer(CreatureDataContainer creatureData)
    {
        ownerData = creatureData;
    }
    
    public void PushEffect(int skillIds)
    {
        SkillData skillData = SkillDataManager.GetData(skillIds);

        // 액티브 스킬이거나, 발동 지연 시간이 있는 경우에는 제외
        if (skillData == null || skillData.skillType != 0 || Global.IsValidValue(skillData.turnStart) == true) {
            return;
        }

        // 스킬 이펙트별 처리
        List<int> effectIds = new List<int>(4);
        effectIds.Add(skillData.effect01);
        effectIds.Add(skillData.effect02);
        effectIds.Add(skillData.effect03);
        effectIds.Add(skillData.effect04);

        foreach (int effectId in effectIds) {
            if (Global.IsInvalidValue(effectId))
                continue;

            SkillEffectTable effectData = SkillEffectTableManager.GetData(effectId);

            // 05.Skill/SkillBase.cs 기반 구현
            if (effectData == null 
                || GameRule.IsPreconditionPassedForBonusEffect(ownerData
                , (EffectConditionType)effectData.precondition, effectData.preconValue2) == false) {
                continue;
            }

            bonusEffects.Add(effectData);
        }
    }

    public void PushEffects(List<int> skillIds)
    {
        foreach (int skillId in skillIds) {
            PushEffect(skillId);
        }
    }

    /// <summary>
    /// Each matching row is evaluated at level 1. When maxParameterValue is valid it bounds the row
    /// on the side of its sign. With a value of 30 and a cap of 20, the bounds passed to
    /// UtilFunc.MinMax are 0 and 20. A negative value gets the cap as the lower bound and 0 as the
    /// upper. Rows are bounded one by one before being added, so the cap applies per row and not to
    /// the total.
    /// </summary>
    public float GetSumOfAllTakableEffectValues(SkillEffectType effectType)
    {
        float value = 0f;
        foreach (SkillEffectTable bonusEffect in bonusEffects) {
            if (bonusEffect.IsEqual(effectType)) {
                float effectValue = bonusEffect.finalEffectValue(1);
                if (Global.IsValidValue(bonusEffect.maxParameterValue) == true) {
                    float minValue = ((effectValue >= 0.0f) == true)? 0.0f : bonusEffect.maxParameterValue;
                    float maxValue = ((effectValue >= 0.0f) == true)? bonusEffect.maxParameterValue : 0.0f;
                    
                    effectValue = UtilFunc.MinMax(minValue, effectValue, maxValue);
                }

                value += effectValue;
            }
        }

        return value;
    }
}
