using System.Collections.Generic;

/// <summary>
/// Orders of the equipment inventory. Each order breaks ties by grade, quality, enchant and
/// then the newest piece first.
/// </summary>
public static class InventoryEquipSort
{
	public abstract class EquipSortCompare : IComparer<InventoryEquipmentData>
	{
		public int Compare(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			int result = CompareValue(lhs, rhs);
			if (result != 0) return result;

			result = CompareType.CompareValue((int)lhs.data.equipGrade, (int)rhs.data.equipGrade);
			if (result != 0) return result;
			result = CompareType.CompareValue((int)lhs.data.quality, (int)rhs.data.quality);
			if (result != 0) return result;
			result = CompareType.CompareValue(lhs.enchantCount, rhs.enchantCount);
			if (result != 0) return result;
			return CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
		}

		protected abstract int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs);
	}

	public class GradeTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue((int)lhs.data.equipGrade, (int)rhs.data.equipGrade);
		}
	}

	/// <summary>
	/// Newest first (instance ids grow as pieces are obtained).
	/// </summary>
	public class TimeTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue(lhs.instanceId, rhs.instanceId);
		}
	}

	/// <summary>
	/// Table order of the equipment id.
	/// </summary>
	public class DataIDTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return lhs.dataId.CompareTo(rhs.dataId);
		}
	}

	public class QualityTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue((int)lhs.data.quality, (int)rhs.data.quality);
		}
	}

	public class EncantTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue(lhs.enchantCount, rhs.enchantCount);
		}
	}

	/// <summary>
	/// Set pieces first.
	/// </summary>
	public class SetEquipItem : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue(lhs.isSetEquip(), rhs.isSetEquip());
		}
	}

	/// <summary>
	/// Pieces a hero wears first.
	/// </summary>
	public class UsedTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue(Global.IsValidValue(lhs.creatureInstanceID), Global.IsValidValue(rhs.creatureInstanceID));
		}
	}

	/// <summary>
	/// Pieces that cannot be chosen for the current use go last.
	/// </summary>
	public class ImpossibleTypes : EquipSortCompare
	{
		protected override int CompareValue(InventoryEquipmentData lhs, InventoryEquipmentData rhs)
		{
			return CompareType.CompareValue(lhs.isImpossible == false, rhs.isImpossible == false);
		}
	}
}
