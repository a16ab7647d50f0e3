/// <summary>
/// Tween group ids of popup animations.
/// </summary>
public enum PopupAnimateIndex
{
	Open = 0,
}
