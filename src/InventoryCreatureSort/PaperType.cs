/*
 * Orders creatures by a fixed job ranking that starts with paper. Creatures with the same job fall
 * back to InvenItemSortCompare.Compare.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Paper heroes first, then scissors, then rock.
	/// </summary>
	public class PaperType : InvenItemSortCompare
	{
		public PaperType()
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
			// The three job types passed after the two values give the ranking, first to last.
			return CompareType.CompareValue(lhs.jobType, rhs.jobType, JobType.Paper, JobType.Scissors, JobType.Rock);
		}
	}
}
