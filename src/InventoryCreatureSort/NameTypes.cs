/*
 * Orders inventory creatures by name. Compare uses CompareValue as its key and passes ties to
 * InvenItemSortCompare.Compare.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Name in text order.
	/// </summary>
	public class NameTypes : InvenItemSortCompare
	{
		public NameTypes()
		{
		}

		public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			// Equal names give zero, so the base order decides.
			curType = CompareValue(lhs, rhs);
			if (curType != 0) return curType;

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			return CompareType.CompareValue(lhs.name, rhs.name);
		}
	}
}
