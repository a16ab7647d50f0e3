/// <summary>
/// How an event action ended.
/// </summary>
public enum ExcutionMode
{
	Completion,
}
