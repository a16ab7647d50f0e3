/*
 * Records the skills that hit a character during a turn, one TakenSkillInfo per hit, holding the
 * caster, cast number, effect type, crit flag, visual data and casting power. TakenSkillInfos
 * keeps these entries in attack order and exposes the first entry's fields directly. StartTurn
 * seeds the list with a placeholder that IsValid rejects, and an indexed Add overwrites that
 * placeholder instead of pushing it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class TakenSkillInfo
{
	public int castNo;

    /// <summary>
    /// These defaults give an entry that IsValid rejects, because caster is null and castingPower
    /// is -1.
    /// </summary>
    public TakenSkillInfo()
    {
        //기본값
        SetInfo(null, -1, SkillEffectType.Damage, -1, false, 0, string.Empty);
    }

    public TakenSkillInfo(Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString)
    {
        SetInfo(caster, castNo, effectType, castingPower, isCritical, vfxNum, effectString);
    }

	//Properties
	public Character caster 
	{ 
		get; 
		set; 
	}

    public SkillEffectType effectType
    {
        get;
        set;
    }

    public int castingPower
    {
        get;
        set;
    }

    public int remainCastingPower
    {
        get;
        set;
    }

    public bool isCritical
    {
        get;
        set;
    }

    public int vfxNum
    {
        get;
        set;
    }
    
    public string effectString
    {
        get;
        set;
    }

	//Methods
    public bool IsValid()
    {
        // The placeholder fails both checks, so a real hit needs a caster and a casting power
        // other than -1.
        return caster != null && castingPower != -1;
    }

    /// <summary>
    /// remainCastingPower restarts at the full castingPower on every call, so reusing an entry
    /// resets the power it has left.
    /// </summary>
    public void SetInfo(Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString)
    {
        this.caster = caster;
        this.castNo = castNo;
        this.effectType = effectType;
        this.castingPower = castingPower;
        this.remainCastingPower = castingPower;
        this.isCritical = isCritical;
        this.vfxNum = vfxNum;
        this.effectString = effectString;
    }
}

public class TakenSkillInfos
{
    List<TakenSkillInfo> tsInfos = new List<TakenSkillInfo>(); //0번째에 제일 첫번째 공격했던 유닛, 1번째에 두번째 공격했던 유닛, 이런식

    public TakenSkillInfos()
    {
        Add(new TakenSkillInfo(), -1);
    }

	/// <summary>
	/// These proxies touch only the first entry and return fixed defaults when the list is empty,
	/// as it is after EndTurn or Clear.
	/// </summary>
	public Character caster
	{
		get { return tsInfos.Count > 0 ? tsInfos[0].caster : null; }
		set { if (tsInfos.Count > 0) tsInfos[0].caster = value; }
	}

	public int castNo
	{
		get { return tsInfos.Count > 0 ? tsInfos[0].castNo : -1; }
		set { if (tsInfos.Count > 0) tsInfos[0].castNo = value; }
	}

    public SkillEffectType effectType
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].effectType : SkillEffectType.Damage; }
        set { if (tsInfos.Count > 0) tsInfos[0].effectType = value; }
    }

    public int castingPower
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].castingPower : -1; }
        set { if (tsInfos.Count > 0) tsInfos[0].castingPower = value; }
    }

    public int remainCastingPower
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].remainCastingPower : -1; }
        set { if (tsInfos.Count > 0) tsInfos[0].remainCastingPower = value; }
    }

    public bool isCritical
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].isCritical : false; }
        set { if (tsInfos.Count > 0) tsInfos[0].isCritical = value; }
    }

    public int vfxNum
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].vfxNum : 0; }
        set { if (tsInfos.Count > 0) tsInfos[0].vfxNum = value; }
    }

    public string stringVfxType
    {
        get { return tsInfos.Count > 0 ? tsInfos[0].effectString : string.Empty; }
        set { if (tsInfos.Count > 0) tsInfos[0].effectString = value; }
    }

    /// <summary>
    /// castingPower를 전부 소모하지 않았으면 해당 TakenSkillInfo 가져옴
    /// </summary>
    /// <returns></returns>
    public TakenSkillInfo GetTsiWithRemainCastingPower(Character caster)
    {
        // Returns the earliest entry in attack order for that caster that still has power left, or
        // null; entries with remainCastingPower at zero or below are skipped.
        return tsInfos.Find(o => o.caster == caster && o.remainCastingPower > 0);
    }

    /// <summary>
    /// Given an index that passes Global.IsValidValue on a non-empty list, a valid entry at that
    /// slot is pushed back by inserting before it. An invalid one, such as the placeholder, is
    /// overwritten. Otherwise the new entry is appended.
    /// </summary>
    public void Add(TakenSkillInfo newTakenSkillInfo, int index = -1)
    {
        if (Global.IsValidValue(index) && tsInfos.Count > 0)
        {
            if (tsInfos[index].IsValid())
                tsInfos.Insert(index, newTakenSkillInfo);
            else
                tsInfos[index] = newTakenSkillInfo;
        }
        else
            tsInfos.Add(newTakenSkillInfo);
    }

    public void Add(Character caster, int castNo, SkillEffectType effectType, int castingPower, bool isCritical, int vfxNum, string effectString, int index = -1)
    {
        Add(new TakenSkillInfo(caster, castNo, effectType, castingPower, isCritical, vfxNum, effectString), index);
    }

    public void Remove(TakenSkillInfo curTs)
    {
        tsInfos.Remove(curTs);
    }

    public void Clear()
    {
        tsInfos.Clear();
    }

	/// <summary>
	/// Drops the previous turn's entries and puts the placeholder back so the proxy properties have
	/// an entry to use.
	/// </summary>
	public void StartTurn() { 
        tsInfos.Clear();
        Add(new TakenSkillInfo(), -1);
    }
    public void EndTurn()
    {
        tsInfos.Clear();
    }
}
