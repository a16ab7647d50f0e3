/// <summary>
/// AI of a challenge-mode boss: the boss skill pattern, with the behaviour set by its spawn data.
/// </summary>
public class ChallengeMonsterBossAI : MonsterBossAI
{
	public ChallengeMonsterBossAI(Character owner, AIStateTypeData aistatetype) : base(owner)
	{
		this.aiStateType = (aistatetype != null) ? aistatetype : new AIStateTypeData();
	}
	
	public AIStateTypeData aiStateType { get; private set; }
}
