/// <summary>
/// A sub mission that limits what the player may do (for example no items, or no tile left
/// empty): the mission, the skill slot it locks (-1 for none) and the message shown when the
/// player tries it.
/// </summary>
public class SubMissionLimitPlayreActionInfo
{
	public MISSIONTYPE missionType = MISSIONTYPE.NONE;
	public int limitSkillIndex = -1;
	public int messageIndex = -1;

	public SubMissionLimitPlayreActionInfo()
	{
	}

	public SubMissionLimitPlayreActionInfo(MISSIONTYPE missionType, int limitSkillIndex = -1, int messageIndex = -1)
	{
		this.missionType = missionType;
		this.limitSkillIndex = limitSkillIndex;
		this.messageIndex = messageIndex;
	}
}
