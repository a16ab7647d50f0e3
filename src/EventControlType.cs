/// <summary>
/// Kinds of event control; None is value zero, so also the default.
/// </summary>
public enum EventControlType
{
	None,
	DungeonOff,
	Reward,
	TimeAndReward,
}
