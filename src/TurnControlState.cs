/// <summary>
/// What the turn controller waits for before the turn goes on.
/// </summary>
public enum TurnControlState
{
	None = 0,
	WaitCampEndTurn,
	WaitMemberEndTurnForEvent,
	WaitWaveCompletionEvent,
	UndoForEndEvent,
}
