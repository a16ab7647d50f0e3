using System.Collections.Generic;

/// <summary>
/// Display order of shop rows: the displayNum column, then the shop id.
/// </summary>
public class ShopItemDisplaySort : IComparer<ShopData>
{
	public int Compare(ShopData lhs, ShopData rhs)
	{
		int result = lhs.displayNum.CompareTo(rhs.displayNum);
		if (result != 0) return result;
		return lhs.shopId.CompareTo(rhs.shopId);
	}
}
