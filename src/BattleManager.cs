/*
 * Tracks one turn's combat through a singleton found in the scene. It records the lead caster,
 * which characters are hit by which casters, which are waiting to die, and whether a move, attack
 * or lord skill is running. StartTurn resets the state and sets the lead caster. Attack start and
 * registration calls fill the member lists. When the last attacker completes, DoFinishBattleState
 * releases dying targets and runs revives or counterattacks. A coroutine then waits in
 * CoWaitUntilBattleStateEnds before finishing or resuming the lead caster's turn. It also holds
 * target-tile highlights, portal-move stacks, guild raid score and a destroy-tag table.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//-----------------------------------------------------
// class BattleManager

public class BattleManager : MonoBehaviour
{
	//-------------------------------------------------
	// const, readonly

	public const float CameraMovingTimeWhenAttack = 0.15f;

	//-------------------------------------------------
	// variable

	private int _lastLeadHitCreatureId = -1;
	/// <summary>
	/// MaxNum marks "no lead hit recorded"; InitBattleStateInfo restores it along with the -1 id.
	/// </summary>
	private GameCampType _lastLeadHitCreatureCampType = GameCampType.MaxNum;

	//-------------------------------------------------
	// cache

	private Character _leadCaster = null;
	private Character _mainCastee = null;

	/// <summary>
	/// Maps each hit character to the casters whose attacks on it have not completed yet;
	/// OnCompleteCharacterAttack removes casters until a list is empty.
	/// </summary>
	private Dictionary<Character, List<Character>> _casteeDic = new Dictionary<Character, List<Character>>();
	/// <summary>
	/// Castees whose caster list emptied; DoFinishBattleState processes them for revive or
	/// counterattack and then clears the list.
	/// </summary>
	private List<Character> _accomplishedCastees = new List<Character>();
	/// <summary>
	/// Characters that became moribund while a fight was running; their DyingState is deferred
	/// until the fight ends.
	/// </summary>
	private List<Character> _moribundCastees = new List<Character>();
	/// <summary>
	/// CoWaitUntilBattleStateEnds keeps waiting while this list is non-empty.
	/// </summary>
	private List<Character> _passiveAttackers = new List<Character>();
	private List<Character> _attackerMemberList = new List<Character>();
	private List<Character> _targetMemberList = new List<Character>();

	/// <summary>
	/// Tiles highlighted as skill targets. They are hidden when an attack starts and shown again
	/// when the lead caster resumes its turn.
	/// </summary>
	private BetterList<GameMapTile> _recongnzationTiles = new BetterList<GameMapTile>();

	//-------------------------------------------------
	// field

	private bool _isOccurredPassiveAttacks = false;
	private bool _isCharacterMoving = false;
	/// <summary>
	/// Only InitBattleStateInfo resets this, not the turn coroutines, so after a normal attack
	/// isCharacterAttacking stays true until the next reset.
	/// </summary>
	private bool _IsDefaultAttacking = false;
	private bool _isCharacterAttacking = false;
	private bool _isLordSkillActing = false;
	private bool _isReserveLordSkill = false;
	private bool _isUsedResurrection = false;
	private int _assignedSkillIndex = -1;
	private Character _assignedTarget = null;
	private TagManager _tagManager = new TagManager();
	private BattleGuildRaidScore _raidScoreManager = new BattleGuildRaidScore();

	//-----------------------------------------------------
	// NGUI Portal Setting
	Stack<GameMapTile> restoreOrgTile = new Stack<GameMapTile>();
	/// <summary>
	/// The three portal stacks are pushed and popped together, so entries at the same depth
	/// describe one portal use.
	/// </summary>
	Stack<GameMapTile> usedPortalTile = new Stack<GameMapTile>();
	Stack<int> usedDistance = new Stack<int>();

	//-------------------------------------------------
	// property

	public int lastLeadHitCreatureId { get { return _lastLeadHitCreatureId; } }
	public GameCampType lastLeadHitCreatureCampType { get { return _lastLeadHitCreatureCampType; } }

	public Character leadCaster	{ get { return _leadCaster; } }

	private bool isOnAttackState { get { return (0 < _attackerMemberList.Count); } }
	/// <summary>
	/// The fight counts as ongoing while any attacker or target is registered; the wait coroutine
	/// polls this every frame.
	/// </summary>
	private bool isOnFight { get { return (0 < _attackerMemberList.Count) || (0 < _targetMemberList.Count); } }
	private bool isOnPassiveAttackState { get { return (0 < _passiveAttackers.Count); } }

	public bool isCharacterMoving { get { return _isCharacterMoving; } }
	public bool isCharacterAttacking { get { return _IsDefaultAttacking || _isCharacterAttacking; } }
	public bool isLordSkillActing { get { return _isLordSkillActing; } }

	/// <summary>
	/// True while a lord skill, an attack or a move is in progress; IsCharacterActionIgnoreMoving
	/// below drops the move check.
	/// </summary>
	public bool IsCharacaterAction()
	{
		if(isLordSkillActing) return true;
		if(isCharacterAttacking) return true;
		if(isCharacterMoving) return true;
		return false;
	}

	public bool IsCharacterActionIgnoreMoving()
	{
		if(isLordSkillActing) return true;
		if(isCharacterAttacking) return true;
		return false;
	}

	public bool isReserveLordSkill { get { return _isReserveLordSkill; } }

	public bool isUsedResurrection { get { return _isUsedResurrection; } }
	public int assignedSkillIndex { get { return _assignedSkillIndex; } }
	public Character assignedTarget { get { return _assignedTarget; } }
	public TagManager tagManager	{ get { return _tagManager; } }

	public BattleGuildRaidScore raidScoreManager {
		get { return _raidScoreManager; }
	}

	//-------------------------------------------------
	// singleton

	private static BattleManager _instance = null;
	/// <summary>
	/// Lazy lookup. If no BattleManager is in the scene this returns null, and the search runs
	/// again on the next access.
	/// </summary>
	public static BattleManager instance { get {
		if(_instance == null)
		{
			_instance = FindObjectOfType(typeof(BattleManager)) as BattleManager;
		}
		return _instance;
	}}

	//-------------------------------------------------
	// interface method

	public void StartGame()
	{
		// ClearBattleManager sets the portal stacks to null, so this must run before portal
		// methods are used again.
		InitUsePortalData();
		tagManager.StartGame();

		GuildRaidAddScoreEvent(1);
	}

	public void StartTurn(Character currentTurnCharacter)
	{
		// Passing true makes moribund castees left from the previous turn enter DyingState before
		// the lists are cleared; EndTurn skips this.
		InitBattleStateInfo(true);

		// Assigned after the reset because InitBattleStateInfo sets _leadCaster to null.
		_leadCaster = currentTurnCharacter;
	}

	public void EndTurn()
	{
		InitBattleStateInfo();
	}

	public void StartSystemTurn()
	{
	}

	//-------------------------------------------------
	// unity event

	public void Update()
	{
	}

	//-------------------------------------------------
	//

	public void ClearBattleManager()
	{
		InitBattleStateInfo();

		raidScoreManager.Clear();

		PortalDataClear();

		_isReserveLordSkill = false;
		_isUsedResurrection = false;
	}

	//-------------------------------------------------
	// private method

	private void InitBattleStateInfo(bool checkMoribundCastees = false)
	{
		_lastLeadHitCreatureId = -1;
		_lastLeadHitCreatureCampType = GameCampType.MaxNum;

		_leadCaster = null;
		_mainCastee = null;

		// Each caster list is emptied before the dictionary itself is cleared.
		foreach(var pair in _casteeDic)
		{
			if(pair.Key != null)
			{
				pair.Value.Clear();
			}
		}
		_casteeDic.Clear();

		_accomplishedCastees.Clear();
		if(checkMoribundCastees && 0 < _moribundCastees.Count)
		{
			foreach (var moribundCastee in _moribundCastees)
			{
				if(moribundCastee != null && moribundCastee.gameObject != null)
				{
					moribundCastee.states.ExecuteState<DyingState>();
				}
			}
		}
		_moribundCastees.Clear();

		_moribundCastees.Clear();
		_passiveAttackers.Clear();
		_isOccurredPassiveAttacks = false;

		_recongnzationTiles.Clear();

		_isCharacterMoving = false;
		_isCharacterAttacking = false;
		_isLordSkillActing = false;
		_IsDefaultAttacking = false;

		_attackerMemberList.Clear();
		_targetMemberList.Clear();
	}

	/// <summary>
	/// Dropping the dead character means it no longer holds up castee completion or the
	/// passive-attack wait.
	/// </summary>
	public void HandleDeadCharacter(Character deadCharacter)
	{
		_casteeDic.Remove(deadCharacter);
		_passiveAttackers.Remove(deadCharacter);
	}

	//-------------------------------------------------
	// method for GameState

	public void OnStartCharacterAttack(Character caster, SkillAttackType attackType)
	{
		HideReconizeTarget();

		_isCharacterAttacking = true;
		// A normal attack sets the flag; any other attack type leaves it unchanged.
		_IsDefaultAttacking = (attackType == SkillAttackType.NormalAttack ? true : _IsDefaultAttacking);
	}

	public void RegisterTargetMember(Character targetMember)
	{
		if (_targetMemberList.Contains(targetMember)) return;
		_targetMemberList.Add(targetMember);
	}

	public void RegisterAttackerMember(Character attackerMember)
	{
		if (_attackerMemberList.Contains(attackerMember)) return;
			_attackerMemberList.Add(attackerMember);
	}

	public void RemoveAttackerMember(Character attackerMember)
	{
		_attackerMemberList.Remove(attackerMember);
	}

	public void RegisterCaster(Character caster, Character mainCastee, List<Character> castees)
	{
		// Lead-hit info is recorded only when the turn's lead caster hits a main target. If its
		// data is not a CreatureDataContainer, the id stays unchanged but _mainCastee is still
		// set.
		if(caster == _leadCaster && mainCastee != null)
		{
			var data = (_leadCaster.data as CreatureDataContainer); 
			if(data != null)
			{
				_lastLeadHitCreatureId = data.data.creatureId;
				_lastLeadHitCreatureCampType = _leadCaster.camp.campType;
			}
			_mainCastee = mainCastee;
		}

		foreach (var castee in castees)
		{
			// NOTE : castee의 HP가 줄어드는 타이밍을 살짝 미뤄야 하는 경우와 아닌 경우를 구분하기 위함.
			if(!_casteeDic.ContainsKey(castee))
			{
				// HUD text is hidden on a castee's first registration only. If A and B both hit C,
				// C maps to [A, B] and its text shows only after both complete.
				castee.assets.hud.HideHudTextForDelay();
				_casteeDic.Add(castee, new List<Character>());
			}
			if(!_casteeDic[castee].Contains(caster))
			{
				_casteeDic[castee].Add(caster);
			}
		}
	}

	public void RegisterMoribundCastee(Character castee)
	{
		// During a fight the death is deferred and each castee is listed once; outside a fight the
		// castee enters DyingState at once.
		if(isOnFight)
		{
			if(! _moribundCastees.Contains(castee))
			{
				_moribundCastees.Add(castee);
			}
		}
		else
		{
			castee.states.ExecuteState<DyingState>();
		}
	}

	// @param caster : 시전자.
	// @param attackType : skill attack type.
	public void OnCompleteCharacterAttack(Character caster, SkillAttackType attackType)
	{
		// Keys whose caster list has emptied are only collected here, because removing dictionary
		// keys while enumerating them would throw.
		foreach (var castee in _casteeDic.Keys)
		{
			_casteeDic[castee].Remove(caster);
			if(_casteeDic[castee].Count == 0 && !_accomplishedCastees.Contains(castee))
			{
				// Null or destroyed castees are skipped, so their entries stay in the dictionary.
				if(castee == null)
				{
					continue;
				}

				if(castee.gameObject == null)
				{
					continue;
				}

				_accomplishedCastees.Add(castee);
				castee.assets.hud.ShowHudTextForDelay();
			}
		}
		foreach (var accomplishedCastee in _accomplishedCastees)
		{
			_casteeDic.Remove(accomplishedCastee);
		}

		// Removing the caster last lets isOnAttackState show whether other attackers, such as
		// counterattackers, are still pending.
		RemoveAttackerMember(caster);

		DoFinishBattleState(caster, attackType);
	}

	private void DoFinishBattleState(Character caster, SkillAttackType attackType)
	{
		// Only the last attacker to complete gets past this check and finishes the battle state.
		if(isOnAttackState)
		{
			return;
		}

		if (GameCamera.instance != null)
		{
			GameCamera.instance.EndCurrentSkillDirect(true);
			GameCamera.RestoreZoomWhenViewIsAligned(0.125f, 0f);
		}

		// The target list is copied and cleared first, so isOnFight no longer counts these targets
		// while they are processed.
		var tempTargetMemberArray = _targetMemberList.ToArray();
		_targetMemberList.Clear();

		foreach (var targetMember in tempTargetMemberArray)
		{
			if(targetMember == null) continue;
			if(targetMember.gameObject == null) continue;
			if(targetMember.states == null) continue;

			// A target that is moribund but not yet dying, dead or annihilated leaves the deferred
			// list and enters DyingState now.
			if(targetMember.states.HasState<MoribundState>() && ! targetMember.states.HasState<DyingState>() && ! targetMember.states.HasState<DeathState>() && ! targetMember.states.HasState<AnnihilationState>())
			{
				_moribundCastees.Remove(targetMember);

				targetMember.states.ExecuteState<DyingState>();
			}
		}



		// Normal and cooperative attacks end the turn once the battle settles. Other attack types
		// resume the lead caster's turn instead, and only when the lead caster made them.
		var isPassiveAttack = (attackType == SkillAttackType.NormalAttack || attackType == SkillAttackType.CoOperative ? true : false);

		foreach (var accomplishedCastee in _accomplishedCastees)
		{
			if(accomplishedCastee == null) continue;
			if(accomplishedCastee.gameObject == null) continue;
			if(accomplishedCastee.camp == null) continue;
			if(accomplishedCastee.states == null) continue;

			if(accomplishedCastee.camp.campType == GameCampType.Player0 || accomplishedCastee.camp.campType == GameCampType.Opponent0)
			{
				// A surviving Player0 or Opponent0 castee first tries to revive. If it doesn't
				// revive, it counterattacks only as the main castee of a passive attack with a
				// living lead caster.
				if(!accomplishedCastee.states.HasState<MoribundState>() && !GameRule.HasDyingState(accomplishedCastee))
				{
					if(accomplishedCastee.ProcessRevive())
					{
						Character.endTurnDelay = 1.0f;
					}
					else if(isPassiveAttack && (accomplishedCastee == _mainCastee) && (_leadCaster != null) && (_leadCaster.gameObject != null) && accomplishedCastee.CastCounterAttackSkill(_leadCaster.assets.tile))
					{
						// Registering the counterattacker keeps isOnFight true, so the wait
						// coroutine blocks until the counterattack completes.
						instance.RegisterAttackerMember(accomplishedCastee);
					}
				}
			}
		}

		_accomplishedCastees.Clear();

		if(isPassiveAttack)
		{
			StartCoroutine(CoFinishTurnWhenBattleStateEnds());
		}
		else if(caster == _leadCaster)
		{
			// Started by name so that StopCoroutine can cancel a pending copy and only one
			// instance runs.
			StopCoroutine("CoResumeStartTurnWhenBattleStateEnds");
			StartCoroutine("CoResumeStartTurnWhenBattleStateEnds");
		}
	}

	public void RegisterPassiveAttacker(Character passiveAttacker)
	{
		// No duplicate check. The flag stays set for the turn and later makes
		// CoFinishTurnWhenBattleStateEnds set actualTurnChangingDelay to 1.
		_passiveAttackers.Add(passiveAttacker);

		_isOccurredPassiveAttacks = true;
	}

	public void OnPassiveAttackStateExit(GameState exitedState)
	{
		if(exitedState is PassiveAttackState)
		{
			// Only a PassiveAttackState exit removes its owner from the list.
			_passiveAttackers.Remove(exitedState.owner);
		}
	}

	public void OnStartLordSkillAct()
	{
		// A null caster is passed; this hides the target tiles and marks the attack as started.
		OnStartCharacterAttack(null, SkillAttackType.LordSkill);
		_isLordSkillActing = true;

		// Lead-hit info is set to this fixed id and Player0 rather than taken from a caster.
		_lastLeadHitCreatureId = 1310721;
		_lastLeadHitCreatureCampType = GameCampType.Player0;
	}
	public void OnCompleteLordSkillAct()
	{
		_isLordSkillActing = false;
		StartCoroutine("CoResumeStartTurnWhenBattleStateEnds");
	}

	//-------------------------------------------------
	// private method

	private IEnumerator CoFinishTurnWhenBattleStateEnds()
	{
		// Waits until the battle settles, then ends the turn only if the lead caster is still the
		// stage's current member.
		yield return StartCoroutine(CoWaitUntilBattleStateEnds());

		if (_leadCaster != null)
		{
			var currentMember = GameStage.instance.currentMember;
			if (_leadCaster == currentMember)
			{
				_isCharacterAttacking = false;

				if (_isOccurredPassiveAttacks)
				{
					GameRule.instance.actualTurnChangingDelay = 1;
				}

				_leadCaster.FinishTurn();
			}
		}
	}

	private IEnumerator CoResumeStartTurnWhenBattleStateEnds()
	{
		// Waits like the finish coroutine. It resumes the turn if the lead caster still has
		// opponents and ends it otherwise, for Player0 and Opponent0 only.
		yield return StartCoroutine(CoWaitUntilBattleStateEnds());

		if (_leadCaster != null)
		{
			var currentMember = GameStage.instance.currentMember;
			if (_leadCaster == currentMember)
			{
				_isCharacterAttacking = false;

				if (_leadCaster.camp.campType == GameCampType.Player0 || _leadCaster.camp.campType == GameCampType.Opponent0)
				{
					if (0 < _leadCaster.opponentCamp.Count)
					{
						ShowReconizeTarget();

						_leadCaster.ResumeStartTurn();
					}
					else
					{
						_leadCaster.FinishTurn();
					}
				}
			}
		}
	}

	public IEnumerator CoWaitUntilBattleStateEnds()
	{
		// Waits in stages. First, no attackers or targets remain. Then deferred deaths are
		// started. Then passive attacks and dying must end. Last comes a stage-specific event
		// wait.
		while(isOnFight)
		{
			yield return null;
		}

		// A snapshot is taken and the list cleared before each castee enters DyingState.
		var tempMoribundCasteesArray = _moribundCastees.ToArray();
		_moribundCastees.Clear();

		foreach(var castee in tempMoribundCasteesArray)
		{
			if(castee == null) continue;
			if(castee.gameObject == null) continue;

			castee.states.ExecuteState<DyingState>();
		}

		// IsAllOutOfDying is polled every frame until no character anywhere reports dead.
		while( isOnPassiveAttackState || ! IsAllOutOfDying() )
		{
			yield return null;
		}

		var missionMgr = GameStage.instance.missionMgr;

		var turnController = GameStage.instance.turnController;

		var gameStage = GameStage.instance;

		var stagetype = gameStage.stageType;

		if(stagetype == GameStageType.GuildRaidDungeon)
		{
			// Guild raid stages wait while member turns are stopped, but stop waiting on battle
			// exit or mission completion.
			while(turnController.IsStopMemberTurn)
			{
				if(gameStage.IsBattleExitState || missionMgr.isCheckMssionCompleted) break;

				yield return null;
			}
		}
		else // Dungeon, Arena, PVP
		{
			// Other stages wait for mercenary tag events and map object action events to finish.
			while(turnController.IsProgressMacenaryTagEvent || turnController.IsProgressMapObjctActionEvent)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Returns false at the first dead character found in any camp. If that character is neither
	/// moribund nor dying and doUndeathToDeath is true, it is sent to DeathState first. True only
	/// when no character reports dead.
	/// </summary>
	private bool IsAllOutOfDying(bool doUndeathToDeath = true)
	{
		foreach(var camp in GameStage.instance.allCamps)
		{
			if(camp == null) continue;
			foreach(Character character in camp)
			{
				if(character == null) continue;

				if(character.stats.IsDead())
				{
					if(character.states.HasState<MoribundState>() || GameRule.HasDyingState(character))
					{
						return false;
					}
					else if(doUndeathToDeath)
					{
						character.states.ExecuteState<DeathState>();
					}
					return false;
				}
			}
		}
		return true;
	}

	public void SetCharacterMoving(bool isMoving)
	{
		_isCharacterMoving = isMoving;
	}

	public void SetReserveLordSkill(bool isReserve)
	{
		_isReserveLordSkill = isReserve;
	}

	public void SetUsedResurrection(bool isUsed)
	{
		_isUsedResurrection = isUsed;
	}

	public void SetAssigendSkillIndex(int skillIndex)
	{
		_assignedSkillIndex = skillIndex;
	}

	public void SetAssigendTarget(Character character)
	{
		// A target without assets or a tile is stored as null.
		if(character != null && (character.assets == null || character.assets.tile == null))
		{
			character = null;
		}

		_assignedTarget = character;
	}

	//-----------------------------------------------------
	// setting : Tile-Recognization

	public void AddReconizeTarget(GameMapTile tile, TileAttribute tileAttribute)
	{
		_recongnzationTiles.Add(tile);
		tile.SetEffectEnableSkillTarget(tileAttribute);
		tile.ShowHideReconizeTileEffect(true);
	}

	/// <summary>
	/// Removes the effects and empties the list, unlike HideReconizeTarget, which only hides them
	/// and keeps the tiles for ShowReconizeTarget.
	/// </summary>
	public void ClearReconizeTarget()
	{
		for(int i=0; i<_recongnzationTiles.size; ++i)
		{
			_recongnzationTiles[i].ClearReconizeTileEffect();
		}
		_recongnzationTiles.Clear();
	}

	private void HideReconizeTarget()
	{
		for(int i=0; i<_recongnzationTiles.size; ++i)
		{
			_recongnzationTiles[i].ShowHideReconizeTileEffect(false);
		}
	}

	private void ShowReconizeTarget()
	{
		for(int i=0; i<_recongnzationTiles.size; ++i)
		{
			// Only tiles still holding a living character are shown again.
			if(_recongnzationTiles[i].character != null && ! _recongnzationTiles[i].character.stats.IsDead())
			{
				_recongnzationTiles[i].ShowHideReconizeTileEffect(true);
			}
		}
	}

	//-----------------------------------------------------
	// setting : NGUI Portal Move
	public void PushGameMapTile(GameMapTile orgTile, GameMapTile assetTile, int usingDis)
	{
		// Stacks are null after ClearBattleManager until InitUsePortalData runs, so calling this
		// in between throws.
		restoreOrgTile.Push(orgTile);
		usedPortalTile.Push(assetTile);
		usedDistance.Push(usingDis);

		return;
	}

	public GameMapTile PopGameMapTile()
	{
		// Pops all three stacks together and returns the origin tile of the latest portal use.
		usedPortalTile.Pop();
		usedDistance.Pop();
		return restoreOrgTile.Pop();
	}

	public bool IsRetractPortal(GameMapTile assetTile)
	{
		if(usedPortalTile.Count <= 0)
			return false;
		// True when the given tile equals the linked tile of the most recently used portal.
		GameMapTile pop = usedPortalTile.Peek();
		if(pop.linkedTile.IsEqualTile(assetTile))
			return true;
		return false;
	}

	public bool IsUsingPortal()
	{
		if(usedPortalTile == null)
			return false;

		if(0 < usedPortalTile.Count)
			return true;
		else return false;
	}

	public GameMapTile TagMercenaryTile()
	{
		GameMapTile mercenaryTile = null;
		// Stack enumeration runs from top to bottom, so the last assignment is the first origin
		// tile pushed. Returns null when empty.
		foreach(GameMapTile tile in restoreOrgTile)
		{
			mercenaryTile = tile;
		}
		return mercenaryTile;
	}

	public int GetUsedDistance()
	{
		// Sums every pushed distance; pushing 2 then 3 gives 5, and an empty stack gives 0.
		int dis = 0;
		foreach(int usedDis in usedDistance)
		{
			dis += usedDis;
		}
		return dis;
	}

	/// <summary>
	/// Empties the stacks but keeps them, unlike PortalDataClear, which also sets them to null.
	/// </summary>
	public void ClearPortalTileInformation()
	{
		if(restoreOrgTile != null)
			restoreOrgTile.Clear();
		if(usedPortalTile != null)
			usedPortalTile.Clear();
		if(usedDistance != null)
			usedDistance.Clear();
	}

	public void InitUsePortalData()
	{
		if(restoreOrgTile == null)
			restoreOrgTile = new Stack<GameMapTile>();
		if(usedPortalTile == null)
			usedPortalTile = new Stack<GameMapTile>();
		if(usedDistance == null)
			usedDistance = new Stack<int>();
	}

	private void PortalDataClear()
	{
		if(restoreOrgTile != null)
		{
			restoreOrgTile.Clear();
			restoreOrgTile = null;
		}
		if(usedPortalTile != null)
		{
			usedPortalTile.Clear();
			usedPortalTile = null;
		}
		if(usedDistance != null)
		{
			usedDistance.Clear();
			usedDistance = null;
		}
	}

	//-----------------------------------------------------
	// Raid Score methods

	public void GuildRaidAddScoreEvent(int reduceHpPoint)
	{
		raidScoreManager.AddScore(reduceHpPoint);
	}

	public void GuildRaidScoreStartTurn()
	{
		raidScoreManager.StartTurnDirectingScore();
	}

	public void GuildRaidScoreDyingEvent(Character dyingCharacter)
	{
		// Only creatures found in the boss table add their clear score and play the dying score
		// direction.
		var bossdata = GuildRaidBossTableManager.GetDataWithCreatureID(dyingCharacter.data.id);

		if(bossdata != null)
		{
			raidScoreManager.AddScore((int)bossdata.clearScore);
			raidScoreManager.DyingStateDirectingScore(dyingCharacter);
		}

	}

	//-----------------------------------------------------
	// Destroy Barrier, Trap, Forbidden.
	public Dictionary<string, DestroyObjectRelatedTargets> dicDestroyRelatedTargets = new Dictionary<string, DestroyObjectRelatedTargets>();
	/// <summary>
	/// The tag is trimmed and upper-cased before lookup, so keys must be stored in that form to
	/// match. An unknown tag is ignored.
	/// </summary>
	public void DestroyTarget(string tagname)
	{
		tagname = tagname.Trim();
		tagname = tagname.ToUpper();

		if(dicDestroyRelatedTargets.ContainsKey(tagname))
		{
			dicDestroyRelatedTargets[tagname].IsDestroy = true;
		}
	}

	/// <summary>
	/// Returns the IsDestroy flag of the first entry whose related target matches the character's
	/// tag, or false if none matches.
	/// </summary>
	public bool IsDestroyForAction(Character targetobject)
	{
		var objectTag = targetobject.gametag;

		foreach(var pair in dicDestroyRelatedTargets)
		{
			var value = pair.Value;

			if(!objectTag.IsEqualTagName(value.relatedTarget))continue;
			if(value.IsDestroy)
			{
				return true;
			}
			return false;
		}

		return false;
	}
}

/// <summary>
/// Pairs a related target's tag name with the flag that DestroyTarget sets for it.
/// </summary>
public class DestroyObjectRelatedTargets
{
	public bool IsDestroy = false;
	public string relatedTarget = string.Empty;

	public DestroyObjectRelatedTargets(){}

	public DestroyObjectRelatedTargets(string target)
	{
		this.relatedTarget = target;
	}
}
