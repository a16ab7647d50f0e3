/// <summary>
/// Tween group ids used by direction panels.
/// </summary>
public enum UIPanelTableID
{
	Instant01 = 0,
}
