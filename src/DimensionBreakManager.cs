/*
 * Keeps the player's state for a staged team battle mode: a four-slot team, one tracked stage with
 * its opponent team, and stamina and combo counters. The team and stage are saved to an encrypted
 * JSON file per game server and lord. Entering the mode loads that file, or builds a fallback from
 * the strongest living creatures. It then picks a random dungeon in the region and asks the server
 * for a match; the SetDimensionStageInfo overloads store the reply and save it. After a fight,
 * SendGameResult folds the battlefield HP/MP into stored stats, unless the player gave up, and
 * saves before reporting to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DimensionBreakManager
{
	public const int COST_PER_BREAK = 1;

	private DimensionBreakInfo _myDimensionBreakInfo = new DimensionBreakInfo ();
	private DimensionStaminaInfo _myDimensionStaminaInfo = new DimensionStaminaInfo ();
	private DimensionTeamManager _myDimensionTeam = new DimensionTeamManager ();
	public DimensionBreakInfo myDimensionBreakInfo { get { return _myDimensionBreakInfo; } }
	public DimensionStaminaInfo myDimensionStaminaInfo { get { return _myDimensionStaminaInfo; } }
	public DimensionTeamManager myDimensionTeam { get { return _myDimensionTeam; } }

	/// <summary>
	/// {0} is the hash code of the game server URL and {1} the lord ID, so each server and lord
	/// pair gets its own file.
	/// </summary>
	static readonly string SAVE_FILE_PATH_FORMAT = Global.defaultDataPath + "/{0}.{1}.DimensionBreak.json";
	/// <summary>
	/// Appended to the full save path; SavePlayDataToFile writes here first and FlushSaveFile then
	/// moves the result over the main file.
	/// </summary>
	static readonly string TEMP_FILE_EXT = ".temp";
	/// <summary>
	/// A loaded file whose version differs is treated like a corrupt one: it is deleted and
	/// replaced by fallback data.
	/// </summary>
	static readonly int FILE_FORMAT_VERSION = 1;
	/// <summary>
	/// Built anew on every access from the current server URL and lord, so it follows whichever
	/// lord LordUserManager holds at that moment.
	/// </summary>
	string SaveFilePath { get { return string.Format (SAVE_FILE_PATH_FORMAT, NetworkDefine.urlGameServer.GetHashCode (), LordUserManager.instance.lordData.lordID); } }

	/// <summary>
	/// The one stage record this manager keeps; GetDimensionStageInfo returns it only when its
	/// stage number matches the one asked for.
	/// </summary>
	DimensionStageInfo _dimensionStageInfo = new DimensionStageInfo ();
	/// <summary>
	/// Shape of the save file; CreatePlayDataForSave fills it from the live team and stage, and
	/// CreatePlayDataForFallback fills it with an empty stage.
	/// </summary>
	public class PlayData
	{
		/// <summary>
		/// Each new PlayData gets the current version, and deserialization overwrites it with the
		/// file's value, which is how LoadPlayDataFromFile detects old files.
		/// </summary>
		public int fileFormatVersion = FILE_FORMAT_VERSION;
		/// <summary>
		/// Instance IDs of the team slots, with -1 for an empty slot, as GetMyBestDimensionTeam and
		/// ArrangeMyDimensionTeamWithSurvivorOnly build them.
		/// </summary>
		public long[] myDimensionTeam;
		public DimensionStageInfo.Data stageInfoData;
		public PVPMonsterManager.Data oppDimensionTeamData;
		public DimensionMonsterManager.StatData oppDimensionTeamStatData;
	}
	public DimensionStageInfo dimensionStageInfo { get { return _dimensionStageInfo; } }
	/// <summary>
	/// Either the same object as _dimensionStageInfo or null; StartGame, SendGameResult,
	/// ApplyGameResult and RematchingCurrentStageAsync dereference it, so a stage must be current
	/// before they run.
	/// </summary>
	private DimensionStageInfo _currentDimensionStageInfo;
	public DimensionStageInfo currentDimensionStageInfo { get { return _currentDimensionStageInfo; } }

	/// <summary>
	/// Eager singleton: the private constructor runs at type initialization, so
	/// EventGenerator.instance must already exist then.
	/// </summary>
	static readonly DimensionBreakManager _instance = new DimensionBreakManager ();
	public static DimensionBreakManager instance { get { return _instance; } }

	/// <summary>
	/// Set just before the start request is sent, and by RestoreBasisInfo, so repeated StartGame
	/// calls send nothing; FinishGame, OnStartGameFailed and Shutdown clear it.
	/// </summary>
	private bool _isPlaying;

	DimensionBreakManager ()
	{
		EventGenerator.instance.OnDimensionBreakMatchingPPRefreshEvent += OnEventDimensionBreakMatchingPPRefresh;
	}

	/// <summary>
	/// Empties all held state but leaves the save file alone, so a later OnEnterDungeonList can
	/// load the saved progress again.
	/// </summary>
	public void Shutdown ()
	{
		_myDimensionBreakInfo.SetData (new DimensionBreakInfo.Data ());
		_myDimensionStaminaInfo.SetData (new DimensionStaminaInfo.Data ());
		_myDimensionTeam.Clear ();

		_dimensionStageInfo.SetData (new DimensionStageInfo.Data (), new PVPMonsterManager.Data (), new DimensionMonsterManager.StatData ());
		_currentDimensionStageInfo = null;

		_isPlaying = false;
	}

	/// <summary>
	/// Server stat list parked by CacheCreatureDimentionStatInfo until InitMyDimensionBreakInfo
	/// applies it; null means nothing is pending.
	/// </summary>
	List<HeroesInfo> _myCreatureStatInfos;
	public void InitMyDimensionBreakInfo ()
	{
		// The list is applied once and then cleared, so repeated calls do nothing until new data
		// is cached; entries whose creature is not in the inventory are skipped.
		if (_myCreatureStatInfos != null) {
			foreach (var creatureStatInfo in _myCreatureStatInfos) {
				InventoryCreatureData targetInventoryCreatureData = InventoryCreatureManager.instance.GetItem (creatureStatInfo.crs_idx);
				if (targetInventoryCreatureData != null)
					targetInventoryCreatureData.SetDimensionStat (creatureStatInfo);
			}
			_myCreatureStatInfos = null;
		}
	}
	/// <summary>
	/// Resets the mode's stats on every inventory creature, not only on team members.
	/// </summary>
	public void ReinitMyDimensionBreakInfo ()
	{
		foreach (var inventoryCreatureData in InventoryCreatureManager.instance.items) {
			inventoryCreatureData.ResetDimensionStat ();
		}
	}

	/// <summary>
	/// Fallback team: living creatures sorted by combat power, highest first, with the top four IDs
	/// taken in order. With only two survivors, A at 900 and B at 700, the result is {A, B, -1,
	/// -1}.
	/// </summary>
	private long[] GetMyBestDimensionTeam ()
	{
		long[] retMembers = new long[] { -1, -1, -1, -1 };
		List<InventoryCreatureData> sortedInventoryCreatureDatas = new List<InventoryCreatureData> ();
		foreach (var inventoryCreatureData in InventoryCreatureManager.instance.items) {
			// Creatures at zero HP in this mode are left out of the fallback team.
			if (inventoryCreatureData.dimensionHp == 0)
				continue;
			sortedInventoryCreatureDatas.Add (inventoryCreatureData);
		}
		// e2.CompareTo(e1) reverses the natural order, giving a descending sort.
		sortedInventoryCreatureDatas.Sort ((InventoryCreatureData e1, InventoryCreatureData e2) => {
			float e1CP = GameRule.GetCombatPower (e1);
			float e2CP = GameRule.GetCombatPower (e2);
			return e2CP.CompareTo (e1CP);
		});
		int loopCount = Mathf.Min (4, sortedInventoryCreatureDatas.Count);
		for (int i = 0; i < loopCount; ++i) {
			retMembers [i] = sortedInventoryCreatureDatas [i].instanceId;
		}

		return retMembers;
	}

	public void SetMyDimensionBreakInfo (int comboCount, int rematchCount)
	{
		var temp = new DimensionBreakInfo.Data ();
		temp.comboCount = comboCount;
		temp.rematchCount = rematchCount;
		_myDimensionBreakInfo.SetData (temp);
	}
	/// <summary>
	/// A null response leaves the old stamina data in place. The maximum is fixed at 1, and the
	/// local game clock is stored next to the server's left_seconds.
	/// </summary>
	public void SetMyDimensionStaminaInfo (Result_UPDATE_RESET_COUNT rawMyDimensionStaminaInfo)
	{
		if (rawMyDimensionStaminaInfo == null)
			return;

		var temp = new DimensionStaminaInfo.Data ();
		temp.curValue = rawMyDimensionStaminaInfo.potion_count;
		temp.maxValue = 1;
		temp.remainTimeForUpdate = rawMyDimensionStaminaInfo.left_seconds;
		temp.syncTimeWithServer = GameRule.totalSecond;

		_myDimensionStaminaInfo.SetData (temp);
	}
	/// <summary>
	/// Same as SetMyDimensionStaminaInfo, but the remaining time is 0 and the sync time is -1
	/// instead of a clock reading.
	/// </summary>
	public void ResetMyDimensionStaminaInfo (Result_REQ_RESET_PENETRATION rawMyDimensionStaminaInfo)
	{
		if (rawMyDimensionStaminaInfo == null)
			return;

		var temp = new DimensionStaminaInfo.Data ();
		temp.curValue = rawMyDimensionStaminaInfo.potion_count;
		temp.maxValue = 1;
		temp.remainTimeForUpdate = 0;
		temp.syncTimeWithServer = -1;

		_myDimensionStaminaInfo.SetData (temp);
	}

	/// <summary>
	/// Keeps each living member in its own slot and turns every other slot into -1, with no
	/// compaction. For example, {5, 8, 9, -1} with creature 8 at 0 HP becomes {5, -1, 9, -1}. The
	/// team is set and saved only if some slot changed.
	/// </summary>
	public void ArrangeMyDimensionTeamWithSurvivorOnly ()
	{
		long[] newMyDimensionTeam = { -1, -1, -1, -1 };
		bool isDirty = false;
		for (int slotIndex = 0; slotIndex < myDimensionTeam.maxTeamMemberCount; ++slotIndex) {
			var creatureData = myDimensionTeam.GetCreatureDataAt (slotIndex);
			if (creatureData != null) {
				// A slot whose creature no longer resolves to inventory data also ends up as -1.
				if (creatureData.dimensionHp != 0)
					newMyDimensionTeam [slotIndex] = creatureData.instanceId;
			}
			if (newMyDimensionTeam [slotIndex] != myDimensionTeam.members [slotIndex])
				isDirty = true;
		}
		if (isDirty) {
			myDimensionTeam.SetMembers (newMyDimensionTeam);
			SavePlayDataToFile ();
		}
	}

	/// <summary>
	/// Any region other than 1280 sends the GUI back to the main lobby. Loading the file before
	/// starting lets StartDimensionBreakAsync continue from the saved stage through
	/// currentDimensionStageInfo.
	/// </summary>
	public void OnEnterDungeonList (int regionId)
	{
		if (regionId != 1280) {
			GUIManager.instance.dungeonGUIManager.ReturnMainLobby ();
			return;
		}

		LoadPlayDataFromFile ();
		StartDimensionBreakAsync ();
	}

	/// <summary>
	/// ResetPlayData leaves stage -1, so there is no current stage and StartDimensionBreakAsync
	/// begins again at stage 1 in a random dungeon.
	/// </summary>
	public void RestartDimensionBreakAsync ()
	{
		ResetPlayData ();
		StartDimensionBreakAsync ();
	}

	/// <summary>
	/// Chooses the stage to request. With no current stage, stage 1 in a random dungeon; for a
	/// cleared stage that is not final, the next stage in a new random dungeon; otherwise the same
	/// stage and dungeon. For example, stage 3 cleared and not final requests stage 4. The reply
	/// arrives later through SetDimensionStageInfo.
	/// </summary>
	public void StartDimensionBreakAsync ()
	{
		int stageNo = 1;
		int dungeonId = GetRandomDimensionStageDungeonId ();
		// The random pick happens even when the saved dungeon later replaces it, so a region with
		// no dungeons stops the request in every case.
		if (dungeonId == -1)
			return;

		var curDimensionStageInfo = currentDimensionStageInfo;
		if (curDimensionStageInfo != null) {
			if (curDimensionStageInfo.isClear && !curDimensionStageInfo.isFinalStage) {
				stageNo = curDimensionStageInfo.stageNo + 1;
			} else {
				stageNo = curDimensionStageInfo.stageNo;
				dungeonId = curDimensionStageInfo.dungeonId;
			}
		}

		// The CP sent is the top four of the whole inventory, not the CP of the current team.
		float myTeamCP = GetMyBestDimensionTeamCP ();
		NetworkManager.instance.SendReqDimensionStageMatching (stageNo, dungeonId, myTeamCP, false);
	}

	/// <summary>
	/// Requests a new opponent for the same stage and dungeon; a current stage must be set before
	/// this is called.
	/// </summary>
	public void RematchingCurrentStageAsync ()
	{
		float myTeamCP = GetMyBestDimensionTeamCP ();
		NetworkManager.instance.SendReqDimensionStageRematching (_currentDimensionStageInfo.stageNo, _currentDimensionStageInfo.dungeonId, myTeamCP);
	}

	/// <summary>
	/// UnityEngine.Random.Range with integers excludes its upper bound, so the index is 0 to
	/// Count-1. An empty region shows a message box and returns -1.
	/// </summary>
	int GetRandomDimensionStageDungeonId ()
	{
		List<DungeonData> dungeons = DungeonManager.instance.GetDungeonsInRegion (1280);
		if (dungeons.Count == 0) {
			MessageBoxData tabMB = new MessageBoxData ();
			tabMB.messageText = string.Format ("No any dungeon exist in DimensionBreak region : {0}", 1280);
			tabMB.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen (ref tabMB);
			return -1;
		}
		return dungeons [UnityEngine.Random.Range (0, dungeons.Count)].dgId;
	}
	/// <summary>
	/// Sums the four highest combat powers in the inventory, knocked-out creatures included. Powers
	/// 10, 40, 30, 20 and 50 give 50+40+30+20 = 140; fewer than four sums all of them, and an empty
	/// inventory gives 0.
	/// </summary>
	float GetMyBestDimensionTeamCP ()
	{
		List<float> myCPs = new List<float> ();
		foreach (var inventoryCreatureData in InventoryCreatureManager.instance.items) {
			myCPs.Add (GameRule.GetCombatPower (inventoryCreatureData));
		}
		myCPs.Sort ((float e1, float e2) => {
			return e2.CompareTo (e1);
		});

		int loopCount = Mathf.Min (4, myCPs.Count);
		float totalMyCP = 0;
		for (int loopIndex = 0; loopIndex < loopCount; ++loopIndex) {
			totalMyCP += myCPs [loopIndex];
		}
		return totalMyCP;
	}

	/// <summary>
	/// Builds the stage, the opponent team and the opponent's starting stats from a match reply,
	/// replaces the single stage record and saves it; isNeedToNewStageDirection is raised when the
	/// caller passes isContinue false.
	/// </summary>
	public void SetDimensionStageInfo (Result_REQ_STAGE_MATCHING rawDimensionStageInfo, bool isContinue)
	{
		if (rawDimensionStageInfo == null)
			return;

		var stageInfoData = new DimensionStageInfo.Data ();
		stageInfoData.stageNo = rawDimensionStageInfo.stage;
		stageInfoData.dungeonId = DataFunc.ConvertHexU32 (rawDimensionStageInfo.dg_code);
		stageInfoData.isContinue = true;
		stageInfoData.isClear = rawDimensionStageInfo.is_clear == 1;

		var oppDimensionTeamData = new PVPMonsterManager.Data ();
		oppDimensionTeamData.userId = rawDimensionStageInfo.matched_lord_idx;
		oppDimensionTeamData.nickName = rawDimensionStageInfo.nick_name;
		oppDimensionTeamData.lordLevel = rawDimensionStageInfo.level;

		// The list is taken over by reference, so the crs_idx rewrite below also changes the
		// reply's own creature entries.
		oppDimensionTeamData.creatureInfos = rawDimensionStageInfo.creatures;
		if (oppDimensionTeamData.creatureInfos != null) {
			// Every opponent creature gets a locally generated instance ID, and this has to run
			// before CreateDefaultCreatureStatInfos so that the stat entries carry the new IDs.
			for (int loopIndex = 0; loopIndex < oppDimensionTeamData.creatureInfos.Count; ++loopIndex) {
				oppDimensionTeamData.creatureInfos [loopIndex].crs_idx = GameRule.instance.GenerateInstanceID ();
			}
		}

		oppDimensionTeamData.creatureEquipmentInfos = rawDimensionStageInfo.equipments;
		oppDimensionTeamData.creatureCostumeInfos = rawDimensionStageInfo.costumes;
		oppDimensionTeamData.creatureRetentionCostumeInfos = rawDimensionStageInfo.all_costumes;
		oppDimensionTeamData.lordMasteryInfos = rawDimensionStageInfo.lord_mastery;
		oppDimensionTeamData.soulGears = rawDimensionStageInfo.soulgears;
		oppDimensionTeamData.retentionSoulGears = rawDimensionStageInfo.all_soulgears;

		var oppDimensionTeamStatData = new DimensionMonsterManager.StatData ();
		oppDimensionTeamStatData.creatureStatInfos = CreateDefaultCreatureStatInfos (rawDimensionStageInfo.creatures);

		_dimensionStageInfo.SetData (stageInfoData, oppDimensionTeamData, oppDimensionTeamStatData);
		_dimensionStageInfo.isNeedToNewStageDirection = !isContinue;

		SavePlayDataToFile ();
	}
	/// <summary>
	/// Rematch reply handling: the same mapping as the matching overload, except the stage is
	/// always marked uncleared and the new-stage direction flag is left as it was.
	/// </summary>
	public void SetDimensionStageInfo (Result_REQ_STAGE_REMATCHING rawDimensionStageInfo)
	{
		if (rawDimensionStageInfo == null)
			return;

		var stageInfoData = new DimensionStageInfo.Data ();
		stageInfoData.stageNo = rawDimensionStageInfo.stage;
		stageInfoData.dungeonId = DataFunc.ConvertHexU32 (rawDimensionStageInfo.dg_code);
		stageInfoData.isContinue = true;
		stageInfoData.isClear = false;

		var oppDimensionTeamData = new PVPMonsterManager.Data ();
		oppDimensionTeamData.userId = rawDimensionStageInfo.matched_lord_idx;
		oppDimensionTeamData.nickName = rawDimensionStageInfo.nick_name;
		oppDimensionTeamData.lordLevel = rawDimensionStageInfo.level;

		oppDimensionTeamData.creatureInfos = rawDimensionStageInfo.creatures;
		if (oppDimensionTeamData.creatureInfos != null) {
			for (int loopIndex = 0; loopIndex < oppDimensionTeamData.creatureInfos.Count; ++loopIndex) {
				oppDimensionTeamData.creatureInfos [loopIndex].crs_idx = GameRule.instance.GenerateInstanceID ();
			}
		}

		oppDimensionTeamData.creatureEquipmentInfos = rawDimensionStageInfo.equipments;
		oppDimensionTeamData.creatureCostumeInfos = rawDimensionStageInfo.costumes;
		oppDimensionTeamData.creatureRetentionCostumeInfos = rawDimensionStageInfo.all_costumes;
		oppDimensionTeamData.lordMasteryInfos = rawDimensionStageInfo.lord_mastery;
		oppDimensionTeamData.soulGears = rawDimensionStageInfo.soulgears;
		oppDimensionTeamData.retentionSoulGears = rawDimensionStageInfo.all_soulgears;

		var oppDimensionTeamStatData = new DimensionMonsterManager.StatData ();
		oppDimensionTeamStatData.creatureStatInfos = CreateDefaultCreatureStatInfos (rawDimensionStageInfo.creatures);

		_dimensionStageInfo.SetData (stageInfoData, oppDimensionTeamData, oppDimensionTeamStatData);

		SavePlayDataToFile ();
	}

	/// <summary>
	/// Returns one entry per creature with its crs_idx and hp and mp of -1, unlike the 0 that
	/// ApplyGameResult writes for a defeated creature. A null list returns null, and an empty list
	/// returns an empty one.
	/// </summary>
	List<HeroesInfo> CreateDefaultCreatureStatInfos (List<CreatureInfo> creatures)
	{
		if (creatures == null)
			return null;

		var retList = new List<HeroesInfo> (creatures.Count);
		foreach (var each in creatures) {
			var temp = new HeroesInfo ();

			temp.crs_idx = each.crs_idx;
			temp.hp = -1;
			temp.mp = -1;

			retList.Add (temp);
		}
		return retList;
	}

	public DimensionStageInfo GetDimensionStageInfo (int stageNo)
	{
		// A stage or dungeon of -1 is the fallback's marker for having no stage, so nothing is
		// returned then.
		if (_dimensionStageInfo.stageNo == -1 || _dimensionStageInfo.dungeonId == -1)
			return null;

		if (_dimensionStageInfo.stageNo == stageNo)
			return _dimensionStageInfo;

		return null;
	}

	public bool IsAllClear ()
	{
		if (_dimensionStageInfo.stageNo == -1 || _dimensionStageInfo.dungeonId == -1)
			return false;

		return _dimensionStageInfo.isFinalStage && _dimensionStageInfo.isClear;
	}

	/// <summary>
	/// Cleared count is stageNo, or stageNo-1 if the stage is not yet cleared: stage 5 cleared
	/// gives 5, stage 5 uncleared gives 4, and the fallback's -1 gives -2, clamped to 0.
	/// </summary>
	public int GetClearedDimensionStageCount ()
	{
		return Mathf.Max (0, _dimensionStageInfo.stageNo - (_dimensionStageInfo.isClear ? 0 : 1));
	}

	/// <summary>
	/// Sets the current stage to null when the held stage does not have this number.
	/// </summary>
	public void SetCurrentDimensionStageInfo (int stageNo)
	{
		_currentDimensionStageInfo = GetDimensionStageInfo (stageNo);
	}

	/// <summary>
	/// Does nothing if a game is in progress, if the team cannot play (message box) or if the
	/// lord's stamina is 999 or more (alarm). Only after these checks pass does it mark the game as
	/// playing and send the start request.
	/// </summary>
	public void StartGame ()
	{
		if (_isPlaying)
			return;

		if (!_myDimensionTeam.isPlayableTeamComposition) {
			MessageBoxData mb = new MessageBoxData ();
			mb.messageText = StringTableManager.GetString (MessageBoxType.DimensionTeamNotPlayable);
			mb.messageBoxButtonType = MessageBoxShowType.OK;
			MessageBoxManager.instance.RequestOpen (ref mb);
			return;
		}

		if (999 <= LordUserManager.instance.lordUser.stamina) {
			AlarmManager.instance.AlarmClientMessage (ClientMessage.LordNoticeMaxStaminaInPVP);
			return;
		}

		_isPlaying = true;

		NetworkManager.instance.SendReqDimensionGameStart (
			_currentDimensionStageInfo.oppDimensionTeam.userId,
			_currentDimensionStageInfo.stageNo,
			_currentDimensionStageInfo.dungeonId
		);
	}

	/// <summary>
	/// Only clears the in-progress flag; HP/MP and clear state are applied through SendGameResult.
	/// </summary>
	public void FinishGame (bool isWin)
	{
		_isPlaying = false;
	}

	/// <summary>
	/// ApplyGameResult runs first so the HP/MP sent below reflect the battle. On a give-up, stored
	/// stats, clear state and the save file stay unchanged, and the stored HP/MP are sent as they
	/// are. Empty slots are left out of the list.
	/// </summary>
	public void SendGameResult (bool isWin, bool isGiveUp)
	{
		if (!isGiveUp) {
			ApplyGameResult (isWin);
		}

		List<HeroesInfo> myHP_MPInfos = new List<HeroesInfo> ();
		for (int slotIndex = 0; slotIndex < _myDimensionTeam.maxTeamMemberCount; ++slotIndex) {
			var creatureData = _myDimensionTeam.GetCreatureDataAt (slotIndex);
			if (creatureData != null) {
				var heroesInfo = new HeroesInfo ();
				heroesInfo.crs_idx = creatureData.instanceId;
				heroesInfo.hp = creatureData.dimensionHp;
				heroesInfo.mp = creatureData.dimensionMp;
				myHP_MPInfos.Add (heroesInfo);
			}
		}
		int stageNo = _currentDimensionStageInfo.stageNo;
		float oppTeamCP = _currentDimensionStageInfo.oppDimensionTeam.GetTeamCP ();

		NetworkManager.instance.SendReqDimensionGameResult (
			DungeonManager.instance.curDungeonId,
			LordUserManager.instance.lordUser.dungeonKey,
			LordUserManager.instance.lordData.lordGauge,
			isWin,
			stageNo,
			oppTeamCP,
			myHP_MPInfos,
			AbusingScoreManager.instance.abusingScore,
			StatChangeTraceLogManager.instance.CompressedTraceLog ()
		);
	}

	/// <summary>
	/// For each slot index, writes battlefield HP/MP back into both teams' stored stats, then
	/// updates the stage's clear state and saves.
	/// </summary>
	void ApplyGameResult (bool isWin)
	{
		for (int slotIndex = 0; slotIndex < _myDimensionTeam.maxTeamMemberCount; ++slotIndex) {
			var memberCreatureData = _myDimensionTeam.GetCreatureDataAt (slotIndex);
			if (memberCreatureData != null) {
				var creatureChar = GameStage.instance.playerCamp.GetMemberWithCreatureInstanceId (memberCreatureData.instanceId);
				if (creatureChar != null) {
					int hp = creatureChar.stats.hp;
					int mp = creatureChar.stats.mp;

					if (isWin) {
						// A win restores a tenth of the starting maximum, capped at the current
						// maximum, using integer division. With hp 300, maxStartHP 1000 and maxHp
						// 1000 the result is 400; with maxStartHP 95 the bonus is 9.
						hp = Mathf.Min (creatureChar.stats.maxHp, hp + (creatureChar.stats.maxStartHP / 10));
						mp = Mathf.Min (creatureChar.stats.maxMp, mp + (creatureChar.stats.maxStartMP / 10));
					}

					memberCreatureData.SetDimensionStat (hp, mp);
				} else {
					// A member not found on the battlefield is stored as 0 HP and 0 MP, so
					// ArrangeMyDimensionTeamWithSurvivorOnly will drop it.
					memberCreatureData.SetDimensionStat (0, 0);
				}
			}

			// The variable is reused for the opponent's creature in the same slot index; opponents
			// get no win bonus.
			memberCreatureData = _currentDimensionStageInfo.oppDimensionTeam.GetCreatureDataAt (slotIndex);
			if (memberCreatureData != null) {
				var stageOpponentCreatureChar = GameStage.instance.opponentCamp.GetMemberWithCreatureInstanceId (memberCreatureData.instanceId);
				if (stageOpponentCreatureChar != null) {
					memberCreatureData.SetDimensionStat (stageOpponentCreatureChar.stats.hp, stageOpponentCreatureChar.stats.mp);
				} else {
					memberCreatureData.SetDimensionStat (0, 0);
				}
				_currentDimensionStageInfo.oppDimensionTeam.UpdateStatData (memberCreatureData);
			}
		}

		_currentDimensionStageInfo.UpdateClearInfo (isWin);

		SavePlayDataToFile ();
	}

	/// <summary>
	/// Restores team and stage from a snapshot and saves them; the playing flag is set so StartGame
	/// is ignored while the restored game runs.
	/// </summary>
	public void RestoreBasisInfo (GameSnapShotSystem.BasisSnapInfo.DBBasisSnapInfo dbBasisSnapInfo)
	{
		_myDimensionBreakInfo.SetData (dbBasisSnapInfo.myInfoData);
		_myDimensionTeam.SetMembers (dbBasisSnapInfo.myDimensionTeamData);
		_dimensionStageInfo.SetData (dbBasisSnapInfo.stageInfoData, dbBasisSnapInfo.oppDimensionTeamData, dbBasisSnapInfo.oppDimensionTeamStatData);

		SetCurrentDimensionStageInfo (dbBasisSnapInfo.stageInfoData.stageNo);

		SavePlayDataToFile ();

		_isPlaying = true;
	}

	public void OnStartGameCompleted ()
	{
		GameApp.instance.LoadingGUI (false);
		EventGenerator.instance.UpdateDimensionBreakStartGameCompleted ();
		GameApp.instance.StartGameStage (true);
	}

	/// <summary>
	/// Full equipment or monster inventories lead to an expansion prompt, and other errors to a
	/// generic alarm; every path clears the playing flag so a new start is possible.
	/// </summary>
	public void OnStartGameFailed (string cmd, global::ErrorCodes errorCode)
	{
		if (errorCode == global::ErrorCodes.ERROR_EQUIPMENT_INVEN_FULL)
			ShopManager.instance.ProcessAskExpandEquipmentInven ();
		else if (errorCode == global::ErrorCodes.ERROR_MONSTER_INVEN_FULL)
			ShopManager.instance.ProcessAskExpandMonsterInven ();
		else
			AlarmManager.instance.AlarmServerMessage (cmd, errorCode);
		_isPlaying = false;
	}

	private void LoadPlayDataFromFile ()
	{
		// A completed temp write is moved into place first, so the newest save is the one read.
		FlushSaveFile ();

		PlayData playData = null;
		System.IO.StreamReader sr = null;
		try {
			sr = new System.IO.StreamReader (SaveFilePath);
			string jsonString = UtilFunc.DecryptString (sr.ReadToEnd (), SecureDataManager.GetCryptKey (), SecureDataManager.GetCryptIV ());
			// The reader is closed before validation, so the catch can delete the file without
			// this reader still holding it.
			sr.Dispose ();
			sr = null;
			playData = UtilFunc.JsonDeserialize<PlayData> (jsonString);
			if (playData == null)
				throw new Exception ("playData == null");
			if (playData.fileFormatVersion != FILE_FORMAT_VERSION)
				throw new Exception ("playData.fileFormatVersion != FILE_FORMAT_VERSION");
			if (playData.myDimensionTeam == null)
				throw new Exception ("playData.myDimensionTeam == null");
			if (playData.stageInfoData == null)
				throw new Exception ("playData.stageInfoData == null");
			if (playData.oppDimensionTeamData == null)
				throw new Exception ("playData.oppDimensionTeamData == null");
			if (playData.oppDimensionTeamStatData == null)
				throw new Exception ("playData.oppDimensionTeamStatData == null");
		} catch (Exception) {
			playData = null;
			if (sr != null)
				sr.Dispose ();
			sr = null;
			System.IO.File.Delete (SaveFilePath);
		} finally {
			if (playData == null)
				playData = CreatePlayDataForFallback ();

			_myDimensionTeam.SetMembers (playData.myDimensionTeam);
			_dimensionStageInfo.SetData (playData.stageInfoData, playData.oppDimensionTeamData, playData.oppDimensionTeamStatData);

			SetCurrentDimensionStageInfo (playData.stageInfoData.stageNo);
		}
	}
	/// <summary>
	/// Writes encrypted JSON to the temp file, then FlushSaveFile moves it over the main file. On
	/// any failure the temp file is deleted and the previous main file stays; exceptions are not
	/// passed on.
	/// </summary>
	public void SavePlayDataToFile ()
	{
		PlayData playData = CreatePlayDataForSave ();
		System.IO.StreamWriter sw = null;
		try {
			sw = new System.IO.StreamWriter (SaveFilePath + TEMP_FILE_EXT);
			string jsonString = UtilFunc.JsonSerialize (playData);
			sw.Write (UtilFunc.EncryptString (jsonString, SecureDataManager.GetCryptKey (), SecureDataManager.GetCryptIV ()));
			sw.Dispose ();
			sw = null;
			FlushSaveFile ();
		} catch (Exception) {
			if (sw != null)
				sw.Dispose ();
			sw = null;
			System.IO.File.Delete (SaveFilePath + TEMP_FILE_EXT);
		}
	}
	/// <summary>
	/// Deletes the save file and applies fallback data; since the fallback stage is -1, the current
	/// stage becomes null.
	/// </summary>
	private void ResetPlayData ()
	{
		FlushSaveFile ();
		System.IO.File.Delete (SaveFilePath);

		PlayData playData = CreatePlayDataForFallback ();

		_myDimensionTeam.SetMembers (playData.myDimensionTeam);
		_dimensionStageInfo.SetData (playData.stageInfoData, playData.oppDimensionTeamData, playData.oppDimensionTeamStatData);

		SetCurrentDimensionStageInfo (playData.stageInfoData.stageNo);
	}

	/// <summary>
	/// File.Move throws when the destination exists, which is why the main file is deleted first.
	/// If no temp file exists, nothing changes.
	/// </summary>
	private void FlushSaveFile ()
	{
		if (System.IO.File.Exists (SaveFilePath + TEMP_FILE_EXT)) {
			System.IO.File.Delete (SaveFilePath);
			System.IO.File.Move (SaveFilePath + TEMP_FILE_EXT, SaveFilePath);
		}
	}
	/// <summary>
	/// Uses the best living team, empty opponent data and stage and dungeon -1, the no-stage marker
	/// that GetDimensionStageInfo and IsAllClear check.
	/// </summary>
	PlayData CreatePlayDataForFallback ()
	{
		PlayData playData = new PlayData ();

		playData.myDimensionTeam = GetMyBestDimensionTeam ();

		playData.stageInfoData = new DimensionStageInfo.Data ();
		playData.oppDimensionTeamData = new PVPMonsterManager.Data ();
		playData.oppDimensionTeamStatData = new DimensionMonsterManager.StatData ();

		playData.stageInfoData.stageNo = -1;
		playData.stageInfoData.dungeonId = -1;
		playData.stageInfoData.isContinue = false;
		playData.stageInfoData.isClear = false;
		return playData;
	}
	PlayData CreatePlayDataForSave ()
	{
		PlayData playData = new PlayData ();

		playData.myDimensionTeam = _myDimensionTeam.members;

		playData.stageInfoData = _dimensionStageInfo.internalData;
		playData.oppDimensionTeamData = _dimensionStageInfo.oppDimensionTeam.internalData;
		playData.oppDimensionTeamStatData = _dimensionStageInfo.oppDimensionTeam.internalStatData;

		return playData;
	}

	/// <summary>
	/// A null response keeps any list already cached.
	/// </summary>
	public void CacheCreatureDimentionStatInfo (Result_GET_MY_HEROES rawCreatureDimentionStatInfo)
	{
		if (rawCreatureDimentionStatInfo == null)
			return;

		_myCreatureStatInfos = rawCreatureDimentionStatInfo.my_heroes;
	}

	/// <summary>
	/// Records each reward type only when present: positive currency amounts, and monster, gene or
	/// creature rewards only with a valid index. Gold appears only in the statistics call, while
	/// ruby, manastone and coin are also added to the reward list. The lord info update and event
	/// run last.
	/// </summary>
	public void TakeAndApplyReward (Result_REQ_STAGE_RESULT rawDimensionRewardInfo)
	{
		var reward = LordUserManager.instance.dungeonServerReward;
		reward.DimensionBreakLordReward (
			rawDimensionRewardInfo.reward_gold,
			rawDimensionRewardInfo.reward_jewelry,
			rawDimensionRewardInfo.reward_manastone,
			rawDimensionRewardInfo.reward_coin
		);

		if (reward.rewardGold > 0)
			GameStatistics.instance.Gold ("차원돌파", reward.rewardGold);
		if (reward.rewardCash > 0) {
			reward.AddRewardInfo (RewardType.RedRuby, reward.rewardCash, -1, 1);
			GameStatistics.instance.Cash ("차원돌파", reward.rewardCash);
		}
		if (reward.rewardManaStone > 0) {
			reward.AddRewardInfo (RewardType.ManaStone, reward.rewardManaStone, -1, 1);
			GameStatistics.instance.Manastone ("차원돌파", reward.rewardManaStone);
		}
		if (reward.rewardCoin > 0) {
			reward.AddRewardInfo (RewardType.Coin, reward.rewardCoin, -1, 1);
			GameStatistics.instance.Coin ("차원돌파", reward.rewardCoin, null);
		}

		if (rawDimensionRewardInfo.reward_monster != null && Global.IsValidValue (rawDimensionRewardInfo.reward_monster.mon_idx)) {
			var rewardMonster = new InventoryMonsterData (rawDimensionRewardInfo.reward_monster);
			InventoryMonsterManager.instance.AddItem (rewardMonster);
			InventoryMonsterManager.instance.SaveNewCreatureOptain (rewardMonster.instanceId);
			reward.RewardNewCreature (rewardMonster);
			reward.AddRewardInfo (RewardType.Monster, 1, rewardMonster.dataId, rewardMonster.level, rewardMonster.instanceId, rewardMonster);
			GameStatistics.instance.OptainMonster ("차원돌파", rawDimensionRewardInfo.reward_monster);
		}

		if ((rawDimensionRewardInfo.reward_genes != null) && (Global.IsValidValue (rawDimensionRewardInfo.reward_genes.gene_idx))) {
			var rewardGene = reward.RewardGene (rawDimensionRewardInfo.reward_genes);
			reward.AddRewardInfo (RewardType.Gene, rewardGene.rewardCount, rewardGene.geneData.geneID, 1);
		}

		if (rawDimensionRewardInfo.reward_creature != null && Global.IsValidValue (rawDimensionRewardInfo.reward_creature.crs_idx)) {
			var rewardCreature = new InventoryCreatureData (rawDimensionRewardInfo.reward_creature, LordType.Person);
			InventoryCreatureManager.instance.AddItem (rewardCreature);
			reward.RewardGeneCreature (rewardCreature);
		}

		if (rawDimensionRewardInfo.reward_stamina > 0) {
			reward.AddRewardInfo (RewardType.Stamina, rawDimensionRewardInfo.reward_stamina, -1, 1);
		}

		LordFlag lordFlag = LordUserManager.instance.UpdateServerData (rawDimensionRewardInfo.lord_info);
		EventGenerator.instance.UpdateLordInfo (lordFlag);
	}

	/// <summary>
	/// Sends the PVP team's CP only when the team is valid, the CP is positive and it differs from
	/// the stored matching CP; the stored value is updated before sending.
	/// </summary>
	private void OnEventDimensionBreakMatchingPPRefresh ()
	{
		if (PVPManager.instance.myPVPTeam.isValidTeamComposition) {
			int teamCP = PVPManager.instance.myPVPTeam.GetTeamCP ();
			// 다르다면..
			if (0 < teamCP && teamCP != PVPManager.instance.GetDimensionBreakMatchingCP ()) {
				PVPManager.instance.SetDimensionBreakMatchingCP (teamCP);
				NetworkManager.instance.SendDimensionBreakMatchingPP (teamCP);
			}
		}
	}

	/// <summary>
	/// Moves a save from the old file name, which has only the lord ID, to the new name that also
	/// carries the server hash.
	/// </summary>
	public static void EnsureNewFileFormat ()
	{
		string oldSaveFilePathFormat = Global.defaultDataPath + "/{0}.DimensionBreak.json";
		string oldSaveFilePath = string.Format (oldSaveFilePathFormat, LordUserManager.instance.lordData.lordID);
		string newSaveFilePath = string.Format (SAVE_FILE_PATH_FORMAT, NetworkDefine.urlGameServer.GetHashCode (), LordUserManager.instance.lordData.lordID);

		if (System.IO.File.Exists (oldSaveFilePath)) {
			// Each loop runs at most five times and stops as soon as the expected state holds. If
			// the new file exists, the old one is deleted; otherwise the old file is moved, and a
			// successful first move ends the loop after one try.
			int tryCount = 5;
			if (System.IO.File.Exists (newSaveFilePath)) {
				do {
					System.IO.File.Delete (oldSaveFilePath);
					--tryCount;
				} while (System.IO.File.Exists (oldSaveFilePath) && 0 < tryCount);
			} else {
				do {
					System.IO.File.Move (oldSaveFilePath, newSaveFilePath);
					--tryCount;
				} while (!System.IO.File.Exists (newSaveFilePath) && 0 < tryCount);
			}
		}
	}
}
