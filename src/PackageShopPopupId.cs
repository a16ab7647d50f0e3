/// <summary>
/// Package popup ids that the package shop treats specially.
/// </summary>
public enum PackageShopPopupId
{
	INVENTORY_FULL_POTION_SHOP = 1,
}
