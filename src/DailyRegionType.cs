/// <summary>
/// The daily dungeon regions: three CooCoo, three Rebirth and three Smelt regions, then Gold, Manastone and Sphinx.
/// </summary>
public enum DailyRegionType
{
	RockCooCoo,
	ScissorCooCoo,
	PaperCooCoo,
	RockRebirth,
	ScissorRebirth,
	PaperRebrith,
	WeaphonSmelt,
	ShieldSmelt,
	AccessorySmelt,
	Gold,
	Manastone,
	Sphinx,
}
