/// <summary>
/// Layouts of package shop popups, numbered from 0 to 12 in declaration order.
/// </summary>
public enum PackageShopPopupType
{
	Single,
	Triple,
	List,
	MDOnly,
	Quad,
	ADOnly,
	ForHero,
	NewDouble,
	NewTriple,
	NewQuad,
	ForHero2,
	ForHero3,
	ForLevelUp
}
