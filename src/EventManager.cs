using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the server's events: the coin events (with their reward and equipment success tables)
/// and the game events that raise rewards in regions and dungeons. The coin event running now is
/// the main event that the lobby shows.
/// </summary>
public class EventManager
{
	// singleton
	private static readonly EventManager _instance = new EventManager();

	public static EventManager instance
	{
		get { return _instance; }
	}

	#region Variable_Member

	private List<EventCoinEventInfo> _coinEventList = new List<EventCoinEventInfo>();
	private List<EventCoinRewardInfo> _coinRewardList = new List<EventCoinRewardInfo>();
	private List<EventCoinEquipSuccessInfo> _coinEquipSuccessList = new List<EventCoinEquipSuccessInfo>();
	private List<GameEventInfo> _gameEventList = new List<GameEventInfo>();

	private EventCoinEventInfo _mainCoinEvent = null;

	/// <summary>
	/// Index of the coin event tables the client holds; the server sends new tables only when its
	/// index differs.
	/// </summary>
	public int eventCoinEventTableIdx = 0;

	/// <summary>
	/// Minutes added to midnight for the server's day change and the shown end of events.
	/// </summary>
	public int midnightOffsetMinute = 0;

	/// <summary>
	/// Day of the month the event times were last built on.
	/// </summary>
	public int updateEventDay = -1;

	private const string CoinEventCacheFile = "EventCoinEventCache";
	private const string CoinRewardCacheFile = "EventCoinRewardCache";
	private const string CoinEquipSuccessCacheFile = "EventCoinEquipSuccessCache";
	private const string CoinEventTableIdxKey = "EventCoinEventTableIdx";

	#endregion // Variable_Member

	private EventManager()
	{
	}

	#region Property

	public List<EventCoinEventInfo> coinEventList
	{
		get { return _coinEventList; }
	}

	public List<GameEventInfo> gameEventList
	{
		get { return _gameEventList; }
	}

	public bool isRunningEvent
	{
		get { return _mainCoinEvent != null; }
	}

	public string coinEventSprite
	{
		get { return (_mainCoinEvent != null && _mainCoinEvent.coinSpriteName != null) ? _mainCoinEvent.coinSpriteName : string.Empty; }
	}

	public string coinEventTooltip
	{
		get { return (_mainCoinEvent != null) ? GetLanguageText(_mainCoinEvent.coinEventToolTip) : string.Empty; }
	}

	public string eventTitle
	{
		get { return (_mainCoinEvent != null) ? GetLanguageText(_mainCoinEvent.eventTitle) : string.Empty; }
	}

	/// <summary>
	/// The text of the game's language from a list ordered like VALRITOLanguage; the first entry
	/// when the list is shorter.
	/// </summary>
	private string GetLanguageText(List<string> texts)
	{
		if (texts == null || texts.Count == 0)
			return string.Empty;

		int index = (int)GameConfig.instance.language;
		if (index < 0 || index >= texts.Count)
			index = 0;

		return texts[index];
	}

	#endregion // Property

	#region Coin Event

	public void EventCoinClear()
	{
		_coinEventList.Clear();
		_coinRewardList.Clear();
		_coinEquipSuccessList.Clear();
	}

	public void AddEventInfo(EventCoinEventInfo eventInfo)
	{
		if (eventInfo != null)
			_coinEventList.Add(eventInfo);
	}

	public void AddEventRewardInfo(EventCoinRewardInfo rewardInfo)
	{
		if (rewardInfo != null)
			_coinRewardList.Add(rewardInfo);
	}

	public void AddEventEquipSuccessInfo(EventCoinEquipSuccessInfo equipSuccessInfo)
	{
		if (equipSuccessInfo != null)
			_coinEquipSuccessList.Add(equipSuccessInfo);
	}

	/// <summary>
	/// Makes the first running coin event the main event, or none.
	/// </summary>
	public void SetCurrentEventCoin()
	{
		EventCoinEventInfo running = null;
		for (int i = 0; i < _coinEventList.Count; ++i)
		{
			if (_coinEventList[i].IsRunningEvent())
			{
				running = _coinEventList[i];
				break;
			}
		}
		ChangeMainEventInfo(running);
	}

	/// <summary>
	/// Sets the main coin event (null for none), records its code on the lord and tells the
	/// windows that the coin event changed.
	/// </summary>
	public void ChangeMainEventInfo(EventCoinEventInfo coinEvent)
	{
		_mainCoinEvent = coinEvent;

		LordUser lordUser = LordUserManager.instance.lordUser;
		if (lordUser != null)
		{
			lordUser.eventCoinCode = (coinEvent != null) ? coinEvent.eventCode : -1;
		}

		EventGenerator.instance.UpdateEventCoinChangeState(coinEvent != null ? CoinEventStateType.ChangeEvent : CoinEventStateType.NotExistEvent);
	}

	/// <summary>
	/// The running main coin event when the coin can be used for that purpose, otherwise null.
	/// </summary>
	public EventCoinEventInfo GetCoinEventInfo(CoinEventUseType useType)
	{
		if (IsValidCoinUseEvent(useType) == false)
			return null;

		return _mainCoinEvent;
	}

	/// <summary>
	/// The running coin event whose coin is gained that way (in a dungeon or on an expedition);
	/// null when none is. The coin events are not tied to a region or a dungeon, so every region
	/// and dungeon (-1: any) gets the main event.
	/// </summary>
	public EventCoinEventInfo GetCoinEventInfo(CoinEventGetType getType, int regionID = -1, int dungeonID = -1)
	{
		if (IsValidCoinGetEvent(getType) == false)
			return null;

		return _mainCoinEvent;
	}

	/// <summary>
	/// The coin event with the code, written in decimal or hex; null when none has it.
	/// </summary>
	public EventCoinEventInfo GetCoinEventInfoAtCode(string eventCode)
	{
		if (string.IsNullOrEmpty(eventCode))
			return null;

		int decimalCode;
		bool isDecimal = int.TryParse(eventCode, out decimalCode);
		int hexCode = DataFunc.ConvertHexU32(eventCode);

		for (int i = 0; i < _coinEventList.Count; ++i)
		{
			int code = _coinEventList[i].eventCode;
			if ((isDecimal && code == decimalCode) || code == hexCode)
				return _coinEventList[i];
		}
		return null;
	}

	public EventCoinEventInfo GetCoinEventInfoAtCode(int eventCode)
	{
		for (int i = 0; i < _coinEventList.Count; ++i)
		{
			if (_coinEventList[i].eventCode == eventCode)
				return _coinEventList[i];
		}
		return null;
	}

	/// <summary>
	/// True while a main coin event runs whose coin serves the use.
	/// </summary>
	public bool IsValidCoinUseEvent(CoinEventUseType useType)
	{
		if (_mainCoinEvent == null || _mainCoinEvent.IsRunningEvent() == false)
			return false;

		return (_mainCoinEvent.coinEventUseType & useType) == useType;
	}

	/// <summary>
	/// True while a main coin event runs whose coin is gained that way.
	/// </summary>
	public bool IsValidCoinGetEvent(CoinEventGetType getType)
	{
		if (_mainCoinEvent == null || _mainCoinEvent.IsRunningEvent() == false)
			return false;

		return ((int)_mainCoinEvent.coinEventGetType & (int)getType) == (int)getType;
	}

	/// <summary>
	/// Coins an equipment grade up costs at the enchant count and grade; 0 without a table row.
	/// </summary>
	public int GetCoinEquipGradeNeedCost(int enchantCount, int equipGrade)
	{
		for (int i = 0; i < _coinEquipSuccessList.Count; ++i)
		{
			EventCoinEquipSuccessInfo info = _coinEquipSuccessList[i];
			if (info.baseEquipEnchant == enchantCount)
				return info.GetCost(equipGrade);
		}
		return 0;
	}

	/// <summary>
	/// The time left of the main coin event as text, empty without one.
	/// </summary>
	public string GetCoinEventFuncTime()
	{
		if (_mainCoinEvent == null)
			return string.Empty;

		bool isExpired;
		return GameRule.instance.GetDestTimeString(_mainCoinEvent.endDay, out isExpired);
	}

	public void SaveEventCoinDataCache()
	{
		ES2.Save(UtilFunc.JsonSerialize(_coinEventList), CoinEventCacheFile);
		ES2.Save(UtilFunc.JsonSerialize(_coinRewardList), CoinRewardCacheFile);
		ES2.Save(UtilFunc.JsonSerialize(_coinEquipSuccessList), CoinEquipSuccessCacheFile);
		PlayerPrefs.SetInt(CoinEventTableIdxKey, eventCoinEventTableIdx);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reloads the tables saved by SaveEventCoinDataCache; a missing cache leaves a table empty.
	/// </summary>
	public void LoadEventCoinDataCache()
	{
		if (ES2.Exists(CoinEventCacheFile))
			_coinEventList = UtilFunc.JsonDeserialize<List<EventCoinEventInfo>>(ES2.Load<string>(CoinEventCacheFile)) ?? new List<EventCoinEventInfo>();
		if (ES2.Exists(CoinRewardCacheFile))
			_coinRewardList = UtilFunc.JsonDeserialize<List<EventCoinRewardInfo>>(ES2.Load<string>(CoinRewardCacheFile)) ?? new List<EventCoinRewardInfo>();
		if (ES2.Exists(CoinEquipSuccessCacheFile))
			_coinEquipSuccessList = UtilFunc.JsonDeserialize<List<EventCoinEquipSuccessInfo>>(ES2.Load<string>(CoinEquipSuccessCacheFile)) ?? new List<EventCoinEquipSuccessInfo>();

		if (PlayerPrefs.HasKey(CoinEventTableIdxKey))
			eventCoinEventTableIdx = PlayerPrefs.GetInt(CoinEventTableIdxKey);
	}

	#endregion // Coin Event

	#region Game Event

	/// <summary>
	/// Replaces the game events with the server's tables.
	/// </summary>
	public void SetGameEventTables(List<EventTable> eventTables)
	{
		_gameEventList.Clear();
		if (eventTables == null)
			return;

		for (int i = 0; i < eventTables.Count; ++i)
		{
			AddGameEvent(eventTables[i]);
		}
	}

	/// <summary>
	/// Adds a game event, or updates the one with the same index.
	/// </summary>
	public GameEventInfo AddGameEvent(EventTable eventTable)
	{
		if (eventTable == null)
			return null;

		GameEventInfo info = _gameEventList.Find(e => e.eventCode == eventTable.idx);
		if (info != null)
		{
			info.UpdateEventInfo(eventTable);
			return info;
		}

		info = new GameEventInfo(eventTable);
		_gameEventList.Add(info);
		return info;
	}

	public DateTime GetEventUtcNow()
	{
		return UtilFunc.GetUtcNow();
	}

	/// <summary>
	/// Rebuilds the daily times of every game event for the current day.
	/// </summary>
	public void BuildNextEventTime()
	{
		for (int i = 0; i < _gameEventList.Count; ++i)
		{
			_gameEventList[i].BuildNextEventTime();
		}
	}

	/// <summary>
	/// The running game event for the dungeon, or null.
	/// </summary>
	public GameEventInfo GetEventInfoFromDungeonID(int dungeonID)
	{
		for (int i = 0; i < _gameEventList.Count; ++i)
		{
			GameEventInfo info = _gameEventList[i];
			if (info.IsValueEventDungeon(dungeonID))
				return info;
		}
		return null;
	}

	/// <summary>
	/// The running game event for the region, or null.
	/// </summary>
	public GameEventInfo GetEventInfoFromRegionID(int regionID)
	{
		for (int i = 0; i < _gameEventList.Count; ++i)
		{
			GameEventInfo info = _gameEventList[i];
			if (info.regionID == regionID && info.IsValidEventRegion(regionID))
				return info;
		}
		return null;
	}

	public bool IsValidEventRegion(int regionID, out GameEventInfo eventInfo)
	{
		eventInfo = GetEventInfoFromRegionID(regionID);
		return eventInfo != null;
	}

	/// <summary>
	/// With isRunning, true while any region event runs; otherwise true when any region event is
	/// known.
	/// </summary>
	public bool IsHaveAnyEventRegion(bool isRunning)
	{
		for (int i = 0; i < _gameEventList.Count; ++i)
		{
			GameEventInfo info = _gameEventList[i];
			if (Global.IsInvalidValue(info.regionID))
				continue;
			if (isRunning == false || info.IsRunningEvent())
				return true;
		}
		return false;
	}

	/// <summary>
	/// The event of the region that runs now (time line Operating), or else the one that starts
	/// next. Null when the region has none; the time line is then any value but Operating.
	/// </summary>
	public GameEventInfo GetNearEvent(int regionID, out EventTimeLineType timeLineType)
	{
		GameEventInfo nearEvent = null;
		for (int i = 0; i < _gameEventList.Count; ++i)
		{
			GameEventInfo info = _gameEventList[i];
			if (info.regionID != regionID)
				continue;

			if (info.IsRunningEvent())
			{
				timeLineType = EventTimeLineType.Operating;
				return info;
			}

			if (nearEvent == null || info.nextStartTime < nearEvent.nextStartTime)
				nearEvent = info;
		}

		timeLineType = unchecked((EventTimeLineType)(-1));
		return nearEvent;
	}

	#endregion // Game Event
}
