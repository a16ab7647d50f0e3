/// <summary>
/// State of the sign-in service check before patching. Nothing in the build sets the status, so
/// the default lets the patch go on.
/// </summary>
public enum EnterToyStatus
{
	Passed,
	Checking,
	Failed,
}
