/// <summary>
/// Tutorial direction that is being skipped now; None when none is.
/// </summary>
public enum TutorialSkipStep
{
	None,
	Equipment,
	PotentialChanged,
	SubStoryRead,
	ExpedtionStart,
	ExpedtionFinish,
}
