/*
 * Runs the game's periodic timers from one Unity Update loop. Each timer pairs a remaining-seconds
 * count with a reference timestamp from GameRule.totalSecond, and
 * GameRule.instance.IsExpiredUpdateTime decides when it has run out. On expiry a handler sends a
 * request or resets data, then restarts its countdown with the full period, or with retryTime
 * where the send reports failure. StartSchduling must run first to stamp the references and
 * compute the next weekly PVP refresh. SetLeftTimeToUTCMidnight seeds the UTC midnight countdown.
 * Several handlers act only in the lobby scene.
 */
using UnityEngine;
using System;

public class GameScheduler : MonoBehaviour
{
	/// <summary>
	/// Full period of the on-time event refresh in seconds, so 1800 means it repeats every 30
	/// minutes.
	/// </summary>
	const int GameEventUpdateTime = 1800;		// 게임 이벤트 갱신 시간
	const int LivePacketTime = 60;			// 라이브 패킷 전송 시간

    /// <summary>
    /// 기본 이벤트 시간.( 10분)
    /// </summary>
    const int TimeEventDefaultTime = 600;

	/// <summary>
	/// Shared retry delay in seconds, used whenever a send call returns false.
	/// </summary>
	public const int retryTime = 60;
	
	double timeToMidNightElapsedTime;
    int _leftTimeToUpdateDailyData;

	/// <summary>
	/// Setting the remaining time also stamps the reference to the current totalSecond, so the
	/// countdown is measured from the moment of assignment.
	/// </summary>
	public int leftTimeToUpdateDailyData
	{
		get { return _leftTimeToUpdateDailyData; }
		set
		{
			_leftTimeToUpdateDailyData = value;
			timeToMidNightElapsedTime = GameRule.totalSecond;
		}
	}

	double eventUpdateElapsedTime;
	int leftEventUpdateElapsedTime;

	double livePacketElapsedTime;

	private double timeEventElapsedTime;
    private int _leftTimeEvent;
    /// <summary>
    /// Because the countdown starts at -1, UpdateDataMidnightInULT depends on IsExpiredUpdateTime
    /// to decide what a negative count means.
    /// </summary>
    private int _leftTimeToMidnightInULT = -1;	// -1은 사용하지 않는 상태.

	private double timeToMidnightElapsedTimeInULT;


    public int leftTimeEvent
    {
        get
        {
            return _leftTimeEvent;
        }

        set
        {
            _leftTimeEvent = value;
            timeEventElapsedTime = GameRule.totalSecond;
        }
    }
    public int leftTimeToMidnightInULT
	{
		get{ return _leftTimeToMidnightInULT; }
		set{
			_leftTimeToMidnightInULT = value;
			timeToMidnightElapsedTimeInULT = GameRule.totalSecond;	//현재 시간을 기록한다.
		}
	}

	// EventManager에서 이벤트 시간을 매일 갱신하는데 사용하는 타이머
	double LeftTimeEventCheckDay;
	/// <summary>
	/// Interval in seconds, not days: UpdateEventDay calls BuildNextEventTime roughly every 2
	/// seconds.
	/// </summary>
	const int TimeEventCheckDay = 2;

	DateTime utcNextMidnight;
	float _leftTimeToUTCMidnight;
	double pastCalcUTCMidnight;

	public float leftTimeToUTCMidnight
	{
		get { return _leftTimeToUTCMidnight; }
	}

	/// <summary>
	/// Holds the next weekly refresh after conversion to local time, and is compared by raw ticks
	/// in UpdateOnRefreshPVP.
	/// </summary>
	DateTime _refreshPVPTime;		// PVP 리프레쉬 시간(로컬 타임으로 된 시간)

	public DateTime refreshPVPTime
	{
		get{ return _refreshPVPTime; }
	}

	static GameScheduler _instance;
	public static GameScheduler instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		// If a second scheduler wakes, the last Awake overwrites the static instance.
		_instance = this;
		Clear();
	}

    public void Clear()
    {
    }

    /// <summary>
    /// The daily-data and UTC-midnight countdowns are not initialised here and must be set through
    /// their own setter or method.
    /// </summary>
    public void StartSchduling()
	{
		double currentTime = GameRule.totalSecond;

		timeToMidNightElapsedTime = currentTime;
		// 날짜가 바뀌었는지를 0시에 맞추려면 날짜가 바뀔 때까지 걸린 시간을 계산한다.

		eventUpdateElapsedTime = currentTime;

		livePacketElapsedTime = currentTime;

		timeEventElapsedTime = currentTime;

        LeftTimeEventCheckDay = currentTime;

        leftEventUpdateElapsedTime = GameEventUpdateTime;

        // The first reward request is due 60 seconds after scheduling starts, after which
        // TimeEventDefaultTime applies.
        leftTimeEvent = 60;

        CalcNextRefreshPVPTime();
	}

	void CalcNextRefreshPVPTime()
	{
		// The weekly refresh is Monday at 01:00 UTC. For example, at Monday 00:30 UTC it is the
		// same day at 01:00, and at Monday 03:00 UTC it moves to the following Monday.
		int refreshHour = 1;

		System.DateTime cstNow = UtilFunc.GetUtcNow();
        System.DateTime utcNow = cstNow.ToUniversalTime();

		if(utcNow.DayOfWeek == DayOfWeek.Monday)
		{
            // UTC기준으로 오늘이 월요일 0시 이후라면
			// 오늘 리프레쉬 시간까지 계산하고
            _refreshPVPTime = new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, refreshHour, 0, 0);
            if (utcNow.Hour >= refreshHour)
			{
				// 리프레쉬 시간이 지났다면 다음주 월요일로 맞춘다.
				_refreshPVPTime = _refreshPVPTime.AddDays(7);
			}
		}
		else
		{
			// On other weekdays the day offset returned by FindDayOfWeek is added to today's
			// 01:00.
			int dayOfWeek = UtilFunc.FindDayOfWeek(utcNow, DayOfWeek.Monday);
			_refreshPVPTime = new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, refreshHour, 0, 0);
			_refreshPVPTime = _refreshPVPTime.AddDays(dayOfWeek);
		}

        // The DateTime built above has an unspecified Kind, and ToLocalTime treats that as UTC.
        _refreshPVPTime = _refreshPVPTime.ToLocalTime();
		// As a final guard, if the computed time is not later than now it is pushed a week ahead.
		if(refreshPVPTime.Ticks <= cstNow.Ticks)
		{
			_refreshPVPTime = _refreshPVPTime.AddDays(7);
		}
	}

	public void SetLeftTimeToUTCMidnight(DateTime utcTime)
	{
		// Truncates to the start of the day and adds one day. For example, 22:30:00 gives 5400
		// seconds, while an exact midnight gives 86400.
		utcNextMidnight = new DateTime(utcTime.Year, utcTime.Month, utcTime.Day);
		utcNextMidnight = utcNextMidnight.AddDays(1);

		var delta = utcNextMidnight - utcTime;
		_leftTimeToUTCMidnight = Convert.ToSingle(delta.TotalSeconds);

		pastCalcUTCMidnight = GameRule.totalSecond;
	}

	void Update()
	{
        // 게임씬이 아니면 시간체크 안함
        if (GameApp.instance.gameSceneType == GameSceneType.None)
            return;

        double currentTotalSeconds = GameRule.totalSecond;

		// Order matters only in that every handler receives the same timestamp for this frame.
		UpdateDailyData(currentTotalSeconds);

		UpdateOnTimeEvent(currentTotalSeconds);

		UpdateLivePacket(currentTotalSeconds);

		UpdateTimeEvent(currentTotalSeconds);

		UpdateEventDay(currentTotalSeconds);

		UpdateUTCMidnight(currentTotalSeconds);

		UpdateOnRefreshPVP();

		// 로비에서만 계산한다.
		if(GameApp.instance.gameSceneType == GameSceneType.Lobby)
		{
			UpdateEventCoin();
			UpdatePromotionProgress();
		}
	}

	public void UpdateDataMidnightInULT(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		// IsExpiredUpdateTime returns the new reference point through elapsedTime, and it becomes
		// the start of the next cycle.
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeToMidnightInULT, timeToMidnightElapsedTimeInULT, out elapsedTime) == false)
			return;

		// When no monthly delivery remains, no request is sent, and the timer simply rearms for 24
		// hours.
		if(LordUserManager.instance.lordUser.monthlyDeliveryRemainCount > 0)
		{
			if (NetworkManager.instance.SendRequestMonthlyDelivery())
			{
				timeToMidnightElapsedTimeInULT = elapsedTime;
				_leftTimeToMidnightInULT = 24 * 60 * 60;
			}
			else
			{
				timeToMidnightElapsedTimeInULT = elapsedTime;
				_leftTimeToMidnightInULT = GameScheduler.retryTime;
			}
        }
		else
		{
			timeToMidnightElapsedTimeInULT = elapsedTime;
			_leftTimeToMidnightInULT = 24 * 60 * 60;
		}
	}

	void UpdateDailyData(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeToUpdateDailyData, timeToMidNightElapsedTime, out elapsedTime) == false)
			return;

		// 로비씬이 아니면 스킵함
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

        if (NetworkManager.instance.SendDailyDataUpdate())
		{
			timeToMidNightElapsedTime = elapsedTime;
			_leftTimeToUpdateDailyData = 24 * 60 * 60;
		}
		else
		{
			timeToMidNightElapsedTime = elapsedTime;
			_leftTimeToUpdateDailyData = GameScheduler.retryTime;
		}
	}

	void UpdateOnTimeEvent(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, leftEventUpdateElapsedTime, eventUpdateElapsedTime, out elapsedTime) == false)
			return;

		// 로비씬이 아니면 스킵함
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		// The && short-circuits, so if the table request fails the coin-event request is not sent,
		// and both are retried after 60 seconds.
		if(NetworkManager.instance.SendGetOnTimeEventTable() && NetworkManager.instance.SendGetEventCoinEvent())
		{
			eventUpdateElapsedTime = elapsedTime;
            leftEventUpdateElapsedTime = GameEventUpdateTime;
        }
		else
		{   
			eventUpdateElapsedTime = elapsedTime;
			leftEventUpdateElapsedTime = GameScheduler.retryTime;			
		}
	}

	void UpdateLivePacket(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		// Uses a fixed 60-second period with no retry branch, and the result of SendLive does not
		// affect the schedule.
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, LivePacketTime, livePacketElapsedTime, out elapsedTime) == false)
			return;

		livePacketElapsedTime = elapsedTime;

		// 라이브 패킷 보내도록 요청.
		NetworkManager.instance.SendLive();
	}

	void UpdateTimeEvent(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, _leftTimeEvent, timeEventElapsedTime, out elapsedTime) == false)
			return;

		// 로비씬이 아니면 스킵함
		if (GameApp.instance.gameSceneType != GameSceneType.Lobby)
			return;

		//패킷이 보내졌으면 시간을 갱신.
		if(NetworkManager.instance.SendGetEventReward())
		{
			timeEventElapsedTime = elapsedTime;
            _leftTimeEvent = TimeEventDefaultTime;
		}
		else
		{
			timeEventElapsedTime = elapsedTime;
			_leftTimeEvent = GameScheduler.retryTime;			// 1분 뒤에 다시 보내도록 설정.
		}
	}

	void UpdateEventDay(double currentTotalSeconds)
	{
		double elapsedTime = 0;
		if (GameRule.instance.IsExpiredUpdateTime(currentTotalSeconds, TimeEventCheckDay, LeftTimeEventCheckDay, out elapsedTime) == false)
			return;

		LeftTimeEventCheckDay = elapsedTime;
        // 이벤트 데이 갱신 함수 호출
        EventManager.instance.BuildNextEventTime();
    }

    void UpdateEventCoin()
	{
		EventCoinEventInfo coinEvent = null;

		// Picks the first coin event in list order that reports itself running.
		foreach(var cEvent in EventManager.instance.coinEventList)
		{
			if(cEvent.IsRunningEvent())
			{
				coinEvent = cEvent;
				break;
			}
		}

		if (coinEvent != null && coinEvent.IsRunningEvent())
		{
			// Switches the main event when none is running or when the user's stored coin code
			// differs from the found event, so an unchanged event is not re-applied each frame.
			if (!EventManager.instance.isRunningEvent)
			{
				EventManager.instance.ChangeMainEventInfo(coinEvent);
			}
			else
			{
				if (LordUserManager.instance.lordUser.eventCoinCode != coinEvent.eventCode)
				{
					EventManager.instance.ChangeMainEventInfo(coinEvent);
				}
			}
		}
		else
		{
			// Clears the main event only when no running coin event was found while the manager
			// still reports one running.
			if (coinEvent == null && EventManager.instance.isRunningEvent)
				EventManager.instance.ChangeMainEventInfo(null);
		}

	}

	void UpdateUTCMidnight(double currentTotalSeconds)
	{
		// The delta must be computed before pastCalcUTCMidnight is restamped. Otherwise each frame
		// would subtract zero.
		float delta = Convert.ToSingle(currentTotalSeconds - pastCalcUTCMidnight);

		_leftTimeToUTCMidnight -= delta;
		pastCalcUTCMidnight	= currentTotalSeconds;

		if(leftTimeToUTCMidnight <= 0)
		{
			if(GuildSystemManager.instance != null)
			{
				GuildSystemManager.instance.IsUpdateRewardButton = true;
			}

			// Passing the midnight just reached yields a full 86400-second countdown, and any
			// negative overshoot is discarded.
			SetLeftTimeToUTCMidnight(utcNextMidnight);

            DungeonManager.instance.ResetDaliyData(LimitCountPeriodType.GuildRaid);
            LimitCountManager.instance.ResetDaliyData(LimitCountPeriodType.GuildRaid);
        }	
	}

	void UpdateOnRefreshPVP()
	{
        // 게임씬이 아니면 시간체크 안함
        if (GameApp.instance.gameSceneType == GameSceneType.None)
            return;
        
		// The check returns while the refresh time is still in the future, so the reset and popup
		// below run once per week.
		if(refreshPVPTime.Ticks > UtilFunc.GetUtcNow().Ticks)
			return;
		
		CalcNextRefreshPVPTime();
		
		// PVP 리프레쉬 타임 업데이트
		LimitCountManager.instance.ResetWeekDataOnRefreshPVP();

		// 이벤트 갱신하여 팝업을 띄운다.
		EventGenerator.instance.UpdateEquipExtractPopup(LimitCountEvent.UpdateHonorOnWeek, (long)-1);
    }

    void UpdatePromotionProgress()
	{
		// 프로모션 이벤트가 없으면 처리 안함
        if (PromotionManager.instance.startDate == DateTime.MinValue ||
			PromotionManager.instance.endedDate == DateTime.MinValue)
        {
			return;
        }

        // UTC 기준으로 체크한다
        if (UtilFunc.GetUtcNow().Ticks < PromotionManager.instance.startDate.Ticks ||
            UtilFunc.GetUtcNow().Ticks > PromotionManager.instance.endedDate.Ticks)
        {
            // 프로모션 이벤트가 현재 시간이 적용되지 않음
            EventGenerator.instance.UpdatePromotionProgress(PromotionProgress.Blocked);
        }
        else
        {
			// 이벤트 시작한 시간
			EventGenerator.instance.UpdatePromotionProgress(PromotionProgress.Ongoing);
        }
	}
}
