/// <summary>
/// Kinds of expedition change, each heard with a long parameter.
/// </summary>
public enum ExpeditionEvent
{
	Start,
	Finish,
	Reward,
	LevelUp,
	DiscoverArtifact,
}
