/// <summary>
/// Battle sides; Max, valued 2, follows the last real side.
/// </summary>
public enum TeamFaction
{
	Ally,
	Enemy,
	Max,
}
