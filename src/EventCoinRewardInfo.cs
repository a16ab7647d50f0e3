/// <summary>
/// Ties a coin event's reward settings to a region and, optionally, a dungeon. UpdateEventInfo
/// parses the hex region and dungeon codes and normalizes the dungeon id through
/// GameRule.GetDungeonIDAsMissionNo with mission 0. The IsValid methods test a given region or
/// dungeon against these values. An entry with a valid region and an invalid dungeon acts
/// region-wide: it matches any dungeon whose DungeonData lies in that region.
/// </summary>
public class EventCoinRewardInfo
{
	public int													eventID;
	public CoinEventGetType										coinEventGetType;
	public int													regionID;
	public int													dungeonID;
	public float												rewardRate;
	public int													rewardMin;
	public int													rewardMax;



	public EventCoinRewardInfo()
	{
	}

	public void AddEventCoinRewardInfo( SystemEventCoinRewardTable coinEventRewardTable )
	{
		eventID = coinEventRewardTable.event_code;
		UpdateEventInfo( coinEventRewardTable );
	}

	public void UpdateEventInfo( SystemEventCoinRewardTable coinEventRewardTable )
	{
		coinEventGetType	= (CoinEventGetType)coinEventRewardTable.event_type;
		regionID	= DataFunc.ConvertHexU32(coinEventRewardTable.region_code);
		dungeonID	= DataFunc.ConvertHexU32(coinEventRewardTable.dungeon_code);

		// The stored id is normalized with mission 0 so that IsValidEventDungeon can compare it
		// directly against a target normalized the same way.
		dungeonID	= GameRule.GetDungeonIDAsMissionNo(dungeonID, 0);

		rewardRate	= coinEventRewardTable.reward_rate;	
		rewardMin	= coinEventRewardTable.reward_min;
		rewardMax	= coinEventRewardTable.reward_max;
	}

	public bool IsValidEventRegion(int RegionID)
	{
		if (Global.IsInvalidValue(regionID))
		{
			return false;
		}		

		if(regionID != RegionID)
		{
			return false;
		}
		return true;
	}

	public bool IsValidEventDungeon(int targetDungeonID)
	{	
		int normalDungeonID = GameRule.GetDungeonIDAsMissionNo(targetDungeonID, 0);

		// This is the region-wide case: the target dungeon's region decides the match, and an
		// unknown dungeon returns false.
		if (Global.IsValidValue(regionID) && Global.IsInvalidValue(dungeonID))
		{
			DungeonData dungeon = DungeonDataManager.GetData(normalDungeonID);

            if(dungeon == null)
            {
                return false;
            }

			return IsValidEventRegion(dungeon.regionId);
		}
						
		// Otherwise both normalized ids must be valid and equal.
		if (Global.IsInvalidValue(dungeonID) || Global.IsInvalidValue(normalDungeonID))
		{
			return false;
		}
		
		if (dungeonID == normalDungeonID)
		{
			return true;
		}

		return false;
	}
}
