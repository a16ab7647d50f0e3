/// <summary>
/// Sell column of a shop row.
/// </summary>
public enum ShopSell
{
	Limited = 1,
	EventLimit = 2,
	PackageOnly = 3,
}
