/// <summary>
/// Combat skill kinds: None is 0, and Attack, following it, is 1.
/// </summary>
public enum CombatSkillType
{
	None = 0,
	Attack,
}
