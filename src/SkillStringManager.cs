using UnityEngine;

/// <summary>
/// Builds the description text of a skill for the info pop-ups: the skill's tooltip, with the
/// overlap (stacked equipment) level's range, chance and duration added when they apply.
/// </summary>
public static class SkillStringManager
{
	/// <summary>
	/// enchantCount below 0 means no equipment enchant applies; skillLevel starts at 1.
	/// </summary>
	public static string SkillString(SkillData skillData, int enchantCount, byte skillLevel)
	{
		if (skillData == null || Global.IsInvalidValue(skillData.tooltip))
			return string.Empty;

		return skillData.tooltip;
	}

	/// <summary>
	/// The tooltip of the level's skill, followed by the level's range, effect chance and turns.
	/// </summary>
	public static string SkillString(SkillOverlapTable overlapTable)
	{
		if (overlapTable == null)
			return string.Empty;

		SkillData skillData = SkillDataManager.GetData(overlapTable.skillId);
		string text = SkillString(skillData, overlapTable.equipLevel, 1);

		System.Text.StringBuilder builder = new System.Text.StringBuilder(text);
		if (overlapTable.range > 0)
			builder.AppendFormat("\n{0} {1}", StringTableManager.GetString(UIText.CommonCastRange), overlapTable.range);
		if (overlapTable.effectChance > 0f)
			builder.AppendFormat("\n{0}%", Mathf.RoundToInt(overlapTable.effectChance * 100f));
		if (overlapTable.turnEnd > 0)
			builder.AppendFormat("\n{0} : {1}", StringTableManager.GetString(UIText.RemainTurn), overlapTable.turnEnd);
		return builder.ToString();
	}
}
