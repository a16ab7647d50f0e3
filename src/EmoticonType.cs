/// <summary>
/// Emoticons of the emoticon icon; the sprite is "emoticon_" plus the name.
/// </summary>
public enum EmoticonType
{
	Happy,
	Angry,
	Gloomy,
	Nonsense,
	Bling,
	Surprise,
	Question,
	Annoy,
	Ellipsis,
	Enjoy,
	Fear,
	Heart,
}
