/*
 * Each comparer supplies only CompareValue, its own key; MonsterSortCompare.Compare asks that key
 * first and falls back to level and then instance id, so every order ends on the same two keys.
 * The order within each key is whatever CompareType.CompareValue gives for the two values.
 */
using System.Collections.Generic;

/// <summary>
/// Orders of the monster inventory. Ties go by level and then the newest monster first.
/// </summary>
public static class InventoryMonsterSort
{
	public abstract class MonsterSortCompare : IComparer<InventoryMonsterData>
	{
		public int Compare(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			int result = CompareValue(lhs, rhs);
			if (result != 0) return result;

			result = CompareType.CompareValue(lhs.level, rhs.level);
			if (result != 0) return result;
			// Instance id is the last key, so two entries compare equal only when their own key,
			// level and instance id all tie.
			return CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
		}

		protected abstract int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs);
	}

	public class LevelTypes : MonsterSortCompare
	{
		protected override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			// This key repeats the level step of Compare, so this order is in effect level and
			// then instance id.
			return CompareType.CompareValue(lhs.level, rhs.level);
		}
	}

	public class TimeTypes : MonsterSortCompare
	{
		protected override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			return CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
		}
	}

	/// <summary>
	/// By what the monster is used for (the utilization column), higher first.
	/// </summary>
	public class UtilizationTypes : MonsterSortCompare
	{
		protected override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			// A monster with no creature row compares by -1 rather than reading utilization from
			// null data.
			int left = lhs.data != null ? (int)lhs.data.utilization : -1;
			int right = rhs.data != null ? (int)rhs.data.utilization : -1;
			return CompareType.CompareValue(left, right);
		}
	}

	public class NameTypes : MonsterSortCompare
	{
		protected override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			return CompareType.CompareValue(lhs.name, rhs.name);
		}
	}

	public class JobTypes : MonsterSortCompare
	{
		protected override int CompareValue(InventoryMonsterData lhs, InventoryMonsterData rhs)
		{
			// The job comes from the numbering of the creature id, not from the creature row.
			JobType left = GameRule.GetCreatureNumbering(lhs.dataId).jobType;
			JobType right = GameRule.GetCreatureNumbering(rhs.dataId).jobType;
			return CompareType.CompareValue(left, right);
		}
	}
}
