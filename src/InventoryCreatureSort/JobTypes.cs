/*
 * Orders inventory creatures by the value of their jobType. Creatures with the same job fall back
 * to InvenItemSortCompare.Compare.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Job order of the enum, lower value first.
	/// </summary>
	public class JobTypes : InvenItemSortCompare
	{
		public JobTypes()
		{
		}

		public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			// A zero key result means the two creatures share a job, so the base order decides.
			curType = CompareValue(lhs, rhs);
			if (curType != 0) return curType;

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			return CompareType.CompareValue(lhs.jobType, rhs.jobType);
		}
	}
}
