/// <summary>
/// Byte values 0 to 4 naming five auto grid boxes by screen.
/// </summary>
public enum AutoGridBoxType : byte
{
	AutoPlay,
	SpwnSelectGUI,
	SoulGearDetailGUI,
	TranscendRightBox,
	TranscendLeftUpperBox,
}
