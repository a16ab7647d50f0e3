/// <summary>
/// Field numbers of the twenty shop id columns of PackageData, as costume slots.
/// </summary>
public enum PackageDataType
{
	/// <summary>
	/// Each slot's value is the matching PackageData shop id field number, so casting Costume1 to
	/// int gives the value of iShopId1; the numbering of Costume1 to Costume20 follows iShopId1 to
	/// iShopId20.
	/// </summary>
	Costume1 = PackageData.iShopId1,
	Costume2 = PackageData.iShopId2,
	Costume3 = PackageData.iShopId3,
	Costume4 = PackageData.iShopId4,
	Costume5 = PackageData.iShopId5,
	Costume6 = PackageData.iShopId6,
	Costume7 = PackageData.iShopId7,
	Costume8 = PackageData.iShopId8,
	Costume9 = PackageData.iShopId9,
	Costume10 = PackageData.iShopId10,
	Costume11 = PackageData.iShopId11,
	Costume12 = PackageData.iShopId12,
	Costume13 = PackageData.iShopId13,
	Costume14 = PackageData.iShopId14,
	Costume15 = PackageData.iShopId15,
	Costume16 = PackageData.iShopId16,
	Costume17 = PackageData.iShopId17,
	Costume18 = PackageData.iShopId18,
	Costume19 = PackageData.iShopId19,
	/// <summary>
	/// The last slot: this enum has no member for a shop id column past the twentieth.
	/// </summary>
	Costume20 = PackageData.iShopId20,
}
