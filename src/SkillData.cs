/*
 * Holds one row of the skill table as 26 serializable fields. ReadData fills them from a CSV
 * record, GetValueAtIndex reads them back by column number, and CopyTo duplicates them into
 * another instance. The i-prefixed constants name the column numbers. The same numbers appear
 * again as literals in ReadData and as cases in GetValueAtIndex, so all three must stay aligned
 * whenever a column is added, removed or reordered. Each public property only wraps its private
 * field and does no checking.
 */
using UnityEngine;

/// <summary>
/// Serializable so Unity stores the private [SerializeField] fields below inside whatever asset or
/// component holds the row; the properties themselves are not serialized.
/// </summary>
[System.Serializable]
public class SkillData
{
    /// <summary>
    /// Column numbers 0–25, one per CSV column. ReadData and GetValueAtIndex repeat these numbers
    /// as literals rather than using the constants, so changing a constant alone moves no data.
    /// </summary>
    public const System.Byte iSkillId = 0;
    public const System.Byte iSkillName = 1;
    public const System.Byte iCreatureName = 2;
    public const System.Byte iSkillType = 3;
    public const System.Byte iSkillTarget = 4;
    public const System.Byte iTargetNo = 5;
    public const System.Byte iRange = 6;
    public const System.Byte iSkillRangeType = 7;
    public const System.Byte iSkillEffectRange = 8;
    public const System.Byte iSkillEffectRangeType = 9;
    public const System.Byte iEffectChance = 10;
    public const System.Byte iEffectChanceFactor = 11;
    public const System.Byte iTurnStart = 12;
    public const System.Byte iTurnEnd = 13;
    public const System.Byte iSkillRespawn = 14;
    public const System.Byte iEffect01 = 15;
    public const System.Byte iEffect02 = 16;
    public const System.Byte iEffect03 = 17;
    public const System.Byte iEffect04 = 18;
    public const System.Byte iCooltime = 19;
    public const System.Byte iUseParameterKind = 20;
    public const System.Byte iUseParameter = 21;
    public const System.Byte iHeightAttack = 22;
    public const System.Byte iTooltip = 23;
	public const System.Byte iIconName = 24;
	public const System.Byte iPrecondition = 25;

    [SerializeField]
    private int _skillId;
    [SerializeField]
    private string _skillName;
    [SerializeField]
    private string _creatureName;
    [SerializeField]
    private System.Byte _skillType;
    [SerializeField]
    private System.Byte _skillTarget;
    [SerializeField]
    private System.Byte _targetNo;
    [SerializeField]
    private System.Byte _range;
    [SerializeField]
    private System.Byte _skillRangeType;
    [SerializeField]
    private System.Byte _skillEffectRange;
    [SerializeField]
    private System.Byte _skillEffectRangeType;
    [SerializeField]
    private System.Single _effectChance;
    [SerializeField]
    private System.Single _effectChanceFactor;
    [SerializeField]
    private System.Byte _turnStart;
    [SerializeField]
    private System.Byte _turnEnd;
    [SerializeField]
    private System.Byte _skillRespawn;
	/// <summary>
	/// The four effect columns are ints read through the same DataFunc.ConvertHexU32 helper as the
	/// id, not through a typed GetField like the Byte columns around them.
	/// </summary>
	[SerializeField]
	private int _effect01;
	[SerializeField]
	private int _effect02;
	[SerializeField]
	private int _effect03;
	[SerializeField]
	private int _effect04;
    [SerializeField]
    private System.Byte _cooltime;
    [SerializeField]
    private System.Byte _useParameterKind;
    [SerializeField]
    private int _useParameter;
    [SerializeField]
    private System.Byte _heightAttack;
    [SerializeField]
    private string _tooltip;
	[SerializeField]
	private string _iconName;
	[SerializeField]
	private string _precondition;

    public int skillId { get { return _skillId; } set { _skillId = value; } }
    public string skillName { get { return _skillName; } set { _skillName = value; } }
    public string creatureName { get { return _creatureName; } set { _creatureName = value; } }
    public System.Byte skillType { get { return _skillType; } set { _skillType = value; } }
    public System.Byte skillTarget { get { return _skillTarget; } set { _skillTarget = value; } }
    public System.Byte targetNo { get { return _targetNo; } set { _targetNo = value; } }
    public System.Byte range { get { return _range; } set { _range = value; } }
    public System.Byte skillRangeType { get { return _skillRangeType; } set { _skillRangeType = value; } }
    public System.Byte skillEffectRange { get { return _skillEffectRange; } set { _skillEffectRange = value; } }
    public System.Byte skillEffectRangeType { get { return _skillEffectRangeType; } set { _skillEffectRangeType = value; } }
    public System.Single effectChance { get { return _effectChance; } set { _effectChance = value; } }
    public System.Single effectChanceFactor { get { return _effectChanceFactor; } set { _effectChanceFactor = value; } }
    public System.Byte turnStart { get { return _turnStart; } set { _turnStart = value; } }
    public System.Byte turnEnd { get { return _turnEnd; } set { _turnEnd = value; } }
    public System.Byte skillRespawn { get { return _skillRespawn; } set { _skillRespawn = value; } }
	public int effect01 { get { return _effect01;} set {_effect01 = value;} }
	public int effect02 { get { return _effect02;} set {_effect02 = value;} }
	public int effect03 { get { return _effect03;} set {_effect03 = value;} }
	public int effect04 { get { return _effect04;} set {_effect04 = value;} }
    public System.Byte cooltime { get { return _cooltime; } set { _cooltime = value; } }
    public System.Byte useParameterKind { get { return _useParameterKind; } set { _useParameterKind = value; } }
    public int useParameter { get { return _useParameter; } set { _useParameter = value; } }
    public System.Byte heightAttack { get { return _heightAttack; } set { _heightAttack = value; } }
    public string tooltip { get { return _tooltip; } set { _tooltip = value; } }
	public string iconName { get { return _iconName; } set { _iconName = value; } }
	public string precondition { get { return _precondition; } set { _precondition = value; } }

    /// <summary>
    /// Fills every field from the current record of a reader that the caller has already advanced,
    /// in column order 0–25. A null reader or an empty record returns early and leaves all fields
    /// as they were, so a reused instance keeps its previous row. Each typed GetField needs the
    /// cell to fit its target type, for example 0–255 for a Byte column. A cell that fails
    /// conversion makes CsvHelper throw partway through, with the earlier fields already
    /// overwritten.
    /// </summary>
    public void ReadData(CsvHelper.CsvReader reader)
    {
        if (reader == null || reader.IsRecordEmpty())
            return;

		// The cast selects the index overload of GetField, which returns the raw cell text; that
		// text goes through DataFunc.ConvertHexU32 instead of a typed conversion, so the accepted
		// format of the id column is whatever that helper takes.
		skillId = DataFunc.ConvertHexU32(reader.GetField((System.Int32)0));
		skillName = reader.GetField<System.String>(1);
		creatureName = reader.GetField<System.String>(2);
		skillType = reader.GetField<System.Byte>(3);
		skillTarget = reader.GetField<System.Byte>(4);
		targetNo = reader.GetField<System.Byte>(5);
		range = reader.GetField<System.Byte>(6);
		skillRangeType = reader.GetField<System.Byte>(7);
		skillEffectRange = reader.GetField<System.Byte>(8);
		skillEffectRangeType = reader.GetField<System.Byte>(9);
		effectChance = reader.GetField<System.Single>(10);
		effectChanceFactor = reader.GetField<System.Single>(11);
		turnStart = reader.GetField<System.Byte>(12);
		turnEnd = reader.GetField<System.Byte>(13);
		skillRespawn = reader.GetField<System.Byte>(14);
		effect01 = DataFunc.ConvertHexU32(reader.GetField((System.Int32)15)); 
		effect02 = DataFunc.ConvertHexU32(reader.GetField((System.Int32)16)); 
		effect03 = DataFunc.ConvertHexU32(reader.GetField((System.Int32)17)); 
		effect04 = DataFunc.ConvertHexU32(reader.GetField((System.Int32)18)); 
		cooltime = reader.GetField<System.Byte>(19);
		useParameterKind = reader.GetField<System.Byte>(20);
		// useParameter is read as Int32 directly, so it accepts any 32-bit value rather than the
		// 0–255 range of the Byte columns around it.
		useParameter = reader.GetField<System.Int32>(21);
		heightAttack = reader.GetField<System.Byte>(22);
		tooltip = reader.GetField<System.String>(23);
		iconName = reader.GetField<System.String>(24);
		precondition = reader.GetField<System.String>(25);
    }

    /// <summary>
    /// Returns the field for a column number boxed as object, so callers can compare rows
    /// generically without naming fields; any number outside 0–25 returns null. Values keep their
    /// stored types, so column 3 comes back as a boxed Byte and column 10 as a boxed Single. String
    /// columns can be null if they were never read.
    /// </summary>
    public object GetValueAtIndex(System.Int32 index)
    {
        switch (index)
        {
            case (0):
                return skillId;
            case (1):
                return skillName;
            case (2):
                return creatureName;
            case (3):
                return skillType;
            case (4):
                return skillTarget;
            case (5):
                return targetNo;
            case (6):
                return range;
            case (7):
                return skillRangeType;
            case (8):
                return skillEffectRange;
            case (9):
                return skillEffectRangeType;
            case (10):
                return effectChance;
            case (11):
                return effectChanceFactor;
            case (12):
                return turnStart;
            case (13):
                return turnEnd;
            case (14):
                return skillRespawn;
            case (15):
                return effect01;
            case (16):
                return effect02;
            case (17):
                return effect03;
            case (18):
                return effect04;
            case (19):
                return cooltime;
            case (20):
                return useParameterKind;
            case (21):
                return useParameter;
            case (22):
                return heightAttack;
            case (23):
                return tooltip;
			case (24):
				return iconName;
			case (25):
				return precondition;
            default:
                return null;
        }
    }

    /// <summary>
    /// Overwrites all 26 fields of other, which must not be null. Every field is a value type or an
    /// immutable string, so afterwards neither instance can change data seen by the other.
    /// </summary>
    public void CopyTo(SkillData other)
    {
        other.skillId = this.skillId;
        other.skillName = this.skillName;
        other.creatureName = this.creatureName;
        other.skillType = this.skillType;
        other.skillTarget = this.skillTarget;
        other.targetNo = this.targetNo;
        other.range = this.range;
        other.skillRangeType = this.skillRangeType;
        other.skillEffectRange = this.skillEffectRange;
        other.skillEffectRangeType = this.skillEffectRangeType;
        other.effectChance = this.effectChance;
        other.effectChanceFactor = this.effectChanceFactor;
        other.turnStart = this.turnStart;
        other.turnEnd = this.turnEnd;
        other.skillRespawn = this.skillRespawn;
		other.effect01 = this.effect01;
		other.effect02 = this.effect02;
		other.effect03 = this.effect03;
		other.effect04 = this.effect04;
        other.cooltime = this.cooltime;
        other.useParameterKind = this.useParameterKind;
        other.useParameter = this.useParameter;
        other.heightAttack = this.heightAttack;
        other.tooltip = this.tooltip;
		other.iconName = this.iconName;
		other.precondition = this.precondition;
    }
}
