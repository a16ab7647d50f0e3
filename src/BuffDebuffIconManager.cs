/*
 * Decides which buff icon goes in each slot for a character by merging three sources. These are
 * status effects that can show an icon, guild skill effects (only in guild raid dungeons) and lord
 * active skills (only for player characters that are Player instances). The count helpers give the
 * total slot count, and the two Show methods each fill one slot. A guild or lord skill is placed
 * ahead of the status effect at the given index when that effect would outlast it or the effect
 * list is used up. The status effect list is re-sorted with BuffIconSort on each call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuffDebuffIconManager 
{
	/// <summary>
	/// Total slots are the visible status effects plus guild skill effects in a guild raid dungeon,
	/// or plus lord skills elsewhere; the two extra sources are never added together.
	/// </summary>
	public static int GetBuffTotalCount(Character owner)
	{
		List<StatusEffect> effect = owner.effects.GetEffectContinerCanShowBuffIcon();
		int count = effect.Count;

        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        { 
            count += GetGuildSKillBuffCount(owner);
        }
        else
        {
            count += GetLordSKillBuffCount(owner);
        }
		return count;
	}
	public static int GetGuildSKillBuffCount(Character owner)
    {
        int ret = 0;
        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        {
            List<GuildSkillEffect> guildEffList = GuildSkillManager.instance.GetTargetEffectList(owner);
            ret = guildEffList.Count;
        }

		return ret;
	}
	public static int GetLordSKillBuffCount(Character owner)
	{
		int ret = 0;
		// Lord skills come from one shared manager list, so each player character reports every
		// active lord skill while monsters report none.
		if(owner.characterType == CharacterType.Player || owner.characterType == CharacterType.TutorialPlayer)
		{
			if(owner is Player)
			{
				List<LordActiveSkill> activeEffects = LordActiveSkillManager.instance.activeEffectDataList;
				ret = activeEffects.Count;
			}
		}

		return ret;
	}

	//컨테이너 0번이 passive, 1번이 active..active마다 상태가 다 다름
	//0번째 컨테이너에 속해있는 effect는 탈것, 일시스킬, 마스터등 다른 경로로 부여되는 게 많음
	//일단 현재는 추가하면 안되는것으로 확인 된 1~40번까지 모든 스킬 이펙트는 빼놨음.
	public static bool ShowBuffElementIcon(Character owner, BuffInfoElement buffElement, int index, int showLordSkill)
	{
        bool showGuildSkill = false;

		List<StatusEffect> container = owner.effects.GetEffectContinerCanShowBuffIcon();
		container.Sort( new BuffIconSort() );
		
		List<StatusEffect> pContainer = owner.effects.GetEffectContainer(StatusEffectContainerType.Passive);
		
		List<LordActiveSkill> activeEffects = LordActiveSkillManager.instance.activeEffectDataList;
		
		// 통합 갯수 1+@
		int totalCount = GetBuffTotalCount(owner);
        int lordSkillCount = GetLordSKillBuffCount(owner);

        List<GuildSkillEffect> guildEffList = null;
        int guildSKillBuffCount = GetGuildSKillBuffCount(owner);

        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        { 
            guildEffList = GuildSkillManager.instance.GetTargetEffectList(owner);
        }

        // A guild skill is shown when the status effects are used up, or when the effect at index
        // has more turns left than the guild skill's remainTurn + 1, the value BuffInfoElement
        // displays. Example: remainTurnNum 4 against remainTurn 2 gives 4 > 3, so the guild skill
        // takes this slot.
        if (guildSKillBuffCount > showLordSkill)
        {
            if (container.Count <= index || container[index].remainTurnNum > guildEffList[showLordSkill].remainTurn + 1)
            {
                buffElement.UpdateIconGuildSkill(guildEffList[showLordSkill]);
                showGuildSkill = true;
                return showGuildSkill;
            }
        }

        // Lord skills are taken from the same showLordSkill position as guild skills and use the
        // same remainTurn + 1 rule.
        if (lordSkillCount > showLordSkill)
        { 
            if(container.Count <= index || container[index].remainTurnNum > activeEffects[showLordSkill].remainTurn + 1)
            {
                buffElement.UpdateIconLordSkill(activeEffects[showLordSkill]);
                // The flag is set for a lord skill as well, so true means the slot went to a guild
                // or lord skill rather than to container[index].
                showGuildSkill = true;
                return showGuildSkill;
		    }
        }

		// The turn count is shown only when the effect at index is not one of the passive
		// container's effects.
		bool bSkill = true;	// 일반 능력 일 경우 false로
		foreach(StatusEffect se in pContainer)
		{
			if (se == container[index])
			{
				bSkill = false;
				break;
			}
		}
		buffElement.UpdateIconSkill(container[index].statusEffectData, container[index].remainTurnNum, bSkill);
        return showGuildSkill;
	}
	
	
	/// <summary>
	/// 그룹인덱스를 받는 경우 - 대부분 그룹 아이콘으로 사용되는 경우
	/// </summary>
	public static void ShowBuffIcon(Character owner, BuffDebuffIcon buffIcon, int index, int showLordSkillIndex, int showGuildSkillIndex, out bool isShowLordSkill, out bool isShowGuildSkill)
	{
        isShowLordSkill = false;
        isShowGuildSkill = false;
		List<StatusEffect> container = owner.effects.GetEffectContinerCanShowBuffIcon();
		container.Sort( new BuffIconSort() );
		
		List<StatusEffect> pContainer = owner.effects.GetEffectContainer(StatusEffectContainerType.Passive);
		
		List<LordActiveSkill> activeEffects = LordActiveSkillManager.instance.activeEffectDataList;
		
        int lordSkillCount = GetLordSKillBuffCount(owner);

        List<GuildSkillEffect> guildEffList = null;
        int guildSKillBuffCount = GetGuildSKillBuffCount(owner);

        if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
        { 
            guildEffList = GuildSkillManager.instance.GetTargetEffectList(owner);
        }

        if (guildSKillBuffCount > showGuildSkillIndex)
        {
            // Unlike ShowBuffElementIcon, this comparison uses remainTurn without adding 1. With
            // remainTurnNum 3 against remainTurn 2 the guild skill gets the slot; with 3 against 3
            // it does not.
            if (container.Count <= index || container[index].remainTurnNum > guildEffList[showGuildSkillIndex].remainTurn)
            {
                buffIcon.UpdateIconGuildSkill(guildEffList[showGuildSkillIndex]);
                // The out flags tell the caller which of its two separate indices, guild or lord,
                // was used for this slot; both stay false when a status effect fills it.
                isShowGuildSkill = true;
                return;
            }
        }

        if (lordSkillCount > showLordSkillIndex)
        { 
            if(container.Count <= index || container[index].remainTurnNum > activeEffects[showLordSkillIndex].remainTurn)
            {
                buffIcon.UpdateIconLordSkill(activeEffects[showLordSkillIndex]);
                isShowLordSkill = true;
                return;
		    }
        }

		bool bSkill = true;	// 일반 능력 일 경우 false로
		foreach(StatusEffect se in pContainer)
		{
			foreach(StatusEffect seContainer in container)
			{
				if(se == seContainer)
				{
					bSkill = false;
					break;
				}
			}
		}
		buffIcon.UpdateIconSkill(container[index].statusEffectData, container[index].remainTurnNum, bSkill);
	}
}
