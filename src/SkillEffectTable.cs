/*
 * Describes one skill effect row of 21 columns and answers rule questions about it: which effect
 * kind it counts as, whether it damages or heals a given target, its level-scaled value, and
 * whether a character may receive it. SkillEffectTableManager holds the rows in a ScriptableObject
 * asset chosen by the configured language. That asset is kept as a lazily loaded static instance
 * that reloads when the language changes. The static lookups scan the instance's array by id, by
 * position, or by comparing any column's text through GetValueAtIndex, and the array can be
 * written to and replaced from a JSON cache.
 */
using UnityEngine;

/// <summary>
/// Serializable so the manager asset can store its rows; the column constants below must match the
/// literals in ReadData and the cases in GetValueAtIndex.
/// </summary>
[System.Serializable]
public class SkillEffectTable
{
    public const System.Byte iSkillEffectId = 0;
    public const System.Byte iEffectName = 1;
    public const System.Byte iSkillEffectType = 2;
    public const System.Byte iEffectTarget = 3;
    public const System.Byte iPrecondition = 4;
    public const System.Byte iPreconValue = 5;
    public const System.Byte iPreconValue2 = 6;
    public const System.Byte iParameterKind = 7;
    public const System.Byte iEffectValueType = 8;
    public const System.Byte iEffectValue = 9;
    public const System.Byte iEffectValueFactor = 10;
    public const System.Byte iMaxParameterValue = 11;
    public const System.Byte iEffectChance = 12;
    public const System.Byte iEffectChanceFactor = 13;
    public const System.Byte iSkillAffectedType = 14;
    public const System.Byte iPanelType = 15;
	public const System.Byte iEffectOverlap = 16; 
    public const System.Byte iEffectIcon = 17;
    public const System.Byte iEffectFxPrefab = 18;
    public const System.Byte iDispelAllow = 19;
    public const System.Byte iEffectString = 20;

    [SerializeField]
    private int _skillEffectId;
    [SerializeField]
    private string _effectName;
    [SerializeField]
    private System.Byte _skillEffectType;
    [SerializeField]
    private System.Byte _effectTarget;
    /// <summary>
    /// Unlike the skill row, precondition here is a Byte column; preconValue2 is read through
    /// DataFunc.ConvertHexU32 like the id.
    /// </summary>
    [SerializeField]
    private System.Byte _precondition;
    [SerializeField]
    private System.Single _preconValue;
    [SerializeField]
    private int _preconValue2;
    [SerializeField]
    private System.Byte _parameterKind;
    [SerializeField]
    private System.Byte _effectValueType;
    [SerializeField]
    private System.Single _effectValue;
    [SerializeField]
    private System.Single _effectValueFactor;
    [SerializeField]
    private System.Single _maxParameterValue;
    [SerializeField]
    private System.Single _effectChance;
    [SerializeField]
    private System.Single _effectChanceFactor;
    [SerializeField]
    private System.Byte _skillAffectedType;
    [SerializeField]
    private System.Byte _panelType;
	[SerializeField]
	private System.Byte _effectOverlap;
    [SerializeField]
    private string _effectIcon;
    [SerializeField]
    private string _effectFxPrefab;
    [SerializeField]
    private System.Byte _dispelAllow;
    [SerializeField]
    private string _effectString;

    public int skillEffectId { get { return _skillEffectId; } set { _skillEffectId = value; } }
    public string effectName { get { return _effectName; } set { _effectName = value; } }
    public System.Byte skillEffectType { get { return _skillEffectType; } set { _skillEffectType = value; } }
    public System.Byte effectTarget { get { return _effectTarget; } set { _effectTarget = value; } }
    public System.Byte precondition { get { return _precondition; } set { _precondition = value; } }
    public System.Single preconValue { get { return _preconValue; } set { _preconValue = value; } }
    public int preconValue2 { get { return _preconValue2; } set { _preconValue2 = value; } }
    public System.Byte parameterKind { get { return _parameterKind; } set { _parameterKind = value; } }
    public System.Byte effectValueType { get { return _effectValueType; } set { _effectValueType = value; } }
    public System.Single effectValue { get { return _effectValue; } set { _effectValue = value; } }
    public System.Single effectValueFactor { get { return _effectValueFactor; } set { _effectValueFactor = value; } }
    public System.Single maxParameterValue { get { return _maxParameterValue; } set { _maxParameterValue = value; } }
    public System.Single effectChance { get { return _effectChance; } set { _effectChance = value; } }
    public System.Single effectChanceFactor { get { return _effectChanceFactor; } set { _effectChanceFactor = value; } }
    public System.Byte skillAffectedType { get { return _skillAffectedType; } set { _skillAffectedType = value; } }
    public System.Byte panelType { get { return _panelType; } set { _panelType = value; } }
	public System.Byte effectOverlap { get { return _effectOverlap;} set {_effectOverlap = value;} }
    public string effectIcon { get { return _effectIcon; } set { _effectIcon = value; } }
    public string effectFxPrefab { get { return _effectFxPrefab; } set { _effectFxPrefab = value; } }
    public System.Byte dispelAllow { get { return _dispelAllow; } set { _dispelAllow = value; } }
    public string effectString { get { return _effectString; } set { _effectString = value; } }

    /// <summary>
    /// Reads columns 0–20 of the current record. A null reader or an empty record returns early and
    /// leaves every field untouched. A cell that does not fit its type, for example a Byte cell
    /// above 255, makes CsvHelper throw after the earlier fields have been assigned.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
            return;

        skillEffectId = DataFunc.ConvertHexU32(reader.GetField((System.Int32)0));
        effectName = reader.GetField<System.String>(1);
        skillEffectType = reader.GetField<System.Byte>(2);
        effectTarget = reader.GetField<System.Byte>(3);
        precondition = reader.GetField<System.Byte>(4);
        preconValue = reader.GetField<System.Single>(5);
        preconValue2 = DataFunc.ConvertHexU32(reader.GetField((System.Int32)6)); 
        parameterKind = reader.GetField<System.Byte>(7);
        effectValueType = reader.GetField<System.Byte>(8);
        effectValue = reader.GetField<System.Single>(9);
        effectValueFactor = reader.GetField<System.Single>(10);
        maxParameterValue = reader.GetField<System.Single>(11);
        effectChance = reader.GetField<System.Single>(12);
        effectChanceFactor = reader.GetField<System.Single>(13);
        skillAffectedType = reader.GetField<System.Byte>(14);
        panelType = reader.GetField<System.Byte>(15);
		effectOverlap = reader.GetField<System.Byte>(16);
        effectIcon = reader.GetField<System.String>(17);
        effectFxPrefab = reader.GetField<System.String>(18);
        dispelAllow = reader.GetField<System.Byte>(19);
        effectString = reader.GetField<System.String>(20);
    }

    /// <summary>
    /// Boxes the field for column 0–20 in its stored type and returns null for any other number;
    /// the manager's value lookups compare the ToString text of this result.
    /// </summary>
    public object GetValueAtIndex(System.Int32 index)
    {
        switch (index)
        {
            case (0):
                return skillEffectId;
            case (1):
                return effectName;
            case (2):
                return skillEffectType;
            case (3):
                return effectTarget;
            case (4):
                return precondition;
            case (5):
                return preconValue;
            case (6):
                return preconValue2;
            case (7):
                return parameterKind;
            case (8):
                return effectValueType;
            case (9):
                return effectValue;
            case (10):
                return effectValueFactor;
            case (11):
                return maxParameterValue;
            case (12):
                return effectChance;
            case (13):
                return effectChanceFactor;
            case (14):
                return skillAffectedType;
            case (15):
                return panelType;
			case (16):
				return effectOverlap;
            case (17):
                return effectIcon;
            case (18):
                return effectFxPrefab;
            case (19):
                return dispelAllow;
            case (20):
                return effectString;
            default:
                return null;
        }
    }

    public void CopyTo(SkillEffectTable other)
    {
        other.skillEffectId = this.skillEffectId;
        other.effectName = this.effectName;
        other.skillEffectType = this.skillEffectType;
        other.effectTarget = this.effectTarget;
        other.precondition = this.precondition;
        other.preconValue = this.preconValue;
        other.preconValue2 = this.preconValue2;
        other.parameterKind = this.parameterKind;
        other.effectValueType = this.effectValueType;
        other.effectValue = this.effectValue;
        other.effectValueFactor = this.effectValueFactor;
        other.maxParameterValue = this.maxParameterValue;
        other.effectChance = this.effectChance;
        other.effectChanceFactor = this.effectChanceFactor;
        other.skillAffectedType = this.skillAffectedType;
        other.panelType = this.panelType;
		other.effectOverlap = this.effectOverlap;
        other.effectIcon = this.effectIcon;
        other.effectFxPrefab = this.effectFxPrefab;
        other.dispelAllow = this.dispelAllow;
        other.effectString = this.effectString;
    }

    /// <summary>
    /// Tests whether this row counts as the effect kind rhs. Rows typed StatUp or StatDown are
    /// generic: parameterKind resolves them into a specific kind. For example, a StatUp row with
    /// parameterKind APRate matches APUpRate, not StatUp. Every other type is compared with rhs
    /// directly.
    /// </summary>
    public bool IsEqual(SkillEffectType rhs)
    {
        SkillEffectType type = (SkillEffectType)skillEffectType;

        if (type == SkillEffectType.StatUp ||
            type == SkillEffectType.StatDown)
        {
            SkillEffectParamType paramType = (SkillEffectParamType)parameterKind;

            if (type == SkillEffectType.StatUp)
            {
                switch (paramType)
                {
                    case SkillEffectParamType.APConst:              return rhs == SkillEffectType.APUpConst;
                    case SkillEffectParamType.APRate:               return rhs == SkillEffectType.APUpRate;
                    case SkillEffectParamType.MovingRange:          return rhs == SkillEffectType.MoveUp;
                    case SkillEffectParamType.DefenceConst:         return rhs == SkillEffectType.DRUpConst;
                    case SkillEffectParamType.DefenceRate:          return rhs == SkillEffectType.DRUpRate;
                    case SkillEffectParamType.CriticalRate:         return rhs == SkillEffectType.CRUpConst;
                    case SkillEffectParamType.DodgeRate:            return rhs == SkillEffectType.DGRUpConst;
                    case SkillEffectParamType.Mastery:              return rhs == SkillEffectType.MasteryUpConst;
                    case SkillEffectParamType.MaxHp:                return rhs == SkillEffectType.HPUpConst;
                    case SkillEffectParamType.MaxMp:                return rhs == SkillEffectType.MPUpConst;
                    case SkillEffectParamType.SkillCostPoint:       return rhs == SkillEffectType.ManaCostUpRate;
                    case SkillEffectParamType.CriticalDamageRate:   return rhs == SkillEffectType.CriticalDamageUp;
                    case SkillEffectParamType.Aggro:                return rhs == SkillEffectType.Agrro;
                    case SkillEffectParamType.HRConst:              return rhs == SkillEffectType.HRUpConst;
                    case SkillEffectParamType.CARConst:             return rhs == SkillEffectType.CARUpConst;
                    case SkillEffectParamType.CADRConst:            return rhs == SkillEffectType.CADRUpConst;
                    default: return false;
                }
            }
            else
            {
                // The down mapping has no cases for MaxHp, MaxMp or CriticalDamageRate, so
                // StatDown rows with those kinds return false for every rhs; Aggro maps to Agrro
                // in both directions.
                switch (paramType)
                {
                    case SkillEffectParamType.APConst:              return rhs == SkillEffectType.APDownConst;
                    case SkillEffectParamType.APRate:               return rhs == SkillEffectType.APDownRate;
                    case SkillEffectParamType.MovingRange:          return rhs == SkillEffectType.MoveDown;
                    case SkillEffectParamType.DefenceConst:         return rhs == SkillEffectType.DRDownConst;
                    case SkillEffectParamType.DefenceRate:          return rhs == SkillEffectType.DRDownRate;
                    case SkillEffectParamType.CriticalRate:         return rhs == SkillEffectType.CRDownConst;
                    case SkillEffectParamType.DodgeRate:            return rhs == SkillEffectType.DGRDownConst;
                    case SkillEffectParamType.Mastery:              return rhs == SkillEffectType.MasteryDownConst;
                    case SkillEffectParamType.SkillCostPoint:       return rhs == SkillEffectType.ManaCostDownRate;
                    case SkillEffectParamType.Aggro:                return rhs == SkillEffectType.Agrro;
                    case SkillEffectParamType.HRConst:              return rhs == SkillEffectType.HRDownConst;
                    case SkillEffectParamType.CARConst:             return rhs == SkillEffectType.CARDownConst;
                    case SkillEffectParamType.CADRConst:            return rhs == SkillEffectType.CADRDownConst;
                    default: return false;
                }
            }
        }
        else
        {
            return type == rhs;
        }
    }

    public bool IsEqual(SkillAffectedType rhs)
    {
        return skillAffectedType == (System.Byte)rhs;
    }

    /// <summary>
    /// Utility rows are neither buff nor debuff, so they do not count as status effects here.
    /// </summary>
    public bool IsStatusEffect()
    {
        return IsBuff() || IsDebuff();
    }

    public bool IsBuff()
    {
        return skillAffectedType == (System.Byte)SkillAffectedType.Buff;
    }

    public bool IsDebuff()
    {
        return skillAffectedType == (System.Byte)SkillAffectedType.Debuff;
    }

    public bool IsUtility()
    {
        return skillAffectedType == (System.Byte)SkillAffectedType.Utility;
    }

    /// <summary>
    /// True for Damage, Heal and DamageNHeal; unlike the two methods below, it ignores who casts
    /// and who is hit.
    /// </summary>
    public bool IsDirectSkill()
    {
        SkillAffectedType type = (SkillAffectedType)skillAffectedType;
        return type == SkillAffectedType.Damage || type == SkillAffectedType.Heal || type == SkillAffectedType.DamageNHeal;
    }

    /// <summary>
    /// Decides whether this effect damages target when cast by caster. Damage always does, any kind
    /// other than Damage or DamageNHeal never does, and DamageNHeal depends on sides and the
    /// caster's state. For DamageNHeal both characters are dereferenced, so both must be non-null.
    /// </summary>
    public bool IsDirectDamageSkill(Character caster, Character target)
    {
        SkillAffectedType type = (SkillAffectedType)skillAffectedType;
        if (type == SkillAffectedType.Damage)
        {
            return true;
        }
        else if (type == SkillAffectedType.DamageNHeal)
        {
            // A DamageNHeal effect never damages its own caster; IsDirectHealSkill treats the
            // caster as healed instead.
            if (target != caster)
            {
                // Abnormal states change the side rules. A charmed caster damages allies, a
                // confused one damages anyone but itself, a provoked one damages opponents, and
                // any other abnormal state damages no one. Charm is checked first, so a caster
                // that is both charmed and confused follows the charm rule.
                if (caster.effects.IsAbnormalState)
                {
                    if (caster.effects.IsCharmed)
                    {
                        if (target.IsAlly(caster))
                            return true;
                    }
                    else
                    {
                        if (caster.effects.IsConfusion)
                            return true;
                        else if (caster.effects.IsProvoked && target.IsOpponent(caster))
                            return true;
                    }
                }
                else
                {
                    // Normal state: damage lands only when IsOpponent accepts the target.
                    if (target.IsOpponent(caster))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Mirror of IsDirectDamageSkill for healing. Heal always heals, and kinds other than Heal or
    /// DamageNHeal never do. DamageNHeal always heals the caster itself and otherwise depends on
    /// sides and state.
    /// </summary>
    public bool IsDirectHealSkill(Character caster, Character target)
    {
        SkillAffectedType type = (SkillAffectedType)skillAffectedType;
        if (type == SkillAffectedType.Heal)
        {
            return true;
        }
        else if (type == SkillAffectedType.DamageNHeal)
        {
            if (target == caster)
            {
                return true;
            }
            else
            {
                // A charmed caster heals opponents and a provoked one heals allies. A confused
                // caster, or one in any other abnormal state, heals no one but itself, so a
                // confused DamageNHeal caster damages every other target and heals none.
                if (caster.effects.IsAbnormalState)
                {
                    if (caster.effects.IsCharmed)
                    {
                        if (target.IsOpponent(caster))
                            return true;
                    }
                    else if (caster.effects.IsProvoked)
                    {
                        if (target.IsAlly(caster))
                            return true;
                    }
                }
                else
                {
                    // Normal state: allies are healed, so one DamageNHeal effect damages opponents
                    // and heals allies.
                    if (target.IsAlly(caster))
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Goes through IsEqual, so StatUp and StatDown rows are judged by their mapped kind; IsMot
    /// also accepts MPDot.
    /// </summary>
    public bool IsDot()
    {
        return IsEqual(SkillEffectType.Dot);
    }

    public bool IsHot()
    {
        return IsEqual(SkillEffectType.Hot);
    }

    public bool IsMot()
    {
        return IsEqual(SkillEffectType.Mot) || IsEqual(SkillEffectType.MPDot);
    }

    /// <summary>
    /// True for the eight listed kinds, each checked through IsEqual like the helpers above.
    /// </summary>
    public bool IsIgnoreInvocationCondition()
    {
        return IsEqual(SkillEffectType.Damage)
            || IsEqual(SkillEffectType.Heal)
            || IsEqual(SkillEffectType.DamageCalcOption)
            || IsEqual(SkillEffectType.DiceDamage)
            || IsEqual(SkillEffectType.Reborn)
            || IsEqual(SkillEffectType.DispelTime)
            || IsEqual(SkillEffectType.MPDamage)
            || IsEqual(SkillEffectType.Dispel);
    }

    public bool IsDamageTypeForCADR()
    {
        return IsEqual(SkillEffectType.Damage) || IsEqual(SkillEffectType.DamageCalcOption);
    }

	/// <summary>
	/// Scales the base value linearly with level: level 1 gives effectValue, and each further level
	/// adds effectValueFactor. With effectValue 10, factor 2 and level 3 the result is 10 + 2 × 2 =
	/// 14. skillLevel is promoted to int before the subtraction, so level 0 gives effectValue minus
	/// the factor. Only HitRate and EvasionRate are capped, at maxParameterValue when
	/// Global.IsValidValue accepts it; with a cap of 12 the example returns 12.
	/// </summary>
	public float finalEffectValue(byte skillLevel)
	{
		float value = effectValue + (skillLevel - 1) * effectValueFactor;
		if (skillEffectType == (byte)SkillEffectType.HitRate || skillEffectType == (byte)SkillEffectType.EvasionRate)
			return (Global.IsValidValue(maxParameterValue)) ? Mathf.Min(value, maxParameterValue) : value;
		else
			return value;
	}

    /// <summary>
    /// Checks whether castee may receive this effect when caster casts castSkill at castTarget.
    /// Caster kinds test sides against caster, Target kinds test them against castTarget, and the
    /// Castee kinds look only at castee's characterType. Enemy means any castee that IsAlly
    /// rejects. The Scissors, Rock and Paper kinds also read castee's job type, so castee must be
    /// non-null for them. SameAsSkillTarget defers to castSkill, which must then be non-null, and
    /// unknown values return false.
    /// </summary>
    public bool IsProperSkillEffectTargetType(Character caster, Skill castSkill, Character castTarget, Character castee)
    {
        switch ((SkillEffectTargetType)effectTarget)
        {
            case SkillEffectTargetType.SameAsSkillTarget: return castSkill.IsProperSkillTargetType(caster, castee);
            case SkillEffectTargetType.Caster: return caster == castee;
            case SkillEffectTargetType.CasterAlly: return (caster != null && caster.IsAlly(castee));
            case SkillEffectTargetType.CasterEnemy: return (caster != null && !caster.IsAlly(castee));
            case SkillEffectTargetType.CasterAllyScissors: return (caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Scissors);
            case SkillEffectTargetType.CasterAllyRock: return (caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Rock);
            case SkillEffectTargetType.CasterAllyPaper: return (caster != null && caster.IsAlly(castee) && castee.data.jobType == JobType.Paper);
            case SkillEffectTargetType.Target: return castTarget == castee;
            case SkillEffectTargetType.TargetAlly: return (castTarget != null && castTarget.IsAlly(castee));
            case SkillEffectTargetType.TargetEnemy: return (castTarget != null && !castTarget.IsAlly(castee));
            case SkillEffectTargetType.TargetAllyScissors: return (castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Scissors);
            case SkillEffectTargetType.TargetAllyRock: return (castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Rock);
            case SkillEffectTargetType.TargetAllyPaper: return (castTarget != null && castTarget.IsAlly(castee) && castee.data.jobType == JobType.Paper);
            // Same as CasterAlly except that the caster itself is rejected.
            case SkillEffectTargetType.CasterAllyWithoutCaster: return (caster != null && castee != caster && caster.IsAlly(castee));
            case SkillEffectTargetType.CasteePlayer: return castee != null && castee.characterType == CharacterType.Player;
            case SkillEffectTargetType.CasteeOpponent: return castee != null && castee.characterType == CharacterType.Monster;
            default:
                return false;
        }
    }

    /// <summary>
    /// Tells whether the caster itself falls within this effect's target kind, judged only by the
    /// caster-side kinds. Caster and CasterAlly always qualify, a Scissors, Rock or Paper ally kind
    /// only when the caster has that job, and the Castee kinds by the caster's own characterType.
    /// Every other kind returns false, as does a null caster. This includes
    /// CasterAllyWithoutCaster, CasterEnemy, SameAsSkillTarget and all Target kinds.
    /// </summary>
    public bool IsSelfAffectable(Character caster)
    {
        if (caster == null)
            return false;

        switch ((SkillEffectTargetType)effectTarget)
        {
            case SkillEffectTargetType.Caster:
            case SkillEffectTargetType.CasterAlly:
                return true;
            case SkillEffectTargetType.CasterAllyScissors:
                if (caster.data.jobType == JobType.Scissors)
                    return true;
                break;
            case SkillEffectTargetType.CasterAllyRock:
                if (caster.data.jobType == JobType.Rock)
                    return true;
                break;
            case SkillEffectTargetType.CasterAllyPaper:
                if (caster.data.jobType == JobType.Paper)
                    return true;
                break;
            case SkillEffectTargetType.CasteePlayer:
                return caster.characterType == CharacterType.Player;
            case SkillEffectTargetType.CasteeOpponent:
                return caster.characterType == CharacterType.Monster;
        }

        return false;
    }
}

/// <summary>
/// Asset holding the effect rows behind a lazily loaded static instance; each static lookup goes
/// through instance, so each call retries the load while no instance is held.
/// </summary>
public class SkillEffectTableManager : ScriptableObject
{
    private static SkillEffectTableManager _instance;
    [SerializeField]
    private SkillEffectTable[] _data = new SkillEffectTable[0];

    public SkillEffectTable[] data { get { return _data; } }

    public static SkillEffectTableManager instance { get { return LoadInstance(); } }

    #region singleton
    /// <summary>
    /// Loads the asset for GameConfig's language and falls back to the Korean asset when that load
    /// returns null. It then subscribes the loaded instance's OnUnload to language changes. If both
    /// loads return null, _instance stays null and instance returns null.
    /// </summary>
    private static SkillEffectTableManager LoadInstance()
    {
        if (_instance == null)
        {
            _instance = CreateInstanceWithLanguage(GameConfig.instance.language);
            if (_instance == null)
                _instance = CreateInstanceWithLanguage(VALRITOLanguage.Korean);
            if (_instance != null)
                EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
        }

        return _instance;
    }

    /// <summary>
    /// The Korean asset uses the base name; any other language appends its enum name lowercased
    /// with no separator, and the same resourceName is used both to build the bundle path and as
    /// the asset name.
    /// </summary>
    private static SkillEffectTableManager CreateInstanceWithLanguage(VALRITOLanguage language)
    {
        string resourceName = (language == VALRITOLanguage.Korean) ? "skilleffecttable" : "skilleffecttable" + language.ToString().ToLower();
        string path = ResourceManager.GetAssetBundlePath("/Resources/datatable", resourceName);
        return ResourceManager.LoadResourceFromAssetBundle<SkillEffectTableManager>(path, resourceName);
    }
    #endregion

    /// <summary>
    /// Linear scan in array order; with duplicate ids the first row wins, and a missing id returns
    /// null.
    /// </summary>
    public static SkillEffectTable GetData(int id)
    {
        foreach (SkillEffectTable row in instance.data)
        {
            if (row.skillEffectId == id)
                return row;
        }

        return null;
    }

    /// <summary>
    /// Bounds-checked access by position; an out-of-range index returns null instead of throwing.
    /// </summary>
    public static SkillEffectTable GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
            return instance.data[index];

        return null;
    }

    /// <summary>
    /// Returns the first row whose column fieldNo has the same ToString text as value, so the types
    /// need not match. For example, value 3 with iSkillEffectType matches a row whose byte is 3.
    /// fieldNo should be a column 0–20 and value non-null, because both sides are converted with
    /// ToString. Floats compare by their current-culture text.
    /// </summary>
    public static SkillEffectTable GetDataWithValue(int fieldNo, object value)
    {
        foreach (SkillEffectTable row in instance.data)
        {
            object fieldValue = row.GetValueAtIndex(fieldNo);
            if (fieldValue.ToString() == value.ToString())
                return row;
        }

        return null;
    }

	/// <summary>
	/// Same text comparison as GetDataWithValue, but it returns the array position, skips null
	/// entries, and returns -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		SkillEffectTable[] datas = instance.data;
		for (int i=0; i<datas.Length; i++)
		{
			if (datas[i] == null) continue;

			object fieldValue = datas[i].GetValueAtIndex(fieldNo);
			if (fieldValue.ToString() == value.ToString())
				return i;
		}

		return -1;
	}

    #region singleton
    /// <summary>
    /// Runs on a language change. It unsubscribes and clears the singleton before calling
    /// LoadInstance, because LoadInstance only loads while _instance is null and subscribes the new
    /// instance itself. Skipping either step would keep the old language or leave two handlers
    /// registered. Resources.UnloadUnusedAssets in between lets Unity free the old asset once
    /// nothing references it.
    /// </summary>
    private void OnUnload()
    {
        if (_instance != null)
        {
            EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
            _instance = null;
            Resources.UnloadUnusedAssets();
        }
        LoadInstance();
    }
    #endregion

    #region Serialization
    /// <summary>
    /// Serializes the whole row array to JSON with UtilFunc.JsonSerialize and passes it to ES2.Save
    /// under the fixed cache name.
    /// </summary>
    public void SaveDataCache()
    {
        string json = UtilFunc.JsonSerialize(_data);
        string filename = GetCacheFileName();
        ES2.Save(json, filename);
    }

    /// <summary>
    /// Returns without change when ES2.Exists reports no cache; otherwise it replaces _data
    /// wholesale with the deserialized array, discarding the rows loaded from the asset.
    /// </summary>
    public void LoadDataCache()
    {
        string filename = GetCacheFileName();
        if (!ES2.Exists(filename))
            return;
        
        string json = ES2.Load<string>(filename);
        _data = UtilFunc.JsonDeserialize<SkillEffectTable[]>(json);
    }

    public bool IsHaveDataCache()
    {
        string filename = GetCacheFileName();
        return ES2.Exists(filename);
    }

    /// <summary>
    /// The name is constant, so the cache name is the same whichever language asset is loaded.
    /// </summary>
    private string GetCacheFileName()
    {
        string filename = "SkillEffectTableJapan";
        return filename;
    }
    #endregion

}
