/// <summary>
/// Camp side names used by the move display; each stands for a GameCampType.
/// </summary>
public static class CampType
{
	public const GameCampType Ally = GameCampType.Player0;
	public const GameCampType Enemy = GameCampType.Opponent0;
}
