/// <summary>
/// How a challenge monster behaves, from its spawn data: which skills it uses, where it moves,
/// whom it attacks and which tagged ally its support skills prefer.
/// </summary>
public class AIStateTypeData
{
	public SpawnSkillSeqType skillseqType = SpawnSkillSeqType.None;
	public SpawnMoveType moveType = SpawnMoveType.None;
	public WhoAttackType whoAttackType = WhoAttackType.None;
	
	/// <summary>
	/// Tag of the character the monster heads for; empty for none.
	/// </summary>
	public string moveToTargetTag = string.Empty;
	
	/// <summary>
	/// Tag of the ally that support skills are cast on first; empty for none.
	/// </summary>
	public string conditionSkillTargetTag = string.Empty;
	
	public AIStateTypeData()
	{
	}
	
	public AIStateTypeData(SpawnSkillSeqType skillseqType, SpawnMoveType moveType, WhoAttackType whoAttackType, string moveToTargetTag, string conditionSkillTargetTag)
	{
		this.skillseqType = skillseqType;
		this.moveType = moveType;
		this.whoAttackType = whoAttackType;
		this.moveToTargetTag = moveToTargetTag ?? string.Empty;
		this.conditionSkillTargetTag = conditionSkillTargetTag ?? string.Empty;
	}
}
