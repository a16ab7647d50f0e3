/// <summary>
/// Slot state: None shows region and start, Finish the reward.
/// </summary>
public enum ExpeditionStatus
{
	None,
	Working,
	ArtifactWorking,
	Finish,
}
