/// <summary>
/// Phase kinds start at 1, so zero matches no named kind.
/// </summary>
public enum ChallengePhaseKind : byte
{
	CompareBossHp = 0x1,
	GameTurn = 0x2,
	OpponentCount = 0x3
}
