using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The running battle stage: its map, its camps (player, opponent, map objects, system), the turn
/// counter and the current camp and member, the mission manager, and the end of the battle (win,
/// fail, menu exit). The stage object is made on first use; the map is loaded under it and found
/// when the stage is loaded. Systems that follow the battle subscribe to its events.
/// </summary>
public class GameStage : MonoBehaviour
{
	public delegate void OnEndTurnHandler(GameCampType campType, int turnNo);
	public delegate void OnRegisterMissionMemberHandler(StageObjectType objectType, Character character);
	public delegate void OnEndGameHandler();
	public delegate void OnEndTurnMemberHandler();
	public delegate void OnLoadProgressHandler(float percent);

	public event OnEndTurnHandler OnCampEndTurnEvent;
	public event OnRegisterMissionMemberHandler OnRegisterSpawnMemberEvent;
	public event OnEndGameHandler OnEndGameEvent;
	public event OnEndTurnMemberHandler OnEndTurnMemberEvent;
	public event OnLoadProgressHandler OnLoadProgressEvent;

	/// <summary>
	/// What holds the turn: the battle flow waits while one of these runs.
	/// </summary>
	public class TurnController
	{
		private TurnControlState _state = TurnControlState.None;

		public TurnControlState state
		{
			get { return _state; }
		}

		public bool IsStopMemberTurn { get; set; }
		public bool IsProgressMacenaryTagEvent { get; set; }
		public bool IsProgressMapObjctActionEvent { get; set; }

		public void SetTurnControl(TurnControlState state)
		{
			_state = state;
			IsStopMemberTurn = state == TurnControlState.WaitMemberEndTurnForEvent || state == TurnControlState.WaitWaveCompletionEvent;
		}
	}

	#region Variable_Member

	private static GameStage _instance = null;
	private static GameMap _currentMap = null;
	private static BackgroundManager _backgroundmgr = null;
	private static GameStageType _stageType = GameStageType.Normal;

	private List<Camp> _allCamps = new List<Camp>();
	private Camp _playerCamp = null;
	private Camp _opponentCamp = null;
	private Camp _mapobjCamp = null;
	private Camp _systemCamp = null;
	private int _currentCampIndex = 0;
	private List<MapItem> _items = new List<MapItem>();
	private TurnController _turnController = new TurnController();
	private GameMissionManager _missionMgr = null;
	private BattleReserveExitState _currentBattleExitState = BattleReserveExitState.None;
	private bool _isWeatherEffectOn = true;
	private int _currentWave = 0;

	#endregion // Variable_Member

	#region Property

	/// <summary>
	/// The stage; made on first use.
	/// </summary>
	public static GameStage instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("GameStage");
				_instance = go.AddComponent<GameStage>();
			}
			return _instance;
		}
	}

	public static GameMap currentMap
	{
		get { return _currentMap; }
		set { _currentMap = value; }
	}

	public static GameObject rootGo
	{
		get { return instance.gameObject; }
	}

	public static BackgroundManager backgroundmgr
	{
		get
		{
			if (_backgroundmgr == null && _instance != null)
			{
				_backgroundmgr = _instance.GetComponentInChildren<BackgroundManager>(true);
			}
			return _backgroundmgr;
		}
	}

	/// <summary>
	/// Set when the stage load starts; it outlives the stage object that the load replaces.
	/// </summary>
	public GameStageType stageType
	{
		get { return _stageType; }
		set { _stageType = value; }
	}

	public List<Camp> allCamps
	{
		get { return _allCamps; }
	}

	public Camp playerCamp
	{
		get { return _playerCamp; }
	}

	public Camp opponentCamp
	{
		get { return _opponentCamp; }
	}

	public Camp mapobjCamp
	{
		get { return _mapobjCamp; }
	}

	public Camp currentCamp
	{
		get
		{
			if (_currentCampIndex < 0 || _currentCampIndex >= _allCamps.Count)
			{
				return null;
			}
			return _allCamps[_currentCampIndex];
		}
	}

	public Character currentMember
	{
		get
		{
			Camp camp = currentCamp;
			return camp != null ? camp.currentMember : null;
		}
	}

	public GameCampType firstTurnCamp { get; set; }

	public byte currentTurnNo { get; set; }

	public byte maxTurnNo { get; set; }

	public int playerSequence { get; set; }

	public int opponentSequence { get; set; }

	public GameDialogEventType dialogEventType { get; set; }

	public List<MapItem> items
	{
		get { return _items; }
	}

	public TurnController turnController
	{
		get { return _turnController; }
	}

	public GameMissionManager missionMgr
	{
		get
		{
			if (_missionMgr == null)
			{
				_missionMgr = GetComponent<GameMissionManager>();
				if (_missionMgr == null)
				{
					_missionMgr = gameObject.AddComponent<GameMissionManager>();
				}
			}
			return _missionMgr;
		}
	}

	public bool isStartGame { get; private set; }

	public bool isClearMission { get; set; }

	public bool isClearedStage { get; set; }

	/// <summary>
	/// Text of why the battle was lost, for the result screen.
	/// </summary>
	public string loseReason { get; set; }

	public BattleReserveExitState currentBattleExitState
	{
		get { return _currentBattleExitState; }
	}

	/// <summary>
	/// The battle is about to end (menu exit, mission fail or success).
	/// </summary>
	public bool IsBattleExitState
	{
		get { return _currentBattleExitState != BattleReserveExitState.None; }
	}

	public bool isWeatherEffectOn
	{
		get { return _isWeatherEffectOn; }
	}

	public int currentWave
	{
		get { return _currentWave; }
	}

	#endregion // Property

	#region Unity

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
			_currentMap = null;
			_backgroundmgr = null;
		}
	}

	/// <summary>
	/// Destroys the stage with everything on it.
	/// </summary>
	public static void DestroyStage()
	{
		if (_instance != null)
		{
			_instance.RemoveEvent();
			Destroy(_instance.gameObject);
		}
		_instance = null;
		_currentMap = null;
		_backgroundmgr = null;
	}

	#endregion // Unity

	#region Load

	private Camp CreateCamp(GameCampType campType)
	{
		GameObject go = new GameObject(campType.ToString());
		go.transform.parent = transform;
		Camp camp = go.AddComponent<Camp>();
		camp.campType = campType;
		_allCamps.Add(camp);
		return camp;
	}

	/// <summary>
	/// Takes the map loaded under the stage and prepares the camps. Progress is reported from 0
	/// to 1.
	/// </summary>
	public void LoadGameStage(DungeonMissionType missionType, bool isRestore)
	{
		_currentMap = GetComponentInChildren<GameMap>(true);
		_backgroundmgr = GetComponentInChildren<BackgroundManager>(true);
		AIManager.instance.Init();
		if (OnLoadProgressEvent != null)
		{
			OnLoadProgressEvent(0.5f);
		}

		if (_allCamps.Count == 0)
		{
			_playerCamp = CreateCamp(GameCampType.Player0);
			_opponentCamp = CreateCamp(GameCampType.Opponent0);
			_mapobjCamp = CreateCamp(GameCampType.MapObject);
			_systemCamp = CreateCamp(GameCampType.System0);
		}

		MissionData missionData = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
		if (missionData != null && missionMgr.mainMission == null)
		{
			GameMissionEvent mission = missionMgr.AddMissionComponent(gameObject, missionData.missionType);
			if (mission != null)
			{
				mission.SetupMissionData(missionData, MAINSUBTYPE.MAINTYPE, 0);
			}
		}

		currentTurnNo = 0;
		_currentCampIndex = 0;
		_currentBattleExitState = BattleReserveExitState.None;
		isClearMission = false;
		isClearedStage = false;
		loseReason = string.Empty;

		if (OnLoadProgressEvent != null)
		{
			OnLoadProgressEvent(1f);
		}
	}

	/// <summary>
	/// After the loading screen: the battle starts.
	/// </summary>
	public void AwakeGameStage(bool isRestore)
	{
		gameObject.SetActive(true);
		isStartGame = true;
		if (GameApp.instance != null)
		{
			GameApp.instance.ResetLodingGameStage();
		}
		foreach (Camp camp in _allCamps)
		{
			camp.StartGame();
			camp.OnEndCampTurnEvent -= OnEndCampTurn;
			camp.OnEndCampTurnEvent += OnEndCampTurn;
		}
		BattleManager.instance.StartGame();
		GUIManager.instance.OpenWindow(WindowType.GameGUI);
		if (missionMgr.mainMission != null)
		{
			missionMgr.StartGame();
		}
		RegisterBattleButtonEvents();
		InputController.instance.RegisterDefaultOnBattlePauseEvent();
		if (stageType == GameStageType.GuildRaidDungeon)
		{
			RegisterGuildRaidScoreEvents();
		}
		UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
		StartTurnOfCamp();
	}

	/// <summary>
	/// A guild raid scores the damage dealt to the opponents and the bosses defeated; the score
	/// panel starts from the battle's score and shows what was gained at each turn.
	/// </summary>
	private void RegisterGuildRaidScoreEvents()
	{
		BattleGuildRaidScore raidScore = BattleManager.instance.raidScoreManager;
		raidScore.InitGuildRaidScore(0);
		raidScore.OnUpdateScoreInit();
		for (int i = 0; i < _opponentCamp.Count; ++i)
		{
			_opponentCamp[i].OnGuildRaidScoreEvent += BattleManager.instance.GuildRaidAddScoreEvent;
		}
		_opponentCamp.OnDieMemberEvent += OnDieGuildRaidOpponent;
		foreach (Camp camp in _allCamps)
		{
			camp.OnGuildRaidScoreDirectingUIEvent += BattleManager.instance.GuildRaidScoreStartTurn;
		}
	}

	private void OnDieGuildRaidOpponent(Camp camp, Character dieMember)
	{
		BattleManager.instance.GuildRaidScoreDyingEvent(dieMember);
	}

	/// <summary>
	/// The battle menu and the lord skill panel come up; the lord skill button casts (or reserves)
	/// the lord skill, the friend button tags the mercenary in.
	/// </summary>
	private void RegisterBattleButtonEvents()
	{
		GUIManager.instance.OpenWindow(WindowType.MenuButtonGUI);
		LordSkillGUI lordSkillGUI = GUIManager.instance.GetWindow(WindowType.LordSkillGUI) as LordSkillGUI;
		if (lordSkillGUI != null)
		{
			lordSkillGUI.OnLordSkillButtonPressedEvent -= LordActiveSkillManager.instance.OnLordSkillButtonPressed;
			lordSkillGUI.OnLordSkillButtonPressedEvent += LordActiveSkillManager.instance.OnLordSkillButtonPressed;
			lordSkillGUI.OpenWindow();
		}

		FriendChangeGUI friendChangeGUI = GUIManager.instance.GetWindow(WindowType.FriendChangeGUI) as FriendChangeGUI;
		if (friendChangeGUI != null)
		{
			friendChangeGUI.OnFriendChangeButtonPressedEvent -= BattleManager.instance.tagManager.OnFriendChangeButtonPressed;
			friendChangeGUI.OnFriendChangeButtonPressedEvent += BattleManager.instance.tagManager.OnFriendChangeButtonPressed;
			friendChangeGUI.OpenWindow();
		}
	}

	public void ChangeAsGraphicsOption(int graphicQuality)
	{
		SetWeatherEffectOnOff(graphicQuality > 0);
	}

	public void SetWeatherEffectOnOff(bool isOn)
	{
		_isWeatherEffectOn = isOn;
	}

	/// <summary>
	/// Saves the battle for a later resume.
	/// </summary>
	public void CreateSnapShot()
	{
		GameSnapShotSystem.instance.inGameSnapInfo.stageMisc.currentTurnNo = currentTurnNo;
		GameSnapShotSystem.instance.SaveSnapShot();
	}

	#endregion // Load

	#region Spawn

	/// <summary>
	/// Places a character of the given kind on a tile and registers it with its camp (isRegister)
	/// and the missions.
	/// </summary>
	public Character SpawnObject(StageObjectType objectType, int objectId, GameMapTile tile, DirectionType direction, float scale, string tag,
		bool isRegister, SpawnContainerAdditionalData specialSpawnData = null, InventoryCreatureData invenData = null, bool isSummon = false,
		bool[] isShowSoulGear = null, bool isPVP = false)
	{
		System.Type type;
		Camp camp;
		switch (objectType)
		{
		case StageObjectType.Player:
		case StageObjectType.SummondPlayer:
		case StageObjectType.TutorialPlayer:
		case StageObjectType.NpcPlayer:
			type = typeof(Player);
			camp = _playerCamp;
			break;
		case StageObjectType.PVPMonster:
			type = typeof(PVPMonster);
			camp = _opponentCamp;
			break;
		case StageObjectType.MapObject:
			type = typeof(MapObject);
			camp = _mapobjCamp;
			break;
		case StageObjectType.MapItem:
			type = typeof(MapItem);
			camp = _mapobjCamp;
			break;
		case StageObjectType.GuildLorder:
		case StageObjectType.LordCharacter:
			type = typeof(LordPlayer);
			camp = _playerCamp;
			break;
		case StageObjectType.NpcLordCharacter:
			type = typeof(Ruler);
			camp = _systemCamp;
			break;
		default:
			type = typeof(Monster);
			camp = _opponentCamp;
			break;
		}

		Character character = ResourceManager.CreateCharacter(type, objectId, null, isShowSoulGear, invenData, null);
		if (character == null)
		{
			return null;
		}

		character.specialspawn = specialSpawnData;
		CreatureData chardata = invenData != null ? invenData.data : CreatureDataManager.GetData(objectId);
		if (character is Player && chardata != null)
		{
			(character as Player).Init(chardata, invenData);
		}
		else if (character is Monster && MonsterDataManager.GetData(objectId) != null)
		{
			(character as Monster).Init(MonsterDataManager.GetData(objectId));
		}
		else if (character is PVPMonster && invenData != null)
		{
			(character as PVPMonster).Init(invenData);
		}

		if (string.IsNullOrEmpty(tag) == false)
		{
			character.gametag.Init(tag);
		}
		character.transform.parent = transform;
		character.transform.localScale = Vector3.one * scale;
		if (tile != null && character.assets != null)
		{
			character.assets.tile = tile;
			character.assets.ResetPositionOnTile();
			character.assets.ResetRotationOnTile(direction);
		}

		MapItem mapItem = character as MapItem;
		if (mapItem != null)
		{
			_items.Add(mapItem);
		}

		if (isRegister && camp != null)
		{
			camp.AddMember(character);
			if (OnRegisterSpawnMemberEvent != null)
			{
				OnRegisterSpawnMemberEvent(objectType, character);
			}
		}
		return character;
	}

	/// <summary>
	/// Summons around the target tile (up to count characters of the caster's skill).
	/// </summary>
	public void SummonObjectToTargetAround(Character caster, Skill castSkill, GameMapTile targetTile, int count)
	{
		if (caster == null || targetTile == null || _currentMap == null || count <= 0)
		{
			return;
		}

		int[] dz = { -1, 0, 1, 0 };
		int[] dx = { 0, 1, 0, -1 };
		StageObjectType objectType = caster.camp == _playerCamp ? StageObjectType.SummondPlayer : StageObjectType.Monster;
		for (int i = 0; i < 4 && count > 0; ++i)
		{
			GameMapTile tile = _currentMap.GetMapTileOnTheMap(targetTile.indexY, targetTile.indexZ + dz[i], targetTile.indexX + dx[i]);
			if (tile == null || tile.IsEnableToSpawn() == false)
			{
				continue;
			}
			SpawnObject(objectType, caster.data != null ? caster.data.id : -1, tile, DirectionType.Front, 1f, string.Empty, true);
			count--;
		}
	}

	/// <summary>
	/// Spawn places of the player's heroes are chosen again.
	/// </summary>
	public void InitPlayerSpawnPlacement()
	{
		playerSequence = 0;
	}

	/// <summary>
	/// The server took the cleared wave: the next wave is set up, its turn starts from the first
	/// camp, and the turns held while it was prepared go on.
	/// </summary>
	public void SetupWave(int wave)
	{
		_currentWave = wave;
		opponentSequence = 0;
		ResetTurn();
		DungeonDefenseManager.instance.isPreparingNextWave = false;
	}

	/// <summary>
	/// After a wave: the cleared wave is sent; its reply sets up the next one.
	/// </summary>
	public void PostProcessWave()
	{
		NetworkManager.instance.SendDefenseWaveGame(DungeonManager.instance.curDungeonId, DungeonDefenseManager.instance.currentWave, GameConfig.instance.isAutoPlay);
	}

	/// <summary>
	/// Removes every opponent but one. True when any was removed.
	/// </summary>
	public bool DestroyAllOpponentsExcept(Character except)
	{
		if (_opponentCamp == null)
		{
			return false;
		}

		List<Character> removed = new List<Character>();
		for (int i = 0; i < _opponentCamp.Count; ++i)
		{
			Character member = _opponentCamp[i];
			if (member != null && member != except)
			{
				removed.Add(member);
			}
		}
		foreach (Character member in removed)
		{
			_opponentCamp.RemoveMember(member);
			Destroy(member.gameObject);
		}
		return removed.Count > 0;
	}

	#endregion // Spawn

	#region Turn

	public void ResetTurn()
	{
		currentTurnNo = 0;
		_currentCampIndex = 0;
		_turnController.SetTurnControl(TurnControlState.None);
	}

	/// <summary>
	/// True while the current camp still has members whose turn can start.
	/// </summary>
	public bool ProcessEnableMemeberTurn()
	{
		Camp camp = currentCamp;
		if (camp == null || IsBattleExitState)
		{
			return false;
		}
		for (int i = 0; i < camp.Count; ++i)
		{
			Character member = camp[i];
			if (member != null && member.stats != null && member.stats.IsDead() == false)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A camp ended its turn: the next camp takes it; the turn number grows when the first camp
	/// comes again.
	/// </summary>
	public void EndCampTurn(GameCampType campType)
	{
		if (OnCampEndTurnEvent != null)
		{
			OnCampEndTurnEvent(campType, currentTurnNo);
		}

		if (_allCamps.Count == 0)
		{
			return;
		}
		_currentCampIndex = (_currentCampIndex + 1) % _allCamps.Count;
		if (_currentCampIndex == 0 && currentTurnNo < byte.MaxValue)
		{
			currentTurnNo++;
		}
	}

	/// <summary>
	/// The current camp takes its turn. The system camp has a system turn, and a camp without a
	/// member who can act passes its turn on at once.
	/// </summary>
	private void StartTurnOfCamp()
	{
		for (int i = 0; i < _allCamps.Count; ++i)
		{
			if (IsBattleExitState || missionMgr.isCheckMssionCompleted || _turnController.IsStopMemberTurn)
			{
				return;
			}

			Camp camp = currentCamp;
			if (camp == _systemCamp)
			{
				camp.StartSystemTurn();
			}
			else if (ProcessEnableMemeberTurn())
			{
				camp.StartTurn();
				return;
			}
			EndCampTurn(camp.campType);
		}
	}

	/// <summary>
	/// A camp's members have all had their turn: the next camp takes it.
	/// </summary>
	private void OnEndCampTurn()
	{
		EndCampTurn(currentCamp.campType);
		StartTurnOfCamp();
	}

	public void EndTurnOfMember()
	{
		if (OnEndTurnMemberEvent != null)
		{
			OnEndTurnMemberEvent();
		}
	}

	public void HideHudIconOnAllCharacters()
	{
		foreach (Camp camp in _allCamps)
		{
			for (int i = 0; i < camp.Count; ++i)
			{
				camp.ShowOtherJobTypeToOpponentMembers(camp[i], false);
			}
		}
	}

	/// <summary>
	/// Count of the characters on the battlefield that carry the stigma of the given effect id.
	/// </summary>
	public int GetCountOfStigma(Character caster, int stigmaGroupId)
	{
		int count = 0;
		foreach (Camp camp in _allCamps)
		{
			for (int i = 0; i < camp.Count; ++i)
			{
				Character member = camp[i];
				if (member == null || member.effects == null)
				{
					continue;
				}
				if (member.effects.HasTakableEffectWithSkillEffectId(SkillEffectType.Stigma, stigmaGroupId, StatusEffectContainerType.All))
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Where a rush, pull or push takes the moved character: up to range tiles along the line
	/// from the caster through the target tile, stopping before a tile that cannot be entered.
	/// </summary>
	public GameMapTile GetSkillMoveDestTile(Character caster, Character moved, Skill castSkill, GameMapTile castTargetTile, SkillMoveType moveType, int range)
	{
		if (caster == null || moved == null || moved.assets == null || _currentMap == null || castTargetTile == null)
		{
			return null;
		}

		GameMapTile casterTile = caster.assets.tile;
		GameMapTile start = moved.assets.tile;
		if (casterTile == null || start == null)
		{
			return null;
		}

		int stepZ = System.Math.Sign(castTargetTile.indexZ - casterTile.indexZ);
		int stepX = System.Math.Sign(castTargetTile.indexX - casterTile.indexX);
		if (moveType == SkillMoveType.Pull)
		{
			stepZ = -stepZ;
			stepX = -stepX;
		}
		if (stepZ == 0 && stepX == 0)
		{
			return start;
		}

		GameMapTile dest = start;
		for (int i = 1; i <= range; ++i)
		{
			GameMapTile next = _currentMap.GetMapTileOnTheMap(start.indexY, start.indexZ + stepZ * i, start.indexX + stepX * i);
			if (next == null || next.IsMovableTile(moved) == false)
			{
				break;
			}
			dest = next;
		}
		return dest;
	}

	/// <summary>
	/// Effects that depend on allies standing on tiles are checked again for a camp.
	/// </summary>
	public void UpdatePerAllyStandOnTilePrecondition(Camp camp)
	{
		UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
	}

	public void UpdatePassiveEffectInvocations(UpdatingInvocationTiming timing)
	{
		foreach (Camp camp in _allCamps)
		{
			for (int i = 0; i < camp.Count; ++i)
			{
				Character member = camp[i];
				if (member != null && member.effects != null)
				{
					member.effects.UpdateInvocations(timing);
				}
			}
		}
	}

	#endregion // Turn

	#region End

	/// <summary>
	/// Revives the player's dead heroes (full hp when isFull, otherwise half).
	/// </summary>
	public void ResurrectionPlayerCamp(bool isFull)
	{
		if (_playerCamp == null)
		{
			return;
		}

		for (int i = 0; i < _playerCamp.Count; ++i)
		{
			Character member = _playerCamp[i];
			if (member == null || member.stats == null)
			{
				continue;
			}
			member.stats.hp = isFull ? member.stats.maxHp : Mathf.Max(1, member.stats.maxHp / 2);
		}
		_currentBattleExitState = BattleReserveExitState.None;
	}

	public void WinnerActionPose(Camp camp)
	{
		if (camp == null)
		{
			return;
		}
		for (int i = 0; i < camp.Count; ++i)
		{
			Character member = camp[i];
			if (member != null && member.stats != null && member.stats.IsDead() == false)
			{
				member.EndAction();
			}
		}
	}

	/// <summary>
	/// A scenario stage reached its end: the mission is won.
	/// </summary>
	public void ScenarioMission()
	{
		isClearMission = true;
		_currentBattleExitState = BattleReserveExitState.MissionSuccess;
	}

	public void MenuExit()
	{
		_currentBattleExitState = BattleReserveExitState.MenuExit;
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MENUEXIT, MISSIONTYPE.NONE, false, string.Empty);
	}

	public void SkipBattleTutorial(bool isWin)
	{
		if (isWin)
		{
			GameMissionWin();
		}
		else
		{
			_currentBattleExitState = BattleReserveExitState.MenuExit;
			MissionEndGameEvent();
		}
	}

	public void PostCleningSuccessMission()
	{
		isClearMission = true;
		isClearedStage = true;
		_currentBattleExitState = BattleReserveExitState.MissionSuccess;
	}

	public void PostCleaningFailMission()
	{
		isClearMission = false;
		_currentBattleExitState = BattleReserveExitState.MissionFail;
	}

	public void GameMissionWin()
	{
		isClearMission = true;
		isClearedStage = true;
		_currentBattleExitState = BattleReserveExitState.MissionSuccess;
		MissionEndGameEvent();
	}

	public void GameMissionFail()
	{
		isClearMission = false;
		_currentBattleExitState = BattleReserveExitState.MissionFail;
		MissionEndGameEvent();
	}

	public void GameMissionFailForMenuExit()
	{
		isClearMission = false;
		_currentBattleExitState = BattleReserveExitState.MenuExit;
		MissionEndGameEvent();
	}

	/// <summary>
	/// The battle is over: listeners are told and the battle stops.
	/// </summary>
	public void MissionEndGameEvent()
	{
		if (isStartGame)
		{
			isStartGame = false;
			if (OnEndGameEvent != null)
			{
				OnEndGameEvent();
			}
		}

		// The mission's first report only stops the battle; the win or loss that follows opens
		// the game over window.
		if (IsBattleExitState == false)
		{
			return;
		}
		GameOverGUI gameOverGUI = GUIManager.instance.GetWindow(WindowType.GameOver) as GameOverGUI;
		if (gameOverGUI == null)
		{
			return;
		}
		gameOverGUI.OnCompleteGameOverEvent -= OnCompleteGameOver;
		gameOverGUI.OnCompleteGameOverEvent += OnCompleteGameOver;
		gameOverGUI.OpenWindow();
		gameOverGUI.GameOver(isClearMission, loseReason);
	}

	/// <summary>
	/// The result of the battle is in: the result window follows the game over window.
	/// </summary>
	private void OnCompleteGameOver(bool isWin)
	{
		GUIManager.instance.CloseWindow(WindowType.GameOver);
		DungeonResultGUI dungeonResultGUI = GUIManager.instance.GetWindow(WindowType.DungeonResult) as DungeonResultGUI;
		if (dungeonResultGUI != null)
		{
			dungeonResultGUI.ShowResult(isWin);
		}
	}

	public void RemoveEvent()
	{
		OnCampEndTurnEvent = null;
		OnRegisterSpawnMemberEvent = null;
		OnEndGameEvent = null;
		OnEndTurnMemberEvent = null;
		OnLoadProgressEvent = null;
	}

	#endregion // End
}
