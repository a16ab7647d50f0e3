/// <summary>
/// Value type pairing a float move speed with a camera flag; assignment copies both fields.
/// </summary>
public struct movestateinfo
{
	public float movespeed;
	public bool IsCamera;
}
