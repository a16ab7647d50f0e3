/// <summary>
/// How the members of a camp take turns.
/// </summary>
public enum GameCampTurnType
{
	Normal = 0,
	RoundRobbin,
}
