using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Newest first: a later instance id was obtained later.
	/// </summary>
	public class TimeTypes : InvenItemSortCompare
	{
		public TimeTypes()
		{
		}

		public override int Compare(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			curType = CompareValue(lhs, rhs);
			if (curType != 0) return curType;

			return base.Compare(lhs, rhs);
		}

		public override int CompareValue(InventoryCreatureData lhs, InventoryCreatureData rhs)
		{
			return CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
		}
	}
}
