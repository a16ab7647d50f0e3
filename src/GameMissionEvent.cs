using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the main missions and challenge sub missions of a battle. A main mission starts with
/// status None and a sub mission with Ready; each ends as Succeeded or Failed and reports to the
/// GameMissionManager on the same object. Sub missions save and load themselves as '/'-separated
/// text: slot data first (OnSaveData), then the status.
/// </summary>
public class GameMissionEvent : GameBehaviour
{
	#region Variable_Member

	protected GameMissionManager missionMgr = null;

	protected MissionStatus _missionStatus = MissionStatus.None;
	protected MAINSUBTYPE _mainSubType = MAINSUBTYPE.MAINTYPE;
	protected MISSIONTYPE _subMissionType = MISSIONTYPE.NONE;
	protected MAINMISSONTYPE mainMisisonType = MAINMISSONTYPE.NONE;

	/// <summary>
	/// Challenge number of the sub mission in its dungeon.
	/// </summary>
	protected int subContentsIdx = 0;
	protected int slotIndex = -1;

	protected string missonName = string.Empty;
	protected string amenableTagName = string.Empty;

	/// <summary>
	/// 0 or less means no turn limit.
	/// </summary>
	protected int maxLimitTurn = 0;
	protected int currentTurn = 0;

	/// <summary>
	/// Targets that met the mission's condition so far (for example monsters killed).
	/// </summary>
	protected int amenableCount = 0;

	/// <summary>
	/// Targets registered and still to be dealt with; regChrList holds them.
	/// </summary>
	protected int regCount = 0;
	protected List<Character> regChrList = null;

	#endregion // Variable_Member

	#region Property

	public MissionStatus missionStatus
	{
		get { return _missionStatus; }
	}

	public MAINSUBTYPE mainSubType
	{
		get { return _mainSubType; }
	}

	public MISSIONTYPE subMissionType
	{
		get { return _subMissionType; }
	}

	public string subMissionName
	{
		get { return missonName; }
	}

	public bool isSucceeded
	{
		get { return _missionStatus == MissionStatus.Succeeded; }
	}

	public bool isMissionCompleted
	{
		get { return _missionStatus == MissionStatus.Succeeded || _missionStatus == MissionStatus.Failed; }
	}

	/// <summary>
	/// The turn by which the mission has to be done.
	/// </summary>
	public int missionHandleTurn
	{
		get { return maxLimitTurn; }
	}

	#endregion // Property

	#region Setup

	public override void Setup()
	{
		currentTurn = 0;
		amenableCount = 0;
		missionMgr = gameObject.GetComponent<GameMissionManager>();
	}

	/// <summary>
	/// Takes the mission's table row. A challenge (sub) mission reads its kind from the row and
	/// becomes Ready; a main mission takes its kind from the row's mission type text.
	/// </summary>
	public virtual void SetupMissionData(MissionData missionData, MAINSUBTYPE mainType, byte chllangeId)
	{
		_mainSubType = mainType;
		subContentsIdx = chllangeId;

		if (missionData == null)
			return;

		amenableTagName = missionData.missionTarget ?? string.Empty;
		maxLimitTurn = GetChangedMaxTurn(missionData.turnlimit);

		if (mainType == MAINSUBTYPE.CHALLENGE)
		{
			_subMissionType = GetMissionTypeOfString(missionData.missionType);
			InitSubContents();
		}
		else
		{
			mainMisisonType = GetMainMissionTypeOfString(missionData.missionType, amenableTagName);
		}
	}

	/// <summary>
	/// Marks a sub mission as a challenge that is ready to run. Overrides set the mission's name.
	/// </summary>
	protected virtual void InitSubContents()
	{
		_mainSubType = MAINSUBTYPE.CHALLENGE;
		_missionStatus = MissionStatus.Ready;
	}

	public void SetLimitTurn(int limitTurn)
	{
		maxLimitTurn = limitTurn;
	}

	/// <summary>
	/// The turn limit of this mission; -1 when it has none.
	/// </summary>
	public virtual int GetSubMissionLimitTurn()
	{
		return -1;
	}

	/// <summary>
	/// The turn limit the mission runs with: in the infinity dungeon the dungeon's end turn
	/// replaces the stored one.
	/// </summary>
	protected int GetChangedMaxTurn(int limitTurn)
	{
		DungeonData dungeonData = DungeonManager.instance.curDungeon;
		if (dungeonData != null && GameRule.instance.IsInfinityDungeon(dungeonData.regionId) && (int)dungeonData.endTurn > 0)
			return (int)dungeonData.endTurn;

		return limitTurn;
	}

	/// <summary>
	/// The mission kind of its saved or table text: the enum name (any case) or its number.
	/// NONE when the text is neither.
	/// </summary>
	protected MISSIONTYPE GetMissionTypeOfString(string typeText)
	{
		if (string.IsNullOrEmpty(typeText))
			return MISSIONTYPE.NONE;

		MISSIONTYPE missionType;
		if (System.Enum.TryParse<MISSIONTYPE>(typeText.Trim(), true, out missionType))
			return missionType;

		return MISSIONTYPE.NONE;
	}

	/// <summary>
	/// The main mission kind of the table's mission type text, matched as GameMissionManager
	/// picks the component ("kill", "scenario", "guildraid", "defense").
	/// </summary>
	protected MAINMISSONTYPE GetMainMissionTypeOfString(string typeText, string targetTag)
	{
		if (string.IsNullOrEmpty(typeText))
			return MAINMISSONTYPE.NONE;

		string lower = typeText.ToLower();
		if (lower.Contains("kill"))
			return string.IsNullOrEmpty(targetTag) ? MAINMISSONTYPE.KILL_ALLOPPONENT : MAINMISSONTYPE.KILL_SPECAILTARGET;
		if (lower.Contains("scenario"))
			return MAINMISSONTYPE.SCENARIO;
		if (lower.Contains("guildraid"))
			return MAINMISSONTYPE.GUILD_RAID;
		if (lower.Contains("defense"))
			return MAINMISSONTYPE.DEFENSE;

		return MAINMISSONTYPE.NONE;
	}

	#endregion // Setup

	#region Game Flow

	public virtual void StartGame()
	{
	}

	/// <summary>
	/// True once turnNo has reached a limit; a limit of 0 or less never is.
	/// </summary>
	protected bool IsLimitTurn(int turnNo, int limitTurn)
	{
		if (limitTurn <= 0)
			return false;

		return turnNo >= limitTurn;
	}

	protected virtual void OnCampEndTurn(GameCampType campType, int turnNo)
	{
		if (campType == GameCampType.Player0)
			currentTurn = turnNo;
	}

	protected virtual void OnEndGame()
	{
		RemoveEvent();
	}

	protected virtual void SuccessfulMission()
	{
		if (isMissionCompleted)
			return;

		_missionStatus = MissionStatus.Succeeded;
		RemoveEvent();
	}

	protected virtual void UnSuccessfulMission()
	{
		if (isMissionCompleted)
			return;

		_missionStatus = MissionStatus.Failed;
		RemoveEvent();
	}

	/// <summary>
	/// A failed challenge is reported to the manager at once.
	/// </summary>
	protected virtual void ClearSubMission(bool isSuccess)
	{
		if (isSuccess == false && missionMgr != null)
			missionMgr.CheckInstantlyFailSubMission(mainSubType, subMissionType, isSuccess, missonName);
	}

	/// <summary>
	/// At the end of a won battle a challenge that is still running has held out: it succeeds.
	/// </summary>
	public virtual void CreateContentsSuccess()
	{
		if (_missionStatus != MissionStatus.Ready && _missionStatus != MissionStatus.InProgress)
			return;

		_missionStatus = MissionStatus.Succeeded;
		RemoveEvent();
	}

	/// <summary>
	/// Stops the mission from outside; one that is still running fails.
	/// </summary>
	public virtual void ExternalDestroy()
	{
		if (isMissionCompleted == false && _missionStatus != MissionStatus.None)
			_missionStatus = MissionStatus.Failed;

		RemoveEvent();
	}

	/// <summary>
	/// Conditions that a cleared challenge hands on; -1 and None mean no condition.
	/// </summary>
	public virtual void OnConfirmMissionClearInfo(out SubMissionClearInfo missionInfo)
	{
		missionInfo = new SubMissionClearInfo();
		missionInfo.limitLevel = -1;
		missionInfo.jobType = JobType.None;
		missionInfo.characterID = -1;
	}

	protected virtual void RemoveEvent()
	{
		if (GameStage.instance != null)
			GameStage.instance.OnCampEndTurnEvent -= OnCampEndTurn;

		if (regChrList != null)
			regChrList.Clear();
	}

	public virtual void RemoveAllEvent()
	{
		RemoveEvent();
	}

	protected override void OnDestroy()
	{
		RemoveEvent();
		base.OnDestroy();
	}

	#endregion // Game Flow

	#region Save / Load

	public virtual void OnSaveData(ref string savedata)
	{
		savedata = string.Format("{0}/{1}/{2}/{3}", subContentsIdx, _subMissionType, amenableTagName, maxLimitTurn);
	}

	/// <summary>
	/// Starts loading a sub mission of the given slot and returns the position of its first own
	/// field in splitedDatas.
	/// </summary>
	public virtual int OnLoadSubData(string[] splitedDatas, int slotIndex, bool isShort = false)
	{
		this.slotIndex = slotIndex;
		_mainSubType = MAINSUBTYPE.CHALLENGE;
		_missionStatus = MissionStatus.Ready;
		return 0;
	}

	public virtual string SerializeAsCsv()
	{
		string serializedData = string.Empty;
		OnSaveData(ref serializedData);
		serializedData += string.Format("/{0}", _missionStatus);
		return serializedData;
	}

	public virtual void DeserializeAsCsv(string[] serializedDatas, int slotIndex)
	{
		int idx = OnLoadSubData(serializedDatas, slotIndex);

		// The fields that the base OnSaveData writes.
		subContentsIdx = int.Parse(serializedDatas[idx++]);
		_subMissionType = GetMissionTypeOfString(serializedDatas[idx++]);
		amenableTagName = serializedDatas[idx++];
		maxLimitTurn = GetChangedMaxTurn(int.Parse(serializedDatas[idx++]));
		InitSubContents();

		_missionStatus = (MissionStatus)System.Enum.Parse(typeof(MissionStatus), serializedDatas[idx++], true);
	}

	#endregion // Save / Load
}
