/// <summary>
/// A two-value enum: BasicMode is 0 and the default, LeftHand is 1.
/// </summary>
public enum DungeonUIMode
{
	BasicMode,
	LeftHand,
}
