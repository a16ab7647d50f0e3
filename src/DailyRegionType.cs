/// <summary>
/// The daily dungeon regions: three CooCoo, three Rebirth and three Smelt regions, then Gold, Manastone and Sphinx.
/// The values are the regions' ids, numbered from 0x700.
/// </summary>
public enum DailyRegionType
{
	RockCooCoo = 0x700,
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
