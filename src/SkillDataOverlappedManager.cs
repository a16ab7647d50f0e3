/*
 * Keeps per-character copies of skill and skill effect data changed by a soul gear's enchant
 * level, and serves lookups from those copies before falling back to the base tables.
 * SetOverlapData finds the overlap row for the gear's skill group and enchant count, copies the
 * base skill, adds the row's deltas, and swaps or adjusts its effects. UnSetOverlapData and both
 * RemoveData overloads drop a skill copy together with the effect copies it names. Both managers
 * keep static lists keyed by id plus character instance id, so entries last until they are
 * removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillDataOverlappedManager
{
    /// <summary>
    /// Shared by all characters; an entry is identified by skill id and character instance id, and
    /// lookups scan it in order and take the first match.
    /// </summary>
    public static List<SkillDataOverlapped> data = new List<SkillDataOverlapped>();

    /// <summary>
    /// Lookup is per character: two characters with the same skill id can resolve to different
    /// data, because the instance id must also match.
    /// </summary>
    public static SkillData GetData(int id, long instanceId)
    {
        foreach (SkillDataOverlapped it in data)
        {
            if (it.skillId == id && it.instanceId == instanceId)
                return it;
        }

        // 못찾을 경우 원본 skillData 리턴
        return SkillDataManager.GetData(id);
    }

    /// <summary>
    /// Stricter match that also requires the skill group and enchant level, and returns null rather
    /// than the base row.
    /// </summary>
    private static SkillDataOverlapped GetData(int skillId, int skillGroupId, int enchantlevel, long instanceId)
    {

        foreach (SkillDataOverlapped it in data)
        {
            if (it.skillId == skillId && it.skillGroupId == skillGroupId && it.enchantlevel == enchantlevel && it.instanceId == instanceId)
                return it;
        }

        return null;
    }

    /// <summary>
    /// Finds whatever copy this character already holds for the skill, whichever group or enchant
    /// level produced it.
    /// </summary>
    private static SkillDataOverlapped GetOverlapDataBySkillId(int skillId, long instanceId)
    {
        foreach (SkillDataOverlapped it in data)
        {
            if (it.skillId == skillId && it.instanceId == instanceId)
                return it;
        }

        return null;
    }

    /// <summary>
    /// Stops at the first match found from the end, so only one copy is removed. The effect copies
    /// named in its four effect slots are then removed for the same character. Returns the removed
    /// copy, or null when none matched.
    /// </summary>
    public static SkillDataOverlapped RemoveData(int skillId, long instanceId)
    {
        for (int i = data.Count - 1; i >= 0; --i)
        {
            SkillDataOverlapped itemData = data[i];
            if (itemData.skillId == skillId && itemData.instanceId == instanceId)
            {
                data.RemoveAt(i);

                if (Global.IsValidValue(itemData.effect01))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect01, instanceId);

                if (Global.IsValidValue(itemData.effect02))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect02, instanceId);

                if (Global.IsValidValue(itemData.effect03))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect03, instanceId);

                if (Global.IsValidValue(itemData.effect04))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect04, instanceId);

                return itemData;
            }
        }

        return null;
    }

    /// <summary>
    /// Removes every skill copy for the character and keeps going after each match. Walking
    /// backwards means RemoveAt never shifts an item that is still to be visited: removing index 3
    /// of 5 leaves indices 0 to 2 unchanged.
    /// </summary>
    public static void RemoveData(long instanceId)
    {
        for (int i = data.Count - 1; i >= 0; --i)
        {
            SkillDataOverlapped itemData = data[i];
            if (itemData.instanceId == instanceId)
            {
                data.RemoveAt(i);

                if (Global.IsValidValue(itemData.effect01))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect01, instanceId);

                if (Global.IsValidValue(itemData.effect02))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect02, instanceId);

                if (Global.IsValidValue(itemData.effect03))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect03, instanceId);

                if (Global.IsValidValue(itemData.effect04))
                    SkillEffectOverlappedManager.RemoveData(itemData.effect04, instanceId);
            }
        }
    }

    /// <summary>
    /// Looks up the overlap row using the gear's skill group and the enchant count it holds at the
    /// time of the call. It then removes this character's copy of that row's skill, along with the
    /// copy's effect copies.
    /// </summary>
    internal static void UnSetOverlapData(long instanceId, InventorySoulGearData soulGearData)
    {
        int skillGroupId = soulGearData.data.skillGroupId;
        if (Global.IsInvalidValue(skillGroupId))
            return; // 기존 데이터를 원본 스킬로 되돌릴 필요가 없음.

        int enchantCount = soulGearData.enchantCount;
        SkillOverlapTable overlapTable = SkillOverlapTableManager.GetData(skillGroupId, enchantCount);
        if (overlapTable == null)
            return; // 기존 데이터를 원본 스킬로 되돌릴 필요가 없음.

        RemoveData(overlapTable.skillId, instanceId);
    }

    /// <summary>
    /// Builds or rebuilds this character's copy of the skill named by the overlap row. The list is
    /// left untouched when enableSetOverlapData is false, when the skill group is invalid, or when
    /// no row exists.
    /// </summary>
    internal static void SetOverlapData(long instanceId, InventorySoulGearData soulGearData)
    {
        if (!soulGearData.enableSetOverlapData)
            return;

        int skillGroupId = soulGearData.data.skillGroupId;
        if (Global.IsInvalidValue(skillGroupId))
            return;

        int enchantCount = soulGearData.enchantCount;

        SkillOverlapTable overlapTable = SkillOverlapTableManager.GetData(skillGroupId, enchantCount);
        if (overlapTable == null)
            return;

        // An existing copy from the same gear instance is kept, and the mismatch logged, when its
        // enchant level is higher than the new count. Stored level 5 with new count 3 returns
        // here; 3 then 5, or equal levels, rebuild. A copy from a different gear instance is
        // removed whatever its level.
        SkillDataOverlapped overlapData = GetOverlapDataBySkillId(overlapTable.skillId, instanceId);
        if (overlapData != null)
        {
            if (overlapData.soulgearInstanceId == soulGearData.instanceId)
            {
                if (overlapData.enchantlevel > enchantCount)
                {
                    string str = string.Format("ERROR! 새 스킬 오버랩 데이터의 인챈트 값이 기존 값보다 낮습니다.  removedData.enchantlevel : {0}, 새 데이터의 enchantlevel : {1}, 기존 데이터의 소울기어 id : {2}, 새 데이터의 소울기어 id : {3}",
                        overlapData.enchantlevel, enchantCount, overlapData.soulgearInstanceId, soulGearData.instanceId);
                    if (LogReporter.instance != null)
                        LogReporter.instance.SendLogToServerLess4Kb("SetOverlapData_ERROR", str, LogType.Assert);
                    return;
                }
            }
        }

        // Removing first also drops effect copies for effect ids that the new row no longer uses.
        RemoveData(overlapTable.skillId, instanceId);

        SkillDataOverlapped newData = new SkillDataOverlapped();

        SkillData skillDataOrigin = SkillDataManager.GetData(overlapTable.skillId);
        if (skillDataOrigin == null)
        {
            string str = string.Format("[FUNCTION END] SetOverlapData() End! skillDataOrigin is null! overlapTable.skillId : {0}",
                overlapTable.skillId);
            if (LogReporter.instance != null)
                LogReporter.instance.SendLogToServerLess4Kb("SetOverlapData_ERROR", str, LogType.Assert);
            return;
        }

        // Starting from the base row means the deltas below are applied once to table values and
        // never stack across repeated calls.
        skillDataOrigin.CopyTo(newData);
        newData.skillGroupId = skillGroupId;
        newData.enchantlevel = enchantCount;
        newData.instanceId = instanceId;
        newData.soulgearInstanceId = soulGearData.instanceId;

        SetOverlappedData(newData, overlapTable, soulGearData, instanceId);

        data.Add(newData);
    }

    /// <summary>
    /// Applies one overlap row to a freshly copied skill. Numeric fields grow by the row's values,
    /// so a base range of 3 with a row range of 2 gives 5. Each effect slot takes the row's extra
    /// effect id only when that id passes Global.IsValidValue; otherwise the base effect stays.
    /// </summary>
    private static void SetOverlappedData(
        SkillDataOverlapped overlappedData
        , SkillOverlapTable overlapTable
        , InventorySoulGearData soulGearData
        , long charInstanceId
        )
    {
        overlappedData.range += (byte)overlapTable.range;
        overlappedData.skillEffectRange += (byte)overlapTable.effectRange;
        overlappedData.effectChance += overlapTable.effectChance;
        overlappedData.turnEnd += (byte)overlapTable.turnEnd;
        overlappedData.useParameter += overlapTable.useParameter;

        if (Global.IsValidValue(overlapTable.effect01ExtraSkilleffectId))
            overlappedData.effect01 = overlapTable.effect01ExtraSkilleffectId;
        if (Global.IsValidValue(overlapTable.effect02ExtraSkilleffectId))
            overlappedData.effect02 = overlapTable.effect02ExtraSkilleffectId;
        if (Global.IsValidValue(overlapTable.effect03ExtraSkilleffectId))
            overlappedData.effect03 = overlapTable.effect03ExtraSkilleffectId;
        if (Global.IsValidValue(overlapTable.effect04ExtraSkilleffectId))
            overlappedData.effect04 = overlapTable.effect04ExtraSkilleffectId;

        if (Global.IsValidValue(overlapTable.desSwitch))
            overlappedData.tooltip = overlapTable.desSkilldata;

        // These run after the effect ids are swapped, so each value change targets the effect now
        // in the slot, which may be the row's extra effect. Each one makes a fresh per-character
        // copy of that effect's table row to adjust.
        if (Global.IsValidValue(overlapTable.effect01ExtravalueType) && Global.IsValidValue(overlappedData.effect01))
        {
            SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect01, charInstanceId);
            SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect01ExtravalueType, overlapTable.effect01Extravalue);
        }

        if (Global.IsValidValue(overlapTable.effect02ExtravalueType) && Global.IsValidValue(overlappedData.effect02))
        {
            SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect02, charInstanceId);
            SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect02ExtravalueType, overlapTable.effect02Extravalue);
        }

        if (Global.IsValidValue(overlapTable.effect03ExtravalueType) && Global.IsValidValue(overlappedData.effect03))
        {
            SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect03, charInstanceId);
            SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect03ExtravalueType, overlapTable.effect03Extravalue);
        }

        if (Global.IsValidValue(overlapTable.effect04ExtravalueType) && Global.IsValidValue(overlappedData.effect04)) 
        {
            SkillEffectOverlapped skillEffectOverlapped = SkillEffectOverlappedManager.CreateOverlapEffectData(overlappedData.effect04, charInstanceId);
            SetOverlapEffectData(skillEffectOverlapped, overlapTable.effect04ExtravalueType, overlapTable.effect04Extravalue);
        }
    }

    /// <summary>
    /// Maps indices 0 to 4 onto skill0 to skill4 and resolves each through the per-character
    /// lookup; any other index returns null.
    /// </summary>
    internal static SkillData GetDataAtIndexInCreatureData(InventoryCreatureData invenData, int index)
    {
        switch (index)
        {
            case 0:
                return GetData(invenData.data.skill0, invenData.instanceId);
            case 1:
                return GetData(invenData.data.skill1, invenData.instanceId);
            case 2:
                return GetData(invenData.data.skill2, invenData.instanceId);
            case 3:
                return GetData(invenData.data.skill3, invenData.instanceId);
            case 4:
                return GetData(invenData.data.skill4, invenData.instanceId);
        }
        return null;
    }

    /// <summary>
    /// Adds the extra value to the field picked by the type code. Any other code, or a null copy
    /// caused by a missing effect row, changes nothing. The copy comes straight from the base
    /// table, so the addition lands on base values once.
    /// </summary>
    static void SetOverlapEffectData(SkillEffectOverlapped skillEffectOverlapped, byte effectExtravalueType, float effectExtravalue)
    {
        if (skillEffectOverlapped == null)
            return;

        switch (effectExtravalueType)
        {
            case 0://preconValue 수치
                skillEffectOverlapped.preconValue += effectExtravalue;
                break;

            case 1://effectValue 수치
                skillEffectOverlapped.effectValue += effectExtravalue;
                break;

            case 2://effectChance 수치
                skillEffectOverlapped.effectChance += effectExtravalue;
                break;

            default:
                break;
        }
    }
}

/// <summary>
/// Effect row copy tied to one character instance id, so characters sharing an effect id can hold
/// different values.
/// </summary>
public class SkillEffectOverlapped : SkillEffectTable
{
    internal long instanceId;
}

public class SkillEffectOverlappedManager
{
    /// <summary>
    /// Private, so entries are added only through CreateOverlapEffectData.
    /// </summary>
    static List<SkillEffectOverlapped> data = new List<SkillEffectOverlapped>();

    public static SkillEffectTable GetData(int id, long instanceId)
    {
        foreach (SkillEffectOverlapped it in data)
        {
            if (it.skillEffectId == id && it.instanceId == instanceId)
                return it;
        }

        // 못찾을 경우 원본 skillEffect 리턴
        return SkillEffectTableManager.GetData(id);
    }

    /// <summary>
    /// Any earlier copy for the same effect and character is removed first, so the list never holds
    /// two copies for one pair. Returns null without adding anything when the base table has no row
    /// for the effect id.
    /// </summary>
    public static SkillEffectOverlapped CreateOverlapEffectData(int effectId, long instanceId)
    {
        RemoveData(effectId, instanceId);

        SkillEffectOverlapped skillEffectOverlapped = new SkillEffectOverlapped();

        SkillEffectTable skillEffect = SkillEffectTableManager.GetData(effectId);
        if (skillEffect == null)
            return null;

        skillEffect.CopyTo(skillEffectOverlapped);

        skillEffectOverlapped.instanceId = instanceId;

        data.Add(skillEffectOverlapped);

        return skillEffectOverlapped;
    }

    /// <summary>
    /// Removes all copies for the effect and character pair, scanning backwards so RemoveAt skips
    /// nothing.
    /// </summary>
    public static void RemoveData(int effectId, long instanceId)
    {
        for (int i = data.Count - 1; i >= 0; --i)
        {
            SkillEffectOverlapped itemData = data[i];
            if (itemData.skillEffectId == effectId && itemData.instanceId == instanceId)
            {
                data.RemoveAt(i);
            }
        }
    }
}
