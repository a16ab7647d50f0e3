/*
 * Sorts guild members by their mercenary creature. Each nested class wraps one
 * InventoryCreatureSort comparer, and the shared Compare handles null members and missing
 * mercenaries before delegating to it.
 */
using System.Collections.Generic;

/// <summary>
/// Orders of the guild raid mercenary list: by the member's mercenary hero.
/// </summary>
public static class GuildMercenarySort
{
	public abstract class GuildMercenarySortCompare : IComparer<GuildCustomMember>
	{
		/// <summary>
		/// Bool comparison puts false before true. If left is null and right is set,
		/// true.CompareTo(false) gives 1, so left sorts after; if both are null, the result is 0. A
		/// null member counts as having no mercenary.
		/// </summary>
		public int Compare(GuildCustomMember lhs, GuildCustomMember rhs)
		{
			InventoryCreatureData left = lhs != null ? lhs.guildMercenaryCreatureData : null;
			InventoryCreatureData right = rhs != null ? rhs.guildMercenaryCreatureData : null;
			if (left == null || right == null)
			{
				// Members without a mercenary go last.
				return (left == null).CompareTo(right == null);
			}
			// Only when both members have a mercenary does the subclass order decide.
			return Order.Compare(left, right);
		}

		/// <summary>
		/// Each subclass returns a new InventoryCreatureSort comparer on every call, so the inner
		/// order is built for each comparison.
		/// </summary>
		protected abstract IComparer<InventoryCreatureData> Order { get; }
	}

	public class DecreaseGradeTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.GradeTypes(); } }
	}

	public class IncreaseGradeTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.IncreaseGradeTypes(); } }
	}

	public class RockJobTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.RockType(); } }
	}

	public class PaperJobTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.PaperType(); } }
	}

	public class ScissorJobTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.ScissorType(); } }
	}

	public class PowerTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.AttackTypes(); } }
	}

	public class LevelTypes : GuildMercenarySortCompare
	{
		protected override IComparer<InventoryCreatureData> Order { get { return new InventoryCreatureSort.LevelTypes(); } }
	}
}
