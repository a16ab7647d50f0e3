using System.Collections.Generic;

/// <summary>
/// Orders of the set groups in the equipment dictionary. A set group is described by its first
/// row in the equipment table (grade, hidden grade and name); groups without a row go last, and
/// ties keep the order of the group ids.
/// </summary>
public class EquipmentDictionaryElementSortType
{
	private static Dictionary<int, EquipTable> _groupTables = null;

	private static EquipTable GetGroupTable(int setGroupID)
	{
		if (_groupTables == null)
		{
			_groupTables = new Dictionary<int, EquipTable>();
			EquipTable[] datas = EquipTableManager.instance.data;
			for (int i = 0; i < datas.Length; ++i)
			{
				EquipTable data = datas[i];
				if (data == null || _groupTables.ContainsKey(data.setgroupid))
					continue;
				_groupTables.Add(data.setgroupid, data);
			}
		}

		EquipTable table;
		_groupTables.TryGetValue(setGroupID, out table);
		return table;
	}

	private static int CompareTables(int left, int right, System.Func<EquipTable, EquipTable, int> compare)
	{
		EquipTable leftTable = GetGroupTable(left);
		EquipTable rightTable = GetGroupTable(right);
		if (leftTable == null || rightTable == null)
		{
			if (leftTable != rightTable)
				return (leftTable == null) ? 1 : -1;
			return left.CompareTo(right);
		}

		int result = compare(leftTable, rightTable);
		return (result != 0) ? result : left.CompareTo(right);
	}

	/// <summary>
	/// Highest grade first, then the higher hidden grade.
	/// </summary>
	public class GradeIncreaseTypes : IComparer<int>
	{
		public int Compare(int left, int right)
		{
			return CompareTables(left, right, (l, r) =>
			{
				int result = r.equipGrade.CompareTo(l.equipGrade);
				return (result != 0) ? result : r.secretegrade.CompareTo(l.secretegrade);
			});
		}
	}

	/// <summary>
	/// Lowest grade first, then the lower hidden grade.
	/// </summary>
	public class GradeDecreaseTypes : IComparer<int>
	{
		public int Compare(int left, int right)
		{
			return CompareTables(left, right, (l, r) =>
			{
				int result = l.equipGrade.CompareTo(r.equipGrade);
				return (result != 0) ? result : l.secretegrade.CompareTo(r.secretegrade);
			});
		}
	}

	/// <summary>
	/// By name in text order.
	/// </summary>
	public class NameIncreaseTypes : IComparer<int>
	{
		public int Compare(int left, int right)
		{
			return CompareTables(left, right, (l, r) => string.CompareOrdinal(l.equipName, r.equipName));
		}
	}

	/// <summary>
	/// In the order the sets came out: by set group id.
	/// </summary>
	public class TimeTypes : IComparer<int>
	{
		public int Compare(int left, int right)
		{
			return left.CompareTo(right);
		}
	}
}
