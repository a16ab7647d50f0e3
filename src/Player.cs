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

	public override void ProcessCastAction(GameMapTile target, bool isClearPrevMarks = true)
	{
		base.ProcessCastAction(target, isClearPrevMarks);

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
