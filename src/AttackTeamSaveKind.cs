/// <summary>
/// Byte kinds of attack team save: members, team index or name, then None.
/// </summary>
public enum AttackTeamSaveKind : byte
{
	MemeberSave,
	AttackTeamIndexChange,
	ChangeTeamName,
	None
}
