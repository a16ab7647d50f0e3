/// <summary>
/// Field numbers of the twenty product (shop id) columns of PackageData.
/// </summary>
public enum PackageProduct
{
	/// <summary>
	/// Each member takes its value from the matching PackageData constant, so productId1 to
	/// productId20 stand for the shop id columns 1 to 20 in order.
	/// </summary>
	productId1 = PackageData.iShopId1,
	productId2 = PackageData.iShopId2,
	productId3 = PackageData.iShopId3,
	productId4 = PackageData.iShopId4,
	productId5 = PackageData.iShopId5,
	productId6 = PackageData.iShopId6,
	productId7 = PackageData.iShopId7,
	productId8 = PackageData.iShopId8,
	productId9 = PackageData.iShopId9,
	productId10 = PackageData.iShopId10,
	productId11 = PackageData.iShopId11,
	productId12 = PackageData.iShopId12,
	productId13 = PackageData.iShopId13,
	productId14 = PackageData.iShopId14,
	productId15 = PackageData.iShopId15,
	productId16 = PackageData.iShopId16,
	productId17 = PackageData.iShopId17,
	productId18 = PackageData.iShopId18,
	productId19 = PackageData.iShopId19,
	/// <summary>
	/// The last of the twenty columns; the enum has no count member after it.
	/// </summary>
	productId20 = PackageData.iShopId20,
}
