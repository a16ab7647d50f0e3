/*
 * Splits creatures into those in guildRaidRecommendList and the rest. Creatures within each group
 * keep the InvenItemSortCompare.Compare order.
 */
using System.Collections.Generic;

namespace InventoryCreatureSort
{
	/// <summary>
	/// Creatures in the guild raid recommend list come first, then the usual order.
	/// </summary>
	public class IsSameCreatureGuildRaidRecommend : InvenItemSortCompare
	{
		/// <summary>
		/// Fill this list before sorting, because each comparison scans it.
		/// </summary>
		public List<InventoryCreatureData> guildRaidRecommendList = new List<InventoryCreatureData>();

		public IsSameCreatureGuildRaidRecommend()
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
			// Two recommended or two unrecommended creatures compare as zero, which sends them to
			// the base order.
			return CompareType.CompareValue(IsRecommended(lhs), IsRecommended(rhs));
		}

		private bool IsRecommended(InventoryCreatureData data)
		{
			// A null list or null creature counts as not recommended.
			if (guildRaidRecommendList == null || data == null)
				return false;

			for (int i = 0; i < guildRaidRecommendList.Count; ++i)
			{
				// The match is by instanceId, so a different data object for the same creature
				// still counts.
				if (guildRaidRecommendList[i] != null && guildRaidRecommendList[i].instanceId == data.instanceId)
					return true;
			}
			return false;
		}
	}
}
