/*
 * Works out the pieces of a skill cast's power. It decides at which invocation timing a status
 * effect's precondition is checked, then derives the attack power, hit, critical, damage-rate,
 * job, height, direction and damage-taken factors. Most helpers receive the shared EffectPowerInfo
 * `result`, write their factor or finalPower into it and log the arithmetic, so a whole cast can
 * be traced from its log. Skill-effect bonuses are read through GetFinalEffectValue, which only
 * counts effects whose entry in the CastPowerInfo is not marked failed, so cpInfo must already
 * hold those per-effect outcomes. CalculateCastPowerForOne multiplies whatever finalPower it is
 * handed, so a base value (from CalculateFinalAP or CalculateDamageDividing) has to be set first.
 */
using UnityEngine;


public partial class GameRule : MonoBehaviour
{
	//=================================================================
	//	Static Function Implementation
	//=================================================================
	public static bool IsRightPreconditionCheckTiming (StatusEffect statusEffect, UpdatingInvocationTiming callingTimeType)
	{
		// Maps a status effect's precondition to the one timing at which it is evaluated, and
		// answers whether the caller's timing is that one. A missing effect or missing effect data
		// answers false at every timing, so such an effect's precondition is never checked.
		if (statusEffect == null) {
			return false;
		}
		if (statusEffect.statusEffectData == null) {
			return false;
		}
		// The precondition is stored as a byte, so every case casts its EffectConditionType to
		// byte before comparing.
		switch (statusEffect.statusEffectData.precondition)
		{
			// An effect with no precondition passes whichever timing asks, so it is never filtered
			// out here.
			case (byte)EffectConditionType.None:
				return true;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.CasterHpIsLessThan:
			case (byte)EffectConditionType.CasterHpIsGreaterThan:
			case (byte)EffectConditionType.TargetHpIsLessThan:
			case (byte)EffectConditionType.TargetHpIsGreaterThan:
			case (byte)EffectConditionType.TargetHasDot:
			case (byte)EffectConditionType.TargetHasWeakness:
			case (byte)EffectConditionType.TargetHasMoveDown:
			case (byte)EffectConditionType.TargetHasStun:
			case (byte)EffectConditionType.TargetJobTypeIsRock:
			case (byte)EffectConditionType.TargetJobTypeIsScissors:
			case (byte)EffectConditionType.TargetJobTypeIsPaper:
			// add 08/03/2013
			case (byte)EffectConditionType.IfIsAllyInEffectRange:
			case (byte)EffectConditionType.IfIsTargetAlly:
				// State-based checks such as HP thresholds, status presence, job type and ally
				// relations are read fresh on each Update pass, so they answer true only for
				// Update.
				return callingTimeType == UpdatingInvocationTiming.Update;
			
			//=================================================================
			//	check at ConditionCount Timing (execute and do condition 
			case (byte)EffectConditionType.PerKillEnemy:
			case (byte)EffectConditionType.PerAllyKilled:
			case (byte)EffectConditionType.PerMyselfAttacked:
			case (byte)EffectConditionType.PerDoCoopPlay:
				// Per-event counters (kills, ally deaths, being attacked, coop plays) are counted
				// only when the ConditionCount timing fires, not on every Update.
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.ScissorsMemeberIsGreaterThan:
			case (byte)EffectConditionType.RockMemeberIsGreaterThan:
			case (byte)EffectConditionType.PaperMemeberIsGreaterThan:
			case (byte)EffectConditionType.PlainMemeberIsGreaterThan:
			case (byte)EffectConditionType.WaterMemeberIsGreaterThan:
			case (byte)EffectConditionType.SwampMemeberIsGreaterThan:
			case (byte)EffectConditionType.GlacierMemeberIsGreaterThan:
			case (byte)EffectConditionType.ThornbushMemeberIsGreaterThan:
			case (byte)EffectConditionType.LavaMemeberIsGreaterThan:
				// Member-count thresholds per job and per terrain kind are re-evaluated on Update
				// like the other state checks.
				return callingTimeType == UpdatingInvocationTiming.Update;
			
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.CasterApIsLessThan:
			case (byte)EffectConditionType.CasterApIsGreaterThan:
			case (byte)EffectConditionType.CasterDrIsLessThan:
			case (byte)EffectConditionType.CasterDrIsGreaterThan:
			case (byte)EffectConditionType.CasterMpIsLessThan:
			case (byte)EffectConditionType.CasterMpIsGreaterThan:
			case (byte)EffectConditionType.CasterCrIsLessThan:
			case (byte)EffectConditionType.CasterCrIsGreaterThan:
			case (byte)EffectConditionType.CasterMrIsLessThan:
			case (byte)EffectConditionType.CasterMrIsGreaterThan:
			case (byte)EffectConditionType.CasterBuffCountIsGreaterThan:
			case (byte)EffectConditionType.TargetDebuffCountIsGreaterThan:
			case (byte)EffectConditionType.TargetBuffDebuffCountIsGreaterThan:
				return callingTimeType == UpdatingInvocationTiming.Update;
			
				//=================================================================
			//	check at EnvironmentChanged Timing
			case (byte)EffectConditionType.CasterNearEnermyCountInSquare1IsGreaterThan:
			case (byte)EffectConditionType.CasterNearAllyCountInNormal1IsGreaterThan:
				// Neighbour counts around the caster depend on positions, so they are checked only
				// when the environment-changed timing fires.
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
			
			case (byte)EffectConditionType.PerCastSkillToAnyone:
			case (byte)EffectConditionType.PerCastSkillToEnermy:
			case (byte)EffectConditionType.PerCastSkillToAlly:
				// Casting a skill counts as an event, so these conditions go to ConditionCount.
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;

			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.TargetHasNoAttack:
			case (byte)EffectConditionType.TargetHasConfusion:
			case (byte)EffectConditionType.TargetHasCharmed:
			case (byte)EffectConditionType.TargetHasAgrro:
			case (byte)EffectConditionType.CasterHasDot:
			case (byte)EffectConditionType.CasterHasWeakness:
			case (byte)EffectConditionType.CasterHasMoveDown:
			case (byte)EffectConditionType.CasterHasStun:
			case (byte)EffectConditionType.CasterHasNoAttack:
			case (byte)EffectConditionType.CasterHasConfusion:
			case (byte)EffectConditionType.CasterHasCharmed:
			case (byte)EffectConditionType.CasterHasAgrro:
			case (byte)EffectConditionType.CasterHasCrDown:
			case (byte)EffectConditionType.CasterBuffDebuffCountIsGreaterThan:
			case (byte)EffectConditionType.TargetDrIsLessThan:
			case (byte)EffectConditionType.TargetDrIsGreaterThan:
			case (byte)EffectConditionType.CasterCombatTypeIsBalance:
			case (byte)EffectConditionType.CasterCombatTypeIsOffense:
			case (byte)EffectConditionType.CasterCombatTypeIsDefense:
			case (byte)EffectConditionType.CasterCombatTypeIsScope:
			case (byte)EffectConditionType.CasterCombatTypeIsSupport:
			case (byte)EffectConditionType.CasterJobTypeIsRock:
			case (byte)EffectConditionType.CasterJobTypeIsScissors:
			case (byte)EffectConditionType.CasterJobTypeIsPaper:
			case (byte)EffectConditionType.TargetMonsterTypeIsNotBoss:
			case (byte)EffectConditionType.TargetMonsterTypeIsBoss:
			case (byte)EffectConditionType.CasterAllyCountIsGreaterThan:
			case (byte)EffectConditionType.CasterAllyCountIsLessThan:
			case (byte)EffectConditionType.IsEqualRegionType:
				// A long run of caster and target state checks (status effects, DR, combat type,
				// job type, boss or not, ally counts, region type) all share the Update timing.
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			case (byte)EffectConditionType.PerEndTurn:
				// PerEndTurn is counted at ConditionCount, not at the EndTurn timing used further
				// down for tile-change checks.
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.IsTargetPenetrated:
			case (byte)EffectConditionType.CasterChargeCountIsGreaterThan:
			case (byte)EffectConditionType.CasterCastingWithCoop:
			case (byte)EffectConditionType.CasterCastingWithIntimacyCoop:
			case (byte)EffectConditionType.TargetHasSleep:
			case (byte)EffectConditionType.TargetHasProvoked:
			case (byte)EffectConditionType.TargetHasProtection:
			case (byte)EffectConditionType.CasterWithoutMoving:
			case (byte)EffectConditionType.TargetHasHotHeal:
				return callingTimeType == UpdatingInvocationTiming.Update;
			
			case (byte)EffectConditionType.PerDoDespell:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.CastingAffectedTargetIsGTE:
			case (byte)EffectConditionType.CastingAffectedTargetIsLT:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			//=================================================================
			//	check at ConditionCount Timing (execute and do condition 
			case (byte)EffectConditionType.PerAllyStandOnBlackTile:
			case (byte)EffectConditionType.PerAllyStandOnWhiteTile:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
			case (byte)EffectConditionType.ActiveSkillCastTargetMonsterTypeIsNotBoss:
			case (byte)EffectConditionType.ActiveSkillCastTargetMonsterTypeIsBoss:
				// Boss/non-boss tests for an active skill's target are made only at
				// ActiveSkillCastToTarget, when that target is known.
				return callingTimeType == UpdatingInvocationTiming.ActiveSkillCastToTarget;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.CasterHasDefenseStance:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			//=================================================================
			//	check at ConditionCount Timing (execute and do condition 
			case (byte)EffectConditionType.PerLossHP:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
			//=================================================================
			//	check at Turn Start Timing (execute and do condition
			case (byte)EffectConditionType.CurrentTurnIsMultiple:
			case (byte)EffectConditionType.CurrentTurnIsOdd:
				// Turn-number parity and multiples use StartTurn, while the phase-turn variants
				// further down use StartPhaseTurn, so the two sets never answer true at the same
				// timing.
				return callingTimeType == UpdatingInvocationTiming.StartTurn;
			
			//=================================================================
			//	check at EnvironmentChanged Timing (execute and do condition
			case (byte)EffectConditionType.ActivateNearCastInNormal:
			case (byte)EffectConditionType.ActivateNearCastInSquare:
				// Near-cast activation is tied to positions and so checks on EnvironmentChanged.
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
				
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.TargetHasDummyFx:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			//=================================================================
			//	check at ConditionCount Timing (execute and do condition 
			case (byte)EffectConditionType.PerDodgeMySelf:
			case (byte)EffectConditionType.PerDodgeTarget:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
			
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.CasterCreature:
				return callingTimeType == UpdatingInvocationTiming.Update;
								
			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.TargetHasDecreaseHealRate:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			//=================================================================
			//	check at EnvironmentChanged Timing
			case (byte)EffectConditionType.CasterNearAllyCountInSquare1IsGreaterThan:
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
				
			case (byte)EffectConditionType.CasterHasProvoked:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			case (byte)EffectConditionType.CasterDGRIsGreaterThan:
			case (byte)EffectConditionType.CasterDGRIsLessThan:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			case (byte)EffectConditionType.CasterNearTargetCountInSquare1IsGreaterThan:
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
			
			#region 20130618 - new added
			case (byte)EffectConditionType.ActiveSkillOpponentTargetHpIsLessThan:
			case (byte)EffectConditionType.ActiveSkillOpponentTargetHpIsGreaterThan:
				// Opponent-HP thresholds of an active skill are resolved at
				// ActiveSkillCastToTarget, along with move count and target distance below.
				return callingTimeType == UpdatingInvocationTiming.ActiveSkillCastToTarget;
				
			case (byte)EffectConditionType.MovingCountGreaterThan:
			case (byte)EffectConditionType.TargetDistGreaterThan:
				return callingTimeType == UpdatingInvocationTiming.ActiveSkillCastToTarget;
			#endregion

			#region 20130702 - new added
            case (byte)EffectConditionType.ForGuildRaidScissorsMemeberIsGreaterThan:
            case (byte)EffectConditionType.ForGuildRaidRockMemeberIsGreaterThan:
            case (byte)EffectConditionType.ForGuildRaidPaperMemeberIsGreaterThan:
				// Guild-raid member thresholds are read once at the Cast timing rather than on
				// each Update.
				return callingTimeType == UpdatingInvocationTiming.Cast;
			#endregion

			#region from here
			case (byte)EffectConditionType.TargetHasDRDownConst:
				return callingTimeType == UpdatingInvocationTiming.Update;

            case (byte)EffectConditionType.CasterOnTile:
            case (byte)EffectConditionType.TargetOnTile:
                // Standing-on-tile checks change only when something moves, so they use
                // EnvironmentChanged.
                return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
			#endregion

			case (byte)EffectConditionType.TargetCombatTypeIsDefense:
			case (byte)EffectConditionType.TargetCombatTypeIsOffense:
			case (byte)EffectConditionType.TargetCombatTypeIsBalance:
			case (byte)EffectConditionType.TargetCombatTypeIsScope:
			case (byte)EffectConditionType.TargetCombatTypeIsSupport:
				return callingTimeType == UpdatingInvocationTiming.Update;

			case (byte)EffectConditionType.AllyCombatTypeDefenseCountIsGreaterThan:
			case (byte)EffectConditionType.AllyCombatTypeOffenseCountIsGreaterThan:
			case (byte)EffectConditionType.AllyCombatTypeBalanceCountIsGreaterThan:
			case (byte)EffectConditionType.AllyCombatTypeScopeCountIsGreaterThan:
			case (byte)EffectConditionType.AllyCombatTypeSupportCountIsGreaterThan:
			case (byte)EffectConditionType.ForGuildRaidStartAllyCombatTypeDefenseCountIsGreaterThan:
			case (byte)EffectConditionType.ForGuildRaidStartAllyCombatTypeOffenseCountIsGreaterThan:
			case (byte)EffectConditionType.ForGuildRaidStartAllyCombatTypeBalanceCountIsGreaterThan:
			case (byte)EffectConditionType.ForGuildRaidStartAllyCombatTypeScopeCountIsGreaterThan:
			case (byte)EffectConditionType.ForGuildRaidStartAllyCombatTypeSupportCountIsGreaterThan:
				// Ally combat-type counts, including the guild-raid start variants, are evaluated
				// at ConditionCount.
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;

			case (byte)EffectConditionType.PartyMemberIdOnlyPlayerParty:
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
				
			case (byte)EffectConditionType.StartPartyMemberIdOnlyPlayerParty:
				// The start-party variant is checked at Cast, while the plain party-member check
				// above uses EnvironmentChanged.
				return callingTimeType == UpdatingInvocationTiming.Cast;

			case (byte)EffectConditionType.CasterNearEnermyCountInSquare1IsLessThanOrEqual:
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;
				
			case (byte)EffectConditionType.CurrentPhaseTurnIsMultiple:
			case (byte)EffectConditionType.CurrentPhaseTurnIsOdd:
				return callingTimeType == UpdatingInvocationTiming.StartPhaseTurn;

			case (byte)EffectConditionType.AttackedWithCastingTargetCountIsGTE:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;

			#region from here
			case (byte)EffectConditionType.TargetCreature:
				return callingTimeType == UpdatingInvocationTiming.Update;
			#endregion

			case (byte)EffectConditionType.TargetTurnOnly:
				return callingTimeType == UpdatingInvocationTiming.Update;

			case (byte)EffectConditionType.EnemyHpIsLessThan:
				return callingTimeType == UpdatingInvocationTiming.Cast;

			case (byte)EffectConditionType.CheckTurn:
				// CheckTurn shares StartPhaseTurn with the phase-turn parity conditions.
				return callingTimeType == UpdatingInvocationTiming.StartPhaseTurn;

			case (byte)EffectConditionType.PerEndTurn2:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;
				
				//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.TargetHasSeal:
			case (byte)EffectConditionType.TargetHasCurse:
				return callingTimeType == UpdatingInvocationTiming.Update;

			//=================================================================
			//	check at Update Timing
			case (byte)EffectConditionType.TargetHasLordSkill:
			case (byte)EffectConditionType.CasterHasLordSkill:
			case (byte)EffectConditionType.IsEqualRegionType2:
			case (byte)EffectConditionType.TargetHPIsGreaterThanCaster:
				return callingTimeType == UpdatingInvocationTiming.Update;
		
			// stigma
			case (byte)EffectConditionType.StigmaCount:
				return callingTimeType == UpdatingInvocationTiming.ConditionCount;

			case (byte)EffectConditionType.PartyMemberIdOwnParty:
				return callingTimeType == UpdatingInvocationTiming.EnvironmentChanged;

			case (byte)EffectConditionType.TargetTurnEndOnAnotherTile:
				// Ending a turn on another tile is only known once the turn ends, so this uses the
				// EndTurn timing.
				return callingTimeType == UpdatingInvocationTiming.EndTurn;
				
			// add 2014/05/30
			case (byte)EffectConditionType.SkillUseAnotherSkill:
			case (byte)EffectConditionType.TargetMrIsLessThan: // 상대방 mr is less than some rate
			case (byte)EffectConditionType.TragetMrIsMoreThan: // 상대방 mr is more than some rate
				// These skill-use and target-MR conditions are resolved at the Cast timing.
				return callingTimeType == UpdatingInvocationTiming.Cast;

			case (byte)EffectConditionType.CasterTurnEndOnAnotherTile:
				return callingTimeType == UpdatingInvocationTiming.EndTurn;
				
			case (byte)EffectConditionType.CasterTurnOnly:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			case (byte)EffectConditionType.CasterHasSameOrMoreDummyFxCount:
				return callingTimeType == UpdatingInvocationTiming.Update;
				
			// Any precondition value without a case answers false at every timing, so a newly
			// added EffectConditionType is never checked until it is given a case here.
			default:
				return false;
		}
	}
	/// <summary>
	/// Returns the caster's attack power with movement-based bonuses; with no caster it returns 1
	/// so callers multiplying by it keep their value. Both bonuses are scaled by the tiles moved,
	/// e.g. a constant bonus of 5 after moving 3 tiles passes 15 to CalculateAP.
	/// </summary>
	static float CalculateCharacterAP(EffectPowerInfo result, Character caster, Skill castSkill, CastPowerInfo cpInfo)
	{
		if (caster == null) {
			return 1.0f;
		}
		float BalanceClassAPConstBonus = GetFinalEffectValue(result, castSkill, SkillEffectType.APUpWithMovingConstUtility, cpInfo) * caster.stats.movedRangeNum;
		float BalanceClassAPRateBonus = GetFinalEffectValue (result, castSkill, SkillEffectType.APUpWithMovingRateUtility, cpInfo) * caster.stats.movedRangeNum;
		
		return caster.stats.CalculateAP (BalanceClassAPConstBonus, BalanceClassAPRateBonus, result.log);
	}
	/// <summary>
	/// Sets the base finalPower as AP times the effect's value, clamped at zero. For example AP 200
	/// with effect value 1.5 gives 300, while an effect value of -0.2 gives -40, which is stored as
	/// 0.
	/// </summary>
	private static EffectPowerInfo CalculateFinalAP (EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, float finalEffectValue, SkillAttackType attackType, CastPowerInfo cpInfo)
	{
		float resultAP = CalculateCharacterAP (result, caster, castSkill, cpInfo);
		
		float finalAP;
		finalAP = resultAP * finalEffectValue;
		result.finalPower = Mathf.Max (0, finalAP);
		result.Log ("[FinalAP] {0}(resultAP) * {1}(finalEffectValue) = {2}(finalAP) => {3}(MinFinalAP)", resultAP, finalEffectValue, finalAP, result.finalPower);
		return result;
	}

	private static EffectPowerInfo CalculateDamageDividing (EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, int castTargetIndex, int totalAffectedTargetNum, float skillEffectPowerForDividing)
	{
		// A GradualDamage effect splits damage evenly (DamageDividing); any other effect reaching
		// here is graded by target order (DamageGrade).
		SkillEffectType dividingType = castSkillEffect.IsEqual (SkillEffectType.GradualDamage) ? SkillEffectType.DamageDividing : SkillEffectType.DamageGrade;
		// Even split gives each target 1/count, e.g. 4 targets get 0.25 each. Graded damage gives
		// the first target (index 0) the full power and every later target the skill's DamageGrade
		// value as its factor.
		float dividingFactor = (dividingType == SkillEffectType.DamageDividing) ? (1f/totalAffectedTargetNum) : (castTargetIndex == 0 ? 1f : castSkill.finalEffectValue (SkillEffectType.DamageGrade, -1));
		
		// Overwrites finalPower instead of scaling it, so this takes the place of
		// CalculateFinalAP's result for the target.
		result.finalPower = skillEffectPowerForDividing * dividingFactor;
		
		result.Log (string.Format ("[DividingDamage] {0}(SkillEffectPower) * {1}(DividingFactor) = {2}", skillEffectPowerForDividing, dividingFactor, result.finalPower));
		
		return result;
	}

	/// <summary>
	/// Returns the target's dodge rate minus the caster's hit rate plus the skill's
	/// HRUpConstUtility bonus; with no caster the hit rate counts as 1.
	/// </summary>
	private static float CalculateHitRate (EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, CastPowerInfo cpInfo)
	{
		float resultHR = caster != null ? caster.stats.CalculateHR (result.log) : 1f;
		
		float HRBonusFromSkillEffectList = GetFinalEffectValue (result, castSkill, SkillEffectType.HRUpConstUtility, cpInfo);
		
		float resultDGR = castTarget.stats.CalculateDGR (result.log);
		
		// check if the target character cannot rescue itself at the moment
		if (castTarget == null || castTarget.effects.HasTakableEffect(SkillEffectType.CantTurnAttributeMove, StatusEffectContainerType.All) == true || castTarget.effects.HasTakableEffect(SkillEffectType.Stun, StatusEffectContainerType.All) == true || castTarget.effects.HasTakableEffect(SkillEffectType.Sleep, StatusEffectContainerType.All) == true) {
			// A target under CantTurnAttributeMove, Stun or Sleep cannot dodge, so its dodge rate
			// is treated as zero and the result becomes minus the total hit value.
			resultDGR = 0.0f;
		}
		
		// Example: dodge 0.3, hit 0.1 and bonus 0.05 give 0.3 - 0.15 = 0.15.
		float finalHR = resultDGR - (resultHR + HRBonusFromSkillEffectList);
		GameLogObject.Log (result.log, "[FinalHR] {0}(resultDGR) - ({1}(resultHR) + {2}(SkillEffect:HRUpConstUtility)) = {3}(FinalHR)", resultDGR, resultHR, HRBonusFromSkillEffectList, finalHR);
		
		return finalHR;
	}
	
	/// <summary>
	/// Returns caster CR plus the skill's CRUpConstUtility bonus and also decides
	/// result.isCritical. The returned rate is computed even when the critical roll is suppressed
	/// below.
	/// </summary>
	private static float CalculateCriticalRate (EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, CastPowerInfo cpInfo)
	{
		float resultCR = caster != null ? caster.stats.CalculateCR (result.log) : 1f;
		
		float CRBonusFromSkillEffectList = GetFinalEffectValue (result, castSkill, SkillEffectType.CRUpConstUtility, cpInfo);
		
		float finalCR = resultCR + CRBonusFromSkillEffectList;
		GameLogObject.Log (result.log, "[FinalCR] {0}(resultCR) + {1}(SkillEffect:CRUpConstUtility) = {2}(FinalCR)", resultCR, CRBonusFromSkillEffectList, finalCR);

		// check that the caster is not a tutorial player, if then do not decide critical 
		if (caster == null || caster.characterType == CharacterType.TutorialPlayer) {
			// No caster or a tutorial player means no critical hit, whatever the rate.
			result.isCritical = false;
		} else {
			// DoT and HoT effects never crit; other effects pass finalCR to PassProbabilityByFSR,
			// which decides the roll.
			result.isCritical = (!castSkillEffect.IsDot () && !castSkillEffect.IsHot ()) ? PassProbabilityByFSR (finalCR) : false;
		}
		
		GameLogObject.Log (result.log, "[CriticalHits] {0}", result.isCritical ? "Succeed" : "Failed");
		
		return finalCR;
	}
	
	/// <summary>
	/// Critical damage rate is the caster's CDR plus the skill's CriticalDamageUpUtility bonus, or
	/// 1 plus that bonus with no caster.
	/// </summary>
	private static float CalculateCriticalDamageRate (EffectPowerInfo result, Character caster, Skill castSkill, CastPowerInfo cpInfo)
	{
		float resultCDR = caster != null ? caster.stats.CalculateCDR (result.log) : 1f;
		
		float CDRBonusFromSkillEffectList = GetFinalEffectValue (result, castSkill, SkillEffectType.CriticalDamageUpUtility, cpInfo);
		
		float finalCDR = resultCDR + CDRBonusFromSkillEffectList;
		GameLogObject.Log (result.log, "[FinalCDR] {0}(resultCDR) + {1}(SkillEffect:CriticalDamageUpUtility) = {2}(FinalCDR)", resultCDR, CDRBonusFromSkillEffectList, finalCDR);
		
		return finalCDR;
	}
	
	/// <summary>
	/// Builds an additive damage multiplier starting at 1, e.g. 1 + 0.1 (target-count buff) + 0.2
	/// (skill bonus) = 1.3. Bonuses that are zero are skipped only so the log stays short.
	/// </summary>
	private static float CalculateDamageRate (EffectPowerInfo result, Character caster, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, int totalAffectedTargetNum, GameLogObject log = null)
	{
		GameLogObject.Log (log, "  <DMR (DamageRate)>");
		
		float bonus = 0f;
		float resultDMR = 1f; // no SkillIncrementUtility bonus??
		GameLogObject.LogAppend (log, "    [DMR] 1(DefaultRate) ");
		
		// Caster buffs that scale with the number of targets; with no caster this adds nothing.
		bonus = caster != null ? caster.effects.damageRate (totalAffectedTargetNum) : 0f;
		if (bonus != 0) {
			resultDMR += bonus;
			GameLogObject.LogAppend (log, "+ {0}(Buff:DamageUpWithTargetNumBuff({1})) ", bonus, totalAffectedTargetNum);
		}
		
		// post process for types
		bonus = caster != null ? caster.stats.GetDamageRateBonusWithMovingType() : 0f;
		if (bonus != 0) {
			resultDMR += bonus;
			GameLogObject.LogAppend (log, "+ {0}(Buff:DamageRateUpWithMovingType) ", bonus);
		}
		// movingTypeFactor is recorded even when it is zero, so it always reflects this cast
		// rather than an earlier one.
		result.movingTypeFactor = bonus;

		// The skill's own bonus for the number of affected targets, added even when caster or
		// target is missing.
		bonus = castSkill.damageRate (totalAffectedTargetNum);
		if (bonus != 0) {
			resultDMR += bonus;
			GameLogObject.LogAppend(log, "+ {0}(SkillEffect:DamageUpWithTargetNum({1})) ", bonus, totalAffectedTargetNum);
		}
		
		// Without both caster and target, the potential-based bonuses below are skipped and the
		// rate so far is returned.
		if (caster == null || castTarget == null) {
			GameLogObject.Log (log, "= {0}(resultDMR)", resultDMR);
			return resultDMR;
		}
		bonus = 0;
		// Only monster targets take the boss or normal-mob potential bonuses; other targets go
		// straight to the event-dungeon check.
		if (castTarget.characterType == CharacterType.Monster) {
			CreatureDataContainer targetCreatureData = castTarget.data as CreatureDataContainer;
			MonsterData targetMonsterData = targetCreatureData.mdata;
			// Monster data whose boss field equals 100 takes the boss branch; every other value
			// takes the normal-mob branch.
			if (targetMonsterData.boss == 100) { // boss
				// Pt：チームダメージ増(ボスに対して）
				bonus = caster.data.GetPotentialValue(PotentialType.DMRRateUpToBoss);
				// Only positive potential values are added, from the character's own potentials
				// and then from equipment potentials.
				if (bonus > 0) {
					resultDMR += bonus;
					GameLogObject.LogAppend(log, "+ {0}(Pt:DMRRateUpToBoss) ", bonus);
				}
				// AccessoryPt：対ボス時与ダメージ上昇
				bonus = caster.data.GetEquipmentPotentialValue(PotentialType.DMRRateUpToBoss);
				if (bonus > 0) {
					resultDMR += bonus;
					GameLogObject.LogAppend(log, "+ {0}(EquipPt:DMRRateUpToBoss) ", bonus);
				}
			} else { // normal monster
				// Pt：チームダメージ増(ザコ対象）
				bonus = caster.data.GetPotentialValue(PotentialType.DMRRateUpToNormalMob);
				if (bonus > 0) {
					resultDMR += bonus;
					GameLogObject.LogAppend(log, "+ {0}(Pt:DMRRateUpToNormalMob) ", bonus);
				}
				
				// AccessoryPt：対ザコ時与ダメージ上昇
				bonus = caster.data.GetEquipmentPotentialValue(PotentialType.DMRRateUpToNormalMob);
				if (bonus > 0) { 
					resultDMR += bonus;
					GameLogObject.LogAppend(log, "+ {0}(EquipPt:DMRRateUpToNormalMob) ", bonus);
				}
			}
			
		}
		// Pt ボーナス
		// EventDungeonの場合、特殊なボーナス効果を適用
		if (DungeonManager.instance.IsPotentialBonusDamageRegion()) {
			// Pt：チームダメージ増（EVENTのみ）
			bonus = caster.data.GetPotentialValue(PotentialType.DMRRateUpInEventDungeon);
			// The event-dungeon bonus applies to any target type whenever the dungeon manager
			// reports a bonus region, again adding only positive values.
			if (bonus > 0) {
				resultDMR += bonus;
				GameLogObject.LogAppend(log, "+ {0}(Pt:DMRRateUpInEventDungeon) ", bonus);
			}
			
			// AccessoryPt：イベントダンジョン時与ダメージ上昇
			bonus = caster.data.GetEquipmentPotentialValue(PotentialType.DMRRateUpInEventDungeon);
			if (bonus > 0) {
				resultDMR += bonus;		
				GameLogObject.LogAppend(log, "+ {0}(EquipPt:DMRRateUpInEventDungeon) ", bonus);
			}
		}
		
		GameLogObject.Log (log, "= {0}(resultDMR)", resultDMR);
		return resultDMR;
	}
	
	/// <summary>
	/// Mastery comes from the caster's stats, or 1 with no caster.
	/// </summary>
	private static float CalculateMastery (EffectPowerInfo result, Character caster)
	{
		return caster != null ? caster.stats.CalculateMastery (result.log) : 1f;
	}
	
	/// <summary>
	/// Job factor is the caster's creature-type multiplier against the target's job, plus
	/// JobFactorUp buffs and the lord mastery bonus. Example: meleeAttack 1.2 against a Rock
	/// target, a JobFactorUp sum of 0.1 and a lord bonus of 0.05 give 1.35.
	/// </summary>
	static float CalculateJobFactor (Character caster, Character castTarget, out string jobFactorLog)
	{
		if (caster == null) {
			jobFactorLog = string.Empty;
			return 1f;
		}
		// Creature types are looked up by the caster's job type minus one, so the first job value
		// maps to index 0.
		CreatureType creatureType = CreatureTypeManager.GetDataAtIndex ((byte)caster.data.jobType - 1);
		if (creatureType == null) {
			jobFactorLog = string.Empty;
			// Without creature-type data the base factor falls back to 1, still plus the lord
			// bonus, and nothing is logged.
			return 1f + CalculateDamageMasteryBonus (caster);
		}
		// Rock targets use meleeAttack, Scissors use rangeAttack and Paper use magicAttack; any
		// other target job gets a neutral 1.
		float jobFactor = (castTarget.data.jobType == JobType.Rock) ? creatureType.meleeAttack : ((castTarget.data.jobType == JobType.Scissors) ? creatureType.rangeAttack : ((castTarget.data.jobType == JobType.Paper) ? creatureType.magicAttack : 1f));
		
		float jobFactorBonus = caster.effects.GetSumOfAllTakableEffectValues (SkillEffectType.JobFactorUp, StatusEffectContainerType.All);
		float lordJobFactorBonus = CalculateDamageMasteryBonus(caster);

		float finalJobFactor = jobFactor + jobFactorBonus + lordJobFactorBonus;
		jobFactorLog = string.Format ("[FinalJF] {0}(jobFactor) + {1}(jobFactorBonus) + {2}(lordJobFactorBonus) = {3}(finalJF)", jobFactor.ToString (), jobFactorBonus.ToString (), lordJobFactorBonus.ToString (), finalJobFactor.ToString ());

		return finalJobFactor;
	}

	/// <summary>
	/// Lord mastery bonus is chosen by the caster's own job type; with no lord data, or a job other
	/// than Rock, Scissors or Paper, it is 0.
	/// </summary>
	private static float CalculateDamageMasteryBonus(Character caster) {
		LordData lordData = GameRule.instance.GetProperLordData(caster.data);

		if (lordData == null) {
			return 0.0f;
		}

		switch (caster.data.jobType) {
			case JobType.Rock:	       return lordData.lordMasteryPower.rockBonus;
			case JobType.Scissors: return lordData.lordMasteryPower.scissorBonus;
			case JobType.Paper:    return lordData.lordMasteryPower.paperBonus;
			default:               return 0.0f;
		}
	}

	/// <summary>
	/// Compares tile indexY values: caster index greater gives 1.2, smaller gives 0.8, equal gives
	/// 1.0. Only the sign of the difference counts, so caster 3 against target 1 gives the same 1.2
	/// as caster 5 against target 1.
	/// </summary>
	static float CalculateHeightFactor (GameMapTile casterTile, Character castTarget)
	{
		int heightDiffLevel = casterTile.indexY - castTarget.assets.tile.indexY;
		return (heightDiffLevel == 0) ? 1.0f : (heightDiffLevel > 0 ? 1.2f : 0.8f);
	}
	
	/// <summary>
	/// Only player heroes get a direction bonus; any other caster, or no caster, returns 1.
	/// </summary>
	static float CalculateDirectionFactor (Character caster, Character castTarget)
	{
		if (caster == null || caster.characterType != CharacterType.PlayerHero) {
			return 1f;
		}
		
		// Direction
		Vector3 targetDirection = (caster.transform.position - castTarget.transform.position).normalized;
		
		// The angle is measured between the target's facing and the direction from target to
		// caster. At 80 degrees or more the caster is outside the target's forward cone and gets
		// the base bonus plus DirectionFactorUp buffs.
		float angle = Vector3.Angle (castTarget.transform.forward, targetDirection);
		if (angle >= 80f) {
			return (GameDefs.BonusDirectionFactor + caster.effects.GetSumOfAllTakableEffectValues (SkillEffectType.DirectionFactorUp, StatusEffectContainerType.All));
		}
		
		return 1f;
	}

	/// <summary>
	/// Scales a finalPower already set on result for one target. Damage skills are multiplied by
	/// job, height, direction, defence, weakness and coop factors; direct heals get constant and
	/// rate bonuses; any other effect leaves finalPower unchanged.
	/// </summary>
	private static EffectPowerInfo CalculateCastPowerForOne (EffectPowerInfo result, Character caster, GameMapTile casterTile, Skill castSkill, SkillEffectTable castSkillEffect, Character castTarget, int totalAffectedTargetNum, SkillAttackType attackType, bool isIntimacyCoop, CastPowerInfo cpInfo)
	{
		result.Log (string.Format ("[FUNCTION Start] {0}.{1}() Start!", "GameRule", System.Reflection.MethodBase.GetCurrentMethod ().Name));

		if (IsDamageSkill (caster, castSkill, castSkillEffect, castTarget)) {
			
			// Job Factor
			string jobFactorLog;
			
			result.jobFactor = CalculateJobFactor (caster, castTarget, out jobFactorLog);
			
			result.Log (jobFactorLog);
			
			// Height
			result.heightFactor = CalculateHeightFactor (casterTile, castTarget);
			
			// Direction
			result.directionFactor = CalculateDirectionFactor (caster, castTarget);

			// Defence ignoring combines caster buffs with the skill's IgnoreDefenceRate effect;
			// the sum is passed into the target's DR calculation.
			float defenceIgnoringRate = caster.effects.GetSumOfAllTakableEffectValues (SkillEffectType.IgnoreDefenceRateBuff, StatusEffectContainerType.All);
			defenceIgnoringRate += GetFinalEffectValue (result, castSkill, SkillEffectType.IgnoreDefenceRate, cpInfo);
			// Damage keeps the share not blocked by defence, e.g. DR 0.3 leaves a 0.7 multiplier.
			float targetDR = 1.0f - castTarget.stats.CalculateDR ((defenceIgnoringRate), result.log); 
			
			// Example: 300 * 1.35 (job) * 1.2 (height) * 1 (direction) * 0.7 = 340.2.
			result.finalPower = result.finalPower * result.jobFactor * result.heightFactor * result.directionFactor * targetDR;
			result.Log (string.Format ("[FinalCastDamage] {0}(finalCastDamage) * {1}(jobFactor) * {2}(heightFactor) * {3}(directionFactor) * {4}(targetDR) = {5}(finalCastDamage)", result.prevPower, result.jobFactor, result.heightFactor, result.directionFactor, targetDR, result.finalPower));
			
			// extra factor Weakness
			float finalWeakFactor = castTarget.effects.GetSumOfAllTakableEffectValues(SkillEffectType.Weakness, StatusEffectContainerType.All);
			// Weakness sums act as extra rate, e.g. 0.25 multiplies damage by 1.25; a zero sum is
			// skipped.
			if (finalWeakFactor != 0.0f) {
				finalWeakFactor = 1.0f + finalWeakFactor;
				result.finalPower = result.finalPower * finalWeakFactor;
				result.Log (string.Format ("[FinalCastDamage] {0}(finalCastDamage) * {1}(SkillEffect:Weakness) = {2}(finalCastDamage)", result.prevPower, finalWeakFactor, result.finalPower));
			}

			// Cooperative attacks scale damage by the caster's coop-grade offense factor plus any
			// intimacy factor, times the global coop damage rate.
			if (attackType == SkillAttackType.CoOperative) {
				float coopOffenseFactor = CooperationGradeManager.GetOffenseFactor (caster, caster.data.coopPlayGrade);
				
				// 친밀도 보너스 - 친밀도 보너스는 보너스가 아닌 조건
				float coopOffenseIntimacyFactor = isIntimacyCoop ? GameDefs.CoopOffenseIntimacyBonusFactor : 0.0f;
				float coopDamageRate = GetCoopDamageRate();
				result.finalPower = result.finalPower * ((coopOffenseFactor + coopOffenseIntimacyFactor) * coopDamageRate);
				result.Log (string.Format ("[FinalCastDamage] {0}(finalCastDamage) * (({1}(coopOffenseFactor) + {2}(coopOffenseIntimacyFactor)) * {3}(coopDamageRate)) = {4}(finalCastDamage)", result.prevPower, coopOffenseFactor, coopOffenseIntimacyFactor, coopDamageRate, result.finalPower));
			}
		} else if (castSkillEffect.IsDirectHealSkill (caster, castTarget)) {
			// The constant heal bonus is added before the rate is applied, so the rate also scales
			// it: 100 + 20 = 120, then a 0.1 rate gives 132 (the reverse order would give 130).
			float healValueUpConst = caster.effects.GetSumOfAllTakableEffectValues (SkillEffectType.HealValueUpConstCaster, StatusEffectContainerType.All);
			if (healValueUpConst != 0) {
				result.finalPower = result.finalPower + (healValueUpConst);
				result.Log (string.Format ("[FinalCastDamage] {0}(finalCastDamage) + {1}(SkillEffect:HealValueUpConstCaster) = {2}(finalCastDamage)", result.prevPower, healValueUpConst, result.finalPower));
			}
			
			float healValueUpRate = caster.effects.GetSumOfAllTakableEffectValues (SkillEffectType.HealValueUpRateCaster, StatusEffectContainerType.All);
			if (healValueUpRate != 0) {
								
				healValueUpRate = 1f + healValueUpRate;
				result.finalPower = result.finalPower * (healValueUpRate);
				result.Log (string.Format ("[FinalCastDamage] {0}(finalCastDamage) * {1}(SkillEffect:HealValueUpRateCaster) = {2}(finalCastDamage)", result.prevPower, healValueUpRate, result.finalPower));
			}
		}
		
		result.Log (string.Format ("[FUNCTION End] {0}.{1}() End! return cpinfo", "GameRule", System.Reflection.MethodBase.GetCurrentMethod ().Name));
		return result;
	}
	
	/// <summary>
	/// Sums the target's damage-taken modifiers as a rate starting at 0, only for damage skills on
	/// a target with an effects container. Each sum is added as stored, with no sign change, for
	/// the Down types as well as the Up ones.
	/// </summary>
	private static float CalculateDamageTakenBonusRate (Character caster, Skill castSkill, SkillEffectTable castSkillEffect, 
								   Character castTarget, bool isCriticalHit, GameLogObject log)
	{
		GameLogObject.Log (log, "  <DTBR (DamageTakenBonusRate)>");
		
		float bonus = 0.0f;
		float resultDTBR = 0.0f;
		
		GameLogObject.LogAppend (log, "    [DTBR] 0(DefaultRate) ");
		
		if (castTarget.effects != null && IsDamageSkill(caster, castSkill, castSkillEffect, castTarget)) {
			// A critical hit reads the critical-hit modifiers and a normal hit reads the
			// normal-hit ones, so only one of each pair ever counts.
			SkillEffectType dtbrSkillEffectType = isCriticalHit ? SkillEffectType.CriticalHitDamageTakenUpRate : SkillEffectType.NormalHitDamageTakenUpRate;
			
			bonus = castTarget.effects.GetSumOfAllTakableEffectValues (dtbrSkillEffectType, StatusEffectContainerType.All);
			
			if (bonus != 0) {
				resultDTBR += bonus;
				GameLogObject.LogAppend (log, "+ {0}(Debuff:{1}) ", bonus, dtbrSkillEffectType);
			}
			
			dtbrSkillEffectType = isCriticalHit ? SkillEffectType.CriticalHitDamageTakenDownRate : SkillEffectType.NormalHitDamageTakenDownRate;
			
			bonus = castTarget.effects.GetSumOfAllTakableEffectValues (dtbrSkillEffectType, StatusEffectContainerType.All);
			if (bonus != 0) {
				resultDTBR += bonus;
				GameLogObject.LogAppend (log, "+ {0}(Buff:{1}) ", bonus, dtbrSkillEffectType);
			}

			// The all-hit reduction applies to both critical and normal hits.
			dtbrSkillEffectType = SkillEffectType.AllHitDamageTakenDownRate;
			
			bonus = castTarget.effects.GetSumOfAllTakableEffectValues (dtbrSkillEffectType, StatusEffectContainerType.All);
			if (bonus != 0) {
				resultDTBR += bonus;
				GameLogObject.LogAppend (log, "+ {0}(Buff:{1}) ", bonus, dtbrSkillEffectType);
			}
		}
		
		GameLogObject.Log (log, "= {0}(resultDTBR)", resultDTBR);
		return resultDTBR;
	}
	//=================================================================
	//	Implementation
	//=================================================================
	public static float GetFinalEffectValue(EffectPowerInfo result, Skill castSkill, SkillEffectType skillEffectType, CastPowerInfo cpInfo)
	{
		for (int effectIdx = 0; effectIdx < cpInfo.epInfos.Count; effectIdx ++) {
			// Each entry's index selects the position in castSkill.effectData that the entry
			// describes.
			int skillEffectIdx = cpInfo.epInfos[effectIdx].index;
			if (cpInfo.epInfos[effectIdx].isFailed == false && 
				castSkill.effectData[skillEffectIdx].IsEqual(skillEffectType)) {
				// The value is requested by effect type, not by the matched index, so two matching
				// effects of one type still yield a single value.
				return castSkill.finalEffectValue(skillEffectType);
			}
		}
		return 0;
	}
}
