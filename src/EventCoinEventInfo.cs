/*
 * Describes a coin event loaded from a SystemEventCoinEventTable, reusing GameEventInfoBase's code
 * and date fields. AddEventCoinEventInfo sets eventCode and then calls UpdateEventInfo, which
 * overwrites the dates, the text lists, the sprite names and the get/use types; it can be called
 * again to refresh. IsRunningEvent and PossibleRunningEvent compare startDay and endDay with
 * UtilFunc's current time.
 */
using System;
using System.Collections.Generic;

public class EventCoinEventInfo : GameEventInfoBase
{
	public CoinEventGetType						coinEventGetType;
	public CoinEventUseType						coinEventUseType;


    public List<string> coinName = new List<string>();
	public string coinSpriteName;

    public List<string> eventTitle = new List<string>();
    public List<string> coinEventToolTip = new List<string>();
	public string coocooSprite;

    public EventCoinEventInfo()
	{
	}


	public void AddEventCoinEventInfo( SystemEventCoinEventTable coinEventTable )
	{
		eventCode	= coinEventTable.event_code;
		UpdateEventInfo(coinEventTable);
	}

	/// <summary>
	/// The lists are cleared and refilled on each call.
	/// </summary>
	public void UpdateEventInfo( SystemEventCoinEventTable coinEventTable )
	{
		startDay	= coinEventTable.start_date;
		endDay		= coinEventTable.end_date;

        int languageNumber = (int)GameConfig.instance.language;

        coinEventToolTip.Clear();
        coinName.Clear();
        eventTitle.Clear();

        for(int i=0; i<coinEventTable.event_title.Length; ++i)
        {
            coinEventToolTip.Add(coinEventTable.event_title[i]);
        }

        for(int i=0; i<coinEventTable.coin_name.Length; ++i)
        {
            coinName.Add(coinEventTable.coin_name[i]);
        }
        
        coinSpriteName = coinEventTable.coin_img;

        for(int i=0; i<coinEventTable.event_title.Length; ++i)
        {
            eventTitle.Add(coinEventTable.event_title[i]);
        }

        coocooSprite = coinEventTable.coocoo_img;

		// The raw event_type and event_use_type integers are cast straight to the enums, with no
		// range check.
		coinEventGetType = (CoinEventGetType)coinEventTable.event_type;
		coinEventUseType = (CoinEventUseType)coinEventTable.event_use_type;
	}

	public bool IsRunningEvent()
	{
		DateTime currentTime = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();

		// Both bounds are inclusive, so a current time exactly equal to startDay or endDay counts
		// as running.
		if(startDay.Ticks > currentTime.Ticks)
		{
			return false;
		}

		if(endDay.Ticks < currentTime.Ticks)
		{
			return false;
		}

		return true;
	}







	public bool PossibleRunningEvent()
	{
		DateTime currentTime = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();

		// True only while the event is scheduled but not yet begun. Once startDay is reached it
		// returns false, whether the event is running or has ended.
		if(startDay.Ticks > currentTime.Ticks)
		{
			return true;
		}

		return false;
	}
}
