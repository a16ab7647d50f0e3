/// <summary>
/// The meteor lord skill: damage falls on every target in several hits (its effect has its own
/// "_01" visual).
/// </summary>
public class LordActiveSkillMeteo : LordActiveSkillBase
{
	public LordActiveSkillMeteo(ActiveData activeData, float skillValue)
		: base(activeData, skillValue)
	{
	}
}
