/// <summary>
/// Steps of intimacy between two cooperating characters. Count is the number of steps.
/// </summary>
public enum IntimacyType
{
	C1,
	C2,
	C3,
	Count,
}
