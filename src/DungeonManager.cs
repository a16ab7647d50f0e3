using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the dungeon and region the player has chosen, the clear records the server sent, and the
/// lookups over the dungeon, region and route tables that the dungeon windows share.
/// </summary>
public class DungeonManager
{
	// singleton
	private static readonly DungeonManager _instance = new DungeonManager();

	public static DungeonManager instance
	{
		get { return _instance; }
	}

	#region Variable_Member

	private DungeonData _curDungeon = null;
	private RegionData _curRegion = null;
	private List<RouteData> _routeDatas = new List<RouteData>();
	private List<DungeonMonsterRaceInfo> _monsterList = new List<DungeonMonsterRaceInfo>();

	/// <summary>
	/// Clear records by exact dungeon id; every mission of a dungeon has its own id.
	/// </summary>
	private Dictionary<int, DungeonClear> _dungeonClears = new Dictionary<int, DungeonClear>();
	private Dictionary<int, RegionClear> _regionClears = new Dictionary<int, RegionClear>();

	/// <summary>
	/// Dungeons started in this session, for IsPlayedDungeon and IsClearFailedDungeon.
	/// </summary>
	private HashSet<int> _playedDungeons = new HashSet<int>();

	/// <summary>
	/// Open daily and lost island dungeons that the player has not looked at yet, and the ones
	/// already seen (kept on the device).
	/// </summary>
	private List<int> _newOpenDungeons = new List<int>();
	private HashSet<int> _seenOpenDungeons = null;
	private const string SeenOpenDungeonKey = "DungeonManager_SeenOpenDungeon";

	private bool _isShownLostIslandAlram = false;

	public int recentDungeonDetail = -1;
	public int regionRefill = -1;
	public int targetMaterialDungeonID = -1;
	public ServerResourceType guildRaidResourceType = ServerResourceType.None;

	#endregion // Variable_Member

	private DungeonManager()
	{
	}

	#region Property

	public DungeonData curDungeon
	{
		get { return _curDungeon; }
	}

	public int curDungeonId
	{
		get { return (_curDungeon != null) ? _curDungeon.dgId : -1; }
	}

	public RegionData curRegion
	{
		get { return _curRegion; }
	}

	public int curRegionId
	{
		get { return (_curRegion != null) ? _curRegion.regionId : -1; }
	}

	/// <summary>
	/// The mission of the chosen dungeon, from its miNo column; None without a dungeon.
	/// </summary>
	public DungeonMissionType curDungeonMission
	{
		get
		{
			if (_curDungeon == null)
				return DungeonMissionType.None;
			return (DungeonMissionType)_curDungeon.miNo;
		}
	}

	public int curMissionNo
	{
		get { return (_curDungeon != null) ? (int)_curDungeon.miNo : -1; }
	}

	/// <summary>
	/// The turn limit of the chosen dungeon: the mission table's limit where the dungeon has a
	/// mission row, otherwise the dungeon's own end turn.
	/// </summary>
	public int curMissionTurn
	{
		get
		{
			if (_curDungeon == null)
				return -1;

			MissionData missionData = MissionDataManager.GetData(_curDungeon.dgId);
			if (missionData != null && missionData.turnlimit > 0)
				return missionData.turnlimit;

			return _curDungeon.endTurn;
		}
	}

	/// <summary>
	/// Monsters of the chosen dungeon, one entry per kind with its count.
	/// </summary>
	public List<DungeonMonsterRaceInfo> monsterList
	{
		get { return _monsterList; }
	}

	public int curMonsterCount
	{
		get
		{
			int count = 0;
			for (int i = 0; i < _monsterList.Count; ++i)
			{
				count += _monsterList[i].count;
			}
			return count;
		}
	}

	/// <summary>
	/// Routes of the chosen region in table order, hidden dungeons left out.
	/// </summary>
	public List<RouteData> routeDatas
	{
		get { return _routeDatas; }
	}

	/// <summary>
	/// The furthest dungeon of the story that the player can enter: the last story route whose
	/// previous dungeon is cleared. -1 before the tables load.
	/// </summary>
	public int lastDungeonId
	{
		get
		{
			RouteData route = GetLastPossibleStoryRoute();
			return (route != null) ? route.dgId : -1;
		}
	}

	public int lastRegionId
	{
		get
		{
			RouteData route = GetLastPossibleStoryRoute();
			return (route != null) ? route.regionId : -1;
		}
	}

	#endregion // Property

	#region Current Dungeon

	/// <summary>
	/// Chooses a dungeon and its region. An unknown id clears the choice.
	/// </summary>
	public void SetCurrentDungeon(int dungeonID)
	{
		_curDungeon = DungeonDataManager.GetData(dungeonID);
		_monsterList.Clear();

		if (_curDungeon == null)
			return;

		if (_curRegion == null || _curRegion.regionId != _curDungeon.regionId)
		{
			SetCurrentRegion(_curDungeon.regionId);
		}

		GetDungeonMonsterList(_curDungeon, _monsterList);
	}

	/// <summary>
	/// Chooses a region and loads its routes. -1 or an unknown id clears the region.
	/// </summary>
	public void SetCurrentRegion(int regionID)
	{
		_routeDatas.Clear();
		_curRegion = Global.IsValidValue(regionID) ? RegionDataManager.GetData(regionID) : null;

		if (_curRegion == null)
			return;

		_routeDatas.AddRange(RouteDataManager.GetRoutesInRegion(regionID, true, true));
	}

	public bool IsEqaulCurRegionID(int regionID)
	{
		return curRegionId == regionID;
	}

	public DungeonType GetCurrentDungeonType()
	{
		if (_curDungeon == null)
			return DungeonType.None;

		return (DungeonType)_curDungeon.dgType;
	}

	public bool IsCurrentDungeonType(DungeonType dungeonType)
	{
		return GetCurrentDungeonType() == dungeonType;
	}

	/// <summary>
	/// NormalDungeon for a dungeon of the story regions, null for any other dungeon.
	/// </summary>
	public DungeonStageType? GetDungoenMissionType(int dungeonID)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
			return null;

		RegionData region = RegionDataManager.GetData(data.regionId);
		if (region == null || (RegionType)region.regionType != RegionType.Normal)
			return null;

		return DungeonStageType.NormalDungeon;
	}

	/// <summary>
	/// Event dungeons give the potential bonus to team damage; they are the lost island regions.
	/// </summary>
	public bool IsPotentialBonusDamageRegion()
	{
		if (_curRegion == null)
			return false;

		return (RegionType)_curRegion.regionType == RegionType.LostIsland;
	}

	/// <summary>
	/// The monsters of a dungeon, one entry per monster row with the number of spawns of that
	/// creature. Monster ids carry their dungeon id in the first six hex digits; a mission
	/// dungeon without monsters of its own uses those of its first mission.
	/// </summary>
	public static void GetDungeonMonsterList(DungeonData dungeonData, List<DungeonMonsterRaceInfo> monsterList)
	{
		if (dungeonData == null || monsterList == null)
			return;

		CollectMonsters(dungeonData.dgId, monsterList);
		if (monsterList.Count == 0)
		{
			int mainID = GameRule.GetDungeonIDAsMissionNo(dungeonData.dgId, 0);
			if (mainID != dungeonData.dgId)
				CollectMonsters(mainID, monsterList);
		}
	}

	private static void CollectMonsters(int dungeonID, List<DungeonMonsterRaceInfo> monsterList)
	{
		MonsterData[] datas = MonsterDataManager.instance.data;
		for (int i = 0; i < datas.Length; ++i)
		{
			MonsterData data = datas[i];
			if (data == null)
				continue;

			GameRule.MonsterNumberingInfo numbering = GameRule.GetMonsterNumbering(data.monsterId);
			if (numbering.dungeonID != dungeonID)
				continue;

			DungeonMonsterRaceInfo found = monsterList.Find(e => e.monsterData.creatureid == data.creatureid);
			if (found != null)
			{
				found.count++;
				continue;
			}

			DungeonMonsterRaceInfo info = new DungeonMonsterRaceInfo();
			info.monsterData = data;
			info.count = 1;
			monsterList.Add(info);
		}
	}

	#endregion // Current Dungeon

	#region Start

	/// <summary>
	/// True when the chosen dungeon can be entered now: stamina and clear limits, as
	/// GameRule.CanPlayDungeon checks them.
	/// </summary>
	public bool IsEnableStartGame(bool isShowAlarm = false)
	{
		if (_curDungeon == null)
			return false;

		return GameRule.CanPlayDungeon(_curDungeon.dgId, isShowAlarm);
	}

	/// <summary>
	/// True when the lord has the stamina the dungeon costs. Otherwise the shop guidance for
	/// stamina opens when isShowGuidance is set, and false is returned.
	/// </summary>
	public bool CheckAndChargeStamina(DungeonData dungeonData, bool isShowGuidance)
	{
		if (dungeonData == null)
			return false;

		int cost = GameRule.GetDungeonCost(dungeonData);
		if (LordUserManager.instance.lordUser.stamina >= cost)
			return true;

		if (isShowGuidance)
		{
			ShopManager.instance.CheckCostAndGuidanceShop(CostType.Stamina, cost, ShopPopupMessage.None);
		}
		return false;
	}

	/// <summary>
	/// Asks the server to start the chosen dungeon. False when no request was sent: no dungeon,
	/// a game already running, full inventories or too little stamina.
	/// </summary>
	public bool StartGame()
	{
		if (_curDungeon == null)
			return false;

		if (LordUserManager.instance.lordUser.dungeonKey != 0)
			return false;

		if (InventoryMonsterManager.instance.canReceive == false)
		{
			ShopManager.instance.ProcessAskExpandMonsterInven();
			return false;
		}
		if (InventoryEquipmentManager.instance.canReceive == false)
		{
			ShopManager.instance.ProcessAskExpandEquipmentInven();
			return false;
		}
		if (CheckAndChargeStamina(_curDungeon, true) == false)
			return false;

		SoundManager.PlaySFX(UISoundType.Button_GoDungeon, GUIManager.instance.gameObject);

		// Recommended mercenaries are requested only when fewer than 3 are held.
		bool recommandMercenary = FriendManager.instance.GetCount(FriendType.DungeonRecommendMercenary) < 3;

		_playedDungeons.Add(_curDungeon.dgId);

		RegionType regionType = (_curRegion != null) ? (RegionType)_curRegion.regionType : RegionType.Normal;
		if (regionType == RegionType.Defense || regionType == RegionType.DefenseNormal)
		{
			return NetworkManager.instance.SendDefenseStartGame(_curDungeon.dgId, recommandMercenary);
		}

		return NetworkManager.instance.SendStartGame(_curDungeon.dgId, recommandMercenary);
	}

	/// <summary>
	/// Keeps how the entry is paid and opens the mercenary choice of the guild raid; the choice
	/// sends the start request.
	/// </summary>
	public void StartGuildRaid(ServerResourceType resourceType)
	{
		guildRaidResourceType = resourceType;

		if (_curDungeon == null)
			return;

		_playedDungeons.Add(_curDungeon.dgId);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryCreatureSmall);
		InventoryCreatureSmallGUI window = GUIManager.instance.GetWindow(WindowType.InventoryCreatureSmall) as InventoryCreatureSmallGUI;
		if (window != null)
		{
			window.SetInventoryType(SmallInventoryType.GuildRaidMercenary);
		}
		GUIManager.instance.OpenWindow(WindowType.InventoryCreatureSmall);
	}

	#endregion // Start

	#region Clear Records

	/// <summary>
	/// Replaces every dungeon clear record with the server's list.
	/// </summary>
	public void SetClearStageInfo(List<ClearStageInfo> clearStageInfos)
	{
		_dungeonClears.Clear();
		if (clearStageInfos == null)
			return;

		for (int i = 0; i < clearStageInfos.Count; ++i)
		{
			UpdateClearStage(clearStageInfos[i]);
		}
	}

	/// <summary>
	/// Adds or updates the record of one cleared dungeon.
	/// </summary>
	public DungeonClear UpdateClearStage(ClearStageInfo info)
	{
		if (info == null)
			return null;

		int dungeonID = DataFunc.ConvertHexU32(info.dg_code);
		DungeonClear clear;
		if (_dungeonClears.TryGetValue(dungeonID, out clear))
		{
			clear.UpdateDungeonClear(info);
		}
		else
		{
			clear = new DungeonClear(info);
			_dungeonClears.Add(dungeonID, clear);
		}
		UpdateRegionProgress(dungeonID);
		return clear;
	}

	/// <summary>
	/// Sets the daily clear count of a dungeon from the server's limit count record.
	/// </summary>
	public DungeonClear AddDungeonClear(DailyCountInfo dailyCountInfo)
	{
		if (dailyCountInfo == null)
			return null;

		int dungeonID = DataFunc.ConvertHexU32(dailyCountInfo.daily_code);
		DungeonClear clear;
		if (_dungeonClears.TryGetValue(dungeonID, out clear))
		{
			clear.UpdateDungeonClear(dailyCountInfo);
		}
		else
		{
			clear = new DungeonClear(dailyCountInfo);
			_dungeonClears.Add(dungeonID, clear);
		}
		return clear;
	}

	/// <summary>
	/// The clear state of a region, made when missing; the caller then sets its daily clear count.
	/// Null for no region.
	/// </summary>
	public RegionClear AddRegionClearData(RegionData regionData)
	{
		if (regionData == null)
			return null;

		return GetRegionClear(regionData.regionId);
	}

	public DungeonClear GetDungeonClear(int dungeonID)
	{
		DungeonClear clear;
		if (_dungeonClears.TryGetValue(dungeonID, out clear))
			return clear;

		return null;
	}

	/// <summary>
	/// The clear state of a region, made on first request with its progress. Null only for a
	/// region that is not in the table.
	/// </summary>
	public RegionClear GetRegionClear(int regionID)
	{
		RegionClear regionClear;
		if (_regionClears.TryGetValue(regionID, out regionClear))
			return regionClear;

		RegionData regionData = RegionDataManager.GetData(regionID);
		if (regionData == null)
			return null;

		List<DungeonData> dungeonList = GetDungeonsInRegion(regionID);
		regionClear = new RegionClear(regionData, dungeonList.Count);
		regionClear.dungeonList = dungeonList;
		_regionClears.Add(regionID, regionClear);
		CalcRegionProgress(regionClear);
		return regionClear;
	}

	private void UpdateRegionProgress(int dungeonID)
	{
		DungeonData data = DungeonDataManager.GetData(dungeonID);
		if (data == null)
			return;

		RegionClear regionClear;
		if (_regionClears.TryGetValue(data.regionId, out regionClear))
		{
			CalcRegionProgress(regionClear);
		}
	}

	/// <summary>
	/// Share of the region's dungeons cleared, from 0 to 1.
	/// </summary>
	private void CalcRegionProgress(RegionClear regionClear)
	{
		if (regionClear.dungeonList == null || regionClear.dungeonList.Count == 0)
		{
			regionClear.progressRate = 0f;
			return;
		}

		int clearCount = 0;
		for (int i = 0; i < regionClear.dungeonList.Count; ++i)
		{
			if (isClearDungeon(regionClear.dungeonList[i].dgId, false))
				clearCount++;
		}
		regionClear.progressRate = (float)clearCount / regionClear.dungeonList.Count;
	}

	/// <summary>
	/// Zeroes the clear counts that the server resets with the given period.
	/// </summary>
	public void ResetDaliyData(LimitCountPeriodType periodType)
	{
		foreach (DungeonClear clear in _dungeonClears.Values)
		{
			if (clear.limitCountPeriod != periodType)
				continue;
			clear.clearCount = 0;
			clear.rechargeClearCount = 0;
		}

		foreach (RegionClear regionClear in _regionClears.Values)
		{
			if (regionClear.limitCountPeriod != periodType)
				continue;
			regionClear.clearCount = 0;
			regionClear.rechargeClearCount = 0;
		}
	}

	/// <summary>
	/// With isMissionID the id is checked as it is. Otherwise a dungeon also counts as cleared
	/// when its first mission is.
	/// </summary>
	public bool isClearDungeon(int dungeonID, bool isMissionID = false)
	{
		if (Global.IsInvalidValue(dungeonID))
			return false;

		if (_dungeonClears.ContainsKey(dungeonID))
			return true;

		if (isMissionID)
			return false;

		int mainID = GameRule.GetDungeonIDAsMissionNo(dungeonID, 0);
		return mainID != dungeonID && _dungeonClears.ContainsKey(mainID);
	}

	/// <summary>
	/// True when every dungeon of the region is cleared in the given mission.
	/// </summary>
	public bool IsClearRegion(int regionID, DungeonMissionType missionType)
	{
		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(regionID, true, true);
		if (routes.Count == 0)
			return false;

		for (int i = 0; i < routes.Count; ++i)
		{
			int missionID = GameRule.GetDungeonIDAsMissionNo(routes[i].dgId, (byte)missionType);
			if (isClearDungeon(missionID, true) == false)
				return false;
		}
		return true;
	}

	public bool IsPlayedDungeon(int dungeonID)
	{
		return _playedDungeons.Contains(dungeonID) || isClearDungeon(dungeonID, false);
	}

	/// <summary>
	/// True for a dungeon the player has started in this session but not cleared.
	/// </summary>
	public bool IsClearFailedDungeon(int dungeonID)
	{
		return _playedDungeons.Contains(dungeonID) && isClearDungeon(dungeonID, false) == false;
	}

	/// <summary>
	/// Forgets every record, for example on logout.
	/// </summary>
	public void Clear()
	{
		_curDungeon = null;
		_curRegion = null;
		_routeDatas.Clear();
		_monsterList.Clear();
		_dungeonClears.Clear();
		_regionClears.Clear();
		_playedDungeons.Clear();
		_newOpenDungeons.Clear();
		_isShownLostIslandAlram = false;
		recentDungeonDetail = -1;
		regionRefill = -1;
		targetMaterialDungeonID = -1;
		guildRaidResourceType = ServerResourceType.None;
	}

	#endregion // Clear Records

	#region Regions and Routes

	/// <summary>
	/// Dungeons of a region in table order, hidden dungeons left out.
	/// </summary>
	public List<DungeonData> GetDungeonsInRegion(int regionID)
	{
		List<DungeonData> list = new List<DungeonData>();
		DungeonData[] datas = DungeonDataManager.instance.data;
		for (int i = 0; i < datas.Length; ++i)
		{
			DungeonData data = datas[i];
			if (data == null || data.regionId != regionID)
				continue;
			if ((DungeonType)data.dgType == DungeonType.Hide)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// Regions of one kind in table order. Without isAll only the regions that can be entered now
	/// are listed.
	/// </summary>
	public List<RegionData> GetRegionAsRegionGroup(RegionType regionType, bool isAll = false)
	{
		List<RegionData> list = new List<RegionData>();
		RegionData[] datas = RegionDataManager.instance.data;
		for (int i = 0; i < datas.Length; ++i)
		{
			RegionData data = datas[i];
			if (data == null || (RegionType)data.regionType != regionType)
				continue;
			if (isAll == false && GameRule.PossibleEnterRegion(data.regionId, false) == false)
				continue;

			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// The region after the given one among the regions of its kind, or -1 at the last.
	/// </summary>
	public int NextRegionAtRegionID(int regionID)
	{
		return NeighbourRegion(regionID, 1);
	}

	/// <summary>
	/// The region before the given one among the regions of its kind, or -1 at the first.
	/// </summary>
	public int PreviousRegionAtRegionID(int regionID)
	{
		return NeighbourRegion(regionID, -1);
	}

	private int NeighbourRegion(int regionID, int step)
	{
		RegionData region = RegionDataManager.GetData(regionID);
		if (region == null)
			return -1;

		List<RegionData> group = GetRegionAsRegionGroup((RegionType)region.regionType, true);
		int index = group.FindIndex(e => e.regionId == regionID);
		if (index < 0)
			return -1;

		index += step;
		if (index < 0 || index >= group.Count)
			return -1;

		return group[index].regionId;
	}

	/// <summary>
	/// The last dungeon of a region that can be entered: the last route whose previous dungeon is
	/// cleared (the first route needs none). -1 when the region has no route.
	/// </summary>
	public int GetLastPossibleDungeonInRegion(int regionID, bool isSkipHideDungeon = false)
	{
		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(regionID, isSkipHideDungeon, true);
		int result = -1;
		for (int i = 0; i < routes.Count; ++i)
		{
			RouteData route = routes[i];
			if (i == 0 || Global.IsInvalidValue(route.predgId) || isClearDungeon(route.predgId, false))
			{
				result = route.dgId;
			}
			else
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The dungeon whose route follows the chosen dungeon, or -1.
	/// </summary>
	public int GetNextDungeon()
	{
		if (_curDungeon == null)
			return -1;

		int baseID = GameRule.GetDungeonIDAsMissionNo(_curDungeon.dgId, 0);
		RouteData[] routes = RouteDataManager.instance.data;
		for (int i = 0; i < routes.Length; ++i)
		{
			RouteData route = routes[i];
			if (route == null)
				continue;
			if (route.predgId == _curDungeon.dgId || route.predgId == baseID)
				return route.dgId;
		}
		return -1;
	}

	private RouteData GetLastPossibleStoryRoute()
	{
		RouteData result = null;
		RouteData[] routes = RouteDataManager.instance.data;
		for (int i = 0; i < routes.Length; ++i)
		{
			RouteData route = routes[i];
			if (route == null)
				continue;

			RegionData region = RegionDataManager.GetData(route.regionId);
			if (region == null || (RegionType)region.regionType != RegionType.Normal)
				continue;

			DungeonData data = DungeonDataManager.GetData(route.dgId);
			if (data == null || (DungeonType)data.dgType == DungeonType.Hide)
				continue;

			if (Global.IsInvalidValue(route.predgId) || isClearDungeon(route.predgId, false))
				result = route;
		}
		return result;
	}

	#endregion // Regions and Routes

	#region Missions

	/// <summary>
	/// How many missions a dungeon has: the mission ids from the given one (mission 0) up to 3
	/// that exist in the dungeon table.
	/// </summary>
	public int GetDungeonMissionCount(int missionNo)
	{
		int count = 0;
		for (int i = 0; i < 4; ++i)
		{
			int missionID = GameRule.GetDungeonIDAsMissionNo(missionNo, i);
			if (DungeonDataManager.GetData(missionID) == null)
				break;
			count++;
		}
		return count;
	}

	/// <summary>
	/// True when the map has a dungeon for the mission that carries mission texts.
	/// </summary>
	public bool IsExsitSubMission(string mapPrefeb, DungeonMissionType missionType)
	{
		DungeonData data = FindMissionDungeon(mapPrefeb, missionType);
		if (data == null)
			return false;

		return MissionDataManager.GetData(data.dgId) != null;
	}

	/// <summary>
	/// The mission texts of the map's dungeon for a mission, one line each. {0} in a text takes
	/// the turn limit when one is given. Empty when the mission has no texts.
	/// </summary>
	public string GetChallengeQuestInfo(string mapPrefeb, DungeonMissionType missionType, int endTurn = -1)
	{
		DungeonData data = FindMissionDungeon(mapPrefeb, missionType);
		if (data == null)
			return string.Empty;

		MissionData missionData = MissionDataManager.GetData(data.dgId);
		if (missionData == null)
			return string.Empty;

		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		AppendMissionText(builder, missionData.missionDisc1, endTurn);
		AppendMissionText(builder, missionData.missionDisc2, endTurn);
		AppendMissionText(builder, missionData.missionDisc3, endTurn);
		return builder.ToString();
	}

	private void AppendMissionText(System.Text.StringBuilder builder, int missionDisc, int endTurn)
	{
		if (Global.IsInvalidValue(missionDisc) || missionDisc == 0)
			return;

		string text = StringTableManager.GetStringAtValue(DataFunc.ConverHexToDec(missionDisc));
		if (string.IsNullOrEmpty(text))
			return;

		if (endTurn >= 0 && text.Contains("{0}"))
			text = string.Format(text, endTurn);

		if (builder.Length > 0)
			builder.Append("\n");
		builder.Append(text);
	}

	private DungeonData FindMissionDungeon(string mapPrefeb, DungeonMissionType missionType)
	{
		if (string.IsNullOrEmpty(mapPrefeb))
			return null;

		DungeonData[] datas = DungeonDataManager.instance.data;
		for (int i = 0; i < datas.Length; ++i)
		{
			DungeonData data = datas[i];
			if (data == null || data.mapPrefeb != mapPrefeb)
				continue;
			if ((DungeonMissionType)data.miNo == missionType)
				return data;
		}
		return null;
	}

	#endregion // Missions

	#region New Open Dungeons

	/// <summary>
	/// Lists the daily and lost island dungeons that can be entered now and that the player has
	/// not seen yet.
	/// </summary>
	public void MakeNewOpenDungeonList()
	{
		LoadSeenOpenDungeons();
		_newOpenDungeons.Clear();

		AddNewOpenDungeons(RegionType.DailyDungeon);
		AddNewOpenDungeons(RegionType.LostIsland);
		AddNewOpenDungeons(RegionType.Defense);
		AddNewOpenDungeons(RegionType.DefenseNormal);
	}

	private void AddNewOpenDungeons(RegionType regionType)
	{
		List<RegionData> regions = GetRegionAsRegionGroup(regionType, false);
		for (int i = 0; i < regions.Count; ++i)
		{
			List<DungeonData> dungeons = GetDungeonsInRegion(regions[i].regionId);
			for (int j = 0; j < dungeons.Count; ++j)
			{
				int dungeonID = dungeons[j].dgId;
				if (_seenOpenDungeons.Contains(dungeonID) || _newOpenDungeons.Contains(dungeonID))
					continue;
				_newOpenDungeons.Add(dungeonID);
			}
		}
	}

	public bool IsNewOpenDungeon(int dungeonID)
	{
		return _newOpenDungeons.Contains(dungeonID);
	}

	public bool IsNewOpenRegion(int regionID)
	{
		for (int i = 0; i < _newOpenDungeons.Count; ++i)
		{
			DungeonData data = DungeonDataManager.GetData(_newOpenDungeons[i]);
			if (data != null && data.regionId == regionID)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Marks a dungeon as seen; SaveNewDungeonCurrent keeps that on the device.
	/// </summary>
	public void RemoveNewOpenDungeonList(int dungeonID)
	{
		LoadSeenOpenDungeons();
		_newOpenDungeons.Remove(dungeonID);
		_seenOpenDungeons.Add(dungeonID);
	}

	public void SaveNewDungeonCurrent()
	{
		LoadSeenOpenDungeons();

		List<string> codes = new List<string>();
		foreach (int dungeonID in _seenOpenDungeons)
		{
			codes.Add(dungeonID.ToString("X"));
		}
		PlayerPrefs.SetString(SeenOpenDungeonKey, string.Join(",", codes.ToArray()));
		PlayerPrefs.Save();
	}

	private void LoadSeenOpenDungeons()
	{
		if (_seenOpenDungeons != null)
			return;

		_seenOpenDungeons = new HashSet<int>();
		string saved = PlayerPrefs.GetString(SeenOpenDungeonKey, string.Empty);
		if (string.IsNullOrEmpty(saved))
			return;

		string[] codes = saved.Split(',');
		for (int i = 0; i < codes.Length; ++i)
		{
			int dungeonID = DataFunc.ConvertHexU32(codes[i]);
			if (Global.IsValidValue(dungeonID))
				_seenOpenDungeons.Add(dungeonID);
		}
	}

	/// <summary>
	/// Once a session, tells the player when the lost island is listed but none of its dungeons
	/// can be played now.
	/// </summary>
	public void OpenLostIslandAlramPopup()
	{
		if (_isShownLostIslandAlram)
			return;

		List<RegionData> regions = GetRegionAsRegionGroup(RegionType.LostIsland, false);
		if (regions.Count == 0)
			return;

		for (int i = 0; i < regions.Count; ++i)
		{
			List<DungeonData> dungeons = GetDungeonsInRegion(regions[i].regionId);
			for (int j = 0; j < dungeons.Count; ++j)
			{
				if (GameRule.CanPlayDungeon(dungeons[j].dgId, false))
					return;
			}
		}

		_isShownLostIslandAlram = true;
		AlarmManager.instance.AlarmClientMessage(ClientMessage.NonePossibleDungeonInLostIsland);
	}

	#endregion // New Open Dungeons
}
