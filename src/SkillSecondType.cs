/// <summary>
/// Skill type column of a skill.
/// </summary>
public enum SkillSecondType
{
	Passtive = 1,
}
