/// <summary>
/// Skill kinds numbered from zero: None 0, Active 1, Passive 2.
/// </summary>
public enum SkillType
{
	None = 0,
	Active,
	Passive,
}
