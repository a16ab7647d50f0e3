/// <summary>
/// Fixed numbers of the game rules.
/// </summary>
public static class GameRuleConstants
{
	// PVP 팀 최대 인원
	public const int MaxNumberOfMyPVPTeamMember = 4;
}
