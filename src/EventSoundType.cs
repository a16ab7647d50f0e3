/// <summary>
/// Event sounds of the UI; the name is the sound file name.
/// </summary>
public enum EventSoundType
{
	PlayFiveStars,
}
