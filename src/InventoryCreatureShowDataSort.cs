using System.Collections.Generic;

/// <summary>
/// Orders of the hero book entries (owned and not owned heroes).
/// </summary>
public static class InventoryCreatureShowDataSort
{
	/// <summary>
	/// Heroes whose genes are collected most come first, then the table order.
	/// </summary>
	public class GeneTypes : IComparer<InventoryCreatureShowData>
	{
		private static int GeneCount(InventoryCreatureShowData data)
		{
			if (data == null || data.creatureData == null)
			{
				return 0;
			}
			GeneData gene = GeneDataManager.instance.GetGeneData(data.creatureData.creatureId);
			return gene != null ? gene.haveCount : 0;
		}

		public int Compare(InventoryCreatureShowData lhs, InventoryCreatureShowData rhs)
		{
			int result = CompareType.CompareValue(GeneCount(lhs), GeneCount(rhs));
			if (result != 0) return result;

			int left = (lhs != null && lhs.creatureData != null) ? lhs.creatureData.creatureId : int.MaxValue;
			int right = (rhs != null && rhs.creatureData != null) ? rhs.creatureData.creatureId : int.MaxValue;
			return left.CompareTo(right);
		}
	}
}
