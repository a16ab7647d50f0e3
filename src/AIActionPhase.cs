/// <summary>
/// Progress of an AI action within a turn: what the found move allows, and what is left after the
/// move.
/// </summary>
public enum AIActionPhase
{
	None = 0,
	EnableMove,
	EnableToMoveWithAttack,
	EnableMoveTakeSkill,
	EnablePortalMove,
	CompletedAction,
	CompletedMoveEnableAttack,
	InplaceTakeSkill,
	RefindTileWithTarget,
}
