/// <summary>
/// Offence is 0 and Defence 1; None uses 0xFF, the largest byte value.
/// </summary>
public enum CoopPlayType : byte
{
	None = 0xFF,
	Offence = 0,
	Defence = 1,
}
