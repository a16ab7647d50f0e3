/*
 * GameEventInfoBase carries an event code, start and end dates, and a daily duration in ticks
 * shared by event info types. GameEventInfo fills these from an EventTable, along with a region,
 * dungeon, control type, weekday flags and reward rates. UpdateEventInfo copies the fields and
 * then calls BuildNextEventTime, which derives the whole event term, the daily window length and
 * the next start and end times from the current UTC time. IsRunningEvent requires a reward control
 * type, an enabled weekday, a time inside the whole term, and a time inside today's daily window.
 */
using System;
using UnityEngine;


public class GameEventInfoBase
{
	public int			eventCode;
	public DateTime		startDay;
	public DateTime		endDay;
	/// <summary>
	/// Length of one daily window in ticks, set by BuildNextEventTime. It wraps past midnight by
	/// adding one day.
	/// </summary>
	public long			endToStartTicks;
}



public class GameEventInfo : GameEventInfoBase
{
	private int					_regionID;
	protected DateTime			_startTime;
	protected DateTime			_endTime;

	protected DateTime			_startEventTerm;
	protected DateTime			_endEventTerm;
	protected DateTime			_displayendEventTerm;
	protected DateTime			_nextStartTime;
	protected DateTime			_nextEndTime;

	private int					_dungeonID;
	private EventControlType	_controlType;
	/// <summary>
	/// Index 0 is Sunday through 6 for Saturday, matching DayOfWeek's integer values, so callers
	/// index it with (int)DayOfWeek.
	/// </summary>
	private bool[]				dayOfTheWeek    = new bool[7];

	// Reward
	private float				_expRate;
	private float				_goldRate;
	private float				_lordExpRate;
	private float				_manastoneChanceRate;
	private float				_costStaminaRate;
	private float				_heroGene;

	public string				tooltip;



	public GameEventInfo(EventTable eventTable)
	{
		eventCode   = eventTable.idx;
		UpdateEventInfo(eventTable);
	}

	public int regionID
	{
		get {	return _regionID; }
	}

	public DateTime startTime
	{
		get { return _startTime; }
	}

	public DateTime endTime
	{
		get {	return _endTime; }
	}

	public DateTime startEventTerm
	{
		get { return _startEventTerm; }
	}

	public DateTime endEventTerm
	{
		get { return _endEventTerm; }
	}

	public DateTime displayEndEventTerm
	{
		get { return _displayendEventTerm; }
	}

	public DateTime nextStartTime
	{
		get { return _nextStartTime; }
	}

	public DateTime nextEndTime
	{
		get { return _nextEndTime; }
	}

	public int dungeonID
	{
		get {	return _dungeonID; }
	}

	public EventControlType controlType
	{
		get { return _controlType; }
	}

	/// <summary>
	/// Exposes the weekday flags; valid indexes are 0 to 6.
	/// </summary>
	public bool this[int index]
	{
		get { return dayOfTheWeek[index]; }
	}

	public float expRate
	{
		get { return _expRate; }
	}

	public float goldRate
	{
		get { return _goldRate; }
	}    

	public float lordExpRate
	{
		get { return _lordExpRate; }
	}

	public float manastoneChanceRate
	{
		get { return _manastoneChanceRate; }
	}
	
	public float costStaminaRate
	{
		get { return _costStaminaRate; }
	}

	public float heroGene
	{
		get { return _heroGene; }
	}


	public void UpdateEventInfo(EventTable eventTable)
	{
		_regionID           = DataFunc.ConvertHexU32(eventTable.region_code);
		_dungeonID			= DataFunc.ConvertHexU32(eventTable.dungeon_code);
		_controlType        = (EventControlType)eventTable.control_type;
		startDay			= eventTable.start_date;

		// Both _startTime and _endTime take end_date's calendar day. This makes _endTime.Ticks
		// minus _startTime.Ticks in BuildNextEventTime purely the time-of-day difference.
		_startTime			= new DateTime(eventTable.end_date.Year, eventTable.end_date.Month, eventTable.end_date.Day, 
										   eventTable.start_time.Hour, eventTable.start_time.Minute, eventTable.start_time.Second);
        endDay				= eventTable.end_date;

		_endTime			= new DateTime(eventTable.end_date.Year, eventTable.end_date.Month, eventTable.end_date.Day, 
										   eventTable.end_time.Hour, eventTable.end_time.Minute, eventTable.end_time.Second);

		dayOfTheWeek[0]		= eventTable.sunday;
		dayOfTheWeek[1]		= eventTable.monday;
		dayOfTheWeek[2]		= eventTable.tuesday;
		dayOfTheWeek[3]		= eventTable.wednesday;
		dayOfTheWeek[4]		= eventTable.thursday;
		dayOfTheWeek[5]		= eventTable.friday;
		dayOfTheWeek[6]		= eventTable.saturday;

		_expRate				= eventTable.main_crs_exp_rate;
		_goldRate				= eventTable.main_gold_rate;
		_lordExpRate			= eventTable.main_lord_exp_rate;
		_manastoneChanceRate	= eventTable.main_manastone_rate;		
		_heroGene				= eventTable.main_gene_rate;
		_costStaminaRate		= eventTable.cost_stamina_rate;

		tooltip = eventTable.tooltip;

		BuildNextEventTime();
	}

	public void BuildNextEventTime()
	{
		DateTime currentTime	= UtilFunc.GetUtcNow();

		// 하루 단위의 이벤트 기간을 생성한다.
		_startEventTerm		= new DateTime(startDay.Year, startDay.Month, startDay.Day, _startTime.Hour, _startTime.Minute, _startTime.Second);
		_endEventTerm		= new DateTime(endDay.Year, endDay.Month, endDay.Day, _endTime.Hour, _endTime.Minute, _endTime.Second);

		// The check looks only at the hour, so for example endDay the 10th with end_time 00:30
		// becomes an end term of the 11th at 00:30.
		if( _endEventTerm.Hour == 0 ) // 종료시간이 0시면 다음날 0시가 등록된 상황
		{
			_endEventTerm = _endEventTerm.AddDays(1);
		}
		
		// EndTime, 는 Server 보상 처리 Margin으로 출력용 이벤트 종료시는 Margin 시간을 추가한 시간을 사용한다.
		_displayendEventTerm  = _endEventTerm.AddMinutes( EventManager.instance.midnightOffsetMinute );

		// Each rebuild also stores the current UTC day of the month on the shared EventManager.
		EventManager.instance.updateEventDay = currentTime.Day;

		// Event Start Time 과 Event End Time의 Duration(Tick단위) 에 해당하는 값이다.
		endToStartTicks = _endTime.Ticks - _startTime.Ticks;
		// Example: a start of 22:00 and an end of 02:00 give minus 20 hours; adding one day gives
		// a 4 hour window.
		if( endToStartTicks <= 0 ) // 종료시간이 시작시간 이전이면 다음날 종료
		{
			endToStartTicks += TimeSpan.TicksPerDay;
		}

		// 이벤트 시간이 종료된 상황이면 다음 이벤트 시간을 계산한다.
		if( _endEventTerm.Ticks < currentTime.Ticks ) // 이벤트 종료
		{
			_nextStartTime		= startEventTerm;
			_nextEndTime		= _nextStartTime.AddTicks(endToStartTicks);
		}
		else
		if( startEventTerm.Ticks > currentTime.Ticks  ) // 이벤트 시작 예약
		{
			// 시작 대기 상황이다.
			_nextStartTime		= startEventTerm;
			_nextEndTime		= _nextStartTime.AddTicks(endToStartTicks);
		}
		else
		{
			// 금일 이벤트 진행 중임으로 다음 시작 ~ 종료 시간을 계산한다.
			int     nextDay;
			// The search starts with today (diff 0), so if today's weekday is enabled the next
			// start falls on today. For example, on a Wednesday with only Friday enabled, nextDay
			// is 2.
			bool    bResult = GetNextEventDayOfWeek( currentTime, out nextDay );
			if( false == bResult ) // 추가된 이벤트가 없는 상황이다.
			{
				// 현재일 + 10년을 이벤트 최대 날짜로 한다.
				_nextStartTime		= currentTime.AddYears(10);
				_nextEndTime        = _nextStartTime.AddTicks(endToStartTicks);
				return;
			}					

			if( 0 != nextDay )
			{
				// 오늘 진행중인 이벤트를 빼면 이벤트가 없으니 다음 이벤트시간을 검색한다.
				currentTime = currentTime.AddDays(nextDay);
			}
		
			_nextStartTime		= new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, startEventTerm.Hour, startEventTerm.Minute, startEventTerm.Second);
			_nextEndTime		= _nextStartTime.AddTicks(endToStartTicks);
		}
	}

	private bool GetNextEventDayOfWeek(DateTime currentTime, out int nextDay)
	{
		int     startDayIndex   = (int)currentTime.DayOfWeek;
		nextDay			        = 0;

		// Checks at most seven days, wrapping from Saturday (6) back to Sunday (0).
		for( int diff = 0; diff < 7; diff ++ )
		{
			if( dayOfTheWeek[startDayIndex] )
			{
				nextDay = diff;
				return true;
			}

			if( 6 == startDayIndex )
			{
				startDayIndex = 0;
			}
			else
			{
				startDayIndex++;
			}
		}

		return false;
	}

	/// <summary>
	/// Requires both an id match and a valid id, then defers to IsRunningEvent's time checks.
	/// </summary>
	public bool IsValueEventDungeon(int dungeonID)
	{
		if (_dungeonID != dungeonID)
			return false;

		if (Global.IsInvalidValue(_dungeonID))
			return false;

		return IsRunningEvent();
	}

	public bool IsValidEventRegion(int RegionID)
	{
		if (_regionID != RegionID)
			return false;

		if (Global.IsInvalidValue(_regionID))
			return false;
		
		return IsRunningEvent();
	}

    public bool IsRunningEvent()
    {
        // Uses EventManager's event clock, whereas BuildNextEventTime uses UtilFunc.GetUtcNow.
        DateTime currentTime = EventManager.instance.GetEventUtcNow();

        switch (_controlType)
        {
           // DungeonOff, and any control type not listed here, reports not running.
           case EventControlType.DungeonOff:
            return false;

           case EventControlType.TimeAndReward:
           case EventControlType.Reward:
                {
	                if( false == dayOfTheWeek[(int)currentTime.DayOfWeek] )
	                {
	                	return false;
	                }
                    
        	        if( _startEventTerm.Ticks > currentTime.Ticks )
        	        {
        	        	return false;
        	        }
            
        	        if( _endEventTerm.Ticks < currentTime.Ticks ) // 이벤트 종료
        	        {
        	        	return false;
        	        }

					// The daily window is anchored to today's date at the term's start time of
					// day. Example: start 09:00 and end 18:00 give a 9 hour window, so 12:00
					// returns true and 19:00 returns false.
					DateTime currentEventStartTime	= new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, _startEventTerm.Hour, _startEventTerm.Minute, _startEventTerm.Second);
					DateTime currentEventEndTime    = currentEventStartTime.AddTicks(endToStartTicks);

					if(currentEventStartTime.Ticks > currentTime.Ticks) // 이벤트 시작 예약
					{
						return false;
					}
					
					if(currentEventEndTime.Ticks < currentTime.Ticks) // 이벤트 종료
					{
						return false;
					}

					return true;
                }
        }

        return false;
    }
}
