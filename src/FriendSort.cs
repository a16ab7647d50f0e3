/*
 * Comparers for sorting friend lists. Every comparer derives from FriendSortCompare, which asks
 * the subclass for a value comparison and breaks ties with listIndex, so entries that compare
 * equal keep their list order. Grade, level and job are read from the friend's mercenary through
 * the helpers, which give a fixed placeholder when the friend or mercenary is missing. The grade,
 * level and job comparers use CompareType.CompareValue for both keys, and IncreaseGradeTypes
 * negates the keys of DecreaseGradeTypes.
 */
using System.Collections.Generic;

/// <summary>
/// Orders of the friend lists (FriendInfo). Grade and job are those of the friend's mercenary
/// hero; ties keep the list order (listIndex).
/// </summary>
public static class FriendSort
{
	/// <summary>
	/// Gives -1 for a null friend or one without a mercenary, so all such entries compare as the
	/// same grade.
	/// </summary>
	private static int MercenaryGrade(FriendInfo info)
	{
		return (info != null && info.firstCreatureData != null) ? (int)info.firstCreatureData.grade : -1;
	}

	/// <summary>
	/// Gives -1 in the same cases as the grade, so friends without a mercenary tie on level too.
	/// </summary>
	private static int MercenaryLevel(FriendInfo info)
	{
		return (info != null && info.firstCreatureData != null) ? (int)info.firstCreatureData.level : -1;
	}

	/// <summary>
	/// Gives JobType.None for a missing friend or mercenary.
	/// </summary>
	private static JobType MercenaryJob(FriendInfo info)
	{
		return (info != null && info.firstCreatureData != null) ? info.firstCreatureData.jobType : JobType.None;
	}

	public abstract class FriendSortCompare : IComparer<FriendInfo>
	{
		/// <summary>
		/// Ties fall back to listIndex: two friends with grade 5 and level 30 at listIndex 3 and 7
		/// keep 3 before 7.
		/// </summary>
		public int Compare(FriendInfo lhs, FriendInfo rhs)
		{
			int result = CompareValue(lhs, rhs);
			if (result != 0) return result;
			return lhs.listIndex.CompareTo(rhs.listIndex);
		}

		/// <summary>
		/// Subclasses return 0 when their keys tie, which hands the order to listIndex.
		/// </summary>
		protected abstract int CompareValue(FriendInfo lhs, FriendInfo rhs);
	}

	/// <summary>
	/// The order friends were added.
	/// </summary>
	public class AddTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Always 0, so the order comes from listIndex alone.
			return 0;
		}
	}

	public class DecreaseGradeTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Grade decides first; level is compared only between equal grades.
			int result = CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
			if (result != 0) return result;
			return CompareType.CompareValue(MercenaryLevel(lhs), MercenaryLevel(rhs));
		}
	}

	public class IncreaseGradeTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Both results are negated, which reverses each key of DecreaseGradeTypes while the
			// listIndex tie-break keeps its direction.
			int result = -CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
			if (result != 0) return result;
			return -CompareType.CompareValue(MercenaryLevel(lhs), MercenaryLevel(rhs));
		}
	}

	public class LevelTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Level decides first, then grade, which is the reverse of the grade comparers.
			int result = CompareType.CompareValue(MercenaryLevel(lhs), MercenaryLevel(rhs));
			if (result != 0) return result;
			return CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
		}
	}

	/// <summary>
	/// Stronger mercenary first: grade, then level.
	/// </summary>
	public class PowerTypes : DecreaseGradeTypes
	{
	}

	public class RockJobTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// The jobs are passed in a rotation starting at Rock; the three job comparers differ
			// only in this rotation and all fall back to grade.
			int result = CompareType.CompareValue(MercenaryJob(lhs), MercenaryJob(rhs), JobType.Rock, JobType.Paper, JobType.Scissors);
			if (result != 0) return result;
			return CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
		}
	}

	public class PaperJobTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			int result = CompareType.CompareValue(MercenaryJob(lhs), MercenaryJob(rhs), JobType.Paper, JobType.Scissors, JobType.Rock);
			if (result != 0) return result;
			return CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
		}
	}

	public class ScissorJobTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			int result = CompareType.CompareValue(MercenaryJob(lhs), MercenaryJob(rhs), JobType.Scissors, JobType.Rock, JobType.Paper);
			if (result != 0) return result;
			return CompareType.CompareValue(MercenaryGrade(lhs), MercenaryGrade(rhs));
		}
	}

	/// <summary>
	/// Most recently played first.
	/// </summary>
	public class LastLoginTimeDecreaseTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// The arguments are swapped, so the larger time comes first: with lhs 100 and rhs 200
			// the result is 200.CompareTo(100) = 1, which puts 200 ahead.
			return rhs.lastPlayTime.CompareTo(lhs.lastPlayTime);
		}
	}

	public class NameTypes : FriendSortCompare
	{
		protected override int CompareValue(FriendInfo lhs, FriendInfo rhs)
		{
			// Nickname order comes from CompareType; equal names keep their list order.
			return CompareType.CompareValue(lhs.nickName, rhs.nickName);
		}
	}
}
