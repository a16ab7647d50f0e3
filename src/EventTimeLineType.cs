/// <summary>
/// Where a game event stands in its time line.
/// </summary>
public enum EventTimeLineType
{
	Operating,
}
