/*
 * Holds a character's skills in two collections: a fixed array of up to MaxSkillNum slots, one of
 * which is the "current" skill, and a list of passive skills without duplicate ids. AddSkill fills
 * the array, and the list is filled both from there and from AddPassiveSkill or
 * AddAndApplyDungeonPassiveSkill. Turn and game lifecycle calls are passed on to the array slots
 * only. Cast checks the chosen skill and pays its costs. The Apply and Unapply methods push
 * passive effects onto targets or strip them from other characters in the relevant camps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillContainer : IBasicDataContainer
{
    //  constant
    public const int MaxActiveSkillCount = 3; // 전투 스킬 UI의 최대 스킬 수
    /// <summary>
    /// Sets the length of the skills array, so at most this many skills can be added through
    /// AddSkill.
    /// </summary>
    public const byte MaxSkillNum = 5;
    public const byte MaxSkillEffectNum = 5;
    
    int _currentSkillIndex;
    /// <summary>
    /// Kept outside passiveSkills, so ApplyPassiveSkill and UnapplyPassiveSkill never touch it.
    /// Only ApplyDefenseStancePassiveSkill applies it.
    /// </summary>
    Skill defenseStancePassiveSkill;
    
    //
    Skill[] skills = new Skill[MaxSkillNum];
    List<Skill> passiveSkills = new List<Skill>();
    
    public SkillContainer(Character owner)
    {
        this.owner = owner;

        // If no data exists for this id, the field stays null and ApplyDefenseStancePassiveSkill
        // returns without doing anything.
        SkillData defenseStancePassiveSkillData = SkillDataManager.GetData(8388609);
        if(null != defenseStancePassiveSkillData)
        {
            this.defenseStancePassiveSkill = new Skill(owner, defenseStancePassiveSkillData, Global.InvalidValue, SkillFromType.Character);
        }
    }

    Character owner { get; set; }

    public Skill this[int index] 
    {
        get
        {
            // Out-of-range reads return null instead of throwing, so HasSkillWithIndex and
            // CastableSkillWithIndex simply report false for bad indexes.
            if(index < 0 || index >= skills.Length)
            {
                return null;
            }
                
            return skills[index];
        }
        
        // The setter has no bounds check, so an index outside 0 to MaxSkillNum-1 throws
        // IndexOutOfRangeException.
        set
        {
            skills[index] = value;
        }
    }
    
    public int currentSkillIndex
    {
        get { return _currentSkillIndex; }
    }
    
    public Skill currentSkill
    {
        // Indexes the array directly, so an invalid stored index throws, and an empty slot returns
        // null. castingRange then dereferences it without a null check.
        get { return skills[currentSkillIndex]; }
    }
    
    public byte castingRange
    {
        get{ return currentSkill.data.range; }
    }
    
    public bool IsCurrentSkillDefault
    {
        get{ return currentSkillIndex == 0 ? true : false; }
    }
    
    /// <summary>
    /// Maps the current slot to an animation by counting active skills in slots 0 through
    /// currentSkillIndex, starting from -1. Example: slot 0 active, slot 1 not, slot 2 active,
    /// current 2 gives index 1 and AnimationType value 2. Every slot in that span must be non-null.
    /// </summary>
    public AnimationType animationType
    {
        get 
        { 
            int index = -1;

            for(int i=0; i<=currentSkillIndex; ++i)
            {
                if(skills[i].IsActive())
                {
                    ++index;
                }
            }
            return (AnimationType)(1+index);
        }
    }

    public float totalTimeOfCurrentAnimation
    {
        get { return owner.assets.template.GetTotalTimeOfAnimation(this.animationType); }
    }

    public float remainTimeOfCurrentAnimation
    {
        get { return owner.assets.template.GetRemainTimeOfAnimation(this.animationType); }
    }

    public bool IsEqualCurrentSkill(int index)
    {
        return currentSkillIndex == index ? true : false;
    }
    
    public bool IsEqualCurrentSkillWithId(int skillId)
    {
        return null != currentSkill && currentSkill.data.skillId == skillId ? true : false;
    }
    
    public bool HasAnySkill()
    {
        // Array.Find returns the first non-null slot, or null when every slot is empty.
        return Array.Find( skills, skill => null != skill ) == null ? false : true;
    }

    public bool HasSkillWithIndex(int index)
    {
        Skill skill = this[index];

        if(null != skill && skill.IsValid())
        {
            return true;
        }
        return false;
    }

    public bool CastableSkillWithIndex(int index)
    {
        Skill skill = this[index];

        if(null != skill && skill.IsCastable())
        {
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Puts the skill in the first empty slot. When all slots are full, the skill is dropped
    /// without notice. A passive skill also goes into passiveSkills unless its id is already there,
    /// so the same Skill object is then shared by both collections.
    /// </summary>
    public void AddSkill(int skillId)
    {
        if(Global.IsInvalidValue(skillId))
        {
            return;
        }

        SkillData skillData = SkillDataOverlappedManager.GetData(skillId, owner.instanceID);
        if(null == skillData)
        {
            return;
        }

        for(int i = 0; i < skills.Length; ++i)
        {
            if(null == skills[i])
            {
                skills[i] = new Skill(owner, skillData, Global.InvalidValue, SkillFromType.Character);
                if(skills[i].IsPassive() && passiveSkills.Exists(e => e.data.skillId == skills[i].data.skillId) == false)
                {
                    passiveSkills.Add(skills[i]);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns true on the first passive effect whose byte value equals movingType and whose type
    /// is MoveType. With precondition 134, it also needs a player-camp creature whose data id is
    /// preconValue2. Otherwise the owning skill must come from equipment. Effects that fail these
    /// tests do not stop the scan.
    /// </summary>
    public bool GetMovetypePassive(MovingType movingType)
    {
        foreach (var item in passiveSkills)
        {
            foreach (var eData in item.effectData)
            {
                if (eData == null)
                    continue;

                if ((byte)eData.effectValue == (byte)movingType)
                {
                    if (eData.skillEffectType == (byte)SkillEffectType.MoveType)
                    {
                        if (eData.precondition == 134)
                        {
                            if (null != GameStage.instance.playerCamp.GetSameCreatureWithDataId(eData.preconValue2))
                                return true;
                        }
                        else
                        {
                            if(item.skillFromType == SkillFromType.Equipment)
                                return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public void AddPassiveSkill(int passiveSkillId, SkillFromType skillFromType)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        SkillData skillData = SkillDataOverlappedManager.GetData(passiveSkillId, owner.instanceID);
        // Only passive skill data is accepted. If the id is already listed, the call is ignored,
        // so the first entry's skillFromType is kept.
        if (null == skillData || skillData.skillType != (byte)SkillType.Passive)
        {
            return;
        }

        if (passiveSkills.Exists(e => e.data.skillId == passiveSkillId) == false)
        {
            passiveSkills.Add(new Skill(owner, skillData, Global.InvalidValue, skillFromType));
        }
    }

    /// <summary>
    /// Only edits the list. UnapplyPassiveSkill works from this list, so removing a skill first
    /// leaves its effects on other characters in place.
    /// </summary>
    public void RemovePassiveSkill(int passiveSkillId)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        passiveSkills.RemoveAll(e => e.data.skillId == passiveSkillId);
    }

    public void RemovePassiveSkillsOfTagIn()
    {
        // Removes every passive whose skillRespawn holds a valid value.
        passiveSkills.RemoveAll(e => Global.IsValidValue(e.data.skillRespawn));
    }

    /// <summary>
    /// This and the following lifecycle methods forward only to non-null array slots. Passives
    /// added only through the list, and the defense stance skill, receive none of these calls.
    /// </summary>
    public void StartGame()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.StartGame();
            }
        }
    }
    
    public void GameOver()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.GameOver();
            }
        }
    }
    
    public void StartCampTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.StartCampTurn();
            }
        }
    }

    public void EndCampTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.EndCampTurn();
            }
        }
    }
    
    public void StartTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.StartTurn();
            }
        }
    }
    
    public void ClearTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.ClearTurn();
            }
        }
    }
    
    public void EndTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.EndTurn();
            }
        }
    }
    
    public void StartSystemTurn()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.StartSystemTurn();
            }
        }
    }
    
    public void Update()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.Update();
            }
        }   
    }
    
    public void ResumeGame()
    {
        foreach(var skill in skills)
        {
            if(skill != null)
            {
                skill.ResumeGame();
            }
        }
    }
    
    public void SelectSkill(int skillIndex)
    {
        // Not validated. A bad index only fails later, when currentSkill reads the array.
        _currentSkillIndex = skillIndex;
    }
    
    /// <summary>
    /// Selects the first slot holding this id. If none matches, it falls back to slot 0 through
    /// InitActiveSkill.
    /// </summary>
    public void SelectSkillWithId(int skillId)
    {
        for(int i=0; i<skills.Length; ++i)
        {
            if(null == skills[i])
            {
                continue;
            }
            
            if(skills[i].data.skillId == skillId)
            {
                _currentSkillIndex = i;
                return;
            }
        }
        InitActiveSkill();
    }
    
    public void InitActiveSkill()
    {
        _currentSkillIndex = 0;
    }
    
    /// <summary>
    /// A null castSkill means the current skill. Passing isNeedCastCosts false skips the cooldown
    /// and point checks inside IsCastable, but the stun or freeze state check still runs. On
    /// success with costs, the cooldown is set to cooltime+1, because EndTurn subtracts one at the
    /// end of the casting turn. Then HP and MP are deducted, for example useParameter 10 at
    /// castPointRate 1.5 costs 15.
    /// </summary>
    public bool Cast(Skill castSkill, bool isNeedCastCosts = true)
    {
        if( null == castSkill)
        {
            castSkill = currentSkill;
        }
        
        if(false == castSkill.IsCastable(isNeedCastCosts))
        {
            return false;
        }
        
        if(isNeedCastCosts)
        {
            castSkill.TakeCooldown();
            
            // 순서중요
			owner.stats.hpChangeSet.SetLastChangeCause(GameStage.instance.currentTurnNo, owner, StatChangeCauseKind.Cast, castSkill.neededHp);
            owner.stats.hp -= castSkill.neededHp;
            owner.stats.mp -= castSkill.neededMp;
        }
        
        return true;
    }
    
    public void ApplyPassiveSkill()
    {
        foreach(var skill in passiveSkills)
        {
            // Each passive is computed from the owner's tile with the owner as target. Every
            // character in the returned list gets the effect in the Passive container.
            List<CastPowerInfo> castPowerList = GameRule.CalculateCastPower(owner, owner.assets.tile, skill, owner, SkillAttackType.Normal, false, false);
            foreach(CastPowerInfo castPowerInfo in castPowerList)
            {
                castPowerInfo.target.ApplySkillEffect(skill, castPowerInfo, StatusEffectContainerType.Passive);
            }
        }
    }
    
    /// <summary>
    /// Same as ApplyPassiveSkill, but only characters contained in targets are affected. targets
    /// must not be null.
    /// </summary>
    public void ApplyPassiveSkillToTargetsOnly(List<Character> targets)
    {
        foreach(var skill in passiveSkills)
        {
            List<CastPowerInfo> castPowerList = GameRule.CalculateCastPower(owner, owner.assets.tile, skill, owner, SkillAttackType.Normal, false, false);
            foreach(CastPowerInfo castPowerInfo in castPowerList)
            {
                if(targets.Contains(castPowerInfo.target) == false)
                    continue;

                castPowerInfo.target.ApplySkillEffect(skill, castPowerInfo, StatusEffectContainerType.Passive);
            }
        }
    }
    
    public void UnapplyPassiveSkill()
    {
        // Works on a copy, so the trimming below never changes the owner's own list.
        List<Skill> tempPassiveList = new List<Skill>(passiveSkills);
        if(tempPassiveList.Count == 0)
        {
            return;
        }

        for(int i=0; i<owner.camp.Count; ++i)
        {
            Character playerCharacter = owner.camp[i];
            if(playerCharacter == owner)
            {
                continue;
            }

            // 다른 캐릭터가 가지고 있는 패시브스킬 펑션을 검사해서 패시브리스트에서 제거함(영향을 받는 캐릭터가 가지고 있으면 해제되지 않으므로)
            foreach(Skill otherPassiveSkill in playerCharacter.skills.passiveSkills)
            {
                Skill passiveSkill = otherPassiveSkill;
                tempPassiveList.RemoveAll(e => e.data.skillId == passiveSkill.data.skillId);
            }
        }

        if(tempPassiveList.Count == 0)
        {
            return;
        }

        // 삭제해줌
        List<Camp> checkCampList = new List<Camp>();
        // The skill's target type picks which camps to clean: its own camp for Caster and party
        // types, the opposing camp for Oppoenent, and both for any other type.
        foreach(Skill tempPassiveSkill in tempPassiveList)
        {
            checkCampList.Clear();
            switch((SkillTargetType)tempPassiveSkill.data.skillTarget)
            {
                case SkillTargetType.Caster:
                case SkillTargetType.Party:
                case SkillTargetType.PartyWithoutCaster:
                    checkCampList.Add(owner.camp);
                    break;

                case SkillTargetType.Oppoenent:
                    checkCampList.Add(owner.opponentCamp);
                    break;
                    
                default:
                    checkCampList.Add(owner.camp);
					checkCampList.Add(owner.opponentCamp);
                    break;
            }

            foreach(Camp camp in checkCampList)
            {
                // Null camps and System0 camps are skipped. The owner is skipped too, so its own
                // passive effects are never removed here.
                if(camp == null || camp.campType == GameCampType.System0)
                    continue;

                foreach(Character character in camp)
                {
                    if(character == owner)
                        continue;

                    character.effects.RemoveEffectWithSkillDataId(tempPassiveSkill.data.skillId, StatusEffectContainerType.Passive);
                }
            }
        }
    }
    
    public void ApplyDefenseStancePassiveSkill()
    {
        if(null == defenseStancePassiveSkill || defenseStancePassiveSkill.IsPassive() == false)
        {
            return;
        }

        List<CastPowerInfo> castPowerList = GameRule.CalculateCastPower(owner, owner.assets.tile, defenseStancePassiveSkill, owner, SkillAttackType.Normal, false, false);
        foreach(CastPowerInfo castPowerInfo in castPowerList)
        {
            castPowerInfo.target.ApplySkillEffect(defenseStancePassiveSkill, castPowerInfo, StatusEffectContainerType.Passive);
        }
    }

    public void AddAndApplyDungeonPassiveSkill(int passiveSkillId)
    {
        if (Global.IsInvalidValue(passiveSkillId))
        {
            return;
        }

        SkillData skillData = SkillDataOverlappedManager.GetData(passiveSkillId, owner.instanceID);
        if(null == skillData || skillData.skillType != (byte)SkillType.Passive)
        {
            return;
        }

        // An existing entry with this id is reused, whatever its source. Each call applies the
        // effects again, so calling it twice applies them twice.
        Skill dungeonPassive = passiveSkills.Find(e => e.data.skillId == passiveSkillId);
        if(dungeonPassive == null)
        {
            dungeonPassive = new Skill(owner, skillData, Global.InvalidValue, SkillFromType.DungeonPassive);
            passiveSkills.Add(dungeonPassive);
        }

        List<CastPowerInfo> castPowerList = GameRule.CalculateCastPower(owner, owner.assets.tile, dungeonPassive, owner, SkillAttackType.Normal, false, false);
        foreach(CastPowerInfo castPowerInfo in castPowerList)
        {
            castPowerInfo.target.ApplySkillEffect(dungeonPassive, castPowerInfo, StatusEffectContainerType.Passive);
        }
    }

    public bool IsOnlyOneSupportSkill()
    {
        // skills[0] is read only when activeSkillCount is 1, thanks to short-circuit evaluation.
        if(owner.activeSkillCount == 1 && skills[0].IsTargetTypeAlly())
        {
            return true;
        }
        return false;
    }
}
