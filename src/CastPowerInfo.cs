/*
 * Gathers the per-effect results of one skill cast from a caster onto a target, appended through
 * Add, and reports whether any of them was dodged.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家对玩家或类玩家角色的一次技能效果
/// 不包含对象是非类玩家角色的一次技能效果
/// </summary>
public class CastPowerInfo
{
    public CastPowerInfo()
    {

    }

    public CastPowerInfo( Character caster, Skill castSkill, Character target, bool targetIsProtector = false )
    {
        this.caster = caster;
        this.castSkill = castSkill;
        this.target = target;
        this.targetIsProtector = targetIsProtector;
    }

    public Character caster { get; set; }
    public Skill castSkill { get; set; }
	public Character target { get; set; }
	public bool targetIsProtector { get; set; }

    /// <summary>
    /// 这是一个选项,比如:直接作用攻击导致目标闪避。
    /// </summary>
    public bool isDirectSkillEffectDodged
    {
        get
        {
            // Null entries are skipped, and an empty list yields false, so a single dodged effect
            // marks the whole cast as dodged.
            foreach ( EffectPowerInfo info in epInfos )
            {
                if ( info != null && info.isDodged )
                {
                    return true;
                }
            }

            return false;
        }
    }
    public List<EffectPowerInfo> epInfos = new List<EffectPowerInfo>();
	
	public void Add(EffectPowerInfo epInfo)
	{
		epInfos.Add (epInfo);
	}
}
