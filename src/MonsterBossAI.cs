using UnityEngine;

/// <summary>
/// AI of a boss monster that uses its skills in a pattern: each turn it starts with the first
/// skill of its range (skillFirstIndex, the highest index) and, when that skill finds no target,
/// moves on to the next lower one until skillLastIndex.
/// </summary>
public class MonsterBossAI : CharactersAI
{
	public MonsterBossAI(Character owner) : base(owner)
	{
		patternExcuteSkillIdx = -1;
	}
	
	/// <summary>
	/// Skill index the pattern is at; -1 before the pattern starts.
	/// </summary>
	public int patternExcuteSkillIdx { get; protected set; }
	
	/// <summary>
	/// The skill chosen by the pattern, or null.
	/// </summary>
	public Skill takeSkill { get; protected set; }
	
	/// <summary>
	/// Puts the pattern back at its first skill.
	/// </summary>
	public void SetSkillIndexPattern()
	{
		patternExcuteSkillIdx = skillFirstIndex;
	}
	
	/// <summary>
	/// Selects the pattern's current skill for the owner; a skill that cannot be cast now leaves the
	/// selection as it is and takeSkill null.
	/// </summary>
	public void DecisionUsingSkillFromPattern()
	{
		if (patternExcuteSkillIdx < 0 || patternExcuteSkillIdx > skillFirstIndex || patternExcuteSkillIdx < skillLastIndex)
		{
			SetSkillIndexPattern();
		}
		
		takeSkill = null;
		if (!IsEnableSkillIdx(patternExcuteSkillIdx)) return;
		
		owner.skills.SelectSkill(patternExcuteSkillIdx);
		takeSkill = owner.skills.currentSkill;
	}
	
	/// <summary>
	/// Moves the pattern to the next skill.
	/// </summary>
	public void NextPhaseSetSkillIdx()
	{
		patternExcuteSkillIdx--;
	}
	
	/// <summary>
	/// Whether the pattern is still within the skill range after NextPhaseSetSkillIdx.
	/// </summary>
	public bool IsEnableNextPhaseSkillIndex()
	{
		return (patternExcuteSkillIdx >= 0 && patternExcuteSkillIdx >= skillLastIndex && patternExcuteSkillIdx <= skillFirstIndex);
	}
	
	public bool IsEnableSkillIdx(int skillIdx)
	{
		if (skillIdx < 0 || owner == null || owner.skills == null) return false;
		if (!owner.skills.HasSkillWithIndex(skillIdx)) return false;
		
		return owner.skills.CastableSkillWithIndex(skillIdx);
	}
	
	/// <summary>
	/// When no skill of the pattern found a target to move to: the first skill of the range,
	/// from first down to last, that can be cast where the boss stands is used there.
	/// </summary>
	public bool FindUsingSkillNextPattern(int firstIndex, int lastIndex)
	{
		GameMapTile tile = owner.assets.tile;
		if (tile == null) return false;
		
		for (int idx = firstIndex; idx >= lastIndex && idx >= 0; idx--)
		{
			if (!IsEnableSkillIdx(idx)) continue;
			
			Skill skill = owner.skills[idx];
			if (skill == null) continue;
			
			if (skill.IsCastableTo(owner, tile, tile))
			{
				patternExcuteSkillIdx = idx;
				owner.skills.SelectSkill(idx);
				takeSkill = skill;
				SetMoveTileSkillAIState(tile, owner, idx);
				return true;
			}
		}
		return false;
	}
}
