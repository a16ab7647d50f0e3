using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Order of the guild raid recommendation: higher grade, then higher level, then the usual order.
	/// </summary>
	public class GuildRaidRecommend : InvenItemSortCompare
	{
		public GuildRaidRecommend()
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
			curType = CompareType.CompareValue((int)lhs.grade, (int)rhs.grade);
			if (curType != 0) return curType;
			return CompareType.CompareValue(lhs.level, rhs.level);
		}
	}
}
