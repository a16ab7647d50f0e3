/// <summary>
/// Category column of a shop row, beside the categories of ShopCategory.
/// </summary>
public enum ShopCategoryType
{
	Coin = 40,
}
