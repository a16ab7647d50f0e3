/*
 * Extends SkillData with instance, group, enchant level and soulgear instance fields.
 */
using UnityEngine;

public class SkillDataOverlapped : SkillData
{
	public long instanceId;
    public int skillGroupId;	//스킬 바꾸기(유물)
    public int enchantlevel;
    public long soulgearInstanceId;
}
