/// <summary>
/// Pages of the expedition window, in the order of its page array.
/// </summary>
public enum ExpeditionTabType
{
	ExpeditionList,
	ExpeditionWorking,
	ExpeditionArtifact,
	ExpeditionLevel,
	Max,
}
