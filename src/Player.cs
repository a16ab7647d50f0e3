using UnityEngine;

/// <summary>
/// A hero of the player's camp in battle. Adds auto play (the AI plays its turns), the lord skill
/// reserved during auto play, and an event for every skill used other than the default attack.
/// </summary>
public class Player : Character
{
	public delegate void OnSkillUseHandler();
	/// <summary>
	/// Raised when the player casts any skill other than the default attack (slot 0).
	/// </summary>
	public event OnSkillUseHandler OnSkillUseEvent;

	public delegate bool OnReservedLordSkillHandler(Player player);
	/// <summary>
	/// The lord skill UI casts the reserved lord skill through this; it returns whether it did.
	/// </summary>
	public static event OnReservedLordSkillHandler OnReservedLordSkillEvent;

	private bool _isAutoPlay = false;

	/// <summary>
	/// While on, the AI plays this hero's turns.
	/// </summary>
	public bool isAutoPlay
	{
		get { return _isAutoPlay; }
		set { _isAutoPlay = value; }
	}

	protected override void Awake()
	{
		base.Awake();
		characterType = CharacterType.Player;
		assets = new CharacterAsset(this);
	}

	protected override void InitAI()
	{
		ai = new PlayerAI(this);
	}

	/// <summary>
	/// A hero spawned for the battle: its inventory data when it has one (its instance id then
	/// names it), otherwise the creature row.
	/// </summary>
	public void Init(CreatureData chardata, InventoryCreatureData invenData)
	{
		if (invenData != null)
		{
			data = invenData;
			instanceID = invenData.instanceId;
		}
		else
		{
			data = new CreatureDataContainer(this, chardata, LordType.Creature);
		}
		Init(chardata);
	}

	public override void Init(CreatureData chardata)
	{
		base.Init(chardata);
		for (int i = 0; i < SkillContainer.MaxSkillNum; ++i)
		{
			skills.AddSkill(data.skillId(i));
		}
		stats = new StatContainer(this);
		InitAI();
		InitImmuneData();
	}

	public override Camp opponentCamp
	{
		get { return GameStage.instance.opponentCamp; }
	}

	public override bool IsControllable()
	{
		return true;
	}

	public override bool IsAlly(Character rhs)
	{
		return rhs != null && rhs.camp != null && rhs.camp == camp;
	}

	public override bool IsOpponent(Character rhs)
	{
		return rhs != null && rhs.camp != null && rhs.camp == opponentCamp;
	}

	/// <summary>
	/// A hero joins an ally's attack on an opponent that its own default attack reaches from
	/// where it stands, and covers an ally next to it that an opponent attacks.
	/// </summary>
	public override CoopPlayType GetCooperativePlayType(Character coopHost, Character coopTarget)
	{
		if (coopHost == null || coopTarget == null || coopHost == this || coopTarget == this || IsActable() == false)
			return CoopPlayType.None;
		if (IsAlly(coopHost) == false || IsOpponent(coopTarget) == false)
			return CoopPlayType.None;

		if (skills[0] != null && skills[0].IsCastableTo(this, assets.tile, coopTarget.assets.tile))
			return CoopPlayType.Offence;
		if (assets.tile.GetDistance(coopHost.assets.tile) == 1)
			return CoopPlayType.Defence;
		return CoopPlayType.None;
	}

	public override bool CooperativeOffensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler)
	{
		if (GetCooperativePlayType(coopHost, coopTarget) != CoopPlayType.Offence)
			return false;

		states.PushToBack<CoopOffenseState>(exitHandler, coopTarget);
		return true;
	}

	public override bool CooperativeDefensePlayWith(Character coopHost, Character coopTarget, GameState.OnExitHandler exitHandler)
	{
		if (GetCooperativePlayType(coopHost, coopTarget) != CoopPlayType.Defence)
			return false;

		states.PushToBack<CoopDefenseState>(exitHandler, coopTarget);
		return true;
	}

	/// <summary>
	/// Switching auto play on during this hero's input turn hands the turn to the AI at once.
	/// </summary>
	public void SetAutoPlay(bool isAutoPlay)
	{
		_isAutoPlay = isAutoPlay;

		if (_isAutoPlay == false)
			return;

		if (states != null && states.IsEqualState<HandleInputState>() && isRunningAI == false)
			RunAI();
	}

	/// <summary>
	/// Lets the AI play the current turn.
	/// </summary>
	public void RunAI()
	{
		if (ai == null)
			InitAI();
		if (ai == null)
			return;

		isRunningAI = true;
		ai.Execute();
	}

	/// <summary>
	/// The hero's turn brings up its action buttons.
	/// </summary>
	public override void StartTurn()
	{
		base.StartTurn();
		RegisterActionButton();
	}

	/// <summary>
	/// The action buttons select a skill, go back to moving, or end the turn.
	/// </summary>
	protected override void RegisterActionButton()
	{
		ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		if (actionButtonGUI == null)
			return;

		actionButtonGUI.OnCastButtonPressedEvent -= SelectSkill;
		actionButtonGUI.OnCastButtonPressedEvent += SelectSkill;
		actionButtonGUI.OnMoveButtonPressedEvent -= OnMoveButtonPressed;
		actionButtonGUI.OnMoveButtonPressedEvent += OnMoveButtonPressed;
		actionButtonGUI.OnEndTurnPressedEvent -= OnEndTurnPressed;
		actionButtonGUI.OnEndTurnPressedEvent += OnEndTurnPressed;
		actionButtonGUI.StartTurn(this);
	}

	protected override void UnRegisterActionButton()
	{
		ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		if (actionButtonGUI == null)
			return;

		actionButtonGUI.OnCastButtonPressedEvent -= SelectSkill;
		actionButtonGUI.OnMoveButtonPressedEvent -= OnMoveButtonPressed;
		actionButtonGUI.OnEndTurnPressedEvent -= OnEndTurnPressed;
		actionButtonGUI.CloseWindow();
	}

	private void OnMoveButtonPressed(bool isSetMark)
	{
		currentAction = ActionPhase.Move;
		skills.InitActiveSkill();
		UnsetGameObjectMarks();
		if (isSetMark)
			SetGameObjectMarks(currentAction, orgPositionTile, assets.tile, false);
	}

	private void OnEndTurnPressed()
	{
		SkipTurn();
	}

	public override void EndTurn()
	{
		isRunningAI = false;
		base.EndTurn();
	}

	/// <summary>
	/// A lord skill reserved while auto play ran is cast now, before the hero acts. Returns true
	/// when one was cast; the reservation is used up either way.
	/// </summary>
	public bool ExecuteReservedLordSkill()
	{
		if (BattleManager.instance == null || BattleManager.instance.isReserveLordSkill == false)
			return false;

		BattleManager.instance.SetReserveLordSkill(false);

		if (OnReservedLordSkillEvent == null)
			return false;

		return OnReservedLordSkillEvent(this);
	}

	/// <summary>
	/// The tapped tile becomes the target of the selected skill: its effect range is marked, and
	/// a second tap on it casts.
	/// </summary>
	public override void ProcessCastAction(GameMapTile target, bool isClearPrevMarks = true)
	{
		base.ProcessCastAction(target, isClearPrevMarks);

		currentAction = ActionPhase.Cast;
		stats.csi.targetTile = target;
		stats.csi.casteeTile = target;
		if (isClearPrevMarks)
			UnsetGameObjectMarks();
		SetCastMarks(target.character, target);

		if (skills != null && skills.currentSkillIndex != 0 && OnSkillUseEvent != null)
			OnSkillUseEvent();
	}

	/// <summary>
	/// A sub mission that limits the player's actions (see GameMissionManager) forbids the action
	/// when it is registered for the mission and, if it names a skill slot, for that slot.
	/// </summary>
	public override bool IsLimitActionBySubMission(MISSIONTYPE missiontype, int skillIndex = -1, int messageIdx = -1)
	{
		GameMissionManager missionManager = FindObjectOfType(typeof(GameMissionManager)) as GameMissionManager;
		if (missionManager == null)
			return false;

		SubMissionLimitPlayreActionInfo info = missionManager.GetLmitPlayerActionInfoData(missiontype);
		if (info == null)
			return false;

		if (skillIndex >= 0 && info.limitSkillIndex >= 0 && info.limitSkillIndex != skillIndex)
			return false;

		return true;
	}
}
