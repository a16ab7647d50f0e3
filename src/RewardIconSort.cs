using System.Collections.Generic;

/// <summary>
/// Orders of reward icons on screen.
/// </summary>
public static class RewardIconSort
{
	/// <summary>
	/// By horizontal position, leftmost first.
	/// </summary>
	public class LeftToRight : IComparer<RewardIcon>
	{
		public int Compare(RewardIcon lhs, RewardIcon rhs)
		{
			return lhs.transform.localPosition.x.CompareTo(rhs.transform.localPosition.x);
		}
	}
}
