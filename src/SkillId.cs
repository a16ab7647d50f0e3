/// <summary>
/// Skill ids that the status effect code checks by name.
/// </summary>
public static class SkillId
{
	public const int LuniaAssistConqer = 0x5A0101;
}
