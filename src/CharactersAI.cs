using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The AI of a character that the computer plays. Each action it searches, with its skills from
/// skillFirstIndex down to skillLastIndex, for a tile to move to and a target to cast on (support
/// first, then attack) through the AI state phases; without one it walks toward the nearest
/// opponent, or to an occupation tile. It then moves, casts, or ends its turn.
/// The phases use the backup, change and roll back of the owner's tile to test casts from other
/// tiles, and report what they found through SetMoveTileSkillAIState.
/// </summary>
public class CharactersAI : ICharacterAI
{
	#region Variable_Member

	private Character _owner;
	private AIStateMode _aistatemode = AIStateMode.Battle;
	private AIActionPhase _actionPhase = AIActionPhase.None;

	private GameMapTile _moveableTile = null;
	private Character _takeSkillTarget = null;
	private int _takeSkillIndex = -1;

	/// <summary>
	/// The owner's real tile while a phase tests other tiles.
	/// </summary>
	private GameMapTile _backupTile = null;

	/// <summary>
	/// The reachable tile nearest to an opponent, for when no skill reaches anyone.
	/// </summary>
	private GameMapTile _nearTile = null;
	private int _nearTileDistance = int.MaxValue;

	protected AIStatePhaseController aiStatePhaseCtrl = new AIStatePhaseController();

	/// <summary>
	/// Percent, drawn each turn: how strong an aggro a target needs to be chosen for it.
	/// </summary>
	protected int randagrorate = 0;

	#endregion // Variable_Member

	public CharactersAI(Character owner)
	{
		_owner = owner;
		skillFirstIndex = 0;
		skillLastIndex = 0;
	}

	#region Property

	public Character owner
	{
		get { return _owner; }
	}

	public AIStateMode aistatemode
	{
		get { return _aistatemode; }
		set { _aistatemode = value; }
	}

	public AIActionPhase AIPhaseAction
	{
		get { return _actionPhase; }
	}

	/// <summary>
	/// The tile the AI decided to move to (its own tile to cast in place); null for none.
	/// </summary>
	public GameMapTile moveableTile
	{
		get { return _moveableTile; }
	}

	public Character takeSkillTarget
	{
		get { return _takeSkillTarget; }
	}

	public int takeSkillIndex
	{
		get { return _takeSkillIndex; }
	}

	/// <summary>
	/// The skill range searched: from the first (highest) index down to the last.
	/// </summary>
	public int skillFirstIndex { get; protected set; }
	public int skillLastIndex { get; protected set; }

	#endregion // Property

	#region IDataContainer

	/// <summary>
	/// Every active skill of the owner is in the range.
	/// </summary>
	public virtual void StartGame()
	{
		skillFirstIndex = Mathf.Max(0, owner.activeSkillCount - 1);
		skillLastIndex = 0;
		_aistatemode = AIStateMode.Battle;
		ClearDecision();
	}

	public virtual void GameOver()
	{
		ClearDecision();
	}

	public virtual void StartCampTurn()
	{
	}

	public virtual void EndCampTurn()
	{
	}

	public virtual void StartTurn()
	{
		aiStatePhaseCtrl.StartTurn(this);
		randagrorate = Random.Range(0, 101);
		ClearDecision();
	}

	public virtual void ClearTurn()
	{
		ClearDecision();
	}

	public virtual void EndTurn()
	{
		ClearDecision();
	}

	public virtual void StartSystemTurn()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ResumeGame()
	{
	}

	#endregion // IDataContainer

	#region Execute

	/// <summary>
	/// Decides and starts the owner's action: a cast where it stands, a move (then a cast), or
	/// the end of its turn.
	/// </summary>
	public virtual void Execute()
	{
		if (owner == null || owner.stats.IsDead())
			return;

		aiStatePhaseCtrl.StartTurn(this);
		ClearDecision();

		bool isFound = false;
		if (owner.effects.IsCharmed || owner.effects.IsConfusion || owner.effects.IsProvoked)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseAbNormalFindTarget());
			aiStatePhaseCtrl.Execute(this);
			isFound = aiStatePhaseCtrl.IsExecuted();
		}
		else
		{
			isFound = NormalStateFindTakeSkillTarget(false);
			if (isFound == false)
				isFound = NormalStateFindTakeSkillTarget(true);

			if (isFound == false)
			{
				MoveEnableToTile();
				isFound = (_moveableTile != null);
			}

			if (isFound == false && _nearTile != null && IsMoveableByAIType())
			{
				SetMoveTileSkillAIState(_nearTile, null, -1);
				isFound = true;
			}
		}

		StartDecidedAction(isFound);
	}

	private void StartDecidedAction(bool isFound)
	{
		if (isFound == false || _moveableTile == null)
		{
			if (_takeSkillTarget != null && ExecuteTakingSkill())
				return;

			owner.FinishTurn();
			return;
		}

		if (_actionPhase == AIActionPhase.InplaceTakeSkill || _moveableTile.IsEqualTile(owner.assets.tile))
		{
			if (ExecuteTakingSkill() == false)
				owner.FinishTurn();
			return;
		}

		aiStatePhaseCtrl.SetState(new AIStatePhaseMove());
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted() == false)
			owner.FinishTurn();
	}

	/// <summary>
	/// Searches the skills of the range, highest index first, for one that reaches a target.
	/// </summary>
	protected virtual bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		for (int skillIdx = skillFirstIndex; skillIdx >= skillLastIndex && skillIdx >= 0; --skillIdx)
		{
			if (owner.skills.HasSkillWithIndex(skillIdx) == false)
				continue;
			if (owner.skills.CastableSkillWithIndex(skillIdx) == false)
				continue;

			if (EnableUseSkillToTarget(skillIdx, useportal))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Support first; when the skill supports no one, attack.
	/// </summary>
	protected virtual bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindSupport(skillIdx, useportal));
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttack(skillIdx, randagrorate, owner.opponentCamp, useportal));
		aiStatePhaseCtrl.Execute(this);
		return aiStatePhaseCtrl.IsExecuted();
	}

	/// <summary>
	/// Without a target in reach: to an occupation tile in that mode, otherwise (after the search
	/// left a nearest tile) toward the opponents.
	/// </summary>
	protected virtual void MoveEnableToTile()
	{
		if (IsMoveableByAIType() == false)
			return;

		if (_aistatemode == AIStateMode.MoveToOccupyTile || ChageAIModeToFindOcuupyTile(owner))
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindOccupyTile());
			aiStatePhaseCtrl.Execute(this);
			aiStatePhaseCtrl.IsExecuted();
		}
	}

	/// <summary>
	/// The owner may move this action.
	/// </summary>
	protected bool IsMoveableByAIType()
	{
		if (owner == null || owner.stats.movingRange <= 0)
			return false;

		return owner.CanMove();
	}

	/// <summary>
	/// Switches to moving to occupation tiles when the owner's layer of the map has any.
	/// </summary>
	protected virtual bool ChageAIModeToFindOcuupyTile(Character finder)
	{
		if (finder == null || finder.assets.tile == null)
			return false;

		List<GameMapTile>[] occupyTiles = GameStage.currentMap.occupyTiles;
		int layer = finder.assets.tile.indexY;
		if (layer < 0 || layer >= occupyTiles.Length || occupyTiles[layer] == null || occupyTiles[layer].Count == 0)
			return false;

		_aistatemode = AIStateMode.MoveToOccupyTile;
		return true;
	}

	/// <summary>
	/// True when the spawn data of a challenge monster gives this move type.
	/// </summary>
	public bool IsInifinityCondition(SpawnMoveType moveType)
	{
		ChallengeMonsterAI challengeAI = this as ChallengeMonsterAI;
		if (challengeAI != null && challengeAI.aiStateType != null)
			return challengeAI.aiStateType.moveType == moveType;

		ChallengeMonsterBossAI challengeBossAI = this as ChallengeMonsterBossAI;
		if (challengeBossAI != null && challengeBossAI.aiStateType != null)
			return challengeBossAI.aiStateType.moveType == moveType;

		return false;
	}

	#endregion // Execute

	#region Decision

	/// <summary>
	/// Records what a phase found: the tile to go to, the target and the skill. A null tile clears
	/// the decision. The action phase follows: a cast in place, a move with a cast, or a plain
	/// move.
	/// </summary>
	public void SetMoveTileSkillAIState(GameMapTile toTile, Character target, int skillIdx)
	{
		_moveableTile = toTile;
		_takeSkillTarget = target;
		_takeSkillIndex = skillIdx;

		if (toTile == null)
		{
			_actionPhase = AIActionPhase.None;
		}
		else if (target != null && skillIdx >= 0)
		{
			bool isInPlace = owner.assets.tile != null && toTile.IsEqualTile(_backupTile != null ? _backupTile : owner.assets.tile);
			_actionPhase = isInPlace ? AIActionPhase.InplaceTakeSkill : AIActionPhase.EnableToMoveWithAttack;
		}
		else
		{
			_actionPhase = AIActionPhase.EnableMove;
		}
	}

	public void SetActionPhase(AIActionPhase actionPhase)
	{
		_actionPhase = actionPhase;
	}

	private void ClearDecision()
	{
		SetMoveTileSkillAIState(null, null, -1);
		CancelNearTile();
		_backupTile = null;
	}

	/// <summary>
	/// True while the AI aims a skill at a target; it then does not take portals on its way.
	/// </summary>
	public bool IsUsingSkillTarget()
	{
		return _takeSkillTarget != null && _takeSkillIndex >= 0;
	}

	/// <summary>
	/// Keeps a tested tile when it is nearer to an opponent than the nearest kept so far.
	/// </summary>
	public void FindNearestTileNoMoreMoveTile(GameMapTile casterTile, GameMapTile targetTile, bool isUsePortal)
	{
		if (casterTile == null || targetTile == null)
			return;
		if (IsSkipTile(casterTile))
			return;

		int distance = casterTile.GetDistance(targetTile, false);
		if (distance < _nearTileDistance)
		{
			_nearTileDistance = distance;
			_nearTile = casterTile;
		}
	}

	public void CancelNearTile()
	{
		_nearTile = null;
		_nearTileDistance = int.MaxValue;
	}

	#endregion // Decision

	#region Tile Test

	public void BackUpAssetTile()
	{
		_backupTile = owner.assets.tile;
	}

	/// <summary>
	/// Puts the owner on a tile for the range tests; RollBackAssetTile returns it.
	/// </summary>
	public void ChangeAssetTile(GameMapTile tile)
	{
		if (tile == null)
			return;
		if (_backupTile == null)
			_backupTile = owner.assets.tile;

		owner.assets.tile = tile;
	}

	public void RollBackAssetTile()
	{
		if (_backupTile != null)
		{
			owner.assets.tile = _backupTile;
			_backupTile = null;
		}
	}

	public void LookAssetTarget(GameMapTile tile)
	{
		if (tile == null || owner.assets.tile == null || tile.IsEqualTile(owner.assets.tile))
			return;

		owner.assets.LookAt(tile);
	}

	/// <summary>
	/// A tile the owner cannot stand on: none, or one that another character holds.
	/// </summary>
	public bool IsSkipTile(GameMapTile tile)
	{
		if (tile == null)
			return true;

		Character standing = tile.character;
		if (standing != null && standing != owner && tile.HasCharacterIgnoreItem)
			return true;

		return false;
	}

	/// <summary>
	/// An opponent the AI leaves alone: none, itself, destroyed or dead.
	/// </summary>
	public bool IsSkipOpponent(Character opponent)
	{
		if (opponent == null || opponent == owner)
			return true;
		if (opponent.Destroyed)
			return true;
		if (opponent.stats.IsDead())
			return true;
		if (opponent.assets.tile == null)
			return true;

		return false;
	}

	/// <summary>
	/// How many characters the skill reaches when cast on the target from the tile. Map objects
	/// count only with isIncludeMapObject.
	/// </summary>
	public int CollectCastableTilesBySkillTarget(GameMapTile casterTile, Character target, Skill skill, GameCampType campType, bool isIncludeMapObject = false)
	{
		if (casterTile == null || target == null || skill == null)
			return 0;

		List<Character> members = AIManager.instance.FindMembersInSkillEffectRange(owner, casterTile, skill, target, true, false);
		int count = 0;
		for (int i = 0; i < members.Count; ++i)
		{
			Character member = members[i];
			if (member == null)
				continue;
			if (isIncludeMapObject == false && member.camp != null && member.camp.campType == GameCampType.MapObject)
				continue;
			count++;
		}
		return count;
	}

	/// <summary>
	/// How many characters the skill reaches when cast on another target from the tile, counting
	/// the chosen target too when it is reached. 0 when the other target is out of reach.
	/// </summary>
	public int CollectCastableTilesBySkillTarget(GameMapTile casterTile, Character compareTarget, Character selectedTarget, Skill skill, GameCampType campType)
	{
		if (casterTile == null || compareTarget == null || skill == null || compareTarget.assets.tile == null)
			return 0;

		if (skill.IsCastableTo(owner, casterTile, compareTarget.assets.tile) == false)
			return 0;

		List<Character> members = AIManager.instance.FindMembersInSkillEffectRange(owner, casterTile, skill, compareTarget, true, false);
		int count = 0;
		for (int i = 0; i < members.Count; ++i)
		{
			Character member = members[i];
			if (member == null || member.camp == null)
				continue;
			if (member.camp.campType == GameCampType.MapObject)
				continue;
			count++;
		}
		return count;
	}

	#endregion // Tile Test

	#region Action

	/// <summary>
	/// Walks to the decided tile; the cast, or the end of the action, follows when the walk ends.
	/// With isUsePortal the walk may end on a portal, which the move state then takes.
	/// </summary>
	public void MoveToTargetTile(bool isUsePortal)
	{
		if (_moveableTile == null || _moveableTile.IsEqualTile(owner.assets.tile))
		{
			OnEndMove(null);
			return;
		}

		owner.states.PushToBack<MoveState>(OnEndMove, _moveableTile);
	}

	private void OnEndMove(GameState exitedState)
	{
		switch (_actionPhase)
		{
		case AIActionPhase.CompletedMoveEnableAttack:
		case AIActionPhase.InplaceTakeSkill:
			if (ExecuteTakingSkill())
				return;
			break;
		case AIActionPhase.RefindTileWithTarget:
			// The teleport ends the action itself.
			return;
		}

		owner.states.PushToBack<EndActionState>();
	}

	/// <summary>
	/// Casts the decided skill on the decided target from where the owner stands. False when
	/// there is no decision or the skill cannot reach the target from here.
	/// </summary>
	public bool ExecuteTakingSkill()
	{
		if (_takeSkillTarget == null || _takeSkillIndex < 0)
			return false;
		if (_takeSkillTarget.Destroyed || _takeSkillTarget.assets.tile == null)
			return false;
		if (owner.skills.HasSkillWithIndex(_takeSkillIndex) == false)
			return false;

		Skill skill = owner.skills[_takeSkillIndex];
		if (skill == null)
			return false;

		GameMapTile targetTile = _takeSkillTarget.assets.tile;
		if (skill.IsCastableTo(owner, owner.assets.tile, targetTile) == false)
			return false;

		owner.SelectSkill(_takeSkillIndex);
		LookAssetTarget(targetTile);
		SetActionPhase(AIActionPhase.CompletedAction);

		owner.states.PushToBack<AttackState>(owner.OnExitState, targetTile, skill);
		owner.states.PushToBack<EndActionState>();
		return true;
	}

	#endregion // Action
}
