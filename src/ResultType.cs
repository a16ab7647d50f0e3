/// <summary>
/// Result grades from Fail at 0 to Perpect at 3, then None at 4.
/// </summary>
public enum ResultType
{
	Fail,
	Good,
	Great,
	Perpect,
	None
}
