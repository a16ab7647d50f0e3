/// <summary>
/// One action of a guild raid boss: the skill it uses and which opponents it aims at: those of a
/// combat type, or, without one, the opponent with this attacking sequence number.
/// </summary>
public class GuildRaidActionAI
{
	public int usingSkill = 0;
	public CombatType combatType = CombatType.None;
	public int attackingSequence = -1;
	
	public GuildRaidActionAI()
	{
	}
	
	public GuildRaidActionAI(int usingSkill, CombatType combatType, int attackingSequence)
	{
		this.usingSkill = usingSkill;
		this.combatType = combatType;
		this.attackingSequence = attackingSequence;
	}
}
