using System.Collections.Generic;

/// <summary>
/// Orders of equipment table rows in the equipment dictionary. Ties are broken by equipment id,
/// so that an order is stable.
/// </summary>
public class EquipTableSort
{
	private static int CompareNull(EquipTable left, EquipTable right, out bool isDecided)
	{
		isDecided = true;
		if (left == right) return 0;
		if (left == null) return 1;
		if (right == null) return -1;
		isDecided = false;
		return 0;
	}

	/// <summary>
	/// Highest quality first.
	/// </summary>
	public class QualityDecreaseTypes : IComparer<EquipTable>
	{
		public int Compare(EquipTable left, EquipTable right)
		{
			bool isDecided;
			int result = CompareNull(left, right, out isDecided);
			if (isDecided) return result;

			result = right.quality.CompareTo(left.quality);
			return (result != 0) ? result : left.equipId.CompareTo(right.equipId);
		}
	}

	/// <summary>
	/// Lowest quality first.
	/// </summary>
	public class QualityIncreaseTypes : IComparer<EquipTable>
	{
		public int Compare(EquipTable left, EquipTable right)
		{
			bool isDecided;
			int result = CompareNull(left, right, out isDecided);
			if (isDecided) return result;

			result = left.quality.CompareTo(right.quality);
			return (result != 0) ? result : left.equipId.CompareTo(right.equipId);
		}
	}

	/// <summary>
	/// Lowest grade first, then lowest quality.
	/// </summary>
	public class GradeIncreaseTypes : IComparer<EquipTable>
	{
		public int Compare(EquipTable left, EquipTable right)
		{
			bool isDecided;
			int result = CompareNull(left, right, out isDecided);
			if (isDecided) return result;

			result = left.equipGrade.CompareTo(right.equipGrade);
			if (result != 0) return result;
			result = left.quality.CompareTo(right.quality);
			return (result != 0) ? result : left.equipId.CompareTo(right.equipId);
		}
	}

	/// <summary>
	/// By slot, then by kind.
	/// </summary>
	public class KindTypes : IComparer<EquipTable>
	{
		public int Compare(EquipTable left, EquipTable right)
		{
			bool isDecided;
			int result = CompareNull(left, right, out isDecided);
			if (isDecided) return result;

			result = left.equipCategory.CompareTo(right.equipCategory);
			if (result != 0) return result;
			result = left.equipKind.CompareTo(right.equipKind);
			return (result != 0) ? result : left.equipId.CompareTo(right.equipId);
		}
	}
}
