/// <summary>
/// Purchase limit kinds for package shop popups, numbered 0 to 2.
/// </summary>
public enum PackageShopPopupLimitType
{
	DailyLimit,
	MonthlyLimit,
	LifelyLimit
}
