/// <summary>
/// Artifact that an expedition brings back; None for an expedition without one.
/// </summary>
public enum ExpeditionArtifactType
{
	None,
	GiantGemstone,
	GoldenPeerie,
	OldSword,
	SealedMagicBoock,
	OldCoin,
	RubyStone,
}
