/*
 * Decides whether a skill effect's precondition holds. It reads the condition code and two
 * thresholds from the effect's table row and routes each code to a single comparison. The private
 * helpers below supply the compared values: HP and MP as percentages of their maximum, held-effect
 * and buff counts, living camp members by combat type, boss checks and creature matching.
 * Everything here is static and only reads characters, camps, the stage's turn number and the
 * current region. Callers must roll probability first and pass the outcome.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GameRule : MonoBehaviour
{
	#region Invocation Condition

	/// <summary>
	/// Whether the precondition of a skill effect holds for the caster and the target.
	/// A failed probability roll fails every condition. HP and MP conditions compare percentages
	/// of the maximum; counts compare with preconValue; creature conditions use preconValue2.
	/// Conditions counted through events (Per...) pass here: their effect grows with the count.
	/// Conditions that need a view of the map, or a moment of the turn that is not passed in,
	/// are decided by their check timing and pass here too.
	/// </summary>
	public static bool CheckSkillEffectInvocationCondition(Character caster, SkillEffectTable effectData, Character castTarget, List<Character> affectedTargets, bool isProbabilityPassed, bool isPassive, Character selectedTarget, Skill castSkill)
	{
		// A missing table row never invokes, even when the probability roll succeeded, because
		// this check runs before the roll result is looked at.
		if (effectData == null)
			return false;

		if (isProbabilityPassed == false)
			return false;

		// The raw precondition number is cast straight to the enum; a number with no matching case
		// ends in the default branch and passes.
		EffectConditionType conditionType = (EffectConditionType)effectData.precondition;
		// One float threshold serves percentages, raw points, stat values and counts alike. For
		// example, preconValue 30 with CasterHpIsLessThan means HP under 30% of maximum.
		float value = effectData.preconValue;
		int value2 = effectData.preconValue2;

		switch (conditionType)
		{
		case EffectConditionType.None:
			return true;

		// HP / MP
		case EffectConditionType.CasterHpIsLessThan:
			// Comparisons are strict: a caster at 300 of 1000 HP is at 30%, so it fails a
			// threshold of 30. A null caster fails rather than throwing.
			return caster != null && ConditionGetHpPercent(caster) < value;
		case EffectConditionType.CasterHpIsGreaterThan:
			return caster != null && ConditionGetHpPercent(caster) > value;
		case EffectConditionType.TargetHpIsLessThan:
		// The ActiveSkillOpponentTarget variants are evaluated exactly like the plain target
		// checks, against castTarget.
		case EffectConditionType.ActiveSkillOpponentTargetHpIsLessThan:
			return castTarget != null && ConditionGetHpPercent(castTarget) < value;
		case EffectConditionType.TargetHpIsGreaterThan:
		case EffectConditionType.ActiveSkillOpponentTargetHpIsGreaterThan:
			return castTarget != null && ConditionGetHpPercent(castTarget) > value;
		case EffectConditionType.TargetHPIsGreaterThanCaster:
			// Raw HP is compared, not percentages. A target at 800/1000 beats a caster at
			// 500/5000, because 800 > 500, even though 80% is compared with 10% nowhere.
			return caster != null && castTarget != null && castTarget.stats.hp > caster.stats.hp;
		case EffectConditionType.EnemyHpIsLessThan:
			// The null caster case is handled inside the helper, so no guard is needed here.
			return IsAnyOpponentHpLessThan(caster, value);
		case EffectConditionType.CasterMpIsLessThan:
			// The Mp conditions compare raw mp points, while the Mr conditions below compare mp as
			// a percentage of maxMp.
			return caster != null && caster.stats.mp < value;
		case EffectConditionType.CasterMpIsGreaterThan:
			return caster != null && caster.stats.mp > value;
		case EffectConditionType.CasterMrIsLessThan:
			return caster != null && ConditionGetMpPercent(caster) < value;
		case EffectConditionType.CasterMrIsGreaterThan:
			return caster != null && ConditionGetMpPercent(caster) > value;
		case EffectConditionType.TargetMrIsLessThan:
			return castTarget != null && ConditionGetMpPercent(castTarget) < value;
		case EffectConditionType.TragetMrIsMoreThan:
			return castTarget != null && ConditionGetMpPercent(castTarget) > value;

		// Stats
		case EffectConditionType.CasterApIsLessThan:
			// Every stat check passes the same zero and null arguments to the calculators, so
			// caster and target values are produced the same way for each comparison.
			return caster != null && caster.stats.CalculateAP(0f, 0f, null) < value;
		case EffectConditionType.CasterApIsGreaterThan:
			return caster != null && caster.stats.CalculateAP(0f, 0f, null) > value;
		case EffectConditionType.CasterDrIsLessThan:
			return caster != null && caster.stats.CalculateDR(0f, null) < value;
		case EffectConditionType.CasterDrIsGreaterThan:
			return caster != null && caster.stats.CalculateDR(0f, null) > value;
		case EffectConditionType.TargetDrIsLessThan:
			return castTarget != null && castTarget.stats.CalculateDR(0f, null) < value;
		case EffectConditionType.TargetDrIsGreaterThan:
			return castTarget != null && castTarget.stats.CalculateDR(0f, null) > value;
		case EffectConditionType.CasterCrIsLessThan:
			return caster != null && caster.stats.CalculateCR(null) < value;
		case EffectConditionType.CasterCrIsGreaterThan:
			return caster != null && caster.stats.CalculateCR(null) > value;
		case EffectConditionType.CasterDGRIsLessThan:
			return caster != null && caster.stats.CalculateDGR(null) < value;
		case EffectConditionType.CasterDGRIsGreaterThan:
			return caster != null && caster.stats.CalculateDGR(null) > value;

		// Status effects held
		case EffectConditionType.TargetHasDot:
			// Either effect type satisfies the condition. HasAnyEffect returns false for a null
			// character, so no null guard is written here.
			return HasAnyEffect(castTarget, SkillEffectType.DotDamage, SkillEffectType.Dot);
		case EffectConditionType.TargetHasWeakness:
			return HasAnyEffect(castTarget, SkillEffectType.Weakness);
		case EffectConditionType.TargetHasMoveDown:
			return HasAnyEffect(castTarget, SkillEffectType.MoveDown);
		case EffectConditionType.TargetHasStun:
			return HasAnyEffect(castTarget, SkillEffectType.Stun);
		case EffectConditionType.TargetHasNoAttack:
			return HasAnyEffect(castTarget, SkillEffectType.NoAttack);
		case EffectConditionType.TargetHasConfusion:
			return HasAnyEffect(castTarget, SkillEffectType.Confusion);
		case EffectConditionType.TargetHasCharmed:
			return HasAnyEffect(castTarget, SkillEffectType.Charmed);
		case EffectConditionType.TargetHasAgrro:
			return HasAnyEffect(castTarget, SkillEffectType.Agrro);
		case EffectConditionType.TargetHasSleep:
			return HasAnyEffect(castTarget, SkillEffectType.Sleep, SkillEffectType.Sleep2);
		case EffectConditionType.TargetHasProvoked:
			return HasAnyEffect(castTarget, SkillEffectType.Provoked);
		case EffectConditionType.TargetHasProtection:
			return HasAnyEffect(castTarget, SkillEffectType.Protection);
		case EffectConditionType.TargetHasHotHeal:
			return HasAnyEffect(castTarget, SkillEffectType.HotHeal, SkillEffectType.Hot);
		case EffectConditionType.TargetHasDecreaseHealRate:
			return HasAnyEffect(castTarget, SkillEffectType.DecreaseHealRate);
		case EffectConditionType.TargetHasDRDownConst:
			return HasAnyEffect(castTarget, SkillEffectType.DRDownConst);
		case EffectConditionType.TargetHasSeal:
			return HasAnyEffect(castTarget, SkillEffectType.Seal);
		case EffectConditionType.TargetHasCurse:
			return HasAnyEffect(castTarget, SkillEffectType.Curse);
		case EffectConditionType.TargetHasDummyFx:
			// Unlike the other held-effect checks, DummyFx is matched by the skill effect id in
			// preconValue2 and searched across all containers.
			return castTarget != null && castTarget.effects.HasTakableEffectWithSkillEffectId(SkillEffectType.DummyFx, value2, StatusEffectContainerType.All);
		case EffectConditionType.CasterHasDot:
			return HasAnyEffect(caster, SkillEffectType.DotDamage, SkillEffectType.Dot);
		case EffectConditionType.CasterHasWeakness:
			return HasAnyEffect(caster, SkillEffectType.Weakness);
		case EffectConditionType.CasterHasMoveDown:
			return HasAnyEffect(caster, SkillEffectType.MoveDown);
		case EffectConditionType.CasterHasStun:
			return HasAnyEffect(caster, SkillEffectType.Stun);
		case EffectConditionType.CasterHasNoAttack:
			return HasAnyEffect(caster, SkillEffectType.NoAttack);
		case EffectConditionType.CasterHasConfusion:
			return HasAnyEffect(caster, SkillEffectType.Confusion);
		case EffectConditionType.CasterHasCharmed:
			return HasAnyEffect(caster, SkillEffectType.Charmed);
		case EffectConditionType.CasterHasAgrro:
			return HasAnyEffect(caster, SkillEffectType.Agrro);
		case EffectConditionType.CasterHasCrDown:
			return HasAnyEffect(caster, SkillEffectType.CRDownConst);
		case EffectConditionType.CasterHasProvoked:
			return HasAnyEffect(caster, SkillEffectType.Provoked);

		// Counts of buffs and debuffs
		case EffectConditionType.CasterBuffCountIsGreaterThan:
			// With value 2, three buffs pass and two fail.
			return caster != null && ConditionGetEffectCount(caster, StatusEffectContainerType.Buff) > value;
		case EffectConditionType.TargetDebuffCountIsGreaterThan:
			return castTarget != null && ConditionGetEffectCount(castTarget, StatusEffectContainerType.Debuff) > value;
		case EffectConditionType.TargetBuffDebuffCountIsGreaterThan:
			// Buffs and debuffs are summed before comparing: 1 buff plus 2 debuffs gives 3, which
			// passes a threshold of 2.
			return castTarget != null && ConditionGetEffectCount(castTarget, StatusEffectContainerType.Buff) + ConditionGetEffectCount(castTarget, StatusEffectContainerType.Debuff) > value;
		case EffectConditionType.CasterBuffDebuffCountIsGreaterThan:
			return caster != null && ConditionGetEffectCount(caster, StatusEffectContainerType.Buff) + ConditionGetEffectCount(caster, StatusEffectContainerType.Debuff) > value;

		// Job and combat type
		case EffectConditionType.TargetJobTypeIsRock:
			return castTarget != null && castTarget.data.jobType == JobType.Rock;
		case EffectConditionType.TargetJobTypeIsScissors:
			return castTarget != null && castTarget.data.jobType == JobType.Scissors;
		case EffectConditionType.TargetJobTypeIsPaper:
			return castTarget != null && castTarget.data.jobType == JobType.Paper;
		case EffectConditionType.CasterJobTypeIsRock:
			return caster != null && caster.data.jobType == JobType.Rock;
		case EffectConditionType.CasterJobTypeIsScissors:
			return caster != null && caster.data.jobType == JobType.Scissors;
		case EffectConditionType.CasterJobTypeIsPaper:
			return caster != null && caster.data.jobType == JobType.Paper;
		case EffectConditionType.CasterCombatTypeIsBalance:
			return caster != null && caster.data.combatType == CombatType.Balance;
		case EffectConditionType.CasterCombatTypeIsOffense:
			return caster != null && caster.data.combatType == CombatType.Offense;
		case EffectConditionType.CasterCombatTypeIsDefense:
			return caster != null && caster.data.combatType == CombatType.Defense;
		case EffectConditionType.CasterCombatTypeIsScope:
			return caster != null && caster.data.combatType == CombatType.Scope;
		case EffectConditionType.CasterCombatTypeIsSupport:
			return caster != null && caster.data.combatType == CombatType.Support;
		case EffectConditionType.TargetCombatTypeIsBalance:
			return castTarget != null && castTarget.data.combatType == CombatType.Balance;
		case EffectConditionType.TargetCombatTypeIsOffense:
			return castTarget != null && castTarget.data.combatType == CombatType.Offense;
		case EffectConditionType.TargetCombatTypeIsDefense:
			return castTarget != null && castTarget.data.combatType == CombatType.Defense;
		case EffectConditionType.TargetCombatTypeIsScope:
			return castTarget != null && castTarget.data.combatType == CombatType.Scope;
		case EffectConditionType.TargetCombatTypeIsSupport:
			return castTarget != null && castTarget.data.combatType == CombatType.Support;

		// Members of the caster's camp
		case EffectConditionType.ScissorsMemeberIsGreaterThan:
		// The ForGuildRaid variants share the plain check here. A caster with no camp fails.
		case EffectConditionType.ForGuildRaidScissorsMemeberIsGreaterThan:
			return caster != null && caster.camp != null && caster.camp.CountOf(JobType.Scissors) > value;
		case EffectConditionType.RockMemeberIsGreaterThan:
		case EffectConditionType.ForGuildRaidRockMemeberIsGreaterThan:
			return caster != null && caster.camp != null && caster.camp.CountOf(JobType.Rock) > value;
		case EffectConditionType.PaperMemeberIsGreaterThan:
		case EffectConditionType.ForGuildRaidPaperMemeberIsGreaterThan:
			return caster != null && caster.camp != null && caster.camp.CountOf(JobType.Paper) > value;
		case EffectConditionType.CasterAllyCountIsGreaterThan:
			// The caster is excluded from this count, so a lone caster gives 0 and fails even with
			// threshold 0 (0 > 0 is false).
			return caster != null && GetAliveAllyCount(caster) > value;
		case EffectConditionType.CasterAllyCountIsLessThan:
			return caster != null && GetAliveAllyCount(caster) < value;
		case EffectConditionType.AllyCombatTypeDefenseCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeDefenseCountIsGreaterThan:
			// Unlike the ally count above, this count includes the caster when the caster is alive
			// and of that combat type.
			return caster != null && GetCombatTypeCount(caster, CombatType.Defense) > value;
		case EffectConditionType.AllyCombatTypeOffenseCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeOffenseCountIsGreaterThan:
			return caster != null && GetCombatTypeCount(caster, CombatType.Offense) > value;
		case EffectConditionType.AllyCombatTypeBalanceCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeBalanceCountIsGreaterThan:
			return caster != null && GetCombatTypeCount(caster, CombatType.Balance) > value;
		case EffectConditionType.AllyCombatTypeScopeCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeScopeCountIsGreaterThan:
			return caster != null && GetCombatTypeCount(caster, CombatType.Scope) > value;
		case EffectConditionType.AllyCombatTypeSupportCountIsGreaterThan:
		case EffectConditionType.ForGuildRaidStartAllyCombatTypeSupportCountIsGreaterThan:
			return caster != null && GetCombatTypeCount(caster, CombatType.Support) > value;

		// Targets
		case EffectConditionType.IfIsTargetAlly:
			return caster != null && castTarget != null && caster.IsAlly(castTarget);
		case EffectConditionType.IfIsAllyInEffectRange:
			// The helper ignores the caster itself, so a skill that affects only its caster does
			// not pass.
			return IsAllyInTargets(caster, affectedTargets);
		case EffectConditionType.TargetMonsterTypeIsBoss:
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsBoss:
			return castTarget != null && ConditionIsBossMonster(castTarget);
		case EffectConditionType.TargetMonsterTypeIsNotBoss:
		case EffectConditionType.ActiveSkillCastTargetMonsterTypeIsNotBoss:
			return castTarget != null && ConditionIsBossMonster(castTarget) == false;
		case EffectConditionType.CastingAffectedTargetIsGTE:
			// The comparison is inclusive: an empty list passes with threshold 0, and a null list
			// always fails.
			return affectedTargets != null && affectedTargets.Count >= value;
		case EffectConditionType.CastingAffectedTargetIsLT:
			return affectedTargets != null && affectedTargets.Count < value;
		case EffectConditionType.TargetDistGreaterThan:
			// Both characters need a tile; if either is off the map the condition fails instead of
			// measuring a distance.
			if (caster == null || castTarget == null || caster.assets.tile == null || castTarget.assets.tile == null)
				return false;
			return caster.assets.tile.GetDistance(castTarget.assets.tile) > value;

		// Creatures named by preconValue2; 0 or an invalid value means any creature.
		case EffectConditionType.CasterCreature:
			// The helper treats an id of 0 or an invalid id as any creature, so then any non-null
			// caster passes.
			return caster != null && IsConditionCreature(caster, value2);
		case EffectConditionType.TargetCreature:
			return castTarget != null && IsConditionCreature(castTarget, value2);

		// Turns
		case EffectConditionType.CurrentTurnIsMultiple:
			{
				// With no stage the turn is taken as 0, and 0 is a multiple of every positive
				// divisor, so the condition passes.
				int turn = GameStage.instance != null ? GameStage.instance.currentTurnNo : 0;
				// The threshold is truncated, so 2.9 becomes 2. A divisor of 0 or less fails
				// instead of dividing by zero. With a divisor of 3, turn 6 passes and turn 7
				// fails.
				int divisor = (int)value;
				return divisor > 0 && turn % divisor == 0;
			}
		case EffectConditionType.CurrentTurnIsOdd:
			{
				int turn = GameStage.instance != null ? GameStage.instance.currentTurnNo : 0;
				// With no stage the turn is 0, which is even, so the condition fails. Turn 3 gives
				// 3 % 2 == 1 and passes.
				return turn % 2 == 1;
			}

		// Region
		case EffectConditionType.IsEqualRegionType:
			// The region type is compared with the float threshold; with no dungeon manager or no
			// current region the condition fails.
			return DungeonManager.instance != null && DungeonManager.instance.curRegion != null && DungeonManager.instance.curRegion.regionType == value;

		// Any condition code not handled above, including numbers outside the enum, passes.
		default:
			return true;
		}
	}

	private static float ConditionGetHpPercent(Character character)
	{
		// A maximum of zero or less yields 0% rather than dividing by zero, so less-than checks
		// with a positive threshold pass and greater-than checks fail.
		if (character.stats.maxHp <= 0)
			return 0f;
		// Multiplying by 100f first forces float division: hp 250 of maxHp 1000 gives 25f.
		return character.stats.hp * 100f / character.stats.maxHp;
	}

	private static float ConditionGetMpPercent(Character character)
	{
		if (character.stats.maxMp <= 0)
			return 0f;
		return character.stats.mp * 100f / character.stats.maxMp;
	}

	/// <summary>
	/// Returns on the first effect type found. Callers may pass null characters, which yield false.
	/// </summary>
	private static bool HasAnyEffect(Character character, params SkillEffectType[] effectTypes)
	{
		if (character == null || character.effects == null)
			return false;

		for (int i = 0; i < effectTypes.Length; ++i)
		{
			if (character.effects.HasTakableEffect(effectTypes[i]))
				return true;
		}
		return false;
	}

	private static int ConditionGetEffectCount(Character character, StatusEffectContainerType containerType)
	{
		// Callers have already checked that the character is non-null; a character with no effects
		// object counts as zero.
		if (character.effects == null)
			return 0;
		// A container type with no list also counts as zero.
		List<StatusEffect> list = character.effects.GetEffectContainer(containerType);
		return list != null ? list.Count : 0;
	}

	/// <summary>
	/// Living members of the caster's camp, the caster left out.
	/// </summary>
	private static int GetAliveAllyCount(Character caster)
	{
		if (caster.camp == null)
			return 0;

		int count = 0;
		foreach (Character member in caster.camp)
		{
			// Members that are null, destroyed or dead are skipped, and the caster is excluded by
			// reference.
			if (member == null || member == caster || member.Destroyed || member.stats.IsDead())
				continue;
			++count;
		}
		return count;
	}

	private static int GetCombatTypeCount(Character caster, CombatType combatType)
	{
		if (caster.camp == null)
			return 0;

		int count = 0;
		foreach (Character member in caster.camp)
		{
			// The caster is not excluded, so a living caster of the requested combat type counts
			// toward the total.
			if (member == null || member.Destroyed || member.stats.IsDead())
				continue;
			if (member.data.combatType == combatType)
				++count;
		}
		return count;
	}

	private static bool IsAnyOpponentHpLessThan(Character caster, float percent)
	{
		if (caster == null || GameStage.instance == null)
			return false;

		// The caster's own opponent camp is preferred. Otherwise the stage camp the caster is not
		// in is used: a caster in the player camp checks the opponent camp, and any other caster
		// checks the player camp.
		Camp camp = caster.opponentCamp;
		if (camp == null)
			camp = (caster.camp == GameStage.instance.playerCamp) ? GameStage.instance.opponentCamp : GameStage.instance.playerCamp;
		if (camp == null)
			return false;

		foreach (Character member in camp)
		{
			if (member == null || member.Destroyed || member.stats.IsDead())
				continue;
			// Returns true at the first living opponent below the percentage threshold; an empty
			// or fully dead camp gives false.
			if (ConditionGetHpPercent(member) < percent)
				return true;
		}
		return false;
	}

	private static bool IsAllyInTargets(Character caster, List<Character> targets)
	{
		if (caster == null || targets == null)
			return false;

		for (int i = 0; i < targets.Count; ++i)
		{
			// The caster is skipped, so only another allied character in the list satisfies the
			// condition.
			if (targets[i] != null && targets[i] != caster && caster.IsAlly(targets[i]))
				return true;
		}
		return false;
	}

	private static bool ConditionIsBossMonster(Character character)
	{
		// A character that is not a Monster, or a monster without data, never counts as a boss, so
		// TargetMonsterTypeIsNotBoss passes for it.
		Monster monster = character as Monster;
		if (monster == null || monster.mdata == null)
			return false;

		// The stored boss number is cast to MonsterType, and any of three boss kinds counts as a
		// boss.
		MonsterType monsterType = (MonsterType)monster.mdata.boss;
		return monsterType == MonsterType.BossMonster || monsterType == MonsterType.NormalBossMonster || monsterType == MonsterType.DropBossMonster;
	}

	private static bool IsConditionCreature(Character character, int creatureDataID)
	{
		// An id of 0 or an invalid id acts as a wildcard; otherwise the character's data id must
		// match through IsSameCreature.
		if (creatureDataID == 0 || Global.IsInvalidValue(creatureDataID))
			return true;
		return IsSameCreature(character.data.id, creatureDataID);
	}

	#endregion // Invocation Condition
}
