/// <summary>
/// Two placements, with TOP at zero and BOTTOM at one.
/// </summary>
public enum iAdGravity
{
	TOP,
	BOTTOM,
}
