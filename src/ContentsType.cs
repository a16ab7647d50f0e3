/// <summary>
/// Contents of the game a shop contents row belongs to.
/// </summary>
public enum ContentsType
{
	Battle = 1,
	GARoyal = 2,
}
