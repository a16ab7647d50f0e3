/// <summary>
/// Board feedback choices numbered 0 to 3, starting with Like.
/// </summary>
public enum BoardLike
{
	Like = 0,
	Wrong,
	Ads,
	Slang
}
