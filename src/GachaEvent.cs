/// <summary>
/// Gacha events raised through EventGenerator.UpdateGacha with the window that asked for the draw.
/// </summary>
public enum GachaEvent
{
	// The draw direction has ended.
	UpdateGacha = 0,
	// What was drawn is in the inventory; windows that show it refresh.
	RefreshGachaInfo,
}
