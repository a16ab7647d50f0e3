/// <summary>
/// Byte values for which turn end applies: player, opponent or both.
/// </summary>
public enum CampOccurStateTurn : byte
{
	None,
	PlyaerTurnEnd,
	OpponentTurnEnd,
	AllTurnEnd,
}
