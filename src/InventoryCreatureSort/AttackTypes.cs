/*
 * Orders inventory creatures by attack point. Compare uses CompareValue as its key and passes ties
 * to InvenItemSortCompare.Compare.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Higher attack point first.
	/// </summary>
	public class AttackTypes : InvenItemSortCompare
	{
		public AttackTypes()
		{
		}

		public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			// A zero key result means the two creatures tie, so the base order decides.
			curType = CompareValue(lhs, rhs);
			if (curType != 0) return curType;

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			return CompareType.CompareValue(lhs.attackPoint, rhs.attackPoint);
		}
	}
}
