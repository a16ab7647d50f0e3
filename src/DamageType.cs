/// <summary>
/// What caused a hit: a skill, a damage over time, or a tile.
/// </summary>
public enum DamageType : byte
{
	Normal = 0,
	Dot,
	DamageOnLavaTile,
	DamageOnPoisonTile,
	DamageOnThornbushTile,
	DamageOnGlacierTile,
	DamageOnSuddenDeathTile,
}
