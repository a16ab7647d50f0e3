/*
 * Part of the GameRule class that applies several skill-effect rules: copying buffs from other
 * characters onto one target, diverting part of direct damage to a protecting character, and
 * checking effect preconditions. CopyBuff gathers copyable status effects, limits repeats per
 * effect id through CheckCopyBuffOverlap, shuffles them and pushes a capped number onto the
 * receiver. CheckProtection splits an EffectPowerInfo's power between the hit character and the
 * protection's caster, and SetEffectPowerInfoForProtector recomputes the protector's share. The
 * precondition methods forward to CheckSkillEffectInvocationCondition, and the guild raid check
 * scans passive effects in two camp types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : MonoBehaviour {

	/// <summary>
	/// Buffs are gathered from every listed character except the receiver itself, destroyed or null
	/// entries, and characters immune to CopyBuff.
	/// </summary>
	private static void CopyBuff(Character buffCopySkillCaster, Skill buffCopySkill, SkillEffectTable buffCopySkillEffect, Character affectedTarget, List<Character> effectAffectedTargetList)
	{
		List<StatusEffect> buffCopyedList = new List<StatusEffect> ();
		for(int i = 0; i < effectAffectedTargetList.Count; i++) {
			Character ch = effectAffectedTargetList [i];
			if (ch == null || ch.Destroyed)
				continue;
			if (ch == affectedTarget)
				continue;
			if (ch.HasImmuneEffect(SkillEffectType.CopyBuff))
				continue;
			
			List<StatusEffect> chBuffList = ch.effects.GetStatusEffectListCanCopy ();
			for(int j = 0; j < chBuffList.Count; j++) {
				StatusEffect copyBuff = chBuffList [j];
				// The pool keeps an effect only while fewer than its effectOverlap copies of the
				// same skillEffectId are already gathered.
				bool isOverlapped = CheckCopyBuffOverlap(buffCopyedList,copyBuff);
				if(isOverlapped == false)
					buffCopyedList.Add(copyBuff);
			}
		}

		//Collections shuffle
		for(int i = buffCopyedList.Count - 1; i > 0; i--) {
			// Walks the list from the end, swapping each slot with an index drawn by
			// RandomRangeByFSR, so which buffs survive the count cap below is random.
			int n = RandomRangeByFSR(0, i+1);
			StatusEffect temp = buffCopyedList[i];
			buffCopyedList[i] = buffCopyedList[n];
			buffCopyedList[n] = temp;
		}
		//End.

		int resultCount = (int)buffCopySkillEffect.finalEffectValue(buffCopySkill.level);
		// The count comes from the effect value at the skill's level, truncated by the int cast,
		// then capped by maxParameterValue when that is valid; for example 3.7 becomes 3, and a
		// maximum of 2 lowers it to 2.
		if (Global.IsValidValue (buffCopySkillEffect.maxParameterValue))
			resultCount = Mathf.Min (resultCount, (int)buffCopySkillEffect.maxParameterValue);
		for(int j = 0; j < buffCopyedList.Count; j++) {
			if (j >= resultCount)
				break;
			// Each chosen buff is wrapped as a StatusEffectCopied for the receiver and tied to the
			// copying skill, instead of the source buff object itself being pushed.
			StatusEffectCopied copyBuff = new StatusEffectCopied(affectedTarget,buffCopySkill, buffCopyedList[j]);
			affectedTarget.effects.PushEffect(buffCopySkillEffect, copyBuff);

		}
		// Visual effects are refreshed once, after all copies are pushed.
		affectedTarget.assets.UpdateAllVFXs();
	}

	/// <summary>
	/// Returns true when statusTemp's id already appears more than effectOverlap - 1 times; with
	/// effectOverlap 2 the first match gives 1 (kept) and the second gives 2 &gt; 1 (rejected), so
	/// at most two copies. With effectOverlap 0 or less, any existing match rejects.
	/// </summary>
	private static bool CheckCopyBuffOverlap(List<StatusEffect> targetStatusList, StatusEffect statusTemp)
	{
		bool result = false;
		int checkValue = 0;
		int maxOverlapValue = statusTemp.statusEffectData.effectOverlap - 1;
		for(int i = 0; i < targetStatusList.Count; i++)
		{
			if(targetStatusList[i].statusEffectData.skillEffectId == statusTemp.statusEffectData.skillEffectId)
			{
				if(++checkValue > maxOverlapValue)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Protection applies only to direct damage, and only when the target's strongest Protection
	/// effect has a caster other than the target itself.
	/// </summary>
	private static void CheckProtection(Character caster, GameMapTile casterTile, Skill castSkill, SkillEffectTable castSkillEffect, List<Character> effectAffectedTargetList, Character effectAffectedTarget, SkillAttackType attackType, EffectPowerInfo epInfoOrigin, bool isIntimacyCoop, List<CastPowerInfo> cpInfoList)
	{
		bool isDirectDamage = castSkillEffect.IsDirectDamageSkill (caster, effectAffectedTarget);
		if (isDirectDamage == false)
			return;

		StatusEffect protectionEffect = effectAffectedTarget.effects.GetMaxEffectOfAllTakableEffectValues (SkillEffectType.Protection, StatusEffectContainerType.All);
		if (protectionEffect == null)
			return;
		if (protectionEffect.caster == null)
			return;
		if (protectionEffect.caster == effectAffectedTarget)
			return;
		
		Character protector = protectionEffect.caster;

		CastPowerInfo cpInfoProtector = new CastPowerInfo(caster, castSkill, protector, true);
		// The protector's power record starts as a copy of the original, before the original is
		// reduced below.
		EffectPowerInfo epInfoProtectior = new EffectPowerInfo (epInfoOrigin);
		cpInfoProtector.Add (epInfoProtectior);

		epInfoOrigin.Log ("=== protection enable! protector : {0} ===", protector.creatureName);
		epInfoProtectior.Log("=====protection [{0}:{1}:{2}] => [{3}(protector)] =====", (caster) ? caster.name : "None", castSkill.data.skillName, castSkillEffect.effectName, protector.name);
		float protectionValue = protectionEffect.finalEffectValue (SkillEffectType.Protection, -1);
		// Example: finalPower 100 and protectionValue 0.3 give protectionPower 30, leaving the
		// original target 70.
		float protectionPower = epInfoOrigin.finalPower * protectionValue;
		epInfoOrigin.finalPower -= protectionPower;
		epInfoOrigin.Log(string.Format ("[FinalCastDamage] {0}(finalCastDamage) - ({0}(finalCastDamage) * {1}(SkillEffect:Protection)) = {2}(finalCastDamage)",
			epInfoOrigin.prevPower, protectionValue, epInfoOrigin.finalPower));

		// An invincible protector takes nothing, yet the original target's reduction above still
		// stands.
		if (protector.effects.HasTakableEffect (SkillEffectType.Invincible, StatusEffectContainerType.All)) {
			epInfoProtectior.finalPower = 0;
			epInfoProtectior.Log("[FinalCastDamage] 0(SkillEffect:Invincible) = 0(finalCastDamage)");
		}
		else {
			epInfoProtectior.finalPower = protectionPower;
			epInfoProtectior.Log(string.Format("[FinalCastDamage for protecter] {0}(finalCastDamage befor protection) - ({0}(finalCastDamage befor protection) * {1}(SkillEffect:Protection)) = {2}(finalCastDamage)",
				epInfoProtectior.prevPower, protectionValue, epInfoProtectior.finalPower));

			// For reflection-type effects the protector keeps the raw diverted amount without
			// recalculation.
			if (!castSkillEffect.IsEqual (SkillEffectType.Reflection) && !castSkillEffect.IsEqual(SkillEffectType.ReflectionBuff) && !castSkillEffect.IsEqual(SkillEffectType.ReflectionDamageBy2Value))
				SetEffectPowerInfoForProtector (epInfoProtectior, cpInfoProtector, caster, casterTile, castSkill, castSkillEffect,effectAffectedTargetList, protector, attackType, isIntimacyCoop);
		}

		// The protector's cast record is added even when it took zero damage.
		cpInfoList.Add (cpInfoProtector);

		epInfoOrigin.Log (string.Format ("=== protection end! protector : {0} ===", protector.creatureName));
		epInfoProtectior.Log (string.Format ("=== protection log end! protector : {0} ===", protector.creatureName));
	}

	/// <summary>
	/// Recomputes the protector's share through CalculateCastPowerForOne as if the protector were
	/// the target, then adds extra damage; the result is never below 1.
	/// </summary>
	private static void SetEffectPowerInfoForProtector(EffectPowerInfo protectionEpInfo, CastPowerInfo protectorCpinfo, Character caster, GameMapTile casterTile, Skill castSkill, SkillEffectTable castSkillEffect, List<Character> affectedTargets, Character affectedTarget, SkillAttackType attackType, bool isIntimacyCoop)
	{
		float MIN_EFFECT_POWER = 1.0f;
		
		protectionEpInfo = CalculateCastPowerForOne(protectionEpInfo, caster, casterTile, castSkill, castSkillEffect, affectedTarget, affectedTargets.Count, attackType, isIntimacyCoop, protectorCpinfo);
		AddAdditionalDamage (protectorCpinfo, caster, protectionEpInfo, castSkill, attackType, affectedTarget, castSkillEffect);
		
		protectionEpInfo.finalPower = UtilFunc.MinMax( MIN_EFFECT_POWER, protectionEpInfo.finalPower, float.MaxValue);
	}

	public static bool IsPreconditionPassedWhenCast(Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, List<Character> affectedTargets,  bool isProbabilityPassed, Character selectedTarget)
	{
		return CheckSkillEffectInvocationCondition(caster, castSkillEffect, castTarget, affectedTargets, isProbabilityPassed, castSkill.IsPassive(), selectedTarget, castSkill);
	}

	public static bool IsPreconditionPassedWhenApply(Character caster, StatusEffect statusEffect, Character castTarget, params object[] parameters)
	{
		// These conditions need parameters of exactly a Character and a bool; any other shape
		// fails the check.
		switch ((EffectConditionType)statusEffect.statusEffectData.precondition) {
		case EffectConditionType.ActiveSkillOpponentTargetHpIsLessThan:
		case EffectConditionType.ActiveSkillOpponentTargetHpIsGreaterThan:
		case EffectConditionType.TargetDistGreaterThan:
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsNotBoss:
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsBoss:
			{
				if (parameters != null && parameters.Length == 2)
					return CheckSkillEffectInvocationCondition (caster, statusEffect.statusEffectData, parameters [0] as Character, null, (bool)parameters [1], false, null, null);
				return false;
			}
		default:
				// Other conditions are checked against castTarget with the probability treated as
				// passed.
				return CheckSkillEffectInvocationCondition (caster, statusEffect.statusEffectData, castTarget, null, true, false, null, null);
		}
	}

	/// <summary>
	/// Returns false when any passive effect of this skill id in AllyNormal or Opponent0 camps is
	/// not invoked or is sealed; true otherwise, including when no such effect exists.
	/// </summary>
	public static bool CheckGuildRaidPassiveSkillInvocationCondition(int checkSkillId)
	{
		foreach (Camp camp in GameStage.instance.allCamps) {
			if (camp.campType == GameCampType.AllyNormal || camp.campType == GameCampType.Opponent0)
			{
				foreach(Character character in camp)
				{
					if (character.effects == null)
						continue;

					List<StatusEffect> passiveEffects = character.effects.GetEffectContainer (StatusEffectContainerType.Passive).FindAll(e=>e.skillId == checkSkillId);
					if (passiveEffects == null || passiveEffects.Count == 0)
						continue;
					foreach(StatusEffect arg in passiveEffects)
					{
						if (arg.isInvoked == false)
							return false;

						if (arg.IsSealed)
							return false;
					}
				}
			}
		}
		return true;
	}
}
