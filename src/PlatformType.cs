/// <summary>
/// Login platforms numbered from 1, so 0 is not a member. Unknown is 9, and 6 to 8 are unused.
/// </summary>
public enum PlatformType
{
	Cyletix = 1,
	Kakao,
	Facebook,
	Guest,
	GooglePlus,
	Unknown = 9
}
