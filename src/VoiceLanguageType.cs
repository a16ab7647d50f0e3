/// <summary>
/// Languages numbered from zero with None at -1; Max is five, the count of languages before it.
/// </summary>
public enum VoiceLanguageType
{
	None = -1,
	
	Korean = 0,
	English,
	Japanese,
	Chinese,
	Chinese_CN,
	Max,
}
