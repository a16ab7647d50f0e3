/// <summary>
/// A lord skill used in battle: its table data, its flags, the value the lord's mastery made of
/// it, and how many turns its effect still lasts.
/// </summary>
public class LordActiveSkill
{
	public ActiveData activeData { get; set; }
	public LordActiveSkillFlag flag { get; set; }
	
	/// <summary>
	/// Skill value after the lord's mastery is applied (see LordMastery.ApplyLordActiveSkill).
	/// </summary>
	public float resultSkillValue { get; set; }
	
	/// <summary>
	/// Turns the effect lasts after the current one; 0 means it ends with this turn.
	/// </summary>
	public int remainTurn { get; set; }
	
	public LordActiveSkill()
	{
		resultSkillValue = 1f;
	}
	
	public LordActiveSkill(ActiveData activeData, LordActiveSkillFlag flag, int remainTurn) : this()
	{
		this.activeData = activeData;
		this.flag = flag;
		this.remainTurn = remainTurn;
	}
	
	public bool HasFlag(LordActiveSkillFlag checkFlag)
	{
		return (flag & checkFlag) == checkFlag;
	}
	
}
