/*
 * Keeps one shared store of PVP rankings, with one list per PVPRankType below Max, all created in
 * the constructor. Callers clear a list, add entries, then call SortAndSCR to order it and align
 * tied ranks. Lookup by user id alone searches Daily, then Weekly, then Season and returns the
 * first match. Index lookups return null when out of range.
 */
using System;
using System.Collections.Generic;

public class PVPUserRankManager
{
	private List<PVPUserRankInfo>[] _userRanks = new List<PVPUserRankInfo>[(int)PVPRankType.Max];

	private PVPUserRankManager()
	{
		for (int i = 0; i < _userRanks.Length; ++i)
		{
			_userRanks[i] = new List<PVPUserRankInfo>();
		}
	}

	private static readonly PVPUserRankManager _instance = new PVPUserRankManager();
	public static PVPUserRankManager instance
	{
		get { return _instance; }
	}

	public void Clear()
	{
		foreach (List<PVPUserRankInfo> target in _userRanks)
		{
			target.Clear();
		}
	}

	public void Clear(PVPRankType rankType)
	{
		_userRanks[(int)rankType].Clear();
	}

	public void AddUserRankInfo(PVPRankType rankType, PVPUserRankInfo userRankInfo)
	{
		if (userRankInfo == null)
			return;
		_userRanks[(int)rankType].Add(userRankInfo);
	}

	public PVPUserRankInfo GetUserRankInfo(long userId)
	{
		// An invalid id returns null before any list is searched.
		if (Global.IsInvalidValue(userId))
			return null;

		PVPUserRankInfo userInfo = _userRanks[(int)PVPRankType.Daily].Find(e => { return (e.userId == userId); });
		if (userInfo == null)
			userInfo = _userRanks[(int)PVPRankType.Weekly].Find(e => { return (e.userId == userId); });
		if (userInfo == null)
			userInfo = _userRanks[(int)PVPRankType.Season].Find(e => { return (e.userId == userId); });

		return userInfo;
	}

	public PVPUserRankInfo GetUserRankInfo(PVPRankType rankType, long userId)
	{
		if (Global.IsInvalidValue(userId))
			return null;
		return _userRanks[(int)rankType].Find(e => { return (e.userId == userId); });
	}

	public PVPUserRankInfo GetUserRankInfoAt(PVPRankType rankType, int index)
	{
		if (index < 0 || index >= _userRanks[(int)rankType].Count)
			return null;
		return _userRanks[(int)rankType][index];
	}

	public int GetCount(PVPRankType rankType)
	{
		return _userRanks[(int)rankType].Count;
	}

	public void SortAndSCR(PVPRankType rankType)		// Sort And Synchronize Continuity of Rank
	{
		List<PVPUserRankInfo> targetRankList = _userRanks[(int)rankType];
		targetRankList.Sort(delegate(PVPUserRankInfo e1, PVPUserRankInfo e2)
		{
			// Orders by honour points, highest first. Equal points are ordered by ascending
			// userId, so the order does not depend on insertion order.
			int c = (e1.honourPoint == e2.honourPoint) ? 0 : (e1.honourPoint > e2.honourPoint) ? -1 : 1;
			if (c == 0)
			{
				c = e1.userId.CompareTo(e2.userId);
			}
			return c;
		});

		// Each entry tied with the one before it takes that entry's rank, and ranks copy forward
		// along a run of ties. For example, entries ranked 4, 5 and 6 with equal points become 4,
		// 4 and 4, and the next entry keeps its own rank.
		for (int i = 1; i < targetRankList.Count; i++)
		{
			if (targetRankList[i].honourPoint == targetRankList[i - 1].honourPoint)
			{
				targetRankList[i].UpdateRankOnly(targetRankList[i - 1].rank);
			}
		}
	}
}
