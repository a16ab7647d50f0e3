/*
 * Keeps the guild skills built from GuildSkillInfoManager data, the one skill currently being run,
 * and the guild skill effects now in force. CreateInfo fills the skill list and hooks camp
 * end-of-turn; DestroyInfo and Clear tear this down, and Create hooks lord-info updates so a
 * battle skill is picked when the lord gauge changes. The chosen battle skill ID lives in memory
 * and in an ES2 entry tagged with the lord's nickname. The remaining methods add, replace,
 * consume, query and restore entries in the effect list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildSkillManager
{
  private GuildSkillManager() { }

  /// <summary>
  /// Active effects; PushLordSkillEffect keeps one entry per effect ID, but RestoreGuildSkillEffect
  /// appends without that check.
  /// </summary>
  [UnityEngine.HideInInspector]
  public List<GuildSkillEffect> guildSkillEffectList = new List<GuildSkillEffect>();                                 //현재 적용중인 효과 리스트

  /// <summary>
  /// ES2 key for the cached battle skill, built on first use and reset by Clear.
  /// </summary>
  private string cacheGuildSkillString;
  private int _selectedBattleSkillID = -1;                                                                          // 배틀 신청할때 선택한 길드스킬 id

  private List<GuildSkill> _guildSkillContainer = new List<GuildSkill>();

  private GuildSkill _currentSkill;
  private static readonly GuildSkillManager _instance = new GuildSkillManager();

  // NOTE: 배틀 신청시에 선택한 길드버프 아이디
  public int selectedBattleSkillID
  {
    get
    {
      // Returns the in-memory value when Global.IsValidValue accepts it; otherwise falls back to
      // the stored "nickname|id" entry.
      if (Global.IsValidValue(_selectedBattleSkillID))
      {
        return _selectedBattleSkillID;
      }
      // there's nothing even cached then gets the current selected battle skill id
      if (string.IsNullOrEmpty(cacheGuildSkillString))
      {
        cacheGuildSkillString = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "CacheSelectGuildSkillID");
      }
      string cacheString = string.Empty;
      if (ES2.Exists(cacheGuildSkillString))
      {
        cacheString = ES2.Load<string>(cacheGuildSkillString);
        string[] cacheInfo = cacheString.Split('|');
        // A stored ID counts only for the lord who saved it; if the number does not parse,
        // TryParse leaves 0.
        if (LordUserManager.instance.lordUser.nickName.Equals(cacheInfo[0]))
        {
          int.TryParse(cacheInfo[1], out _selectedBattleSkillID);
        }
        else
        {
          _selectedBattleSkillID = -1;
        }
      }
      else
      {
        _selectedBattleSkillID = -1;
      }
      return _selectedBattleSkillID;
    }
    // Each assignment also rewrites the ES2 entry with the current nickname.
    set
    {
      _selectedBattleSkillID = value;
      string cacheString = string.Format("{0}|{1}", LordUserManager.instance.lordUser.nickName, _selectedBattleSkillID.ToString());
      if (string.IsNullOrEmpty(cacheGuildSkillString))
      {
        cacheGuildSkillString = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "CacheSelectGuildSkillID");
      }
      ES2.Save<string>(cacheString, cacheGuildSkillString);
    }
  }

  public List<GuildSkill> guildSkillContainer
  {
    get { return _guildSkillContainer; }
  }

  public GuildSkill currentSkill
  {
    get { return _currentSkill; }
    set { _currentSkill = value; }
  }

  public static GuildSkillManager instance
  {
    get { return _instance; }
  }

  /// <summary>
  /// Does everything DestroyInfo does, and also drops the battle skill ID, the key path, the
  /// lord-info subscription and every active effect.
  /// </summary>
  public void Clear()
  {
    DestroyInfo();
    _selectedBattleSkillID = -1;
    _currentSkill = null;
    cacheGuildSkillString = null;
    EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;

    guildSkillEffectList.Clear();
  }

  public void Create()
  {
    // Removing before adding keeps repeated Create calls from stacking duplicate handlers.
    EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
    EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
  }

  // Data가 서버에서 내려왔을때 아이템 정보를 만들어줌.
  public void CreateInfo()
  {
    // Rebuilds from scratch: one GuildSkill per data entry, with earlier effects discarded.
    guildSkillEffectList.Clear();
    guildSkillContainer.Clear();
    for (int i = 0; i < GuildSkillInfoManager.instance.data.Length; i++)
    {
      GuildSkill skill = new GuildSkill(GuildSkillInfoManager.instance.data[i]);
      guildSkillContainer.Add(skill);
    }

    // Camp end-turn is hooked only when a GameStage exists, again with remove-then-add.
    if (GameStage.instance != null)
    {
      GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
      GameStage.instance.OnCampEndTurnEvent += OnEndTurnCamp;
    }
  }

  /// <summary>
  /// Same test as IsEnableGuildSkill: true when at least one skill was built.
  /// </summary>
  public bool IsCastableGuildSkillFunction()
  {
    if (guildSkillContainer.Count <= 0)
    {
      return false;
    }

    return true;
  }

  public void DestroyInfo()
  {
    if (guildSkillContainer != null)
    {
      // Each skill gets OnFinishDungeon before the list is emptied.
      foreach (var skill in guildSkillContainer)
      {
        skill.OnFinishDungeon();
      }
    }
    if (guildSkillContainer != null)
    {
      guildSkillContainer.Clear();
    }
    ClearCurrentSkill();

    if (GameStage.instance != null)
    {
      GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
    }
  }

  /// <summary>
  /// Returns false while another skill is current or when no skill has this ID.
  /// </summary>
  public bool Action(int activeSkillID)
  {
    if (currentSkill != null)
    {
      return false;
    }

    for (int i = 0; i < guildSkillContainer.Count; i++)
    {
      GuildSkill skill = guildSkillContainer[i];
      if (skill.Data.guildSkillId != activeSkillID) continue;

      // Set before calling Action so the skill runs as the current one; it is cleared again if
      // Action fails, and after success it stays until ClearCurrentSkill.
      currentSkill = skill;

      if (currentSkill.Action())
      {
        return true;
      }
      currentSkill = null;
      break;
    }

    return false;
  }

  public void ClearCurrentSkill()
  {
    currentSkill = null;
  }

  private void SelectBattleSkills()
  {
    // Persists the ID of data index 0 through the setter when no valid selection exists.
    if (Global.IsInvalidValue(selectedBattleSkillID))
    {
      selectedBattleSkillID = GuildSkillInfoManager.GetDataAtIndex(0).guildSkillId;
    }
  }

  public bool IsEnableGuildSkill()
  {
    return (guildSkillContainer.Count > 0);
  }

  // 턴이 종료될때마다 들어오는 함수
  private void OnEndTurnCamp(GameCampType campType, int turnNo)
  {
    // Skills see the end of turn before expired effects are removed.
    foreach (var ir in guildSkillContainer)
    {
      ir.OnEndTurnCamp(campType, turnNo);
    }

    // Iterates over an array copy because RemoveGuildSkillEffect removes from the list being
    // looped over.
    GuildSkillEffect[] lordSkillEffectArray = guildSkillEffectList.ToArray();
    foreach (GuildSkillEffect lordSkillEffect in lordSkillEffectArray)
    {
      if (!lordSkillEffect.isRemainTurnInfluence)
      {
        RemoveGuildSkillEffect(lordSkillEffect);
      }
    }
  }

  private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
  {
    // Only lord-info updates carrying the LordGauge flag trigger a battle-skill choice.
    if (UtilFunc.HasFlag(flag, LordFlag.LordGauge))
    {
      SelectBattleSkills();
    }
  }

  public void PushLordSkillEffect(GuildSkillEffect inputEffect)
  {
    for (int i = 0; i < guildSkillEffectList.Count; i++)
    {
      GuildSkillEffect skillEffect = guildSkillEffectList[i];
      // An effect with the same effect ID is replaced in place, and the buff icons are not
      // refreshed in that case.
      if (skillEffect.data.guildSkillEffectId == inputEffect.data.guildSkillEffectId)
      {
        guildSkillEffectList[i] = inputEffect;
        return;
      }
    }

    guildSkillEffectList.Add(inputEffect);
    GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
  }

  public void RemoveGuildSkillEffect(GuildSkillEffect effect)
  {
    // The effect's own removal runs before it leaves the active list.
    effect.RemoveEffect();
    guildSkillEffectList.Remove(effect);
  }

  public int GetSumOfMoveDownEffectValues(Character target)
  {
    float sumEffectValue = 0;

    for (int i = 0; i < guildSkillEffectList.Count; ++i)
    {
      GuildSkillEffect effectInfo = guildSkillEffectList[i];
      // Sums over every effect with ID 1048583 that holds an entry for this target; the float
      // total is truncated, so 1.5 + 2.7 gives 4.
      if (effectInfo.data.guildSkillEffectId == 1048583)
      {
        MultiTarget multiTarget = effectInfo.GetMultiTarget(target);
        if (multiTarget != null)
        {
          sumEffectValue += multiTarget.excuteSkillValue;
        }
      }
    }

    return (int)sumEffectValue;
  }

  public float UseDamageReduceEffect(Character castTarget)
  {
    float resultedReducedDamage = 0;
    for (int i = 0; i < guildSkillEffectList.Count; ++i)
    {
      GuildSkillEffect effectInfo = guildSkillEffectList[i];
      if (effectInfo.data.guildSkillEffectId == 1048579)
      {
        // RemoveMultiTarget takes the target's entry out of the effect, so each entry reduces
        // damage once and its VFX and HUD status are cleared at the same time.
        MultiTarget multiTarget = effectInfo.RemoveMultiTarget(castTarget);
        if (multiTarget != null)
        {
          resultedReducedDamage += multiTarget.excuteSkillValue;
          multiTarget.target.RemoveSkillEffectVFX("ETC_Buff_Immune_00");
          multiTarget.target.assets.hud.UpdateStatusEffect();
        }
      }
    }
    return resultedReducedDamage;
  }

  public List<GuildSkillEffect> GetTargetEffectList(Character effectTarget)
  {
    // Builds a new list of every active effect that holds an entry for this character.
    List<GuildSkillEffect> targetInGuildSkillEffectList = new List<GuildSkillEffect>();
    for (int i = 0; i < guildSkillEffectList.Count; ++i)
    {
      GuildSkillEffect effectInfo = guildSkillEffectList[i];
      MultiTarget multiTarget = effectInfo.GetMultiTarget(effectTarget);
      if (multiTarget != null)
      {
        targetInGuildSkillEffectList.Add(effectInfo);
      }
    }
    return targetInGuildSkillEffectList;
  }

  public void RestoreGuildSkillEffect(List<GameSnapShotSystem.InGameSnapInfo.GuildSkillEffectSnapInfo> guildSkillIEffectSnapInfoList)
  {
    GuildSkillEffect findEffect = null;
    foreach (var guildSkillIEffectSnapInfo in guildSkillIEffectSnapInfoList)
    {
      foreach (var skill in guildSkillContainer)
      {
        // Uses the first skill whose own effect list has this effect ID; snapshots with no match
        // are skipped.
        findEffect = skill.guildSkillEffectList.Find(e => e.data.guildSkillEffectId == guildSkillIEffectSnapInfo.skillEffectId);
        if (findEffect != null) break;
      }
      if (findEffect != null)
      {
        findEffect.RestoreEffect(guildSkillIEffectSnapInfo);

        // Appended directly, so no same-ID replacement and no buff-icon refresh happen here.
        guildSkillEffectList.Add(findEffect);
      }
    }
  }

  private class GuildSkillValeuCompare : IComparer<GuildSkillData>
  {
    public int Compare(GuildSkillData leftValue, GuildSkillData rightValue)
    {
      // Orders ascending by effect ID: 5 against 3 gives 2, so 5 sorts after 3.
      return leftValue.guildSkillEffectId - rightValue.guildSkillEffectId;
    }
  }
}
