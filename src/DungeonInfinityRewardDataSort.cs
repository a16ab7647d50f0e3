using System.Collections.Generic;

/// <summary>
/// Orders of the infinity dungeon rewards.
/// </summary>
public class DungeonInfinityRewardDataSort
{
	/// <summary>
	/// By reward level (the stage to break), then by slot number.
	/// </summary>
	public class StageIndex : IComparer<InfinityDungeonReward>
	{
		public int Compare(InfinityDungeonReward left, InfinityDungeonReward right)
		{
			if (left == right) return 0;
			if (left == null) return 1;
			if (right == null) return -1;

			int result = left.rewardLevel.CompareTo(right.rewardLevel);
			if (result != 0)
				return result;

			return left.idx.CompareTo(right.idx);
		}
	}
}
