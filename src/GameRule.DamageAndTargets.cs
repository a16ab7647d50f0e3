/*
 * Shapes incoming damage and answers targeting and skill-upgrade questions for the battle and UI
 * layers, through static helpers plus two instance methods. The damage path runs through the
 * tanking adjusters, which move shares of an EffectPowerInfo's finalPower onto other characters,
 * and through GetTargetReduceDamageRate, which sums status-effect ignore fractions into one
 * clamped rate. The tile helpers build a PathPoint from a character's tile, ask AIManager for the
 * tiles of a range shape and inspect GameStage.currentMap at each one. Some calls change game
 * state as they go: tankers take damage and a shield effect is removed, so calling them again for
 * the same hit repeats those changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameRule : MonoBehaviour
{
    ///////////////////////////////////////////////////////////////////////////////
    // Global Function
    ///////////////////////////////////////////////////////////////////////////////

    /*** 주변에서 대신 맞아주는 효과의 데미지 분담을 적용한다 ***/
    public static EffectPowerInfo AdjustDamageWithAreaTanking(EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget)
    {
        // Zero or negative power is returned untouched, so nothing is shared when there is no
        // damage. Only direct-damage skills against this target are split.
        if (result.finalPower <= 0f) return result;
        if (false == castSkill.IsDirectDamageSkill(caster, castTarget)) return result;
        // Collects the ReplaceAttacked effects held by members of the target's camp that cover
        // castTarget. A null or empty result leaves the power unchanged.
        List<StatusEffect> effects = Camp.FindStatusEffectsOfMember(castTarget.camp, SkillEffectType.ReplaceAttacked, castTarget);
        if (null == effects || effects.Count <= 0) return result;

        // Each tanker's share is taken from the power left after earlier tankers. With 1000 power
        // and two tankers at 0.3, the first takes 300 and leaves 700, and the second takes 210 and
        // leaves 490.
        foreach(var item in effects)
        {
            // Distance is measured from the effect owner's tile to the target's tile. Owners
            // farther away than the effect's skillEffectRange are skipped.
            int distance = item.owner.assets.tile.GetDistance(castTarget.assets.tile);
            if (distance > item.data.skillEffectRange) 
                continue;

            float areaTankedDamage = item.finalEffectValue(SkillEffectType.TankedDamage, -1);
            float riskPower = result.finalPower * areaTankedDamage;

            // The tanker takes its share through its own TakeCastenSkill call, with the share
            // passed as a fixed power. Only after that is the target's remaining power reduced by
            // the same amount.
            item.owner.stats.TakeCastenSkill(caster, castSkill, castSkillEffect, 0, SkillEffectType.None, riskPower);
            result.finalPower -= riskPower;

            result.Log("===== [{0}:AreaTanking] => [{1}] =====", castTarget.name, item.owner.name);
            result.Log("[AreaTanking] ({0}) - {1}(TankedDamage) = {2}\n", result.prevPower, areaTankedDamage, result.finalPower);
        }

        return result;
    }

    /*** 대상 대신 공격을 받는 효과의 데미지 분담을 적용한다 ***/
    public static EffectPowerInfo AdjustDamageWithTargetTanking(EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget)
    {
        if (result.finalPower <= 0f) return result;
        if (false == castSkill.IsDirectDamageSkill(caster, castTarget)) return result;

        // Only one RedirectAttack effect is used, the one GetTakableEffect returns. Its caster is
        // the character who absorbs the share, and a missing caster leaves the power as it is.
        var effect = castTarget.effects.GetTakableEffect(SkillEffectType.RedirectAttack);
        if (null == effect) return result;
        Character redirectOwner = effect.caster;
        if (redirectOwner == null) return result;

        float redirectAttackedDamage = effect.finalEffectValue(SkillEffectType.RedirectAttack);
        // Example: 800 power with a redirect value of 0.25 sends 200 to the redirect owner and
        // leaves 600 for the target.
        float riskPower = result.finalPower *  redirectAttackedDamage;

        redirectOwner.stats.TakeCastenSkill(caster, castSkill, castSkillEffect, 0, SkillEffectType.None, riskPower);
        result.finalPower -= riskPower;

        result.Log("===== [{0}:TargetTanking] => [{1}] =====", castTarget.name, redirectOwner.name);
        result.Log("[TargetTanking] ({0}) - {1}(TankedDamage) = {2}\n", result.prevPower, redirectAttackedDamage, result.finalPower);

        return result;
    }

    /*** 반사 데미지에 적용되는 효과를 적용한다 ***/
    public static EffectPowerInfo AdjustReflectionDamage(EffectPowerInfo result, Character target)
    {
        // The reflected power is scaled by one plus the effect value, so 100 reflected with a
        // value of 0.2 becomes 120. With no such effect, the value is returned as given.
        var effect = target.effects.GetTakableEffect(SkillEffectType.IncreaseAttackerRedirectionDamage);
        if (effect != null)
            result.finalPower = result.finalPower * (1f + effect.finalEffectValue(SkillEffectType.IncreaseAttackerRedirectionDamage));
        return result;
    }

    /*** 코옵모드에서 대상이 받는 데미지 계수 ***/
    public static float GetCoopDamageRate()
    {
        // PVP and DimensionBreak stages use the configured coop rate. Every other stage type
        // returns 1, which leaves damage unchanged.
        if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.DimensionBreak)
            return GameDefs.CoopDamageRateInPVP;
        return 1f;
    }

    /// <summary>
    /// Sums the fractions of damage the target ignores from each matching status effect, a consumed
    /// shield and the guild reduction, then clamps the total. Each matching effect adds its own
    /// value, so two qualifying effects of one kind stack. Example: a 0.3 range ignore plus a 0.5
    /// shield gives 0.8, and a total of 1.4 would be clamped to 1.
    /// </summary>
    public static float GetTargetReduceDamageRate(Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, bool isCoopPlay, GameLogObject log = null)
    {
        float result = 0.0f;

        GameLogObject.LogAppend(log, "[Ignore] 0(Default) ");

        // 스킬 거리 미만에 데미지 무시
        float damageIgnoreSkillLTRange = 0f;
        var effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageIfSkillRangeIsLT);
        foreach (var effect in effects)
        {
            // Applies when the skill's range is strictly below the threshold stored in
            // effectValueType. The GTE block below handles equal and larger ranges, so for one
            // threshold a skill matches exactly one of the two kinds.
            if (castSkill.data.range < effect.statusEffectData.effectValueType)
            {
                damageIgnoreSkillLTRange = effect.finalEffectValue(SkillEffectType.IgnoreDamageIfSkillRangeIsLT);
                result += damageIgnoreSkillLTRange;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageIfSkillRangeIsLT) ", damageIgnoreSkillLTRange);
            }
        }

        // 스킬 거리 이상에 데미지 무시
        float damageIgnoreSkillGTRange = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageIfSkillRangeIsGTE);
        foreach (var effect in effects)
        {
            if (castSkill.data.range >= effect.statusEffectData.effectValueType)
            {
                damageIgnoreSkillGTRange = effect.finalEffectValue(SkillEffectType.IgnoreDamageIfSkillRangeIsGTE);
                result += damageIgnoreSkillGTRange;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageIfSkillRangeIsGTE) ", damageIgnoreSkillGTRange);
            }
        }

        // 이펙트 범위 타입에 데미지 무시
        float damageIgnoreSkillRangeType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfEffectRangeType);
        foreach (var effect in effects)
        {
            // Here effectValueType holds a skillEffectRangeType value to compare against. The next
            // block is its complement and fires on every other range type.
            if (castSkill.data.skillEffectRangeType == effect.statusEffectData.effectValueType)
            {
                damageIgnoreSkillRangeType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfEffectRangeType);
                result += damageIgnoreSkillRangeType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfEffectRangeType) ", damageIgnoreSkillRangeType);
            }
        }

        // 이펙트 범위 타입이 아닌 경우 데미지 무시
        float damageIgnoreNotSkillRangeType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfNotEffectRangeType);
        foreach (var effect in effects)
        {
            if (castSkill.data.skillEffectRangeType != effect.statusEffectData.effectValueType)
            {
                damageIgnoreNotSkillRangeType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfNotEffectRangeType);
                result += damageIgnoreNotSkillRangeType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfNotEffectRangeType) ", damageIgnoreNotSkillRangeType);
            }
        }

        // 특정 타입 공격에 데미지 무시
        float damageIgnoreCombatType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfCombatType);
        foreach (var effect in effects)
        {
            // The caster's combatType is cast to byte so it can be compared with the effect's
            // stored value. The job type checks below work the same way.
            if ((byte)caster.data.combatType == effect.statusEffectData.effectValueType)
            {
                damageIgnoreCombatType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfCombatType);
                result += damageIgnoreCombatType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfCombatType) ", damageIgnoreCombatType);
            }
        }

        // 특정 타입을 뺀 공격에 데미지 무시
        float damageIgnoreNotCombatType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfNotCombatType);
        foreach (var effect in effects)
        {
            if ((byte)caster.data.combatType != effect.statusEffectData.effectValueType)
            {
                damageIgnoreNotCombatType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfNotCombatType);
                result += damageIgnoreNotCombatType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfNotCombatType) ", damageIgnoreNotCombatType);
            }
        }

        // 특정 직업 몬스터의 공격에 데미지 무시
        float damageIgnoreJobType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfJobType);
        foreach (var effect in effects)
        {
            if ((byte)caster.data.jobType == effect.statusEffectData.effectValueType)
            {
                damageIgnoreJobType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfJobType);
                result += damageIgnoreJobType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfJobType) ", damageIgnoreJobType);
            }
        }

        // 특정 직업 몬스터 뺀 공격에 데미지 무시
        float damageIgnoreNotJobType = 0f;
        effects = castTarget.effects.GetAllTakableEffects(SkillEffectType.IgnoreDamageOfNotJobType);
        foreach (var effect in effects)
        {
            if ((byte)caster.data.jobType != effect.statusEffectData.effectValueType)
            {
                damageIgnoreNotJobType = effect.finalEffectValue(SkillEffectType.IgnoreDamageOfNotJobType);
                result += damageIgnoreNotJobType;
                GameLogObject.LogAppend(log, "+ {0}(IgnoreDamageOfNotJobType) ", damageIgnoreNotJobType);
            }
        }

        // Shield Consume
        List<StatusEffect> applyingEffects = new List<StatusEffect>();
        applyingEffects = castTarget.effects.GetAllTakableEffects(SkillEffectType.Shield);
        // Only the first shield is consumed per call, and it is skipped entirely in coop play. Its
        // value is added to the rate and the effect is removed at once, so the shield counts for
        // one call whatever the damage size.
        if (applyingEffects.Count > 0 && applyingEffects[0] != null && false == isCoopPlay)
        {
            float shieldData = applyingEffects[0].finalStatusEffectValue();
            result += shieldData;
            GameLogObject.LogAppend(log, "+ {0}(Shield) ", shieldData);
            castTarget.effects.RemoveEffectWithEffectInstance(applyingEffects[0]);
        }

        // Only a positive guild rate is added. Zero or negative values leave the sum unchanged.
        float dGuildReduceRate = GuildSkillManager.instance.UseDamageReduceEffect(castTarget);
        if (0f < dGuildReduceRate)
        {
            result += dGuildReduceRate;
            GameLogObject.LogAppend(log, "+ {0}(UseDamageReduceEffect) ", dGuildReduceRate);
        }

        // Keeps the summed rate between -3 and 1 inclusive. Negative effect values can push the
        // rate below zero but never past -3, and no amount of stacking goes above 1.
        result = UtilFunc.MinMax<float>(-3f, result, 1f);
        GameLogObject.Log(log, "= {0}(MinMax(-3, 1))", result);

        return result;
    }

    /// <summary>
    /// Builds the cost text for a skill at the given level. A useParameterKind of 2 means HP, 1
    /// means MP and 3 means both, and the MP cost adds the level's extra cost. Values are truncated
    /// to int for display. When an HP part exists it is joined to the MP part by a comma; otherwise
    /// the MP part alone is returned, which is empty when neither cost applies.
    /// </summary>
    public string GetSkillNeedResource(SkillData skillData, SkillLevelTable skillLevelTable, int skillLevel)
    {
        float needHp = (skillData.useParameterKind == 2 || skillData.useParameterKind == 3) ? skillData.useParameter : 0;
        float needMp = (skillData.useParameterKind == 1 || skillData.useParameterKind == 3) ? skillData.useParameter + SkillLevelTableManager.instance.GetExtraCostMP(skillLevelTable, skillLevel) : 0;

        string hpLog = string.Empty;
        if (needHp > 0)
            hpLog = string.Format("{0}{1}", StringTableManager.GetString(UIText.CommonHp), (int)needHp);
        else
            hpLog = string.Empty;

        string mpLog = string.Empty;
        if (needMp > 0)
            mpLog = string.Format("{0}{1}", StringTableManager.GetString(UIText.CommonMp), (int)needMp);
        else
            mpLog = string.Empty;

        string msg = hpLog;
        if(false == string.IsNullOrEmpty(msg))
        {
            msg = string.Format("{0}, {1}", hpLog, mpLog);
        }
        else
        {
            msg = mpLog;
        }
        return msg;
    }

    /// <summary>
    /// Runs its checks in order: visit mode, null inputs, gene data, max level, gene count, then
    /// optionally the MP and HP costs of the next level. The first failing check returns false. The
    /// visit-mode, null and gene-data checks fail silently; the later ones alarm only when
    /// isShowAlarm is set. Example: needing 10 genes with 6 owned and 5 PerpectGene items gives 11,
    /// which passes with isUsePerpectGene set to true.
    /// </summary>
    public bool IsEnableSkillLevelUp(InventoryCreatureData invenCreature, SkillData skillData, SkillLevelTable skillLevelTable, int skillLevel,
                                     bool isCheckNeedResource, out bool isUsePerpectGene, bool isShowAlarm = false)
    {
        // Cleared first, so every early return leaves the out value false.
        isUsePerpectGene = false;

        if (GUIManager.instance.visitMode != VisitMode.None)
            return false; 

        if (invenCreature == null || skillData == null || skillLevelTable == null)
            return false;

        // 유전자 수량 확인
        int geneId = GetCreatureID(invenCreature.dataId);
        GeneData geneData = GeneDataManager.instance.GetGeneData(geneId);
        if (geneData == null)
            return false;

        // 스킬 업그레이드 최대 레벨 확인
        if (skillLevel >= skillLevelTable.maxLevel)
        {
            if (isShowAlarm)
                AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_SHOP_ALREADY_MAX_SKILL_LEVEL);
            return false;
        }

        // 유전자 확인
        int needGeneCount = SkillLevelTableManager.instance.GetNeedGeneCount(skillLevelTable, skillLevel);
        if (needGeneCount > 0)
        {
            if (geneData.haveCount < needGeneCount)
            {
                // 완득 유전자 아티팩트 수량 확인
                int itemCount = InventoryItemManager.instance.GetItemCount(ItemFunctionType.PerpectGene);
                if (geneData.haveCount + itemCount < needGeneCount)
                {
                    if (true == isShowAlarm)
                    {
                        string messageString = string.Format(StringTableManager.GetString(ClientMessage.SkillLevelupNeedGeneCount), needGeneCount, geneData.haveCount + itemCount);
                        if (isShowAlarm)
                            AlarmManager.instance.AlarmClientMessage(messageString);
                    }
                    return false;
                }
                else
                {
                    isUsePerpectGene = true;
                }
            }
        }

        // 확인할 자원이 없으면 여기서 종료
        if (false == isCheckNeedResource)
            return true;

        // 필요 마나 확인
        int nextLevel = skillLevel + 1;
        // The MP cost is computed for nextLevel, while the gene count above uses skillLevel. The
        // cost is compared against the creature's maximum MP, not its current MP.
        float needMp = (skillData.useParameterKind == 1 || skillData.useParameterKind == 3) ? skillData.useParameter + SkillLevelTableManager.instance.GetExtraCostMP(skillLevelTable, nextLevel) : 0;
        if (0 < needMp)
        {
            int maxMP = StatStringManager.MaxMP(invenCreature);
            if (needMp > maxMP)
            {
                if (isShowAlarm)
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.SkillLevelupMoreNeedResource);
                return false;
            }
        }

        // 필요 체력 확인
        float needHp = (skillData.useParameterKind == 2 || skillData.useParameterKind == 3) ? skillData.useParameter : 0;
        if (0 < needHp)
        {
            int maxHP = StatStringManager.MaxHP(invenCreature);
            if (needHp > maxHP)
            {
                if (isShowAlarm)
                    AlarmManager.instance.AlarmClientMessage(ClientMessage.SkillLevelupMoreNeedResource);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Charm is checked before confusion, so a character that is both charmed and confused counts
    /// allies only. Confusion counts allies plus enemies, and otherwise only enemies are counted.
    /// Every branch passes a range size of 1 to the counting helper.
    /// </summary>
    public static int GetNearTargetCountInRange(Character hotSpotCharacter, RangeType rangeType, int rangeSize)
    {
        // 혼란 상태는 적과 아군의 수를 같이 리턴, 매혹은 아군수를 리턴
        if (hotSpotCharacter.effects.IsCharmed)
            return GetNearCharacterCountInRange(hotSpotCharacter, rangeType, 1, true);
        if (hotSpotCharacter.effects.IsConfusion)
            return GetNearCharacterCountInRange(hotSpotCharacter, rangeType, 1, true) + GetNearCharacterCountInRange(hotSpotCharacter, rangeType, 1, false);

        return GetNearCharacterCountInRange(hotSpotCharacter, rangeType, 1, false);
    }

    /// <summary>
    /// Returns true for DoT and the listed tile-based damage types, and false for all other types.
    /// </summary>
    public static bool IsInstantDamage(DamageType damageType)
    {
        if (damageType == DamageType.Dot ||
            damageType == DamageType.DamageOnGlacierTile ||
            damageType == DamageType.DamageOnThornbushTile ||
            damageType == DamageType.DamageOnLavaTile ||
            damageType == DamageType.DamageOnPoisonTile ||
            damageType == DamageType.DamageOnSuddenDeathTile)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds a PathPoint from the character's tile indices and asks AIManager for the tiles of the
    /// given shape. A null tile list counts as zero.
    /// </summary>
    public static int GetNearCharacterCountInRange(Character hotSpotCharacter, RangeType rangeType, int rangeSize, bool isCountingAlly)
    {
        PathPoint sourcePoint;
        sourcePoint.X = hotSpotCharacter.assets.tile.indexX;
        sourcePoint.Y = hotSpotCharacter.assets.tile.indexY;
        sourcePoint.Z = hotSpotCharacter.assets.tile.indexZ;
        BetterList<PathPoint> effectedTilePoints = AIManager.instance.GetTypeTiles(rangeType, rangeSize, sourcePoint, findTileOptions.PathAblity | findTileOptions.Character);
        if (effectedTilePoints == null)
            return 0;

        int result = 0;
        // Scanning starts at index 1, so the first point in the returned list is never examined.
        for (int i = 1; i < effectedTilePoints.size; ++i)
        {
            // The map is indexed as Y, Z, X. Entries with no map tile or no tile object are
            // skipped.
            GameMapTile mapTile = GameStage.currentMap[effectedTilePoints[i].Y, effectedTilePoints[i].Z, effectedTilePoints[i].X];
            if (mapTile == null || mapTile.tile == null)
                continue;

            // A character is counted when HasOnlyMoveCharacter holds, the character is not about
            // to die, and its ally relation to the hot spot character equals isCountingAlly.
            if (mapTile.HasOnlyMoveCharacter && false == mapTile.character.stats.IsGonnaDie() && mapTile.character.IsAlly(hotSpotCharacter) == isCountingAlly)
            {
                ++result;
            }
        }

        return result;
    }

    /*** caster 입장에서 caster와 target 사이의 같은 방향에 있는 대상을 센다 ***/
    public static int GetInnerAffectedTargetCount(Character caster, Character castTarget, List<Character> affectedTargets)
    {
        // Counts affected targets that lie at the same front angle from the caster as castTarget
        // and strictly closer than it. With castTarget 3 tiles away, a target at the same angle
        // and distance 2 counts, while one at distance 3 does not. The caster and castTarget are
        // never counted, and null input or self-targeting returns 0.
        if (caster == null || castTarget == null || affectedTargets == null)
            return 0;
        if (castTarget == caster)
            return 0;

        int result = 0;

        GameMapTile snapTargetTile = caster.assets.tile;
        GameMapTile castTargetTile = castTarget.assets.tile;
        // Angle and distance to castTarget are fixed before the loop. Reusing castTargetTile for
        // each affected target therefore does not change these reference values.
        int targetFrontAngle = snapTargetTile.GetAngleFromFront(castTargetTile);
        int targetDistance = snapTargetTile.GetDistance(castTargetTile);

        for (int i = 0; i < affectedTargets.Count; ++i)
        {
            Character affectedTarget = affectedTargets[i];
            if (affectedTarget == null || affectedTarget == caster || affectedTarget == castTarget)
                continue;

            castTargetTile = affectedTarget.assets.tile;
            if (snapTargetTile.GetAngleFromFront(castTargetTile) == targetFrontAngle && snapTargetTile.GetDistance(castTargetTile) < targetDistance)
            {
                ++result;
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same tile scan as GetNearCharacterCountInRange, centred on the caster, and returns
    /// true as soon as a qualifying tile holds target. A target that is about to die is not found.
    /// </summary>
    public static bool IsTargetNearCaster(Character target, Character caster, RangeType rangeType, int rangeSize)
    {
        PathPoint sourcePoint;
        sourcePoint.X = caster.assets.tile.indexX;
        sourcePoint.Y = caster.assets.tile.indexY;
        sourcePoint.Z = caster.assets.tile.indexZ;
        BetterList<PathPoint> effectedTilePoints = AIManager.instance.GetTypeTiles(rangeType, rangeSize, sourcePoint, findTileOptions.PathAblity | findTileOptions.Character);
        if (effectedTilePoints == null)
            return false;

        // Index 0 of the tile list is skipped here as well.
        for (int i = 1; i < effectedTilePoints.size; ++i)
        {
            GameMapTile mapTile = GameStage.currentMap[effectedTilePoints[i].Y, effectedTilePoints[i].Z, effectedTilePoints[i].X];
            if (mapTile == null || mapTile.tile == null)
                continue;

            if (mapTile.HasOnlyMoveCharacter && false == mapTile.character.stats.IsGonnaDie() && mapTile.character == target)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Passes when the skill can be cast, castTarget's tile is within cast range, and at least one
    /// character would be affected by the effect area. The caster is added when the skill's own
    /// effect can affect it. Dead characters are removed only when ignoreDeadTarget is set.
    /// </summary>
    public static bool IsCastableSkillToTarget(Character caster, Skill castSkill, Character castTarget, bool isNeedCastCosts = true, bool isNeedActableState = true, bool ignoreDeadTarget = false)
    {
        if (caster == null || castSkill == null || castSkill.owner == null || castTarget == null)
            return false;

        // 마나 체력 조건, 상태이상, 해당 타입 확인
        if (false == castSkill.IsCastable(isNeedCastCosts, isNeedActableState))
            return false;

        // 현재 타일과 타겟과의 거리 비교
        if (false == castSkill.IsCastableRange(castTarget.assets.tile))
            return false;

        List<Character> affectableCharacters = AIManager.instance.FindMembersInSkillEffectRange(caster, caster.assets.tile, castSkill, castTarget, true, true);
        if (castSkill.CouldCasterBeAffectableTargetByEffect(caster) && false == affectableCharacters.Contains(caster))
        {
            affectableCharacters.Add(caster);
        }

        if(ignoreDeadTarget)
        {
            // Iterates backward so that removals do not shift entries not yet visited.
            for (int i = affectableCharacters.Count - 1; i >= 0; --i)
            {
                 var target = affectableCharacters[i];
                if (IsDeadCharacter(target))
                {
                    affectableCharacters.Remove(target);
                }
            }
        }

        if (affectableCharacters.Count <= 0)
            return false;

        return true;
    }

    /***
        castSkill의 skillEffectType이 타겟에게 적용되었는지 "판정"해준다
        caster = 스킬 시전자
        skillEffectType = 찾는 효과
        castTartget = 효과가 적용된 대상인지 확인하려는 캐릭터
        castPowerInfos = 스킬 시전시 적용된 효과가 계산된 자료
    ***/
    public static bool IsSkillEffectCastedToTarget(Character caster, SkillEffectType skillEffectType, Character castTartget, List<CastPowerInfo> castPowerInfos)
    {
        // Looks only at the first CastPowerInfo whose target is castTartget. It returns true if
        // one of that entry's effect records matches skillEffectType and hit; later entries for
        // the same target are not examined.
        if (caster == null)
            return false;

        if (castTartget == null)
            return false;

        for (int i = 0; i < castPowerInfos.Count; ++i)
        {
            CastPowerInfo castPowerInfo = castPowerInfos[i];
            if (castPowerInfo == null || castPowerInfo.castSkill == null || castPowerInfo.target == null)
                continue;

            // 공격하려는 캐릭터의 정보를 찾기
            if (castPowerInfo.target == castTartget)
            {
                for (int j = 0; j < castPowerInfo.epInfos.Count; ++j)
                {
                    EffectPowerInfo epInfo = castPowerInfo.epInfos[j];
                    // epInfo.index selects the skill effect row that this power entry was computed
                    // from.
                    SkillEffectTable skillEffectData = castPowerInfo.castSkill.effectData[epInfo.index];

                    // 공격하려는 타입과 일치하고 타격에 성공한 경우 true
                    if (skillEffectData.IsEqual(skillEffectType) && epInfo.isHited)
                        return true;
                }
                // Stops after the first entry for this target, whether or not a match was found.
                break;
            }
        }

        return false;
    }

    public static float CalAttackPoint(ICharDataContainer creatureData)
    {
        if (null == creatureData)
            return 0f;

        float ap = StatContainer.CalculateAP(creatureData);
        float mastery = StatContainer.CalculateMastery(creatureData);
        float cr = StatContainer.CalculateCR(creatureData);
        // Normal hits are weighted by the chance of no critical and critical hits by cr times 1.3.
        // The base is the mean of ap * mastery and ap, the range a battle hit rolls in: with ap
        // 100, mastery 0.6 and cr 0.25, the base is 80, giving 60 + 26 = 86.
        float normalATKPoint = ((ap * mastery + ap) / 2 * (1 - cr));
        float criticalATKPoint = ((ap * mastery + ap) / 2 * cr * 1.3f);

        // Math.Round on a double rounds halves to the even neighbour by default. The clamp only
        // keeps the value from going below zero.
        float fAtkPoint = Mathf.Clamp((float)Math.Round(normalATKPoint + criticalATKPoint), 0, float.MaxValue);

        return fAtkPoint;
    }

    /// <summary>
    /// Weighs maximum HP by damage reduction: 1000 HP with a dr of 0.2 gives 1200. The result is
    /// rounded to a whole value, the clamp keeps it at zero or above, and null data returns 0.
    /// </summary>
    public static float CalDefencePoint(ICharDataContainer creatureData)
    {
        if (null == creatureData)
            return 0f;

        float hp = StatContainer.CalculateMaxHp(creatureData);
        float dr = StatContainer.CalculateDR(creatureData);
        float defencePoint = Mathf.Clamp(Mathf.Round(hp * (1 + dr)), 0, float.MaxValue);

        return defencePoint;
    }
}
