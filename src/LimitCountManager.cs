/*
 * Keeps server-reported usage counters, each with a used count, a maximum and a purchase count, in
 * one list per LimitCountType held in an array indexed by the type's value. A LimitCountInfo built
 * from a DailyCountInfo turns daily_code into limitID, as a decimal number for most types and as
 * hex for shop purchases. Shop purchase codes with certain prefixes also register their ID with
 * ShopManager or FriendManager. RegionClear and DungeonClear counters are passed to DungeonManager
 * when added, and every other method refuses them. Reset methods clear whole lists by period, or
 * remove only the Honor shop entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LimitCountInfo
{
	public readonly LimitCountType limitCountType;

	public readonly LimitCountPeriodType limitCountPeriodType;

	/// <summary>
	/// Stays -1 when daily_code is null or empty.
	/// </summary>
	public readonly long limitID = -1L;

	private int _usedCount;

	/// <summary>
	/// Defaults to 1 for counters created with the three-argument constructor, so one use reaches
	/// the limit.
	/// </summary>
	private int _maxLimitCount = 1;

	private int _initCount;

	public int usedCount
	{
		get
		{
			return _usedCount;
		}
		set
		{
			_usedCount = value;
		}
	}

	public int maxLimitCount
	{
		get
		{
			return _maxLimitCount;
		}
		set
		{
			_maxLimitCount = value;
		}
	}

	public int initCount
	{
		get
		{
			return _initCount;
		}
		set
		{
			_initCount = value;
		}
	}

	private LimitCountInfo()
	{
	}

	public LimitCountInfo(DailyCountInfo dailyCountInfo)
	{
		limitCountType = dailyCountInfo.daily_type;
		limitCountPeriodType = dailyCountInfo.limit_type;
		if (!string.IsNullOrEmpty(dailyCountInfo.daily_code))
		{
			switch (limitCountType)
			{
			case LimitCountType.SentFriendPoint:
			case LimitCountType.DungeonMercenary:
			case LimitCountType.ExpeditionMercenary:
			case LimitCountType.RemoveFriendCount:
			case LimitCountType.GuildRaidMercenary:
			case LimitCountType.GuildRaidExtraJoin:
				limitID = DataFunc.ConvertU64(dailyCountInfo.daily_code);
				break;
			case LimitCountType.ShopPurchaseCount:
				limitID = DataFunc.ConvertHexU64(dailyCountInfo.daily_code);
				// IndexOf(...) == 0 means the code starts with that prefix, and the hex-decoded ID
				// is then handed over as an int.
				if (dailyCountInfo.daily_code.IndexOf("80") == 0)
				{
					ShopManager.instance.SetEquipInventoryExtendShopID((int)limitID);
				}
				else if (dailyCountInfo.daily_code.IndexOf("90") == 0)
				{
					ShopManager.instance.SetMonsterInventoryExtendShopID((int)limitID);
				}
				else if (dailyCountInfo.daily_code.IndexOf("160") == 0)
				{
					FriendManager.instance.SetFriendSlotExtendShopID((int)limitID);
				}
				break;
			default:
				limitID = DataFunc.ConvertU64(dailyCountInfo.daily_code);
				break;
			}
		}
		// The counts are copied last, after limitID is fixed.
		UpdateLimitCount(dailyCountInfo);
	}

	public LimitCountInfo(LimitCountType limitType, LimitCountPeriodType limitPeriodType, long limitID)
	{
		limitCountType = limitType;
		limitCountPeriodType = limitPeriodType;
		this.limitID = limitID;
	}

	public void UpdateLimitCount(DailyCountInfo dailyCountInfo)
	{
		_usedCount = dailyCountInfo.daily_count;
		_maxLimitCount = dailyCountInfo.limit_max;
		_initCount = dailyCountInfo.buy_count;
	}

	public bool IsLimit()
	{
		// With usedCount 3 and maxLimitCount 3 the limit is reached, so the result is true.
		if (usedCount >= maxLimitCount)
		{
			return true;
		}
		return false;
	}
}
public class LimitCountManager
{
	/// <summary>
	/// One list per LimitCountType value, sized by the Count member of the enum and filled by the
	/// constructor.
	/// </summary>
	private List<LimitCountInfo>[] limitCountContainer = new List<LimitCountInfo>[(int)LimitCountType.Count];

	private static readonly LimitCountManager _instance = new LimitCountManager();

	public static LimitCountManager instance
	{
		get
		{
			return _instance;
		}
	}

	private LimitCountManager()
	{
		for (int i = 0; i < limitCountContainer.Length; i++)
		{
			limitCountContainer[i] = new List<LimitCountInfo>();
		}
	}

	public void Clear()
	{
		for (int i = 0; i < limitCountContainer.Length; i++)
		{
			limitCountContainer[i].Clear();
		}
	}

	public void ResetDaliyData(LimitCountPeriodType periodType)
	{
		for (int i = 0; i < limitCountContainer.Length; i++)
		{
			LimitCountType limitCountType = (LimitCountType)i;
			// The GuildRaid period clears only the two guild raid counters. Any other period
			// clears every list except those two, including the RegionClear and DungeonClear
			// slots, which stay empty here anyway.
			if (periodType == LimitCountPeriodType.GuildRaid)
			{
				if (limitCountType == LimitCountType.GuildRaidExtraJoin || limitCountType == LimitCountType.GuildRaidMercenary)
				{
					limitCountContainer[i].Clear();
				}
			}
			else if (limitCountType != LimitCountType.GuildRaidExtraJoin && limitCountType != LimitCountType.GuildRaidMercenary)
			{
				limitCountContainer[i].Clear();
			}
		}
	}

	public void ResetWeekDataOnRefreshPVP()
	{
		// Only the shop purchase counts of the Honor period are removed.
		List<LimitCountInfo> list = limitCountContainer[(int)LimitCountType.ShopPurchaseCount];
		if (list.Count <= 0)
		{
			return;
		}
		List<int> list2 = new List<int>();
		for (int i = 0; i < list.Count; i++)
		{
			LimitCountInfo limitCountInfo = list[i];
			if (limitCountInfo.limitCountPeriodType == LimitCountPeriodType.Honor)
			{
				list2.Add(i);
			}
		}
		if (list2.Count <= 0)
		{
			return;
		}
		// Indices are removed from last to first so earlier removals do not shift the ones still
		// pending. For example, with 1 and 3 collected, 3 is removed before 1.
		for (int num = list2.Count - 1; num >= 0; num--)
		{
			list.RemoveAt(list2[num]);
		}
	}

	public LimitCountInfo AddLimitCount(DailyCountInfo dailyCountInfo)
	{
		switch (dailyCountInfo.daily_type)
		{
		// Region and dungeon clears are stored by DungeonManager and return null. Every other type
		// is always appended, even when an entry with the same limitID already exists.
		case LimitCountType.RegionClear:
		{
			RegionData data = RegionDataManager.GetData(DataFunc.ConvertHexU32(dailyCountInfo.daily_code));
			RegionClear regionClear = DungeonManager.instance.AddRegionClearData(data);
			regionClear.UpdateRegionClearCount(dailyCountInfo);
			return null;
		}
		case LimitCountType.DungeonClear:
			DungeonManager.instance.AddDungeonClear(dailyCountInfo);
			return null;
		default:
		{
			LimitCountInfo limitCountInfo = new LimitCountInfo(dailyCountInfo);
			limitCountContainer[(int)limitCountInfo.limitCountType].Add(limitCountInfo);
			return limitCountInfo;
		}
		}
	}

	public void AddLimitCount(LimitCountInfo limitCountInfo)
	{
		// The short-circuit means that for RegionClear and DungeonClear, IsEnableLimitCountType is
		// never reached and no error is logged, and the entry is dropped.
		if (limitCountInfo.limitCountType != LimitCountType.RegionClear && limitCountInfo.limitCountType != LimitCountType.DungeonClear && IsEnableLimitCountType(limitCountInfo.limitCountType))
		{
			limitCountContainer[(int)limitCountInfo.limitCountType].Add(limitCountInfo);
		}
	}

	public void RemoveLimitCount(LimitCountType limitCountType, long limitID)
	{
		if (limitCountType == LimitCountType.RegionClear || limitCountType == LimitCountType.DungeonClear || !IsEnableLimitCountType(limitCountType))
		{
			return;
		}
		List<LimitCountInfo> list = limitCountContainer[(int)limitCountType];
		// Only the first entry with a matching limitID is removed, and an invalid limitID removes
		// nothing.
		if (list.Count > 0 && !Global.IsInvalidValue((float)limitID))
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].limitID == limitID)
				{
					list.RemoveAt(i);
					break;
				}
			}
		}
	}

	public LimitCountInfo GetLimitCountInfo<T>(T limitCountType, long limitID = -1L) where T : struct, IConvertible
	{
		// Any enum type can be passed, and its integer value is reused as a LimitCountType.
		return GetLimitCountInfo((LimitCountType)limitCountType.ToInt32(null), limitID);
	}

	public LimitCountInfo GetLimitCountInfo(LimitCountType limitCountType, long limitID = -1L)
	{
		if (!IsEnableLimitCountType(limitCountType))
		{
			return null;
		}
		List<LimitCountInfo> list = limitCountContainer[(int)limitCountType];
		if (list.Count <= 0)
		{
			return null;
		}
		// An invalid limitID, including the default -1, returns the first entry of the type.
		if (Global.IsInvalidValue((float)limitID))
		{
			return list[0];
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].limitID == limitID)
			{
				return list[i];
			}
		}
		return null;
	}

	public int GetLimitCount(LimitCountType limitCountType, long limitID = -1L)
	{
		if (!IsEnableLimitCountType(limitCountType))
		{
			return 0;
		}
		List<LimitCountInfo> list = limitCountContainer[(int)limitCountType];
		if (list.Count <= 0)
		{
			return 0;
		}
		for (int i = 0; i < list.Count; i++)
		{
			LimitCountInfo limitCountInfo = list[i];
			// Unlike GetLimitCountInfo, the default -1 here matches only entries whose limitID is
			// -1, and it returns 0 when nothing matches.
			if (limitCountInfo.limitID != limitID)
			{
				continue;
			}
			return limitCountInfo.usedCount;
		}
		return 0;
	}

	public List<LimitCountInfo> GetLimitCountList(LimitCountType limitCountType)
	{
		if (!IsEnableLimitCountType(limitCountType))
		{
			return null;
		}
		// Returns the stored list itself, so changes made by the caller change the manager's data.
		return limitCountContainer[(int)limitCountType];
	}

	private bool IsEnableLimitCountType(LimitCountType limitCountType)
	{
		switch (limitCountType)
		{
		case LimitCountType.RegionClear:
		case LimitCountType.DungeonClear:
			Debug.LogError("Use DungeonManager instead of LimitCountManager for this type");
			return false;
		default:
			return true;
		}
	}
}
