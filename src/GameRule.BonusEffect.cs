using UnityEngine;

public partial class GameRule : MonoBehaviour
{
	/// <summary>
	/// Base stats of equipment, in the order of EquipmentBaseStat.GetValueAtIndex.
	/// </summary>
	public enum BaseStatIndex
	{
		HP = 0,
		AP,
		Mastery,
		CR,
		DR,
		DGR,
		HR,
		CAR,
		CADR,
		MaxStatIndex,
	}

	/// <summary>
	/// Precondition of a bonus effect (set items, equipment effects) checked on creature data,
	/// outside a battle: the job and combat type conditions of the caster and the caster creature
	/// condition are checked here; conditions that depend on the battle pass, as the battle checks
	/// them when the effect is used. Without creature data nothing passes.
	/// </summary>
	public static bool IsPreconditionPassedForBonusEffect(CreatureDataContainer data, EffectConditionType conditionType, int conditionValue)
	{
		if (data == null)
			return false;

		switch (conditionType)
		{
		case EffectConditionType.None:
			return true;

		case EffectConditionType.CasterJobTypeIsRock:
			return data.jobType == JobType.Rock;
		case EffectConditionType.CasterJobTypeIsScissors:
			return data.jobType == JobType.Scissors;
		case EffectConditionType.CasterJobTypeIsPaper:
			return data.jobType == JobType.Paper;

		case EffectConditionType.CasterCombatTypeIsBalance:
			return data.combatType == CombatType.Balance;
		case EffectConditionType.CasterCombatTypeIsOffense:
			return data.combatType == CombatType.Offense;
		case EffectConditionType.CasterCombatTypeIsDefense:
			return data.combatType == CombatType.Defense;
		case EffectConditionType.CasterCombatTypeIsScope:
			return data.combatType == CombatType.Scope;
		case EffectConditionType.CasterCombatTypeIsSupport:
			return data.combatType == CombatType.Support;

		case EffectConditionType.CasterCreature:
			// The value names the creature; 0 or an invalid value means any creature.
			if (conditionValue == 0 || Global.IsInvalidValue(conditionValue))
				return true;
			return GetCreatureID(data.id) == GetCreatureID(conditionValue);

		default:
			return true;
		}
	}

	/// <summary>
	/// The id of the same creature (job, number and rebirth level) in another creature group,
	/// e.g. the main creature that a monster copies.
	/// </summary>
	public static int GetCreatureID(int dataID, CreatureGroupType groupType)
	{
		CreatureNumberingInfo numberingInfo = GetCreatureNumbering(dataID);
		if (numberingInfo.creatureGroupType == CreatureGroupType.None)
			return dataID;

		int rebirthLevel = numberingInfo.jobLevel;
		numberingInfo.creatureGroupType = groupType;
		return GetCreatureID(numberingInfo, rebirthLevel);
	}
}
