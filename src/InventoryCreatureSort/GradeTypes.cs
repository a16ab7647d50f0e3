/*
 * Orders inventory creatures by grade. Compare uses CompareValue as its key and passes ties to
 * InvenItemSortCompare.Compare.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Higher grade first.
	/// </summary>
	public class GradeTypes : InvenItemSortCompare
	{
		public GradeTypes()
		{
		}

		public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			// A zero key result means the two creatures share a grade, so the base order decides.
			curType = CompareValue(lhs, rhs);
			if (curType != 0) return curType;

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			return CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);
		}
	}
}
