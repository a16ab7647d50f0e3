/// <summary>
/// Popup ids (targetpopupId of the package event control table) of package shops that a page
/// opens directly.
/// </summary>
public static class PackageShopType
{
	public const int NewbieEvent = 15;
}
